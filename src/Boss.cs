/*
 * Base enemy that tracks health and reacts to player bullets and to touching the player collider.
 * On death it may drop an item and a coin through pooled objects. All damage goes through
 * CheckHealth, which clamps health and then either hides the object or sends a Die message for
 * subclasses such as Boss4 to handle. Disabling any boss lowers the shared BossManager count, and
 * when the count reaches zero the game moves to the next-level state.
 */
using UnityEngine;
using System.Linq;

public class Boss : MonoBehaviour {

	public enum BossName {
		Boss1 = 1,
		Boss2 = 2,
		Boss3 = 3,
		Boss4 = 4,
		Boss5 = 5,
		Boss6 = 6,
		Boss7 = 7
	}

	private float health;
	public float Health { get { return health; } set { health = value; } }
	public float full_health = 100;
	public float speed = 1;
	public float Damage = 10;
	public bool die;
	public BossName _boss;

	/// <summary>
	/// Pooled bosses are reused, so health is refilled each time the object is enabled.
	/// </summary>
	void OnEnable() {
		health = full_health;
	}
	
	/// <summary>
	/// pr_health is the damage to apply, and isdie applies full_health instead, which kills in one
	/// call. The early return at zero health keeps a dead boss from dropping loot a second time.
	/// </summary>
	public void CheckHealth(float pr_health, Vector3 pos, bool isdie = false) {
		if(health <= 0) return;
		Health -= isdie ? full_health : pr_health;
		Health = Mathf.Clamp(health, 0, full_health);
		if(health <= 0) {
			//item random
			if (BossManager.Instance.listitem.Contains(BossManager.Instance.countdown)) {
				int id_item = Random.Range(0, 3);
				GameObject item = Instantiate(GamePlayManager.Instance.items[id_item], transform.position, Quaternion.identity) as GameObject;
				LeanTween.move(item, GamePlayManager.Instance.go_player.transform.position, 0.5f).setDelay(1.6f).setOnComplete(()=>{
					Player.Instance.ChangeItems(id_item);
					Destroy(item);
				});
			}
			//coin random
			if(!isdie) {
				// The coin flies to the player and adds 1 to 6 points. A kill by contact with the
				// player gives no coin.
				GameObject coin = ManagerPool.Instance.AddPool(GamePlayManager.Instance.go_coin, transform.position, Pool.Coin);
				// Returning here also skips the deactivation below.
				if(coin == null) return;
				int coinvalue = UnityEngine.Random.Range(1, 7);
				coin.GetComponentInChildren<TextMesh>().text = string.Format("+{0}", coinvalue);
				LeanTween.move(coin, GamePlayManager.Instance.go_player.transform.position, 0.5f).setDelay(0.6f).setOnComplete(()=>{
					GamePlayManager.Instance.Score+=coinvalue;
					coin.SetActive(false);
				});
			}
			// With die unset, the boss vanishes at once and leaves a pooled effect, tinted red for
			// contact kills. With die set, a Die receiver handles the exit.
			if(!die) {
				gameObject.SetActive(false);
				GameObject pool = ManagerPool.Instance.AddPool(GamePlayManager.Instance.go_hieuungno, transform.position, Pool.Coin);
				pool.GetComponent<SpriteRenderer>().color = isdie ? Color.red : Color.white;
			} else SendMessage("Die", SendMessageOptions.DontRequireReceiver);
		} else {
			// Shows a hit effect at the bullet position. The (10,10) marker passed by
			// OnTriggerStay2D suppresses it for continuous damage.
			if(!isdie & pos != new Vector3(10,10)) {
				ManagerPool.Instance.AddPool(GamePlayManager.Instance.go_danno, pos, Pool.Coin);	
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		Vector3 pos = other.transform.position;
		// Any bullet except boss bullets deals 10 damage. bullet2 stays active and passes through.
		if(other.tag.Contains("bullet") && other.tag != "bulletboss") {
			CheckHealth(10, pos);
			if(other.tag != "bullet2") other.gameObject.SetActive(false);
		}

		if(other.gameObject.tag == "collider_player") {
			// Touching the player collider kills the boss and costs the player 8 to 13 health.
			CheckHealth(0, pos, true);
			GamePlayManager.Instance.Health -= UnityEngine.Random.Range(8, 14);
		}
	}
	void OnTriggerStay2D(Collider2D other) {
		if(other.tag == "bullet2") {
			CheckHealth(1, new Vector3(10,10));
		}
	}

	void OnDisable() {
		BossManager.Instance.total_boss --;
		BossManager.Instance.total_boss = Mathf.Max(0, BossManager.Instance.total_boss);
		if(BossManager.Instance.total_boss == 0) GamePlayManager.Instance.SendMessage("SetStateGame", StateGame.NextLevel, SendMessageOptions.DontRequireReceiver);
	}
}
