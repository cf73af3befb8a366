/*
 * Object pool split into four lists by Pool kind, each parented under a child transform named
 * after that kind. AddPool reuses an inactive object with the same tag as the prefab, or creates a
 * new child when none exists. It then moves the object to the requested position. Callers return
 * objects to the pool by deactivating them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ManagerPool : MonoBehaviour {
	public static ManagerPool Instance;
	private List<GameObject> ListBulletPlayer = new List<GameObject>();
	private List<GameObject> ListBulletBoss = new List<GameObject>();
	private List<GameObject> ListCoin = new List<GameObject>();
	private List<GameObject> ListBoss = new List<GameObject>();

	void Awake () { Instance = this; }

	internal GameObject AddPool(GameObject go, Vector3 pos, Pool _pool)
	{
		List<GameObject> _listOfCharacters = null;
		string pool_name = string.Empty;
		switch(_pool) {
			// Every player bullet request also plays the sungno sound through XeNgua.
			case Pool.BulletPlayer : XeNgua.Instance._audio.PlayOneShot(SoundManager.Instance.sungno); pool_name = "BulletPlayer"; _listOfCharacters = ListBulletPlayer; break;
			case Pool.Coin : pool_name = "Coin"; _listOfCharacters = ListCoin; break;
			case Pool.Boss : pool_name = "Boss"; _listOfCharacters = ListBoss; break;
			case Pool.BulletBoss : pool_name = "BulletBoss"; _listOfCharacters = ListBulletBoss; break;
		}
		// A Pool value not matched above returns null.
		if(string.IsNullOrEmpty(pool_name) || _listOfCharacters == null) return null;
		// Requires a child transform named exactly like pool_name.
		Transform root = transform.FindChild(pool_name);
		GameObject character = null;
		// Matching is by tag only, so prefabs that share a tag within one pool are
		// interchangeable.
		var inActive = _listOfCharacters.Where(x => !x.activeSelf && x.tag == go.tag);

		if(root.childCount == 0 || inActive.Count() == 0)
		{ // create it
			character = ICTools.AddChild(root.gameObject, go);
			_listOfCharacters.Add(character);
		}
		else 
		{
			character = inActive.FirstOrDefault();
			character.SetActive(true);
		}
		character.transform.position = pos;
		return character;
	}
}
