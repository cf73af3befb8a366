using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The two scenes as plain data, built with the game's own classes; sprites and clips are blank named placeholders.
public static class Scenes {

	public static void Register () {
		Application.scenes = new (string, System.Action)[] { (IDScene.LevelSelect.ToString(), LevelSelect), (IDScene.GamePlay.ToString(), GamePlay) };
		Application.LoadLevel(0);
		Engine.Step();
	}

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		var go = new GameObject(name) { tag = tag };
		if(parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static Sprite[] Sprites (params string[] names) { return names.Select(n => new Sprite(n)).ToArray(); }
	static SpriteRenderer Draw (GameObject go, string sprite) { var r = go.AddComponent<SpriteRenderer>(); r.sprite = new Sprite(sprite); return r; }
	static GameObject Box (GameObject go, float width, float height) { go.AddComponent<Collider2D>().size = new Vector2(width, height); return go; }

	static void Sound () {
		var sound = Obj("SoundManager").AddComponent<SoundManager>();
		sound.btnclick = new AudioClip("btnclick");
		sound.napdan = new AudioClip("napdan");
		sound.sungno = new AudioClip("sungno");
	}

	static void LevelSelect () {
		Sound();
		var manager = Obj("LevelManager").AddComponent<LevelManager>();
		Sprite[] s = Sprites("button1", "button2", "button3", "button4", "daulau");
		(manager.button1, manager.button2, manager.button3, manager.button4, manager.daulau) = (s[0], s[1], s[2], s[3], s[4]);
		manager.select = Obj("Select");
		manager.select.AddComponent<RectTransform>();
		manager.select.AddComponent<Image>().sprite = new Sprite("select");
		GameObject content = Obj("Content");
		manager.content = content.transform;
		for(int i = 1; i <= 25; i++) {
			GameObject go = Obj("Level" + i, content, (i - 1) * 80, 0);
			go.AddComponent<Image>();
			go.AddComponent<Button>();
			var level = go.AddComponent<ButtonLevel>();
			level.level = i;
			level.daulau = i % 5 == 0;
			Obj("Text", go).AddComponent<Text>();
			if(level.daulau) Obj("Skull", go).AddComponent<Image>();
		}
	}

	static GameObject Effect (string name, GameObject parent) {
		GameObject go = Obj(name, parent, tag: name);
		Draw(go, name);
		var animator = go.AddComponent<Animator>();
		animator.length = 0.5f;
		animator.events[0] = new (string, object)[] { ("SetActivate", null) };
		go.AddComponent<Deactivate>();
		return go;
	}

	static GameObject Shot (string name, GameObject parent, string tag) {
		GameObject go = Box(Obj(name, parent, tag: tag), 0.3f, 0.3f);
		Draw(go, name);
		go.AddComponent<Rigidbody2D>();
		return go;
	}

	static GameObject Boss (GameObject parent, int kind, GameObject bullet) {
		GameObject go = Obj("Boss" + kind, parent, tag: "boss" + kind);
		Draw(go, "boss" + kind);
		Boss boss;
		if(kind == 4) {
			var boss4 = go.AddComponent<Boss4>();
			(boss4.die, boss4.speed, boss4.full_health, boss4.bullet, boss4.gun) = (true, 4, 30, bullet, Obj("Gun", go, 1, 0.3f).transform);
			go.AddComponent<Animator>().events = new Dictionary<int, (string, object)[]> {
				[0] = new (string, object)[] { ("ChangeState", 0) },
				[1] = new (string, object)[] { ("Shoot", null), ("ChangeState", 1) },
				[2] = new (string, object)[] { ("ChangeState", 1) },
				[3] = new (string, object)[] { ("Chem", null) },
				[4] = new (string, object)[] { ("DeactiveBoss", null) } };
			go.AddComponent<Rigidbody2D>().drag = 10;
			Box(go, 1, 1.6f);
			boss = boss4;
		} else {
			boss = go.AddComponent<Boss1>();
			(boss.speed, boss.full_health) = (2, 20);
			Box(go, 1, 1.5f);
		}
		boss._boss = (Boss.BossName)kind;
		return go;
	}

	static GameObject Panel (string name, GameObject parent, bool scores, params ButtonManager[] buttons) {
		GameObject panel = Obj(name, parent);
		if(scores) {
			Obj("Score", panel).AddComponent<Text>();
			Obj("BestScore", panel).AddComponent<Text>();
		}
		foreach(ButtonManager b in buttons) {
			GameObject go = Obj(b.ToString().Substring(3), panel);
			go.AddComponent<Image>();
			go.AddComponent<Button>();
			go.AddComponent<ButtonGamePlay>()._button = b;
		}
		return panel;
	}

	static void GamePlay () {
		Obj("Main Camera").AddComponent<Camera>();
		Sound();
		GameObject prefabs = Obj("Prefabs");
		prefabs.SetActive(false);
		GameObject ui = Obj("GamePlayManager");
		var gm = ui.AddComponent<GamePlayManager>();
		gm.StatesGame = new[] {
			Panel("GameOverPanel", ui, true, ButtonManager.btnHome, ButtonManager.btnReplay),
			Panel("NextLevelPanel", ui, true, ButtonManager.btnHome, ButtonManager.btnNext),
			Panel("PausePanel", ui, false, ButtonManager.btnHome, ButtonManager.btnPlay) };
		gm.go_target = Obj("Target", ui);
		gm.go_target.AddComponent<Target>();
		Draw(gm.go_target, "target");
		Draw(Obj("Soi", gm.go_target), "soi");
		gm.go_coin = Obj("Coin", prefabs, tag: "coin");
		Obj("Value", gm.go_coin).AddComponent<TextMesh>();
		gm.go_hieuungno = Effect("HieuUngNo", prefabs);
		gm.go_danno = Effect("DanNo", prefabs);
		(gm.txt_score, gm.txt_level, gm.txt_health) = (Obj("ScoreText", ui).AddComponent<Text>(), Obj("LevelText", ui).AddComponent<Text>(), Obj("HealthText", ui).AddComponent<Text>());
		gm.btn_pause = Obj("Pause", ui).AddComponent<Button>();
		gm.items = new[] { 1, 2, 3 }.Select(i => { GameObject item = Obj("Item" + i, prefabs, tag: "item"); Draw(item, "item" + i); return item; }).ToArray();

		GameObject pool = Obj("ManagerPool");
		pool.AddComponent<ManagerPool>();
		foreach(string child in new[] { "BulletPlayer", "Coin", "Boss", "BulletBoss" }) Obj(child, pool);
		gm.managerpool = pool;
		GameObject bossBullet = Shot("BossBullet", prefabs, "bulletboss");
		Obj("BossManager").AddComponent<BossManager>().ListBoss = new[] { 1, 4, 2, 3, 5, 6, 7 }.Select(k => Boss(prefabs, k, bossBullet)).ToArray();

		GameObject cart = Box(Obj("XeNgua", null, -12, -1.5f, "Player"), 3, 1.5f);
		Draw(cart, "xe");
		cart.AddComponent<AudioSource>();
		cart.AddComponent<XeNgua>().banhxe = new[] { -1f, 1f }.Select(x => { GameObject wheel = Obj("BanhXe", cart, x, -0.7f); wheel.AddComponent<BanhXe>(); Draw(wheel, "banhxe"); return wheel; }).ToArray();
		Box(Obj("Bumper", cart, tag: "collider_player"), 0.3f, 1.5f);
		GameObject arm = Obj("Arm", cart, 0.5f, 0.5f);
		var player = Obj("Player").AddComponent<Player>();
		(player.sprite_taysung, player.Guns) = (Draw(arm, "taysung1"), Sprites("gun1", "gun2", "gun3"));
		var gun = Obj("Gun", arm, 1.2f, 0).AddComponent<Gun>();
		(gun.bullet1, gun.bullet3, gun.target, gun.taysungs) = (Shot("Bullet1", prefabs, "bullet1"), Shot("Bullet3", prefabs, "bullet3"), gm.go_target, Sprites("taysung1", "taysung2", "taysung3"));
		gun.bullet1.AddComponent<Bullet1>();
		gun.bullet3.AddComponent<Bullet1>();
		gun.bullet2 = Box(Obj("Beam", arm, 4, 0, "bullet2"), 3, 1);
		Draw(gun.bullet2, "beam");
		Draw(Obj("BeamEnd", gun.bullet2, 2, 0), "beamend");
		gun.bullet2.SetActive(false);
		(gm.go_player, gm.taysung) = (cart, arm.transform);

		var bg = Obj("BgManager").AddComponent<BgManager>();
		bg.Maps = new[] { 0, 1, 2 }.Select(i => { GameObject map = Obj("Map" + i, prefabs, tag: "map"); Draw(map, "map" + i); return map; }).ToArray();
		(bg.bg, bg.mattrang) = (Obj("Bg"), Obj("MatTrang", null, 0, -3.5f));
		(bg.sprite_bg, bg.sprite_mattrang) = (Sprites("bg0", "bg1", "bg2"), Sprites("mattrang0", "mattrang1", "mattrang2"));
		Draw(bg.bg, "bg");
		Draw(bg.mattrang, "mattrang");
		foreach(var (x, y, w, h) in new[] { (-9.5f, 0f, 1f, 12f), (9.5f, 0f, 1f, 12f), (0f, 5.5f, 20f, 1f), (0f, -5.5f, 20f, 1f) })
			Box(Obj("BgCollider", null, x, y), w, h).AddComponent<BgCollider>();
	}
}
