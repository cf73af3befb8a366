/*
 * Boss that walks left until x reaches -2, then switches its Animator to state 3. After that,
 * ChangeState and Die set the Animator states. Shoot, Chem and DeactiveBoss act on the game when
 * they are called.
 */
using UnityEngine;

public class Boss4 : Boss {

	private Animator animator;
	private Rigidbody2D rigid;
	public GameObject bullet;
	public Transform gun;
	private bool move = true;


	void Awake () {
		animator = GetComponent<Animator>();
		rigid = GetComponent<Rigidbody2D>();
	}
	
	void Update () {
		if(move) {
			transform.position += Vector3.left * Time.deltaTime * 0.2f * speed;
			if(transform.position.x <= -2) {
				move = false;
				animator.SetInteger("state", 3);
			}
		}
		// In state 0 it is pushed left by physics at 0.4 units per second.
		if(animator.GetInteger("state") == 0) {
			rigid.velocity = - Vector2.right * 0.4f;
		}
	}

	internal void ChangeState(int value) {
		int id_state = 0;
		// For value 0, a Range(0,3) roll of 2 (one chance in three) returns without a change;
		// otherwise it picks state 1 or 2 evenly. Any other value sets state 0 and resumes
		// walking.
		if(value == 0) {
			if(Random.Range(0, 3) > 1) return;
			id_state = Random.Range(0, 2) == 1 ? 1 : 2;
		}
		move = id_state == 0;
		animator.SetInteger("state", id_state);
	}

	internal void Shoot ()
	{
		GameObject b = ManagerPool.Instance.AddPool(bullet, gun.position, Pool.BulletBoss);
		b.transform.localScale = new Vector3(-1, 1, 1);
		// Mirrored on X and fired left at 4 units per second.
		b.GetComponent<Rigidbody2D>().velocity = Vector3.left * 4f;
	}

	public void Chem() {
		GamePlayManager.Instance.Health -= 5;
	}

	void Die() {
		animator.SetInteger("state", 4);
	}

	internal void DeactiveBoss ()
	{
		gameObject.SetActive(false);
	}
}
