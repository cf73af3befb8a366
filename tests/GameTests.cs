/*
 * Tests drive the program by text commands passed one at a time to Program.Command, and check the
 * objects, saved preferences and console output that result. Each test first points PlayerPrefs at
 * a fresh temporary file, resets time scale, mouse state and the random source, and registers the
 * scenes. The game's singletons, Engine.objects and the console are shared static state, so the
 * assembly attribute stops tests from running in parallel. Play saves a level number before
 * loading scene 1, and the helper methods read back the last active object with a given name.
 */
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as the example does, with its own saved data, and drives frames and input.
public class GameTests {
	/// <summary>
	/// Collects all console output. Run reads only what was added after its own start, so each call
	/// returns just the output of its own commands.
	/// </summary>
	StringWriter output = new StringWriter();
	GamePlayManager gm { get { return GamePlayManager.Instance; } }

	public GameTests () {
		// The temporary file is deleted straight away, so the path names a file that does not yet
		// exist when the test starts.
		PlayerPrefs.path = Path.GetTempFileName();
		File.Delete(PlayerPrefs.path);
		(Time.timeScale, Input.mouseHeld, UnityEngine.Random.source) = (1, false, new System.Random(1));
		System.Console.SetOut(output);
		Scenes.Register();
	}

	string Run (string commands) {
		int start = output.ToString().Length;
		// Commands are split on ';' with no trimming, so they must be written without spaces
		// around the separators.
		foreach(string c in commands.Split(';')) Program.Command(c);
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// Returns the last active match in Engine.objects, or null when there is none. Several tests
	/// use that null to assert that an object has gone.
	/// </summary>
	static GameObject Find (string name) { return Engine.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy); }
	static int Count (string name) { return Engine.objects.Count(o => o.name == name && o.activeInHierarchy); }
	static string Label (string name) { return Find(name).GetComponentInChildren<Text>().text; }
	/// <summary>
	/// A UI Image is read first and a SpriteRenderer is used only when there is no Image; a missing
	/// sprite gives a null name.
	/// </summary>
	static string Sprite (string name) { return (Find(name).GetComponent<Image>()?.sprite ?? Find(name).GetComponent<SpriteRenderer>().sprite)?.name; }

	void Play (int level = 1) {
		// The level is saved before scene 1 loads, so the loaded scene can read it; the short wait
		// lets the scene start.
		PlayerPrefs.SetInt(Global._pf_current_level, level);
		Application.LoadLevel(1);
		Run("wait 0.1");
	}

	/// <summary>
	/// The boss argument is an index into ListBoss. The default y of -1.5 matches the height the
	/// ram test uses for the cart.
	/// </summary>
	GameObject Spawn (int boss, float x, float y = -1.5f) { return ManagerPool.Instance.AddPool(BossManager.Instance.ListBoss[boss], new Vector3(x, y), Pool.Boss); }

	[Fact]
	public void LevelSelectStartsUnlockedLevel () {
		// Level2 is clicked while still locked, and the output must report that nothing happened.
		// Level1 is then clicked twice.
		string o = Run("click Level2;click Level1;click Level1");
		Assert.Equal(("1", "", false), (Label("Level1"), Label("Level2"), Find("Level2").GetComponent<Button>().enabled));
		Assert.Contains("click Level2 does nothing", o);
		Assert.Equal(new Vector2(60, 60), Find("Select").GetComponent<RectTransform>().sizeDelta);
		// (.|\n)* lets the match cross line breaks, so the output only has to contain btnclick
		// somewhere before napdan.
		Assert.Matches("btnclick(.|\n)*napdan", o);
		Run("wait 2.1");
		Assert.Equal((1, 1), (Application.loadedLevel, PlayerPrefs.GetInt(Global._pf_current_level)));
	}

	[Fact]
	public void GamePlayStartsAndCartSlidesIn () {
		Play();
		Assert.Equal(("Level 01", "100%", "bg1"), (Label("LevelText"), Label("HealthText"), Sprite("Bg")));
		Run("wait 7");
		// The precision of 2 compares the two values after rounding to two decimal places.
		Assert.Equal(-2.8f, Find("XeNgua").transform.position.x, 2);
		Run("wait 1");
		Assert.True(Find("Map1(Clone)").transform.localPosition.x < -1);
	}

	[Fact]
	public void AimShowsCrosshairAndFires () {
		Play();
		string o = Run("wait 7;mouse 900 200;down;wait 1");
		Assert.Equal(7.78f, Find("Target").transform.position.x, 1);
		GameObject bullet = Find("Bullet1(Clone)");
		Assert.Equal("BulletPlayer", bullet.transform.parent.gameObject.name);
		Assert.True(bullet.GetComponent<Rigidbody2D>().velocity.x > 4.9f);
		Assert.Contains("sound sungno", o);
		Run("up;mouse 420 240;down");
		Assert.Null(Find("Target"));
		// Weapons are switched by setting _gun directly, not through input.
		gm._gun = ChangeGun.Gun2;
		Run("up;mouse 900 200;down");
		Assert.NotNull(Find("BeamEnd"));
		Run("up");
		Assert.Null(Find("Beam"));
		gm._gun = ChangeGun.Gun3;
		Run("down;wait 2.6");
		Assert.Equal(5, Count("Bullet3(Clone)"));
	}

	[Fact]
	public void BossesSpawnByLevelLimits () {
		Play();
		Run("wait 3.8");
		Assert.Equal(0, Find("Boss").transform.childCount);
		Run("wait 2.2");
		Assert.Equal(2, Find("Boss").transform.childCount);
		Assert.InRange(Find("Boss").transform.GetChild(1).position.x, 7, 9);
		// Each pair gives a level and its expected count of enabled boss types. total_boss is
		// expected to be 20 + 2 × level, so level 9 gives 38.
		foreach(var (level, limit) in new[] { (4, 3), (9, 4), (11, 4), (15, 5), (21, 6), (22, 7) }) {
			Play(level);
			Assert.Equal((limit, 20 + 2 * level), (BossManager.Instance.ListBossEnable.Length, BossManager.Instance.total_boss));
		}
		// Lowering countdown to 1 before a ten-second wait must leave exactly one child under
		// Boss.
		BossManager.Instance.countdown = 1;
		Run("wait 10");
		Assert.Equal(1, Find("Boss").transform.childCount);
	}

	[Fact]
	public void ShotBossGivesCoinToScore () {
		Play();
		Run("wait 7;mouse 900 200;down;wait 3");
		Assert.True(gm.score > 0);
		Assert.Equal(gm.score.ToString(), Label("ScoreText"));
	}

	[Fact]
	public void BossHealthBranches () {
		Play();
		Boss boss = Spawn(0, 3, 2).GetComponent<Boss>();
		// After these two hits the test expects Health 9 and one DanNo clone. A further 10 damage
		// then takes the health past zero.
		boss.CheckHealth(10, Vector3.zero);
		boss.CheckHealth(1, new Vector3(10, 10));
		Assert.Equal((9f, 1), (boss.Health, Count("DanNo(Clone)")));
		boss.CheckHealth(10, Vector3.zero);
		Assert.Equal((false, "white", 1), (boss.gameObject.activeSelf, Color(), Count("Coin(Clone)")));
		Run("wait 1.2");
		// Spawning again returns the same deactivated object, which shows that the pool reuses it.
		Assert.Equal(Spawn(0, 3, 2), boss.gameObject);
		// With the third argument true, the test expects a red explosion and no coin. The earlier
		// coin no longer counts because it is inactive after the wait.
		boss.CheckHealth(0, Vector3.zero, true);
		Assert.Equal(("red", 0), (Color(), Count("Coin(Clone)")));
		Boss4 boss4 = Spawn(1, 3, 2).GetComponent<Boss4>();
		// With total_boss set to 1, killing this boss is expected to switch the state to NextLevel
		// after about a second.
		BossManager.Instance.total_boss = 1;
		boss4.CheckHealth(100, Vector3.zero);
		boss4.CheckHealth(10, Vector3.zero);
		Assert.Equal((4, 1), (boss4.GetComponent<Animator>().GetInteger("state"), Count("Coin(Clone)")));
		Run("wait 1.1");
		Assert.Equal((false, StateGame.NextLevel), (boss4.gameObject.activeSelf, gm._state));
	}

	/// <summary>
	/// Only a green channel of exactly 1 reads as white; any other value reads as red.
	/// </summary>
	string Color () { return Find("HieuUngNo(Clone)").GetComponent<SpriteRenderer>().color.g == 1 ? "white" : "red"; }

	[Fact]
	public void Boss4StopsAndFightsInMelee () {
		Play();
		Boss4 boss = Spawn(1, -1).GetComponent<Boss4>();
		Animator animator = boss.GetComponent<Animator>();
		Run("wait 2");
		Assert.Equal((3, -2f), (animator.GetInteger("state"), (float)System.Math.Round(boss.transform.position.x)));
		float health = gm.Health;
		Run("wait 1");
		// One more second of melee contact is expected to cost the cart 5 health.
		Assert.Equal(health - 5, gm.Health);
		boss.Shoot();
		Assert.Equal(-4, Find("BossBullet(Clone)").GetComponent<Rigidbody2D>().velocity.x);
		boss.ChangeState(1);
		Assert.Equal(0, animator.GetInteger("state"));
	}

	[Fact]
	public void RamsAndBossBulletsHurtCart () {
		Play();
		Run("wait 7.5");
		GameObject boss = Spawn(0, -2.8f);
		Run("wait 0.05");
		Assert.InRange(gm.Health, 87, 92);
		Assert.Equal((false, "red"), (boss.activeSelf, Color()));
		float health = gm.Health;
		// The first shot is placed on the cart, and the second is cloned from it at x 9.5. The
		// test expects a drop of 3 health, both bullets gone and the boss at the edge still
		// active.
		GameObject shot = ManagerPool.Instance.AddPool(BossManager.Instance.ListBoss[1].GetComponent<Boss4>().bullet, new Vector3(-3, -1.5f), Pool.BulletBoss);
		ManagerPool.Instance.AddPool(shot, new Vector3(9.5f, 0), Pool.BulletBoss);
		GameObject bullet = ManagerPool.Instance.AddPool(gm.taysung.GetChild(0).GetComponent<Gun>().bullet1, new Vector3(9.5f, 0), Pool.BulletPlayer);
		GameObject edge = Spawn(0, 9.5f, 0);
		Run("wait 0.05");
		Assert.Equal((health - 3, false, false, true), (gm.Health, shot.activeSelf, bullet.activeSelf, edge.activeSelf));
	}

	[Fact]
	public void PausePlayAndEscapeHome () {
		Play();
		Run("click Pause");
		// While paused, time scale is expected to be 0, and it returns to 1 after Play is clicked.
		Assert.Equal((true, 0f), (Find("PausePanel") != null, Time.timeScale));
		Run("wait 0.1;click Play");
		Assert.Equal((null, 1f), (Find("PausePanel"), Time.timeScale));
		// The first Escape pauses the game and the second returns to scene 0.
		Run("key Escape");
		Assert.Equal(StateGame.Pause, gm._state);
		Run("key Escape;wait 0.2");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void HealthScoreAndItemRules () {
		Play();
		gm.Health = 150;
		// Health is capped at 100. The label truncates 73.6 to "73%", a health of 0.5 still leaves
		// the state at Play, and a score of -5 is stored as 0.
		Assert.Equal(100, gm.Health);
		gm.Health = 73.6f;
		Assert.Equal("73%", Label("HealthText"));
		gm.Health = 0.5f;
		gm.Score = -5;
		Assert.Equal((StateGame.Play, "0%", 0), (gm._state, Label("HealthText"), gm.score));
		Player.Instance.ChangeItems(5);
		Assert.Equal("gun3", Sprite("Arm"));
	}

	[Fact]
	public void GameOverSavesBestAndSendsScore () {
		using var listener = new HttpListener();
		// The listener takes the place of the score server; rewriting 8080 to 18080 in url_up
		// sends the upload to it.
		listener.Prefixes.Add("http://localhost:18080/");
		listener.Start();
		var request = listener.GetContextAsync();
		Global.url_up = Global.url_up.Replace("8080", "18080");
		// A saved best of 5 must be replaced by the new score of 7.
		PlayerPrefs.SetInt(Global._pf_max_score, 5);
		Play();
		gm.Score = 7;
		gm.Health = -1;
		Assert.True(request.Wait(5000));
		// Closing the response lets the game's request complete.
		request.Result.Response.Close();
		Assert.Equal("/score?score=7&name=Player&device=" + SystemInfo.deviceUniqueIdentifier + "&email=&id=" + Global.id, request.Result.Request.RawUrl);
		Assert.Equal(("Score: 7", "Best Score: 7", 7), (Find("Score").GetComponent<Text>().text, Label("BestScore"), PlayerPrefs.GetInt(Global._pf_max_score)));
		Run("wait 0.1;click Replay;wait 0.1");
		Assert.Equal((1, StateGame.Play), (Application.loadedLevel, gm._state));
		// Zero health ends the game again, and clicking Home then returns to scene 0.
		gm.Health = 0;
		Run("wait 0.1;click Home;wait 0.3");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void NextLevelCarriesScoreAndUnlocks () {
		Play();
		gm.Score = 12;
		// With total_boss at 1, deactivating one spawned boss ends the level. The score of 12 must
		// carry over to level 2 and unlock the Level2 button.
		BossManager.Instance.total_boss = 1;
		Spawn(0, 5).SetActive(false);
		Assert.Equal("Score: 12", Find("Score").GetComponent<Text>().text);
		Run("wait 0.1;click Next;wait 0.1");
		Assert.Equal(("Level 02", "12"), (Label("LevelText"), Label("ScoreText")));
		Application.LoadLevel(0);
		Run("wait 0.1");
		Assert.Equal(("2", "button2"), (Label("Level2"), Sprite("Level2")));
	}

	[Fact]
	public void LevelButtonsFollowSavedMaxLevel () {
		// With a saved maximum of 6, Level6 uses button2 and Level7 uses button3. The second child
		// of a level button holds the skull image.
		PlayerPrefs.SetInt(Global._pf_max_level, 6);
		PlayerPrefs.SetInt(Global._pf_current_level, 2);
		Run("key Escape;wait 0.1");
		Assert.Equal(("button1", "button2", "button3", 6), (Sprite("Level1"), Sprite("Level6"), Sprite("Level7"), PlayerPrefs.GetInt(Global._pf_max_level)));
		Assert.Equal((false, true), (Skull("Level5"), Skull("Level10")));
		Run("click Level5");
		Assert.Equal(new Vector2(85, 85), Find("Select").GetComponent<RectTransform>().sizeDelta);
		// A drag of 300 must settle back near 0, and a drag of -1500 must settle near -701. The
		// Select scale must change while the content moves.
		Run("drag 300;wait 3");
		Assert.InRange(Find("Content").transform.localPosition.x, 0, 2);
		float scale = Find("Select").transform.localScale.x;
		Run("drag -1500;wait 3");
		Assert.InRange(Find("Content").transform.localPosition.x, -702, -700);
		Assert.NotEqual(scale, Find("Select").transform.localScale.x);
	}

	static bool Skull (string name) { return Find(name).transform.GetChild(1).GetComponent<Image>().enabled; }

	[Fact]
	public void SoundsPlayAtSavedVolume () {
		// With no saved value, the sound volume reads as 1.
		Assert.Equal(1, PlayerPrefs.GetFloat(Global._pf_sound));
		PlayerPrefs.SetFloat(Global._pf_sound, 0.5f);
		Assert.Contains("sound btnclick volume 0.5", Run("click Level1"));
		Play();
		Assert.Contains("sound sungno volume 0.5", Run("mouse 900 200;down;wait 1"));
	}

	[Fact]
	public void ManagerPoolReusesByTag () {
		Play();
		ManagerPool pool = ManagerPool.Instance;
		GameObject coin = pool.AddPool(gm.go_coin, Vector3.one, Pool.Coin);
		Assert.Equal(("Coin", Vector3.one), (coin.transform.parent.gameObject.name, coin.transform.position));
		coin.SetActive(false);
		// An inactive object is reused for the same prefab and tag, a different prefab under the
		// same tag gives a new object, and an undefined Pool value gives null.
		Assert.Equal(coin, pool.AddPool(gm.go_coin, Vector3.zero, Pool.Coin));
		Assert.NotEqual(coin, pool.AddPool(gm.go_danno, Vector3.zero, Pool.Coin));
		Assert.Null(pool.AddPool(gm.go_coin, Vector3.zero, (Pool)9));
	}
}
