// The engine's part that the game's scene would do: the objects and prefabs that the scripts look
// up, built in code. No art: blank textures and silent audio sources stand in for it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prefabs are built before whatever refers to them: the item before Explosion2, the explosions and
/// bullets before the ships, the ships before the waves, and the player and bgm before Manager
/// reads them.
/// </summary>
public static class GameScene {
	/// <summary>
	/// Sets both the number of background textures and the number of bgm audio sources, one per
	/// stage; the waves table below also has three stages.
	/// </summary>
	public const int StageCount = 3;

	/// <summary>Empties the scene and builds it anew: the title shows, as when the game starts.</summary>
	public static void Build() {
		// Without this a second Build would leave the first scene's objects, invokes and
		// coroutines in the engine beside the new ones.
		Engine.Clear();

		// Prefab takes the object and its children out of Engine's object list, so nothing here
		// starts, updates or is found by name; only copies made from it take part.
		GameObject explosion = Prefab(Make("Explosion"), (Explosion e) => { });
		Animate(explosion);
		// Spaceship is added after Prefab returns, which still works: Prefab returns the same
		// object, and later copies take every component it has by then.
		GameObject item = Prefab(Body(Make("Item", null, "Item"), 0.5f, 0.5f), (Item i) => i.itemType = 1);
		item.AddComponent<Spaceship>().speed = 1.5f;
		// Needs item built first, since its set-up stores that prefab.
		GameObject explosion2 = Prefab(Make("Explosion2"), (Explosion2 e) => e.item = item);
		Animate(explosion2);

		// One shot at angle 0 on the enemy bullet layer, with speed -5, power 1 and bstay 0; every
		// ship below shares it except the torret.
		GameObject enemyBullet = Bullet("EnemyBullet", "Bullet (Enemy)", -5, 1, 0, 0f);
		// A single body on the enemy bullet layer rather than a Bullet holder with shots;
		// Enemy_torret fires this instead of enemyBullet.
		GameObject missile = Prefab(Body(Make("Missile", null, "Bullet (Enemy)"), 0.3f, 0.6f), (Missile m) => {
			m.explosion = explosion; m.speed = -4; m.hp = 2;
		});
		missile.AddComponent<Animator>();
		// A box without Rigidbody2D: in Engine.Physics it meets only colliders that have a body,
		// such as ships and shots.
		GameObject enemyShield = Prefab(Box(Make("EnemyShield", null, "Shield"), 1.5f, 0.4f), (Shield s) => { s.explosion = explosion; s.hp = 5; });
		enemyShield.AddComponent<Animator>();

		// Enemies: one of every type, each with its muzzles.
		Func<int, GameObject> enemy = type => Ship("Enemy", "Enemy", 1.5f, 1.5f, enemyBullet, explosion, (Enemy e) => { e.shottype = type; e.hp = 2; }, "shotPosition");
		// Every call to enemy builds a separate prefab. small is the one with shottype 2 that ac
		// and boss take as container and that the daily list uses; the first wave calls enemy(2)
		// again and gets its own.
		GameObject small = enemy(2);
		// No muzzles, and explosion2, the explosion that holds the item prefab.
		GameObject enemy2 = Ship("Enemy2", "Enemy", 1.5f, 1f, enemyBullet, explosion2, (Enemy2 e) => { e.moveDistance = 1; e.moveChangeSecond = 1; });
		Func<int, GameObject> enemy3 = type => Ship("Enemy3", "Enemy", 1.5f, 1.5f, enemyBullet, explosion, (Enemy3 e) => e.shottype = type, "shotPosition");
		// Two initPosition muzzles: Ship puts both at (0.9, 0.5), so they sit on the same spot.
		GameObject ac = Ship("Enemy_ac", "Enemy", 1f, 1f, enemyBullet, explosion, (Enemy_ac e) => { e.hp = 10; e.container = small; }, "initPosition", "initPosition");
		// One initPosition at (0.9, 0.5) and one shotPosition at (0, -0.5).
		GameObject boss = Ship("Enemy_ac_boss", "Enemy", 1f, 1f, enemyBullet, explosion, (Enemy_ac_boss e) => { e.hp = 30; e.container = small; }, "initPosition", "shotPosition");
		GameObject seeker = Ship("Enemy_seeker", "Enemy", 1f, 1.5f, enemyBullet, explosion, (Enemy_seeker e) => e.hp = 2, "shotPosition");
		// Fires the missile prefab instead of enemyBullet.
		GameObject torret = Ship("Enemy_torret", "Enemy", 1f, 2f, missile, explosion, (Enemy_torret e) => e.hp = 3, "shotPosition");
		GameObject hitaway = Ship("Enemy_hitaway", "Enemy", 1.5f, 1f, enemyBullet, explosion, (Enemy_hitaway e) => { e.hp = 5; e.moveDistance = 2f; }, "shotPosition");
		// No muzzles and nothing set on its own script.
		GameObject itween = Ship("Enemy_itween", "Enemy", 1.5f, 1f, enemyBullet, explosion, (Enemy_itween e) => { });
		GameObject itween2 = Ship("Enemy_itween2", "Enemy", 2f, 1f, enemyBullet, explosion, (Enemy_itween2 e) => e.shotNum = 3, "shotPosition");
		// Each call makes its own prefab on the Enemy layer: Asteroid gets 3 hp and BigAsteroid 6.
		Func<string, int, GameObject> rock = (name, hp) => {
			GameObject a = Prefab(Body(Make(name, null, "Enemy"), 0.8f, 0.8f), (asteroid r) => { r.speed = 1.5f; r.hp = hp; r.explosion = explosion; });
			a.AddComponent<Animator>();
			return a;
		};
		GameObject asteroid = rock("Asteroid", 3), bigAsteroid = rock("BigAsteroid", 6);
		GameObject maker = Prefab(Make("AsteroidMaker"), (asteroidMaker m) => { m.asteroidPre = asteroid; m.numAsteroid = 3; });
		GameObject randomMaker = Prefab(Make("AsteroidMakerRandom"), (asteroidMakerRandom m) => { m.asteroidPre = new[] { asteroid, bigAsteroid }; m.numAsteroid = 2; });
		// A function, so each of the three daily makers in the third stage is its own prefab with
		// its own num.
		Func<int, GameObject> dailyMaker = num => Prefab(Make("AsteroidMakerDaily"), (asteroidMakerDaily m) => { m.stageNum = 1; m.num = num; });

		// The player: one bullet a level, more shots and power as it rises, and the two sub weapons.
		GameObject[] levels = Enumerable.Range(1, 6).Select(n => Bullet("Bullet" + n, "Bullet (Player)", 10, 1 + n / 4, 0,
			Enumerable.Range(0, n).Select(k => (k - (n - 1) / 2f) * 8f).ToArray())).ToArray();
		// Five shots fanned in 20-degree steps from -40 to 40, with speed 6, power 5 and bstay 1.
		GameObject bomb = Bullet("Bomb", "Bullet (Player)", 6, 5, 1, -40f, -20f, 0f, 20f, 40f);
		// On the Player layer with no body; enemyFlag false sets it apart from the enemy shield.
		GameObject shield = Prefab(Box(Make("Shield", null, "Player"), 1.2f, 0.4f), (Shield s) => { s.enemyFlag = false; s.hp = 3; });
		shield.AddComponent<AudioSource>();
		shield.AddComponent<Animator>();
		// Starts on the level 1 bullet. subWeapon lists the bomb first and the shield second, the
		// same order as the buttons in WeaponSwitch.
		GameObject player = Ship("Player", "Player", 5f, 0.2f, levels[0], explosion, (Player p) => p.subWeapon = new[] { bomb, shield });
		// levels[n-1] for level n fires n shots spread 8 degrees apart around 0: n = 3 gives -8,
		// 0, 8 and n = 2 gives -4, 4. Power is 1 + n / 4 in integer division, so 1 for levels 1 to
		// 3 and 2 for levels 4 to 6.
		player.GetComponent<Spaceship>().bullet2 = levels;
		// Two sources; Screen names a started sound by its object and its index among that
		// object's sources.
		player.AddComponent<AudioSource>();
		player.AddComponent<AudioSource>();
		player.transform.position = new Vector3(0f, -3f, 0f);

		// Stages and waves: every enemy type and every maker, the daily maker in a stage of its own.
		GameObject[][] waves = {
			new[] { Wave(enemy(0), -2.25f, enemy(1), -0.75f, enemy(2), 0.75f, enemy(3), 2.25f),
				Wave(enemy2, -2f, enemy3(0), -1f, enemy3(1), 1f, enemy2, 2f),
				Wave(maker, -1f, randomMaker, 1f) },
			new[] { Wave(ac, -1.5f, enemyShield, 0f, torret, 1.5f, seeker, 0f),
				Wave(hitaway, -2f, itween, -2f, itween2, 2f),
				Wave(boss, 0f) },
			new[] { Wave(dailyMaker(1), -1.5f, dailyMaker(2), 1.5f), Wave(dailyMaker(3), 0f) },
		};
		// One child StageN per entry of waves, in order, so stageList[0] is Stage0 with the first
		// three waves; the waves themselves are prefabs and not children of their stage.
		GameObject stages = Make("Stages");
		stages.AddComponent<stages>().stageList = waves.Select((w, n) => {
			GameObject stage = Make("Stage" + n, stages.transform);
			stage.AddComponent<stage>().waves = w;
			return stage;
		}).ToArray();
		// Sits at y 6, inside DestroyArea's box, which reaches y 7, and starts on the same array
		// that Stage0 holds.
		GameObject emitter = Make("Emitter", null, null, 0f, 6f);
		emitter.AddComponent<Emitter>().waves = waves[0];

		GameObject back = Make("Back");
		back.transform.localScale = new Vector3(6f, 10f, 1f);
		back.AddComponent<Renderer>();
		// Blank textures named stage0 to stage2; Screen prints the name of the one the Back
		// renderer shows.
		back.AddComponent<Background>().textures = Enumerable.Range(0, StageCount).Select(n => new Texture { name = "stage" + n }).ToArray();
		// A 7 by 14 box at the origin without a body, covering x from -3.5 to 3.5 and y from -7 to
		// 7; only things with a body meet it.
		Box(Make("DestroyArea", null, "DestroyArea"), 7f, 14f).AddComponent<DestroyArea>();
		// Three sources, one per stage; Screen reports the index of the one playing as the track.
		Sounds(Make("bgm"), StageCount).AddComponent<bgm>();
		Sounds(Make("Sound"), 4).AddComponent<soundManager>();
		Make("AESObject").AddComponent<AES>();
		// Twenty entries that cycle through five prefabs by n % 5: n = 7 gives small and n = 13 an
		// Enemy3. The small array is rebuilt for each n, so each Enemy3 entry is a separate
		// prefab.
		Make("DailyStageArray").AddComponent<GetStage>().enemyPreList = Enumerable.Range(0, 20)
			.Select(n => new[] { asteroid, bigAsteroid, small, enemy3(0), seeker }[n % 5]).ToArray();
		Make("AdMob").AddComponent<AdMobManager>();
		Make("Json").AddComponent<json>();
		Make("Pause").AddComponent<pause>();

		// The menus and the playing UI.
		Manager manager = Make("Manager").AddComponent<Manager>();
		manager.player = player;
		// Find sees only objects in the scene, so bgm and AdMob must be made above, and not as
		// prefabs.
		manager.BGM = GameObject.Find("bgm");
		manager.admob = GameObject.Find("AdMob");
		// Made with Make, not Panel: of the nine menus Screen lists, only this one starts active.
		manager.title = Make("Title");
		manager.StageSelect = Panel("StageSelect");
		manager.PauseUI = Panel("PauseUI");

		manager.scoreBoard = Panel("ScoreBoard");
		// Under scoreBoard, so it stays inactive along with the board until the board is shown.
		GameObject ranking = Make("Ranking", manager.scoreBoard.transform);
		GetDate getDate = ranking.AddComponent<GetDate>();
		getDate.RankPText = Text("RankPText", ranking);
		getDate.RankSText = Text("RankSText", ranking);
		getDate.scrollContent = Make("Content", ranking.transform);
		ScrollController scroll = getDate.scrollContent.AddComponent<ScrollController>();
		// Both rows are prefabs with three texts each; Screen prints a copied row's texts on one
		// line.
		scroll.nodeObj = Row("Row");
		scroll.nodeObj2 = Row("MyRow");

		manager.gameOver = Panel("GameOver");
		Faded("GameOverPanel", manager.gameOver);
		Text("currentHighScore", manager.gameOver);
		manager.ClearUI = Panel("Clear");
		Faded("ClearPanel", manager.ClearUI);
		Text("clearScore", manager.ClearUI);

		manager.sendScore = Panel("SendScore");
		manager.sendScore.AddComponent<sendscore>();
		Text("SendHighText", manager.sendScore);
		// NameInput is the object the type command finds in order to set its text.
		manager.sendScore.AddComponent<DBAccess>().inputField = Make("NameInput", manager.sendScore.transform).AddComponent<InputField>();

		manager.myScoreUI = Panel("MyScore");
		myScore mine = manager.myScoreUI.AddComponent<myScore>();
		mine.hsTx = Text("HsText", manager.myScoreUI);
		mine.dhsTx = Text("DhsText", manager.myScoreUI);
		mine.sTx = Text("SText", manager.myScoreUI);

		manager.playingUI = Panel("PlayingUI");
		Make("HPSlider", manager.playingUI.transform).AddComponent<Slider>().value = 10f;
		Text("LevelText", manager.playingUI);
		manager.subReady = Make("SubReady", manager.playingUI.transform);
		GameObject weapons = Sounds(Make("WeaponSwitch", manager.playingUI.transform), 1);
		// BombButton is made active and ShieldButton, a Panel, inactive, so at first only the bomb
		// button shows, matching the first sub weapon.
		weapons.AddComponent<switchWeaponButton>().buttonObj = new[] { Make("BombButton", weapons.transform), Panel("ShieldButton", weapons) };

		// Not under playingUI, so its high score texts stay active outside play; OwnScore, holding
		// ScoreText, starts inactive.
		GameObject scoreGUI = Make("Score GUI");
		Score score = scoreGUI.AddComponent<Score>();
		score.myGameObj = Panel("OwnScore", scoreGUI);
		score.text = Text("ScoreText", score.myGameObj);
		score.highscoreText = Text("HighScoreText", scoreGUI);
		score.highscoreDailyText = Text("DailyHighText", scoreGUI);
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to it; a null layer leaves
	/// the object's default.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, string layer = null, float x = 0f, float y = 0f) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0f);
		if (layer != null) go.layer = LayerMask.NameToLayer(layer);
		return go;
	}

	/// <summary>
	/// Inactive, so Engine skips the panel and its children: their scripts neither start nor update
	/// until it is shown.
	/// </summary>
	static GameObject Panel(string name, GameObject parent = null) {
		GameObject panel = Make(name, parent?.transform);
		panel.SetActive(false);
		return panel;
	}

	static Text Text(string name, GameObject parent) {
		return Make(name, parent.transform).AddComponent<Text>();
	}

	static void Faded(string name, GameObject parent) {
		GameObject panel = Make(name, parent.transform);
		panel.AddComponent<Image>();
		panel.AddComponent<fade>();
	}

	/// <summary>
	/// A prefab, so the three texts exist in the scene only in rows copied from it.
	/// </summary>
	static GameObject Row(string name) {
		GameObject row = Make(name);
		foreach (string child in new[] { "UserNameText", "UserScoreText", "UserRankText" }) Text(child, row);
		return Engine.Prefab(row);
	}

	/// <summary>
	/// Adds count sources in order; their index is what Screen reports.
	/// </summary>
	static GameObject Sounds(GameObject go, int count) {
		for (int i = 0; i < count; i++) go.AddComponent<AudioSource>();
		return go;
	}

	static GameObject Box(GameObject go, float width, float height) {
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return go;
	}

	/// <summary>
	/// A body lets this collider meet body-less ones such as DestroyArea and the shields.
	/// </summary>
	static GameObject Body(GameObject go, float width, float height) {
		go.AddComponent<Rigidbody2D>();
		return Box(go, width, height);
	}

	/// <summary>An explosion's clip, whose end event removes it.</summary>
	static void Animate(GameObject go) {
		// Animator adds each frame's deltaTime, so at 1/60 s a frame and a time scale of 1 the
		// clip ends after about 30 frames.
		Animator animator = go.AddComponent<Animator>();
		animator.clipLength = 0.5f;
		animator.clipEvent = "OnAnimationFinish";
	}

	/// <summary>
	/// setUp runs on the new component before Engine.Prefab takes the object out of the scene.
	/// </summary>
	static GameObject Prefab<T>(GameObject go, Action<T> setUp) where T : Component, new() {
		setUp(go.AddComponent<T>());
		return Engine.Prefab(go);
	}

	/// <summary>A bullet: a holder that leaves through DestroyArea, and one shot a direction, each on the layer given.</summary>
	static GameObject Bullet(string name, string layer, int speed, int power, int bstay, params float[] angles) {
		// The holder carries the Bullet script on the default layer. Each shot is a child body on
		// the given layer, turned by its angle, so Bomb has five shots and Bullet1 one.
		GameObject bullet = Body(Make(name), 0.2f, 0.4f);
		foreach (float angle in angles) {
			Body(Make("Shot", bullet.transform, layer), 0.2f, 0.4f).transform.localAngle = angle;
		}
		return Prefab(bullet, (Bullet b) => { b.speed = speed; b.power = power; b.bstay = bstay; });
	}

	/// <summary>
	/// A ship prefab: Spaceship, its own script, a body, an animator and its muzzles. An initPosition
	/// sits beside the ship, half a unit above its centre, so a container made in the frame the ship
	/// leaves DestroyArea still starts inside it.
	/// </summary>
	static GameObject Ship<T>(string name, string layer, float speed, float shotDelay, GameObject bullet, GameObject explosion, Action<T> setUp, params string[] muzzles) where T : Component, new() {
		GameObject ship = Body(Make(name, null, layer), 0.8f, 0.8f);
		Spaceship spaceship = ship.AddComponent<Spaceship>();
		spaceship.speed = speed;
		spaceship.shotDelay = shotDelay;
		spaceship.canShot = true;
		spaceship.bullet = bullet;
		spaceship.explosion = explosion;
		ship.AddComponent<Animator>();
		// initPosition goes to (0.9, 0.5) and any other muzzle to (0, -0.5), below the centre.
		foreach (string muzzle in muzzles) {
			bool beside = muzzle == "initPosition";
			Make(muzzle, ship.transform, null, beside ? 0.9f : 0f, beside ? 0.5f : -0.5f);
		}
		return Prefab(ship, setUp);
	}

	/// <summary>A wave: copies of the prefabs given, each followed by its x, in a row.</summary>
	static GameObject Wave(params object[] members) {
		GameObject wave = Make("Wave");
		// members alternate prefab and x. The x must be a boxed float, since an int such as 2
		// fails the cast, and an odd count runs past the end.
		for (int i = 0; i < members.Length; i += 2) {
			GameObject member = (GameObject)UnityEngine.Object.Instantiate((GameObject)members[i]);
			// Parenting before placing makes each x relative to the wave, which sits at the
			// origin.
			member.transform.SetParent(wave.transform, false);
			member.transform.localPosition = new Vector3((float)members[i + 1], 0f, 0f);
		}
		// Engine.Prefab walks the whole tree, so the copies just made leave the scene along with
		// their wave.
		return Engine.Prefab(wave);
	}
}
