// The game's scenes as the engine's scene files hold them, built in code for the stand-in engine:
// objects named as the scripts look them up, with the fields that the inspector sets.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>The current scene's prefabs, kept off-scene, by name.</summary>
	public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	public static void Register()
	{
		Host.scenes["Burst"] = Burst;
		Host.scenes["menu"] = Menu;
		Host.scenes["Demo"] = () => Shooter("Demo");
		Host.scenes["Survival"] = () => Shooter("Survival");
	}

	/// <summary>An enemy bullet that collides with target, facing back towards the shooter.</summary>
	public static void Hit(GameObject target)
	{
		GameObject bullet = (GameObject)Object.Instantiate(prefabs["Bullet"]);
		Host.Frame();
		bullet.SendMessage("OnCollisionEnter", new Collision(target, new ContactPoint(target.transform.position, new Vector3(0, 0, -1))));
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent)
			g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static TextMesh Text(string name, GameObject parent, string text = "")
	{
		TextMesh t = Obj(name, parent).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static UILabel Label(string name, GameObject parent = null)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	static ButtonEffect Button(string name, GameObject parent, MonoBehaviour handler, Material material)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<Renderer>().sharedMaterial = material;
		g.AddComponent<Collider>();
		ButtonEffect b = g.AddComponent<ButtonEffect>();
		b._delegate = handler;
		b.NormalColor = Color.white;
		b.ClickedColor = new Color(0.6f, 0.6f, 0.6f, 1);
		return b;
	}

	static Transform Wall(string name, GameObject parent, float y, float width, float height)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<Collider>();
		g.transform.localPosition = new Vector3(0, y, 0);
		g.transform.localScale = new Vector3(width, height, 1);
		return g.transform;
	}

	static GameObject MainCamera(Vector3 position)
	{
		GameObject g = Obj("Main Camera");
		g.tag = "MainCamera";
		g.transform.position = position;
		g.AddComponent<Camera>();
		g.AddComponent<AudioListener>();
		return g;
	}

	static void Burst()
	{
		MainCamera(new Vector3(0, 1, -10));
		Obj("Sound").AddComponent<SoundSingleTon>().btnClickSound = new AudioClip("click");
		var buttons = new Material("Button");

		GameObject main = Obj("MainScreen");
		MainScreen mainScreen = main.AddComponent<MainScreen>();
		Button("BtnPlay", main, mainScreen, buttons);
		TextMesh title = Text("Title", main, "BURST");
		title.gameObject.AddComponent<RandommizeColorText>().txtMesh = new[] { title };
		GameObject background = Obj("Background", main);
		background.AddComponent<Renderer>().sharedMaterial = new Material("Background");
		background.AddComponent<GenerateNewMaterialAndSetColor>().colorToSet = new Color(0.1f, 0.1f, 0.3f, 1);

		GameObject levels = Obj("LevelScreen");
		LevelScreen levelScreen = levels.AddComponent<LevelScreen>();
		levelScreen.mainScreen = main;
		mainScreen.levelScreen = levels;
		LevelUI ui = levelScreen.levelUI;
		ui.Btns = new Renderer[15];
		ui.textMesh = new TextMesh[15];
		ui.btnEffect = new ButtonEffect[15];
		var slot = new Material("Level");
		for (int i = 0; i < 15; i++)
		{
			ButtonEffect b = Button("LevelBtn_" + (i % 5 + 1), levels, levelScreen, slot);
			b.SendMyData = true;
			b.transform.localPosition = new Vector3(i % 5 * 2 - 4, 3 - i / 5 * 2, 0);
			ui.Btns[i] = b.renderer;
			ui.textMesh[i] = b.gameObject.AddComponent<TextMesh>();
			ui.btnEffect[i] = b;
		}
		foreach (string name in new[] { "Prev", "Next", "Home" })
			Button(name, levels, levelScreen, buttons);

		GameObject stage = Obj("StageScreen", null, false);
		StageGameOverScreen s = stage.AddComponent<StageGameOverScreen>();
		s.LevelNo = new[] { Text("LevelNo", stage) };
		s.Objective = new[] { Text("Objective", stage) };
		s.Score = new[] { Text("Score", stage) };
		s.GameState = new[] { Text("GameState", stage) };
		s.On = Obj("On", stage).transform;
		s.OnLocalPos = new Vector3(1, -3, 0);
		s.OffLocalPos = new Vector3(2, -3, 0);
		s.SoundOnCol = Button("SoundOn", stage, s, buttons).collider;
		s.SoundOffCol = Button("SoundOff", stage, s, buttons).collider;
		foreach (string name in new[] { "Proceed_txt", "Level", "MainMenu_txt" })
			Button(name, stage, s, buttons);
		s._levelScreen = levels;
		s.mainMenu = main;
		// The editor's gizmo pass imported the level data before the scene was saved.
		s.levelData = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "levelData.txt")));
		for (int i = 0; i < s.lvlScrData.Length; i++)
			s.lvlScrData[i] = new LevelScoreData();
		s.execute = true;
		stage.SendMessage("OnDrawGizmos");

		GameObject round = Obj("GamePlay", null, false);
		GameLogic game = round.AddComponent<GameLogic>();
		round.AddComponent<AudioSource>().clip = new AudioClip("music");
		game.myRoot = round;
		game.gameOverScr = stage;
		game.scoreTxt = Text("ScoreText", round);
		game.fadingScreenMat = new Material("Fade");
		Obj("FadingScreen", round).AddComponent<Renderer>().sharedMaterial = game.fadingScreenMat;
		GameObject bounds = Obj("Bounds", round);
		bounds.transform.localPosition = Vector3.up;
		game.boundsResize = bounds.AddComponent<BoundsResize>();
		game.boundsResize.Left = Wall("Left", bounds, 0, 0.1f, 20);
		game.boundsResize.Right = Wall("Right", bounds, 0, 0.1f, 20);
		Wall("Top", bounds, 5, 40, 0.1f);
		Wall("Bottom", bounds, -5, 40, 0.1f);
		GameObject sphere = Obj("Sphere", round);
		sphere.AddComponent<Renderer>().sharedMaterial = new Material("Ball");
		sphere.AddComponent<NeonBallController>();

		levelScreen.gameLogic = game;
		levelScreen.gameObj = stage;
		s.gamePlayObject = round;
	}

	static levelButton Entry(string name, GameObject parent, int levelNo, string scene, string prefs, params string[] children)
	{
		levelButton b = Obj(name, parent).AddComponent<levelButton>();
		b.levelNo = levelNo;
		b.levelToLoad = scene;
		b.stringHighscorepref = prefs + "_HS";
		b.stringHighHeadspref = prefs + "_HH";
		b.stringHighTimepref = prefs + "_HT";
		b.stringHighkillspref = prefs + "_HK";
		foreach (string child in children)
			Label(child, b.gameObject);
		return b;
	}

	static void Menu()
	{
		Obj("Menu").AddComponent<menuUI>();
		Entry("Level1", null, 1, "Demo", "Demo", "Label", "highScore", "highHeads", "lock");
		Entry("Level2", null, 2, "Demo", "Level2", "Label", "highScore", "highHeads", "lock");
		Entry("Survival", null, 0, "Survival", "Survival", "highTime", "highScore", "highHeads", "highKills").amISurvival = true;
		Obj("Hero").AddComponent<EquipItems>().itemIDs = new[] { 1, 2, 99 };
		InvDatabase items = Obj("ItemDatabase").AddComponent<InvDatabase>();
		items.items.Add(new InvBaseItem { id = 1, name = "Sword", minItemLevel = 1, maxItemLevel = 5 });
		items.items.Add(new InvBaseItem { id = 2, name = "Shield", minItemLevel = 3, maxItemLevel = 8 });
	}

	static GameObject Prefab(string name)
	{
		return prefabs[name] = Host.Prefab(new GameObject(name));
	}

	static void Shooter(string scene)
	{
		GameObject camera = MainCamera(Vector3.zero);
		dortatecUIHolder ui = Obj("God").AddComponent<dortatecUIHolder>();
		ui.isThisSurvival = scene == "Survival";
		ui.thisLevelName = scene;
		ui.health = 100;
		ui.timeForLevel = ui.isThisSurvival ? 0 : 300;
		ui.numberOfEnemies = ui.isThisSurvival ? 0 : 10;
		ui.levelPrefHighScoreString = scene + "_HS";
		ui.levelPrefHeadShotString = scene + "_HH";
		ui.survivalPrefHighScoreString = "Survival_HS";
		ui.survivalPrefHighHeadsString = "Survival_HH";
		ui.survivalPrefHighTimeString = "Survival_HT";
		ui.survivalPrefHighKillsString = "Survival_HK";
		ui.scoreLabel = Label("Score");
		ui.healthLabel = Label("Health");
		ui.timerLabel = Label("Timer");
		ui.enemyLabel = Label("Enemies");
		ui.headshotLabel = Label("Headshots");
		ui.totalscoreLabel = Label("TotalScore");
		ui.winPanel = Obj("WinPanel");
		ui.winLabel = Obj("WinLabel", ui.winPanel);
		ui.looseLabel = Obj("LoseLabel", ui.winPanel);
		ui.endScoreLabel = Label("EndScore", ui.winPanel);
		ui.endHealthLabel = Label("EndHealth", ui.winPanel);
		ui.level = Entry("NextLevel", ui.winPanel, 1, "Demo", "Demo");
		ui.level.amIAButton = true;
		ui.next = ui.level.gameObject;
		Obj("pause button");
		ui.audioPlay = Obj("AudioPlay");
		ui.audioOff = Obj("AudioOff");
		ui.audioCamera = camera.GetComponent<Camera>();
		GameObject player = Obj("Player");
		player.tag = "Player";
		player.AddComponent<FPSInputController>();
		Obj("Gun", player).AddComponent<GunHanddle>();

		prefabs.Clear();
		GameObject explosion = Prefab("Explosion");
		Prefab("Bullet").AddComponent<bulletEnemy>().explosionPrefab = explosion.transform;
		GameObject life = Prefab("LifePickup"), time = Prefab("TimePickup");
		life.AddComponent<rotate>().speed = 90;
		time.AddComponent<rotate>().speed = 90;
		ragdollUI ragdoll = Prefab("Ragdoll").AddComponent<ragdollUI>();
		ragdoll.Item = life;
		ragdoll.Item2 = time;
		headlessRagDollUI headless = Prefab("HeadlessRagdoll").AddComponent<headlessRagDollUI>();
		headless.Item = life;
		headless.Item2 = time;
	}
}
