/*
 * Builds the level backdrop at start. It removes any existing map, then picks one of three
 * variants from the saved level. The map starts scrolling once the XeNgua object has moved into
 * place.
 */
using UnityEngine;
public class BgManager : MonoBehaviour {

	public int id_map;
	public GameObject[] Maps;
	public GameObject bg;
	public GameObject mattrang;
	public Sprite[] sprite_bg;
	public Sprite[] sprite_mattrang;


	void Start () {
		if(GameObject.FindWithTag("map")) {
			Destroy(GameObject.FindWithTag("map"));
		}
		// The level modulo 3 cycles the variants, so level 4 gives index 1 and level 6 gives 0.
		// Maps and both sprite arrays need at least three entries.
		id_map = PlayerPrefs.GetInt(Global._pf_current_level) % 3;
		GameObject map = ICTools.AddChild(gameObject, Maps[id_map]);
		bg.GetComponent<SpriteRenderer>().sprite = sprite_bg[id_map];
		mattrang.GetComponent<SpriteRenderer>().sprite = sprite_mattrang[id_map];
		// The map tween starts only after XeNgua's 7-second move completes.
		LeanTween.moveLocalX(XeNgua.Instance.gameObject, -2.8f, 7).setOnComplete(() => {
			LeanTween.moveLocalX(map, -16, 10f).setLoopType(LeanTweenType.linear);
		});
	}
}
