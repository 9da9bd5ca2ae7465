using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A story level as the game's scenes hold it (no scene is shipped), for the level jobs' tests.
/// Build order: 0 "Splash", 1 "MainMenu", then "Level1".."Level72" (SceneManager.allScenes) at
/// 2..73 and "Challenge" (sceneID -1) at 74, each with a builder, so Application.LoadLevel by name
/// or index works. Choose, before the first load, builds what the boot and menu scenes leave
/// behind, kept across loads (the HUD switched on with the first level): the BootScene
/// objects; the menu (tag "Menu": MainMenu2 with its buttons (MenuScene.Press) and gamepad select
/// buttons, the challenge scene that Play Now loads, its audio manager and story panel, and
/// LevelSelect, the level select's LevelMenu; its OnLevelWasLoaded gives the player its character and starts
/// TouchControlHandler.NewLevel); the HUD (tag "GUICamera":
/// TouchControlHandler, with ControlsManager (tag "ControlsMgr"), PauseScreenControl (its play,
/// reset and level-select buttons call PauseDown, RestartLevel, LevelSelectMenu), ButtonControl,
/// an inactive StarManager with 19 zones, the level select, and the sound toggle, which calls
/// the menu's Sound, as children). Story holds the select buttons, story panel and level select as
/// MenuScene builds them. A level is a root
/// holding the Grid (tag "Grid"), the Player (tag "Player", at cell 3,3, one hero standing for all
/// three), the joystick (tag "Joystick") and the camera (tag "MainCamera"). Registered prefabs
/// for Resources.Load("Objects/" + name): CubeNames (Cube1-5 tagged "Cube", CubeEvil, CubeExploder,
/// CubeImp, CubeHole tagged "CubeBad", colours 6-9), Warning0-7, Bomb, GemLabel; ActionScene gives the
/// cubes and the bomb their clips' events, gems and particles, and the HUD's sun rays their Sun event.
/// Fill gives a component fresh child objects for its null public object fields (arrays sized
/// by name), each with a renderer and an animation holding the clips the HUD plays; Link points
/// a game script's fields at the singletons above. Use: Load(level, difficulty, character,
/// setup) where setup sets inspector values (Menu, Grid) or, with Row, the level's row in the
/// tables before the level wakes; Play() taps the objective screen away and runs until the round
/// is on.
/// </summary>
public static class LevelScene
{
	public static MainMenu2 Menu;
	public static TouchControlHandler Touch;
	public static PauseScreenControl Pause;
	public static ButtonControl Buttons;
	public static StarManager Stars;
	public static LevelMenu LevelSelect;
	/// <summary>The menu's select buttons and story panel and the level select, as MenuScene builds them.</summary>
	public static MenuScene Story;
	public static GridManager Grid;
	public static MainCharacterScript Player;
	/// <summary>Run when a level is built, after the menu and before the level wakes (inspector values).</summary>
	static Action setup;
	public static readonly string[] CubeNames = { "Cube1", "Cube2", "Cube3", "Cube4", "Cube5", "CubeEvil", "CubeExploder", "CubeImp", "CubeHole" };

	static readonly string[] Clips = {
		"ObjectivesScreenOut", "TimerCountDown", "EndLevelScreenOut", "Char_Blast", "ScaleUp", "Overscore",
		"ButtonParentMoveOut", "ButtonParentMoveIn", "SunButtonMoveOut", "SunButtonMoveIn", "ActionButtonOut",
		"ActionButtonIn", "ActionButtonPulse", "Pause", "UnPause", "StoryBonus", "StoryBonusMove", "StoryScore_left",
		"StoryScore_down", "BonusIn", "BonusDrop", "ShowChallengeButtons", "ScoreDown", "MoveLeft" };
	static readonly Dictionary<string, UVAnimation> Sprites = new Dictionary<string, UVAnimation> {
		{ "sunSprite", new UVAnimation { name = "SunChargeAnim", frameCount = 9 } },
		{ "sunBombStay", new UVAnimation { name = "SunBombStay" } },
		{ "sunBombRayStay", new UVAnimation { name = "RayStay" } },
		{ "chargeSpriteAnims", new UVAnimation { name = "PowerUpCharge", frameCount = 20 } } };
	/// <summary>HUD objects that two scripts name alike and the scene holds once.</summary>
	static readonly Dictionary<string, Object> Shared = new Dictionary<string, Object> { { "timeUp", null }, { "gameButtonParent", null }, { "playPauseButton", null } };
	static bool prefab;

	/// <summary>Loads level n (1-72) of the story on a difficulty (1-3) with a character (1-3) and
	/// runs the frame that loads it and the level's first frame.</summary>
	public static void Load(int level, int storyDiffNum = 1, int character = 1, Action inspector = null)
	{
		Choose(storyDiffNum, character, inspector);
		Application.LoadLevel("Level" + level);
		Engine.Step();
		Engine.Step();
	}

	/// <summary>Builds the menu once and taps its difficulty (1-3) and hero (1-3) buttons; the
	/// setup runs when the next level is built.</summary>
	public static void Choose(int storyDiffNum, int character, Action inspector)
	{
		if (Engine.SceneNames.Count == 0) Register();
		if (Touch == null) BuildMenu();
		setup = inspector;
		MenuScene.Press(Menu, new[] { "Easy", "Medium", "Hard" }[storyDiffNum - 1]);
		MenuScene.Press(Menu, new[] { "Ku", "Kane", "Lono" }[character - 1]);
	}

	/// <summary>For a setup: gives the loading level's row in the level tables (SceneManager) other
	/// values ("column", value, ...), in each difficulty's table of a column that has one.</summary>
	public static void Row(params object[] columns)
	{
		SceneManager tables = GameObject.FindWithTag("SceneManager").GetComponent<SceneManager>();
		for (int i = 0; i + 1 < columns.Length; i += 2)
			foreach (string table in new[] { "", "2", "3" })
			{
				FieldInfo f = typeof(SceneManager).GetField((string)columns[i] + table);
				if (f != null) ((Array)f.GetValue(tables)).SetValue(columns[i + 1], Grid.sceneID - 1);
			}
	}

	/// <summary>Waits for the objective screen, taps it away and runs until the round is on.</summary>
	public static void Play()
	{
		Engine.Run(4f);
		Input.PressButton("Fire1");
		Engine.Step();
		Input.ReleaseButton("Fire1");
		Engine.RunUntil(() => !Grid.starter, 5f);
	}

	static void Register()
	{
		Engine.SceneNames.AddRange(new[] { "Splash", "MainMenu" }.Concat(MenuScene.Levels));
		for (int i = 1; i <= 72; i++) { int n = i; Engine.SceneBuilders[n + 1] = () => BuildLevel(n); }
		Engine.SceneNames.Add("Challenge");
		Engine.SceneBuilders[Engine.SceneNames.Count - 1] = () => BuildLevel(-1);
		prefab = true;
		for (int i = 0; i < CubeNames.Length; i++)
		{
			int color = i + 1;
			Engine.Prefab("Objects/" + CubeNames[i], go =>
			{
				go.tag = color <= 5 ? "Cube" : "CubeBad";
				CubeObject cube = Fill(ActionScene.Gems(go.AddComponent<CubeObject>(), color));
				cube.color = color;
				cube.explosionParticleExtra = null;
				Link(cube.addonNegativeHard.AddComponent<CountDown_addOnHard>());
				Link(cube.addonNegativeExploder.AddComponent<CountDown_addOnExploder>());
				ActionScene.Cube(cube);
			});
		}
		for (int i = 0; i < 8; i++) Engine.Prefab("Objects/Warning" + i, null);
		Engine.Prefab("Objects/Bomb", go => { go.tag = "Bomb"; ActionScene.Bomb(Fill(go.AddComponent<BombObject>())); });
		Engine.Prefab("Objects/GemLabel", go => Fill(go.AddComponent<GemScore>()));
		prefab = false;
	}

	static void BuildLevel(int level)
	{
		Touch.gameObject.SetActive(true);
		GameObject root = Inactive("Level" + level, null);
		GameObject g = Inactive("Grid", root);
		g.tag = "Grid";
		Grid = g.AddComponent<GridManager>();
		Grid.sceneID = level;
		Grid.cubeS = Grid.cubeLow = CubeNames;
		Grid.warningS = Grid.warningLow = Enumerable.Range(0, 8).Select(i => "Warning" + i).ToArray();
		Grid.bombS = "Bomb";
		Grid.gemLabelPrefabS = "GemLabel";
		Grid.gemBombSmall = 0.5f; Grid.gemBombMedium = 1; Grid.gemBombLarge = 2;
		GameObject p = Inactive("Player", root);
		p.tag = "Player";
		p.transform.position = new Vector3(2, 0, 2);
		p.AddComponent<CharacterController>();
		Player = Fill(p.AddComponent<MainCharacterScript>(), "emitterLine", 6, "emitterAOE", 6, "emitterSpeed", 6, "emitterColor", 6);
		Player.ku = Player.kane = Player.lono = p;
		foreach (GameObject e in Player.emitterLine.Concat(Player.emitterAOE).Concat(Player.emitterSpeed).Concat(Player.emitterColor)
			.Concat(new[] { Player.emitterBlockBomb, Player.emitterReadyBomb, Player.emitterBomb }))
			Link(e.AddComponent<FXController>());
		if (setup != null) setup();
		GameObject j = Inactive("Joystick", root);
		j.tag = "Joystick";
		j.AddComponent<TouchControl>();
		GameObject c = Inactive("Camera", root);
		c.tag = "MainCamera";
		c.AddComponent<Camera>();
		c.transform.position = new Vector3(2, 8, -3);
		c.transform.rotation = Quaternion.Euler(60, 0, 0);
		foreach (GameObject o in new[] { g, p, j, c }) o.SetActive(true);
		root.SetActive(true);
	}

	static void BuildMenu()
	{
		BootScene.Managers();
		BootScene.PrefsLoader();
		AudioManager audio = BootScene.Audio();
		GameObject m = Inactive("Menu", null);
		m.tag = "Menu";
		Menu = m.AddComponent<MainMenu2>();
		Menu.audioMgr = audio;
		Menu.challengeLevel = "Challenge";

		GameObject hud = Inactive("GUICamera", null);
		hud.tag = "GUICamera";
		hud.AddComponent<Camera>();
		Touch = hud.AddComponent<TouchControlHandler>();
		GameObject controls = Inactive("Controls", hud);
		controls.tag = "ControlsMgr";
		Menu.controlsManager = controls.AddComponent<ControlsManager>();
		Menu.controlsManager.menu = Menu;
		Menu.touchControl = Touch;
		Touch.mainMenu = Menu;
		LevelSelect = Inactive("LevelMenu", m).AddComponent<LevelMenu>();
		LevelSelect.touchControlHandler = Touch;
		LevelSelect.Levels = MenuScene.Levels;
		Pause = Inactive("PauseScreen", hud).AddComponent<PauseScreenControl>();
		Buttons = Inactive("Buttons", hud).AddComponent<ButtonControl>();
		Stars = Inactive("StarManager", hud).AddComponent<StarManager>();
		Stars.GUICam = hud;
		Stars.starZonesUnlocked = Enumerable.Range(0, 19).Select(i => i == 0 ? 0 : -1).ToArray();
		Stars.starZoneTrigger = Enumerable.Range(0, 19).Select(i => Inactive("Zone" + i, Stars.gameObject).AddComponent<StarZoneTrigger>()).ToArray();
		UIStateToggleBtn sound = Inactive("Sound", hud).AddComponent<UIStateToggleBtn>();
		Tap(sound, Menu, "Sound");
		Pause.soundButton = sound.gameObject;
		Buttons.soundButton = sound;
		Story = MenuScene.Story(Menu, Touch, LevelSelect, audio);
		Fill(Touch, "objectiveScreens", 28, "objectiveScreensPC", 28, "playerMessage", 21, "playerMessagePC", 21,
			"tutorialFinish", 19, "tutorialFinishPC", 19, "showMessage", 21, "sunBombRayStay", 9, "sunFire", 9, "charged", 9,
			"manaButtonLabel", 3, "highScores", 73, "trialScore", 4);
		Touch.ccTransform = Touch.cinematicCamera.transform;
		for (int i = 0; i < 9; i++)
		{
			Animation rays = Touch.sunBombRayStay[i].animation;
			foreach (string clip in Clips) rays.RemoveClip(clip);
			rays.clip = rays.AddClip(new AnimationClip("RayGrow" + (i + 1), 3));
			ActionScene.Ray(Touch.sunBombRayStay[i]);
		}
		foreach (GameObject message in Touch.playerMessage) message.AddComponent<MessageToggler>();
		foreach (UIButton end in new[] { Touch.lvlEndButton, Touch.lvlEndButtonPC }) Link(end.gameObject.AddComponent<UISelectObject>());
		Fill(Pause);
		Tap(Pause.playPauseButton, Pause, "PauseDown");
		Tap(Pause.resetButton, Pause, "RestartLevel");
		Tap(Pause.lvlSelectButton, Pause, "LevelSelectMenu");
		Fill(Pause.storyComplete);
		Fill(Pause.storyCompletePC);
		Fill(Pause.challengeComplete);
		Fill(Buttons, "buttonObjects", 6, "actionButtons", 1, "actionButtonsPC", 1, "buttonTexturesUp", 10,
			"buttonTexturesDown", 10, "chargeSpriteAnims", 3);
		Buttons.GUICam = hud.camera;
		Buttons.challengeDiff.gameObject.SetActive(false);
		Pause.challengeComplete.gameObject.SetActive(false);
		Stars.gameObject.SetActive(false);
		Object.DontDestroyOnLoad(m);
		Object.DontDestroyOnLoad(hud);
		foreach (GameObject o in new[] { controls, LevelSelect.gameObject, Pause.gameObject, Buttons.gameObject, sound.gameObject }) o.SetActive(true);
		m.SetActive(true);
	}

	static void Tap(EZControl button, MonoBehaviour script, string method)
	{
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
	}

	static GameObject Inactive(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>Gives the component's null public object fields fresh objects (arrays sized by
	/// name: "field", size, ...), children of its object, as its scene or prefab would hold them.</summary>
	public static T Fill<T>(T c, params object[] sizes) where T : Component
	{
		Dictionary<string, int> size = new Dictionary<string, int>();
		for (int i = 0; i + 1 < sizes.Length; i += 2) size[(string)sizes[i]] = (int)sizes[i + 1];
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null || f.IsInitOnly) continue;
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (f.FieldType.IsArray)
			{
				int n;
				if (!size.TryGetValue(f.Name, out n)) continue;
				Array a = Array.CreateInstance(t, n);
				if (typeof(Object).IsAssignableFrom(t))
					for (int i = 0; i < n; i++) a.SetValue(Make(c, t, f.Name, f.Name + i), i);
				f.SetValue(c, a);
			}
			else if (typeof(Object).IsAssignableFrom(t)) f.SetValue(c, Make(c, t, f.Name, f.Name));
		}
		return c;
	}

	static Object Make(Component owner, Type t, string field, string name)
	{
		Component known = Singleton(t);
		if (known != null || t == typeof(GridManager) || t == typeof(MainCharacterScript)) return known;
		Object same;
		if (Shared.TryGetValue(name, out same) && same != null && t.IsInstanceOfType(same)) return same;
		if (t == typeof(AnimationClip))
		{
			AnimationClip clip = new AnimationClip(name, 1);
			Animation anim = owner.animation ?? owner.gameObject.AddComponent<Animation>();
			anim.playAutomatically = false;
			anim.AddClip(clip);
			return clip;
		}
		if (t == typeof(Texture2D)) return new Texture2D(1, 1);
		if (t == typeof(Material)) return new Material((Shader)null);
		if (t == typeof(Mesh)) return new Mesh();
		if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return null;
		GameObject go = new GameObject(name);
		go.transform.parent = owner.transform;
		go.AddComponent<MeshRenderer>();
		Animation clips = go.AddComponent<Animation>();
		clips.playAutomatically = false;
		if (!prefab) foreach (string clip in Clips) clips.AddClip(new AnimationClip(clip, 0.5f));
		if (t == typeof(GameObject)) return Shared.ContainsKey(name) ? Shared[name] = go : go;
		Component made = go.GetComponent(t) ?? go.AddComponent(t);
		if (Shared.ContainsKey(name)) Shared[name] = made;
		UVAnimation sprite;
		if (made is PackedSprite && Sprites.TryGetValue(field, out sprite))
			((PackedSprite)made).animations = new[] { new UVAnimation { name = sprite.name, frameCount = sprite.frameCount } };
		return t.Assembly == typeof(GridManager).Assembly ? Link(made) : made;
	}

	/// <summary>Points a game script's null fields at the HUD, menu and audio singletons and gives
	/// its null arrays no elements.</summary>
	public static T Link<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(c) == null && !f.IsInitOnly)
				f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : (object)Singleton(f.FieldType));
		return c;
	}

	static Component Singleton(Type t)
	{
		foreach (Component c in new Component[] { Touch, Pause, Buttons, Stars, Menu, Menu == null ? null : Menu.controlsManager })
			if (c != null && t.IsInstanceOfType(c)) return c;
		if (t == typeof(AudioManager)) { GameObject a = GameObject.FindWithTag("Audio"); return a == null ? null : a.GetComponent<AudioManager>(); }
		return null;
	}
}
