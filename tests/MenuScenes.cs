using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the main menu scene holds for the story menus, built by hand since no scene is shipped: a
/// root kept across loads (NoDestroy) with the orthographic GUI camera and EZ GUI's UIManager, the
/// audio manager, the controls manager, the menu controller (MainMenu2) with its story panels,
/// the challenge briefing and its buttons (Press), the HUD (TouchControlHandler, switched off until a round runs it, its
/// game buttons hidden), LevelMenu, and the story level select: Trial_button_Control over three
/// scroll lists of three pages of six level buttons (levels 19-72), each list with its SetBambooX,
/// page arrows, dots and the gamepad split, shown once Show has tapped kane and the difficulty.
/// Levels N load the scenes "LevelN" (build index N+1),
/// which HandOverScene builds.
/// </summary>
public class MenuScene
{
	public static readonly string[] Levels = Enumerable.Range(1, 72).Select(n => "Level" + n).ToArray();

	public GameObject root;
	public AudioManager audio;
	public ControlsManager controls;
	public MainMenu2 menu;
	public TouchControlHandler hud;
	public LevelMenu levelMenu;
	public StoryPanelFader fader;
	public ChallengeDiffMess briefing;
	public Trial_button_Control trials;
	public UISelectSplit split;
	public readonly Dictionary<int, UIButton> levelButtons = new Dictionary<int, UIButton>();
	public readonly Dictionary<int, SetBambooX> bamboo = new Dictionary<int, SetBambooX>();
	int difficulty;

	/// <summary>Builds the menu (hidden until Show) for a story difficulty (1 easy, 2 medium, 3 hard).</summary>
	public static MenuScene Build(int difficulty)
	{
		Engine.SceneNames.Clear();
		Engine.SceneNames.AddRange(new[] { "Splash", "MainMenu" }.Concat(Levels));
		for (int i = 2; i < Engine.SceneNames.Count; i++) Engine.SceneBuilders[i] = HandOverScene.Build;

		MenuScene m = new MenuScene();
		m.difficulty = difficulty;
		m.root = new GameObject("MenuRoot");
		m.root.SetActive(false);
		m.root.AddComponent<NoDestroy>();
		Transform r = m.root.transform;

		Camera cam = Child(r, "Main Camera", typeof(Camera), typeof(AudioListener), typeof(UIManager)).camera;
		cam.tag = "MainCamera";
		cam.orthographic = true;
		cam.orthographicSize = 20;
		cam.transform.position = new Vector3(0, 0, -10);

		m.audio = Child(r, "AudioManager", Enumerable.Repeat(typeof(AudioSource), 8).Concat(new[] { typeof(AudioManager) }).ToArray()).GetComponent<AudioManager>();
		m.audio.tag = "Audio";
		m.audio.rootName = "Audio/";
		m.audio.sounds = "audioSources";
		Child(r, "SceneManager").tag = "SceneManager";
		m.controls = Child(r, "ControlsManager", typeof(ControlsManager)).GetComponent<ControlsManager>();
		m.controls.tag = "ControlsMgr";

		m.menu = Child(r, "Menu", typeof(MainMenu2)).GetComponent<MainMenu2>();
		m.menu.tag = "Menu";
		m.controls.menu = m.menu;
		m.menu.audioMgr = m.audio;
		m.menu.controlsManager = m.controls;
		m.BuildSelectButtons();
		m.menu.rows = m.menu.cols = 3;

		m.hud = Child(r, "GUICamera", typeof(TouchControlHandler)).GetComponent<TouchControlHandler>();
		m.hud.tag = "GUICamera";
		m.hud.enabled = false;
		m.hud.mainMenu = m.menu;
		m.hud.sunSprite = Child(m.hud.transform, "sunSprite", typeof(PackedSprite)).GetComponent<PackedSprite>();
		m.hud.sunSprite.animations = new[] { new UVAnimation { name = "SunChargeAnim", frameCount = 9 } };
		GameObject gameButtons = Child(m.hud.transform, "GameButtons", typeof(ButtonControl));
		gameButtons.SetActive(false);
		m.hud.buttonController = gameButtons.GetComponent<ButtonControl>();
		Blank(m.hud);
		m.menu.touchControl = m.hud;

		m.levelMenu = Child(r, "LevelMenu", typeof(LevelMenu)).GetComponent<LevelMenu>();
		m.levelMenu.touchControlHandler = m.hud;
		m.levelMenu.Levels = Levels;

		m.BuildStoryPanel();
		m.BuildBriefing();
		m.BuildLevelSelect(cam);
		return m;
	}

	/// <summary>The gamepad select buttons and story panel (under the menu) and the level select
	/// (under the HUD) that the menu and HUD kept across a level scene's loads hold too.</summary>
	public static MenuScene Story(MainMenu2 menu, TouchControlHandler hud, LevelMenu levelMenu, AudioManager audio)
	{
		MenuScene m = new MenuScene { root = hud.gameObject, menu = menu, hud = hud, levelMenu = levelMenu, controls = menu.controlsManager, audio = audio };
		m.BuildSelectButtons();
		m.BuildStoryPanel();
		m.BuildLevelSelect(hud.camera);
		return m;
	}

	/// <summary>Shows the menu: every object wakes, in the order of the hierarchy; kane and the
	/// difficulty are tapped, then the level select shows.</summary>
	public void Show()
	{
		root.SetActive(true);
		Press(menu, "Kane");
		Press(menu, new[] { "Easy", "Medium", "Hard" }[difficulty - 1]);
		trials.gameObject.SetActive(true);
	}

	/// <summary>Taps the menu's button that calls the handler (its child of that name, as the menu
	/// scene holds its mode, hero, difficulty, trial, sound and Play Now buttons); runs the frame.</summary>
	public static void Press(MainMenu2 menu, string handler)
	{
		Transform t = menu.transform.Find(handler);
		UIButton b = t != null ? t.GetComponent<UIButton>() : Child(menu.transform, handler, typeof(UIButton)).GetComponent<UIButton>();
		b.scriptWithMethodToInvoke = menu;
		b.methodToInvoke = handler;
		b.Tap();
		Engine.Step();
	}

	void BuildSelectButtons()
	{
		menu.selectButtons = Enumerable.Range(0, 10).Select(i => Select(menu.transform, "SelectButton" + i)).ToArray();
	}

	void BuildStoryPanel()
	{
		GameObject panel = Child(menu.transform, "StoryPanel", typeof(StoryPanelFader));
		panel.SetActive(false);
		menu.storyPanel = panel;
		fader = panel.GetComponent<StoryPanelFader>();
		fader.mainMenu = menu;
		fader.levelMenu = levelMenu;
		fader.fadePanel = Enumerable.Range(0, 7).Select(i => Child(panel.transform, "Panel" + i, typeof(MeshRenderer))).ToArray();
		foreach (GameObject p in fader.fadePanel) p.renderer.material.color = new Color(1, 1, 1, 0);
		fader.fadeInSpeed = Enumerable.Repeat(0.5f, 7).ToArray();
		fader.waitTime = Enumerable.Repeat(1.5f, 7).ToArray();
		fader.checkBox = Child(panel.transform, "CheckBox", typeof(MeshRenderer)).renderer;
		fader.checkBox2 = Child(panel.transform, "CheckBox2", typeof(MeshRenderer)).renderer;
		fader.storyStars = Child(panel.transform, "StoryStars");
		fader.loadButton1 = Button(panel.transform, "LoadButton1", fader, "LoadButton1", new Vector3(-6, -12, 0));
		fader.loadButton2 = Button(panel.transform, "LoadButton2", fader, "LoadButton2", new Vector3(0, -12, 0));
		fader.loadButton3 = Button(panel.transform, "LoadButton3", fader, "LoadButton3", new Vector3(6, -12, 0));
		fader.loadButtonReset = Button(panel.transform, "LoadButtonReset", fader, "LoadButtonReset", new Vector3(12, -12, 0));
	}

	// The challenge briefing with its two prefabs, hidden until a challenge is picked.
	void BuildBriefing()
	{
		GameObject chars = Engine.Prefab("CharactersPrefab", go =>
		{
			CharactersPrefab c = go.AddComponent<CharactersPrefab>();
			c.ku = Child(go.transform, "ku");
			c.kane = Child(go.transform, "kane");
			c.lono = Child(go.transform, "lono");
		});
		GameObject group = Engine.Prefab("ChallengeGroup", go =>
		{
			ChallengeGroup g = go.AddComponent<ChallengeGroup>();
			g.tiki = Child(go.transform, "tiki", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
			g.openButtons = Enumerable.Range(0, 7).Select(i => Child(go.transform, "open" + i)).ToArray();
			g.messParent = Enumerable.Range(0, 7).Select(i => Child(go.transform, "mess" + i)).ToArray();
			g.messChallenge = Enumerable.Range(0, 4).Select(i => Child(go.transform, "challenge" + i)).ToArray();
			g.buttons = new UIButton[0];
			g.selectButtons = Enumerable.Range(0, 6).Select(i => Select(go.transform, "select" + i)).ToArray();
			g.deselectButtons = Enumerable.Range(0, 6).Select(i => Select(go.transform, "deselect" + i)).ToArray();
		});
		GameObject b = Child(menu.transform, "ChallengeBriefing", typeof(ChallengeDiffMess));
		b.SetActive(false);
		briefing = b.GetComponent<ChallengeDiffMess>();
		briefing.mainMenu = menu;
		briefing.controlsManager = controls;
		briefing.charactersPrefab = chars.GetComponent<CharactersPrefab>();
		briefing.challengeGroup = group.GetComponent<ChallengeGroup>();
		briefing.tikiMat = new Texture2D[4];
		briefing.highScoreParent = Child(b.transform, "HighScore");
		briefing.highScoreLabel = Child(b.transform, "HighScoreLabel", typeof(SpriteText)).GetComponent<SpriteText>();
		briefing.playButton = Select(b.transform, "Play");
		briefing.playNowButton = Select(b.transform, "PlayNow");
		hud.buttonController.challengeDiff = briefing;
	}

	void BuildLevelSelect(Camera cam)
	{
		GameObject select = Child(root.transform, "TrialLevelSelect", typeof(Trial_button_Control));
		select.SetActive(false);
		select.tag = "TrialButtonControl";
		hud.trialLevelSelect = select;
		trials = select.GetComponent<Trial_button_Control>();
		trials.GUICam = cam;
		trials.levelSelect = levelMenu;
		trials.controlsManager = controls;
		trials.touchControlHandler = hud;
		trials.lvlStatus = trials.lvlUnlocked = new int[55];
		trials.loadingText = Child(select.transform, "Loading");
		trials.starOn = new Material((Shader)null);
		trials.starOff = new Material((Shader)null);
		trials.rightButton = Button(select.transform, "Right", trials, "ScrollRightButton", new Vector3(14, 0, 0)).gameObject;
		trials.leftButton = Button(select.transform, "Left", trials, "ScrollLeftButton", new Vector3(-14, 0, 0)).gameObject;
		trials.dotsUI = Enumerable.Range(0, 3).Select(i => Child(select.transform, "Dot" + i, typeof(MeshRenderer))).ToArray();
		trials.dotsUIMaterials = new[] { new Material((Shader)null), new Material((Shader)null) };

		GameObject s = Child(select.transform, "Split", typeof(UISelectSplit));
		split = s.GetComponent<UISelectSplit>();
		s.AddComponent<UISelectObject>().controlsManager = controls;
		split.trialControl = trials;
		split.splitArray = new UISelectObject[4];
		split.offset0 = Enumerable.Range(0, 2).Select(i => Select(s.transform, "Offset0_" + i)).ToArray();
		split.offset1 = Enumerable.Range(0, 2).Select(i => Select(s.transform, "Offset1_" + i)).ToArray();
		split.offset2 = Enumerable.Range(0, 2).Select(i => Select(s.transform, "Offset2_" + i)).ToArray();
		split.offset3 = Enumerable.Range(0, 2).Select(i => Select(s.transform, "Offset3_" + i)).ToArray();
		trials.uiSplit = trials.selectSplit = split;

		trials.scrollList = new UIScrollList[3];
		for (int list = 0; list < 3; list++)
		{
			GameObject l = Child(select.transform, "List" + list, typeof(UIScrollList), typeof(SetBambooX));
			trials.scrollList[list] = l.GetComponent<UIScrollList>();
			trials.scrollList[list].minSnapDuration = 0.5f;
			SetBambooX x = l.GetComponent<SetBambooX>();
			bamboo[list + 1] = x;
			x.sceneObj = true;
			x.trialNum = list + 1;
			x.countMin = list * 18 + 1;
			x.countMax = list * 18 + 18;
			x.starOn = trials.starOn;
			x.starOff = trials.starOff;
			x.levelButton = new UIButton[18];
			x.lvlSelect = new UISelectObject[18];
			x.bambooX = new Renderer[18];
			x.lvlStar = new Renderer[18];
			x.lvlNumber = new Renderer[18];
			x.lvlNumMat = Enumerable.Range(0, 18).Select(i => new Material((Shader)null)).ToArray();
			x.lvlNumMatX = Enumerable.Range(0, 18).Select(i => new Material((Shader)null)).ToArray();
			for (int page = 0; page < 3; page++)
			{
				GameObject p = Child(l.transform, "Page" + page, typeof(UIListItemContainer));
				for (int slot = 0; slot < 6; slot++)
				{
					int a = page * 6 + slot, level = list * 18 + a + 19;
					UIButton button = Button(p.transform, "_" + level, null, "_" + level, new Vector3(a * 1.5f - 13, 8 - list * 8, 0));
					levelButtons[level] = button;
					x.levelButton[a] = button;
					x.lvlSelect[a] = button.GetComponent<UISelectObject>();
					x.bambooX[a] = Child(button.transform, "X", typeof(MeshRenderer)).renderer;
					x.lvlStar[a] = Child(button.transform, "Star", typeof(MeshRenderer)).renderer;
					x.lvlNumber[a] = Child(button.transform, "Number", typeof(MeshRenderer)).renderer;
				}
			}
			x.firstButton = x.lvlSelect[0];
		}
	}

	/// <summary>A child object with the given components, which wake when the object shows.</summary>
	public static GameObject Child(Transform parent, string name, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	/// <summary>An EZ GUI button with its collider, its gamepad selection and what it calls.</summary>
	public UIButton Button(Transform parent, string name, MonoBehaviour target, string method, Vector3 position)
	{
		GameObject go = Child(parent, name, typeof(UIButton), typeof(BoxCollider), typeof(MeshRenderer));
		go.transform.position = position;
		go.AddComponent<UISelectObject>().controlsManager = controls;
		UIButton b = go.GetComponent<UIButton>();
		b.scriptWithMethodToInvoke = target;
		b.methodToInvoke = method;
		return b;
	}

	UISelectObject Select(Transform parent, string name)
	{
		UISelectObject s = Child(parent, name, typeof(UISelectObject)).GetComponent<UISelectObject>();
		s.controlsManager = controls;
		return s;
	}

	// The HUD's inspector references that the menu tests do not look at: blank objects, labels and
	// renderers, and empty arrays, as an inspector leaves them.
	static void Blank(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null) continue;
			Type t = f.FieldType;
			if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
			else if (t == typeof(GameObject)) f.SetValue(c, Child(c.transform, f.Name));
			else if (t == typeof(Renderer)) f.SetValue(c, Child(c.transform, f.Name, typeof(MeshRenderer)).renderer);
			else if (t == typeof(SpriteText) || t == typeof(PackedSprite) || t == typeof(UIButton))
				f.SetValue(c, Child(c.transform, f.Name, t).GetComponent(t));
		}
	}

	/// <summary>A touch, in the coming frame, where the main camera sees the object.</summary>
	public static void Touch(GameObject target)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
		Input.SetTouches(new Touch { position = new Vector2(p.x, p.y), phase = TouchPhase.Began });
	}

	/// <summary>A tap on the object (EZ GUI's UIManager and the game's own raycasts take it); runs the frame.</summary>
	public static void Tap(GameObject target) { Touch(target); Engine.Step(); }

	/// <summary>Runs frames for the given seconds and lists the sounds (not the looping music) that started meanwhile.</summary>
	public List<string> Listen(float seconds)
	{
		List<string> heard = new List<string>();
		float end = Time.time + seconds;
		while (Time.time < end)
		{
			Engine.Step();
			foreach (AudioSource s in audio.GetComponents<AudioSource>())
				if (s.isPlaying && !s.loop && s.time <= Time.deltaTime + 1e-4f) heard.Add(s.clip.name);
		}
		return heard;
	}
}

/// <summary>
/// What a level scene holds for the menu's hand-over (MainMenu2.OnLevelWasLoaded): the grid, the
/// joystick and the three heroes (ku, kane, lono), found by their tags as the game finds them. The
/// grid takes its size from the menu (3 by 3, empty); the round itself is not built here.
/// </summary>
public static class HandOverScene
{
	public static void Build()
	{
		GameObject g = new GameObject("Grid");
		g.SetActive(false);
		g.tag = "Grid";
		GridManager grid = g.AddComponent<GridManager>();
		grid.cubeS = grid.cubeLow = grid.warningLow = new string[0];
		grid.warningS = new string[8];
		grid.cubeSet = new int[9];
		g.SetActive(true);
		new GameObject("Joystick", typeof(TouchControl)).tag = "Joystick";

		AnimationClip idle = new AnimationClip("Idle", 1);
		GameObject[] heroes = new[] { "ku", "kane", "lono" }.Select(n => new GameObject(n)).ToArray();
		for (int i = 0; i < 3; i++)
		{
			heroes[i].SetActive(false);
			heroes[i].tag = "Player";
			heroes[i].transform.position = new Vector3(i, 0, 0);
			heroes[i].AddComponent<Animation>().AddClip(idle);
			MainCharacterScript hero = heroes[i].AddComponent<MainCharacterScript>();
			hero.animIdle = idle;
			hero.ku = heroes[0];
			hero.kane = heroes[1];
			hero.lono = heroes[2];
		}
		foreach (GameObject h in heroes) h.SetActive(true);
	}
}
