/*
 * Spawns pooled bosses on a timer. Awake sets how many boss types the saved level unlocks, and
 * Start sets the wave size and the item drop points. LoadBoss then spawns one random unlocked type
 * every two seconds, after a four-second delay, until the countdown runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BossManager : MonoBehaviour {

	public static BossManager Instance;
	public GameObject[] ListBoss;
	public GameObject[] ListBossEnable;
	public int total_boss;
	public int countdown;
	private int limit = 3;
	private Vector3 pos_init = new Vector3(7, -1.5f);

	public List<int> listitem = new List<int>();
	void Awake() { Instance = this;
		int level = PlayerPrefs.GetInt(Global._pf_current_level);
		// Level 3 allows the first 3 entries of ListBoss and level 12 allows 5, so ListBoss must
		// hold at least that many.
		if(level <= 4) limit = 3;
		else if(level <=9) limit = 4;
		else if(level <=11) limit = 4;
		else if(level <=15) limit = 5;
		else if(level <=21) limit = 6;
		else limit = 7;
	}

	void Start () {
		// Level 5 gives 30 bosses. Boss.OnDisable counts total_boss down to trigger the next
		// level.
		total_boss = 20 + GamePlayManager.Instance.level * 2;
		countdown = total_boss;
		for(int i = 0; i < Random.Range(1,4); i++ ) {
			if(!listitem.Contains(i)) {
				// Drop points are countdown values from 3 to total_boss-4. Boss.CheckHealth
				// compares them with countdown when a boss dies.
				listitem.Add(Random.Range(3, total_boss-3));
			}
		}
		ListBossEnable = new GameObject[limit];
		for(int i = 0; i < limit; i++) {
			ListBossEnable[i] = ListBoss[i];
		}
		GamePlayManager.Instance.loadboss = true;
		InvokeRepeating("LoadBoss", 4, 2);
	}

	void LoadBoss() {
		countdown --;
		// countdown keeps falling below zero after spawning stops, but no more bosses appear.
		if(countdown < 0) {
			return;
		}
		GameObject boss_active = ManagerPool.Instance.AddPool(ListBossEnable[Random.Range(0, limit)], pos_init + Vector3.right * Random.Range(0, 2f), Pool.Boss);
		if(boss_active.GetComponent<Boss4>()) boss_active.transform.localScale = new Vector3(-1,1,1);
	}
}
