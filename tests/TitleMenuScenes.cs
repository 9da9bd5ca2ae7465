/*
 * Builds the menu objects the title-menu tests use, from plain GameObjects. Make is the building
 * block: it creates an inactive object, optionally parents it, adds the component, applies the
 * inspector callback and then activates it. The other builders compose Make, Child, Clips and
 * Event into the audio object, the GUI camera, the controls manager, the title screen and the
 * challenge briefing. The briefing registers two Engine.Prefab prefabs that its component
 * receives. The index-parallel panel tables tie each help panel's name to its methods, clips and
 * gamepad items.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the menu scenes hold for the title screen, the challenge briefing, the navigation and the
/// other menus, built by hand since no scene is shipped. Inspector values are set while the object
/// is inactive, so they are in place before Awake.
/// </summary>
public static class TitleMenuScenes
{
	/// <summary>
	/// Index 0 holds empty names because panel slot 0 gets plain objects but no buttons, clips or
	/// message.
	/// </summary>
	public static readonly string[] Panels = { "", "Actions", "Adjacency", "Controls", "Gems", "PushPull", "SunBlast" };
	static readonly string[] OpenClips = { "", "messActions", "messAdjacency", "messControls", "messGems", "messPushPull", "messSunBlast" };
	static readonly string[] Idles = { "", "messActions_idle", "messAdj_idle", "messControls_idle", "messGems_idle", "messPushPull_idle", "messSunBlast_idle" };
	// The panel whose close button is deselect button i (ChallengeDiffMess.ActionsOpen: panel 1 to 5, 2 to 0, ...).
	static readonly int[] PanelOfDeselect = { 2, 6, 4, 3, 5, 1 };

	public static T Make<T>(string name, Action<T> inspector = null, Component parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		// The null-or-destroyed test uses Unity's Component bool conversion. Parenting happens
		// before AddComponent, so the object is already under its parent when it is activated.
		if (parent) go.transform.parent = parent.transform;
		T c = go.AddComponent<T>();
		// A null callback just adds the component with its default values.
		if (inspector != null) inspector(c);
		go.SetActive(true);
		return c;
	}

	public static GameObject Child(string name, Component parent)
	{
		// Unlike Make, the child stays active and has no components, so a test can add them.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static Animation Clips(GameObject go, params string[] names)
	{
		// An Animation that is already there is reused, so repeated calls add clips to the same
		// component. playAutomatically is false, so nothing plays until code asks.
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		a.playAutomatically = false;
		foreach (string n in names) a.AddClip(new AnimationClip(n, 1));
		return a;
	}

	public static void Event(Animation a, string clip, float time, string function)
	{
		// The named clip must already have been added, for example by Clips.
		a.GetClip(clip).AddEvent(new AnimationEvent { time = time, functionName = function });
	}

	public static UIButton Button(string name, MonoBehaviour script, string method, Component parent = null)
	{
		// The click target and method are set before the button wakes.
		return Make<UIButton>(name, b => { b.scriptWithMethodToInvoke = script; b.methodToInvoke = method; }, parent);
	}

	/// <summary>The "Audio" object: AudioManager with its list and eight sources.</summary>
	public static AudioManager Audio()
	{
		// All eight sources are on the one AudioManager object, and Playing checks all of them.
		return Make<AudioManager>("AudioManager", a =>
		{
			a.tag = "Audio";
			for (int i = 0; i < 8; i++) a.gameObject.AddComponent<AudioSource>();
			a.rootName = "Audio/";
			a.sounds = "audioSources";
		});
	}

	public static bool Playing(AudioManager audio, string clip)
	{
		// Passes if at least one source is playing a clip with that exact name.
		return audio.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
	}

	/// <summary>The menu's GUI camera (tag "GUICamera") with its HUD handler, kept idle (disabled).</summary>
	public static TouchControlHandler GuiCamera(AudioManager audio)
	{
		// Each call adds another SceneManager-tagged object. The handler itself is left disabled
		// so its update never runs.
		new GameObject("SceneManager").tag = "SceneManager";
		return Make<TouchControlHandler>("GUICamera", h =>
		{
			h.tag = "GUICamera";
			h.enabled = false;
			h.audioMgr = audio;
			h.highScoreLabel = Make<SpriteText>("HighScore", null, h);
			h.currentWaveLabel = Make<SpriteText>("Wave", null, h);
			h.cinematicCamera = Child("Cinematic", h);
			h.levelStartTxt = Child("Start", h);
			h.levelStartTxt2 = Child("Start2", h);
			h.levelCompleteTxt = Child("Complete", h);
			h.levelCompleteTxt2 = Child("Complete2", h);
			h.waveCompleteObj = Child("WaveComplete", h);
		});
	}

	public static ControlsManager Controls()
	{
		return Make<ControlsManager>("ControlsManager", c => c.tag = "ControlsMgr");
	}

	public static MainMenu2 Menu(Action<MainMenu2> inspector)
	{
		return Make<MainMenu2>("MainMenu", m => { m.tag = "Menu"; inspector(m); });
	}

	public static PackedSprite Sprite(string name, string anim, Component parent)
	{
		return Make<PackedSprite>(name, s => s.animations = new[] { new UVAnimation { name = anim, frameCount = 10, framerate = 15 } }, parent);
	}

	/// <summary>The title screen: the settings and social boards with their tiki heads, side buttons
	/// and navigation items.</summary>
	public static StartMenGUIControl TitleScreen(AudioManager audio)
	{
		// The title screen needs a GUI camera and a controls manager in the scene, so both are
		// created first.
		GuiCamera(audio);
		Controls();
		return Make<StartMenGUIControl>("StartMenu", m =>
		{
			m.surfBoard = Sprite("SurfBoard", "surfBoard", m);
			m.surfBoardMute = Sprite("SurfMute", "Surf_Mute", m);
			m.surfBoard2 = Sprite("SocialBoard", "social_board_01", m);
			// Each tiki head toggle calls its method on the start menu: SurfboardAnim for the
			// settings board and SocialSpawnOn for the social board.
			m.tikiHead1 = Make<UIStateToggleBtn>("TikiHead1", b => { b.scriptWithMethodToInvoke = m; b.methodToInvoke = "SurfboardAnim"; }, m);
			m.tikiHead2 = Make<UIStateToggleBtn>("TikiHead2", b => { b.scriptWithMethodToInvoke = m; b.methodToInvoke = "SocialSpawnOn"; }, m);
			m.infoButton = Child("Info", m);
			m.soundButton = Child("Sound", m);
			m.faceBook = Child("Facebook", m);
			m.youTube = Child("YouTube", m);
			m.tikiButt1 = Make<UISelectObject>("TikiButt1", null, m);
			m.tikiButt2 = Make<UISelectObject>("TikiButt2", null, m);
			// These select items are children of the button objects, so hiding a button object
			// also hides its item.
			m.creditsButt = Make<UISelectObject>("CreditsButt", null, m.infoButton.transform);
			m.soundButt = Make<UISelectObject>("SoundButt", null, m.soundButton.transform);
			m.facebookButt = Make<UISelectObject>("FacebookButt", null, m.faceBook.transform);
			m.youtubeButt = Make<UISelectObject>("YoutubeButt", null, m.youTube.transform);
			m.playButt = Make<UISelectObject>("PlayButt", null, m);
		});
	}

	/// <summary>The challenge briefing: ChallengeDiffMess with the CharactersPrefab and ChallengeGroup
	/// prefabs it instantiates. The group holds an open button (UIButton "XOpen", select item
	/// "XOpen") per help panel, and a close button (UIButton "XClose", deselect item confirming and
	/// going back with "XClose") inside each panel, whose animation has the open and idle clips.</summary>
	public static ChallengeDiffMess Briefing(MainMenu2 menu, ControlsManager controls)
	{
		CharactersPrefab chars = Engine.Prefab("Characters", go =>
		{
			CharactersPrefab c = go.AddComponent<CharactersPrefab>();
			c.ku = Child("Ku", c); c.kane = Child("Kane", c); c.lono = Child("Lono", c);
		}).GetComponent<CharactersPrefab>();
		ChallengeGroup group = Engine.Prefab("ChallengeGroup", go =>
		{
			ChallengeGroup g = go.AddComponent<ChallengeGroup>();
			g.tiki = Child("Tiki", g).AddComponent<MeshRenderer>();
			// There are seven slots. Slot 0 gets only a bare open object and a bare panel (the
			// loop skips the rest), and slots 1–6 get working buttons.
			g.openButtons = new GameObject[7];
			g.messParent = new GameObject[7];
			g.messChallenge = Enumerable.Range(0, 4).Select(i => Child("Challenge" + i, g)).ToArray();
			UIButton[] opens = new UIButton[7], closes = new UIButton[7];
			for (int p = 0; p < 7; p++)
			{
				g.openButtons[p] = Child("Open" + Panels[p], g);
				g.messParent[p] = Child("Panel" + Panels[p], g);
				if (p == 0) continue;
				opens[p] = g.openButtons[p].AddComponent<UIButton>();
				opens[p].methodToInvoke = Panels[p] + "Open";
				// The message object is the panel's first child, which is what the GetChild(0)
				// lookups below rely on.
				GameObject mess = Child("Mess" + Panels[p], g.messParent[p].transform);
				Clips(mess, OpenClips[p], Idles[p]);
				closes[p] = Child("Close" + Panels[p], mess.transform).AddComponent<UIButton>();
				closes[p].methodToInvoke = Panels[p] + "Close";
			}
			g.messActions = g.messParent[1].transform.GetChild(0).gameObject;
			g.messAdj = g.messParent[2].transform.GetChild(0).gameObject;
			g.messControls = g.messParent[3].transform.GetChild(0).gameObject;
			g.messGems = g.messParent[4].transform.GetChild(0).gameObject;
			g.messPushPull = g.messParent[5].transform.GetChild(0).gameObject;
			g.messSunBlast = g.messParent[6].transform.GetChild(0).gameObject;
			// The list holds the six open buttons followed by the six close buttons, 12 in all.
			// ButtonOf searches it by method name.
			g.buttons = opens.Skip(1).Concat(closes.Skip(1)).ToArray();
			g.selectButtons = new UISelectObject[6];
			g.deselectButtons = new UISelectObject[6];
			for (int i = 0; i < 6; i++)
			{
				int p = PanelOfDeselect[i];
				// The gamepad items sit on the same objects as the buttons, in PanelOfDeselect
				// order rather than panel order.
				g.selectButtons[i] = opens[p].gameObject.AddComponent<UISelectObject>();
				g.selectButtons[i].selectFunction = Panels[p] + "Open";
				g.deselectButtons[i] = closes[p].gameObject.AddComponent<UISelectObject>();
				// Both confirm and back on a close item call the same Close method.
				g.deselectButtons[i].confirmFunction = g.deselectButtons[i].backFunction = Panels[p] + "Close";
			}
		}).GetComponent<ChallengeGroup>();
		return Make<ChallengeDiffMess>("ChallengeBriefing", d =>
		{
			d.mainMenu = menu;
			d.controlsManager = controls;
			d.charactersPrefab = chars;
			d.challengeGroup = group;
			// Four textures named "tiki0" to "tiki3". A test expects "tiki2" on the briefing after
			// Kane is pressed.
			d.tikiMat = Enumerable.Range(0, 4).Select(i => new Texture2D(1, 1) { name = "tiki" + i }).ToArray();
			d.highScoreParent = Child("HighScore", d);
			d.highScoreLabel = Make<SpriteText>("HighScoreLabel", null, d.highScoreParent.transform);
			d.playButton = Make<UISelectObject>("Play", null, d);
			d.playNowButton = Make<UISelectObject>("PlayNow", null, d);
		});
	}

	public static UIButton ButtonOf(ChallengeDiffMess d, string method)
	{
		// First throws InvalidOperationException if no button has that method name.
		return d.buttons.First(b => b.methodToInvoke == method);
	}
}
