/*
 * Aims and fires the player's weapon while the mouse button is held in the Play state. Update
 * rotates the parent toward the target object and starts FireBullet each frame. The stop_fire flag
 * lets only one coroutine act at a time, and that coroutine picks the firing mode from
 * GamePlayManager._gun. Gun2 keeps a bullet2 object active until release instead of spawning
 * shots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Gun : MonoBehaviour {
	public GameObject bullet1;
	public GameObject bullet2;
	public GameObject bullet3;
	public GameObject target;
	private bool fire;
	private bool stop_fire;
	public Sprite[] taysungs;
	private SpriteRenderer tay;
	private bool wait;
	public float countdown = 0.3f;
	internal float timeload = 0.2f;

	void Start () {
		tay = transform.parent.GetComponent<SpriteRenderer>();
	}

	public void FireBullet3() {
		tay.sprite = taysungs[2];
		// Five shots fan out: i-2 shifts each direction upward by -0.2 to 0.2 before normalizing,
		// and every shot leaves at speed 5.
		for(int i = 0; i < 5; i++) {
			GameObject ball3 = ManagerPool.Instance.AddPool(bullet3, transform.position, Pool.BulletPlayer);
			ball3.transform.localRotation = transform.parent.localRotation;
			if(ball3.GetComponent<Rigidbody2D>()) {
				Rigidbody2D rigid = ball3.GetComponent<Rigidbody2D>();
				rigid.velocity = (((target.transform.position - ball3.transform.position).normalized + Vector3.up * (i-2) * 0.1f) * (2 +  i/2f) ).normalized * 5;
			}
		}
    }

	public void FireBullet1() {
		tay.sprite = taysungs[0];
		GameObject ball = ManagerPool.Instance.AddPool(bullet1, transform.position, Pool.BulletPlayer);
		ball.transform.localRotation = transform.parent.localRotation;
		if(ball.GetComponent<Rigidbody2D>()) {
			Rigidbody2D rigid = ball.GetComponent<Rigidbody2D>();
			rigid.velocity = (target.transform.position - ball.transform.position).normalized * 5;
		}
	}

	public void FireBullet2(bool activate) {
		if(activate) {
			tay.sprite = taysungs[1];
		}
		bullet2.SetActive(activate);
		bullet2.transform.GetChild(0).gameObject.SetActive(activate);
	}

	void Update () {
		// Release is handled before the state check, so the beam and firing stop even while a
		// dialog is open.
		if(Input.GetMouseButtonUp(0)) {
			FireBullet2(false);
			fire = false;
			stop_fire = true;
		}
		if(GamePlayManager.Instance._state != StateGame.Play) return; //neu co dialog
		if(Input.GetMouseButtonDown(0)) {
			fire = true;
			stop_fire = false;
		}

		// Extra coroutines started while stop_fire is set exit at their first check.
		if(fire) StartCoroutine(FireBullet()); 
		else return;
		Vector2 pos = transform.position;
		Vector2 dir = (pos - (Vector2)target.transform.position).normalized;
		// Subtracting 180 turns the target-to-gun angle into the gun-to-target angle.
		float z = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 180;
		transform.parent.localRotation = Quaternion.AngleAxis(z, Vector3.forward);
	}

	IEnumerator FireBullet () {
		if(!fire || stop_fire) yield break;
		// Set before waiting, so frames during the wait queue no more shots.
		stop_fire = true;
		switch(GamePlayManager.Instance._gun) {
			case ChangeGun.Gun1 :
				yield return new WaitForSeconds(timeload);
				// Gun1 shots come 0.2 + 0.2 = 0.4 seconds after the coroutine starts. IsInvoking
				// blocks a second pending shot.
				if(!IsInvoking("FireBullet1")) Invoke("FireBullet1", 0.2f);
				break;
			case ChangeGun.Gun2 :
				FireBullet2(true);
				break;
			case ChangeGun.Gun3 :
				yield return new WaitForSeconds(1.5f);
				// Gun3 volleys come 1.5 + 1 = 2.5 seconds after the coroutine starts.
				if(!IsInvoking("FireBullet3")) Invoke("FireBullet3", 1f);
				break;
		}
		stop_fire = false;
	}
}
