/*
 * Tests for the title screen, the challenge briefing, gamepad, keyboard and mouse navigation, the
 * menu intro, the legacy menus and the credits scroller. Each test builds only the objects it
 * needs through the TitleMenuScenes builders (Make, Child, Clips, Button), imported statically. It
 * then drives them with taps, Input axes, buttons and keys and with Engine.Step or Engine.Run. The
 * checks cover active flags, focus on the ControlsManager, sounds playing on the AudioManager,
 * animation states and label text. Local helpers build the briefing, a MenuCount receiver, the
 * intro and the credits list.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TitleMenuScenes;

public class TitleMenuTests : GameTest
{
	// ---- B2 title screen ---------------------------------------------------------------------

	[Fact]
	public void TitleBoardsOpenWithTheirSoundsShowTheirButtonsAfterTheSlideAndClose()
	{
		AudioManager audio = Audio();
		StartMenGUIControl title = TitleScreen(audio);
		Engine.Step();

		// Opening the settings board plays ui11, starts the board animation and puts the toggle in
		// state 1. The info and sound buttons appear only between 0.5 s and 0.6 s later.
		title.tikiHead1.Tap();
		Engine.Step();
		Assert.True(title.boardOut && Playing(audio, "ui11") && title.surfBoard.IsAnimating());
		Assert.Equal(1, title.tikiHead1.StateNum);
		Engine.Run(0.5f);
		Assert.False(title.infoButton.activeSelf);
		Engine.Run(0.1f);
		Assert.True(title.infoButton.activeSelf && title.soundButton.activeSelf);
		// While the board is out, the first tiki item's up link points to the sound item, and it
		// returns to the play item once the board closes.
		Assert.Same(title.soundButt, title.tikiButt1.up);
		title.tikiHead1.Tap();
		Engine.Step();
		Assert.True(Playing(audio, "ui12") && !title.boardOut && !title.infoButton.activeSelf);
		Assert.Same(title.playButt, title.tikiButt1.up);

		// The social board follows the same pattern with ui13 and ui14, but its buttons appear
		// between 0.6 s and 0.7 s.
		title.tikiHead2.Tap();
		Engine.Step();
		Assert.True(title.socialOn && Playing(audio, "ui13"));
		Engine.Run(0.6f);
		Assert.False(title.faceBook.activeSelf);
		Engine.Run(0.1f);
		Assert.True(title.faceBook.activeSelf && title.youTube.activeSelf);
		Assert.Same(title.youtubeButt, title.tikiButt2.up);
		title.tikiHead2.Tap();
		Engine.Step();
		Assert.True(Playing(audio, "ui14") && !title.socialOn && !title.faceBook.activeSelf);
		Assert.Equal(0, title.tikiHead2.StateNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TitleReopensWithBothBoardsClosed()
	{
		StartMenGUIControl title = TitleScreen(Audio());
		Engine.Step();
		// Both boards are opened, and then the title is deactivated and reactivated. That resets
		// both flags, hides their buttons and returns both toggles to state 0.
		title.tikiHead1.Tap();
		title.tikiHead2.Tap();
		Engine.Run(1);
		title.gameObject.SetActive(false);
		title.gameObject.SetActive(true);
		Assert.False(title.boardOut || title.socialOn || title.infoButton.activeSelf || title.youTube.activeSelf);
		Assert.Equal(0, title.tikiHead1.StateNum + title.tikiHead2.StateNum);
	}

	[Fact]
	public void TitleShowsTheVersionScrollsItsMenuInHidesOnLevelLoadAndPointsModeButtonsAtTheMenu()
	{
		// The scene name list maps index 1 to "MainMenu" for the LoadLevel call below. The version
		// label is a child of the NoDestroy object and takes its version string.
		Engine.SceneNames.AddRange(new[] { "Splash", "MainMenu" });
		NoDestroy keep = Make<NoDestroy>("PlayerMessages", n => n.versionNum = "1.0.3");
		VersionUpdate version = Make<VersionUpdate>("Version", v => { v.playerMessages = keep; v.versionNum = Make<SpriteText>("Label", null, v); }, keep);
		Assert.Equal("1.0.3", version.versionNum.Text);

		ScrollableMenu scroll = Make<ScrollableMenu>("ScrollMenu", s => Clips(s.gameObject, "ScrollGrowIn"));
		// Deactivating the scroll menu collapses it to zero scale at y 180. The Play button's
		// ScrollableMenuIn starts the grow-in clip, which is playing after the next step.
		scroll.gameObject.SetActive(false);
		Assert.True(scroll.transform.localScale == Vector3.zero && scroll.transform.position.y == 180);
		scroll.gameObject.SetActive(true);
		Button("Play", scroll, "ScrollableMenuIn").Tap();

		MainMenu2 menu = Menu(m => { });
		// The mode button is wired to the MainMenu2 built just before it, with no explicit link
		// set.
		GameModeButton mode = Make<GameModeButton>("Mode", g => g.button = Make<UIButton>("ModeButton", null, g));
		Engine.Step();
		Assert.True(scroll.animation.IsPlaying("ScrollGrowIn"));
		Assert.Same(menu, mode.button.scriptWithMethodToInvoke);

		ToggleOnStart toggle = Make<ToggleOnStart>("Toggle", null, keep);
		GameObject inner = Child("Inner", toggle);
		// After a level load, the NoDestroy object is still active, but the ToggleOnStart child
		// and its own child are inactive.
		Application.LoadLevel(1);
		Engine.Step();
		Assert.True(keep.gameObject.activeSelf);
		Assert.False(toggle.gameObject.activeSelf || inner.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// ---- B7 challenge briefing ---------------------------------------------------------------

	static ChallengeDiffMess Briefing(int tiki, int type, out ControlsManager controls)
	{
		// Maps tiki 1–3 to Ku, Kane and Lono and type 1–3 to TimeAttack, Survival and CrunchTime.
		// For example, Briefing(2, 1) presses Kane and then TimeAttack before the briefing is
		// built.
		TouchControlHandler hud = GuiCamera(Audio());
		controls = Controls();
		MainMenu2 menu = Menu(m => m.touchControl = hud);
		MenuScene.Press(menu, new[] { "Ku", "Kane", "Lono" }[tiki - 1]);
		MenuScene.Press(menu, new[] { "TimeAttack", "Survival", "CrunchTime" }[type - 1]);
		return TitleMenuScenes.Briefing(menu, controls);
	}

	[Fact]
	public void BriefingShowsTheChallengeItsBestAndTheCharacterAndOpensAndClosesEachHelpPanel()
	{
		// The saved best is shown for type 1. The challenge message index matches the type, and
		// Kane's tiki texture is "tiki2".
		PlayerPrefs.SetInt("ppTimeAttackHighScore", 1234);
		ControlsManager controls;
		ChallengeDiffMess brief = Briefing(2, 1, out controls);
		CharactersPrefab chars = brief.GetComponentInChildren<CharactersPrefab>();
		Assert.True(brief.messChallenge[1].activeSelf && !brief.messChallenge[2].activeSelf);
		Assert.True(brief.highScoreParent.activeSelf);
		Assert.Equal("1234", brief.highScoreLabel.Text);
		Assert.True(chars.kane.activeSelf && !chars.ku.activeSelf && !chars.lono.activeSelf);
		Assert.Equal("tiki2", brief.tiki.material.mainTexture.name);
		Engine.Step();

		// For every panel, opening it hides its open button and the challenge text, plays its clip
		// and blocks input. Closing brings the text back at once, and the open button returns by
		// 0.52 s with only the idle clip left enabled.
		for (int p = 1; p <= 6; p++)
		{
			ButtonOf(brief, Panels[p] + "Open").Tap();
			Engine.Step();
			Animation mess = brief.messParent[p].GetComponentInChildren<Animation>();
			Assert.True(brief.messParent[p].activeSelf && !brief.openButtons[p].activeSelf && !brief.messChallenge[1].activeSelf);
			Assert.True(mess.isPlaying && controls.blockInput);
			ButtonOf(brief, Panels[p] + "Close").Tap();
			Engine.Step();
			Assert.True(brief.messChallenge[1].activeSelf);
			Engine.Run(0.52f);
			Assert.True(brief.openButtons[p].activeSelf);
			Assert.EndsWith("_idle", mess.Cast<AnimationState>().Single(s => s.enabled).name);
		}

		// A second close with nothing open, an open tapped while a close still shrinks, and the
		// screen hidden mid-shrink each leave the panels opening again.
		Engine.Run(1f);
		ButtonOf(brief, "ActionsClose").Tap();
		Engine.Step();
		ButtonOf(brief, "GemsOpen").Tap();
		Engine.Step();
		Assert.False(brief.messChallenge[1].activeSelf);
		Engine.Run(1f);
		ButtonOf(brief, "GemsClose").Tap();
		Engine.Step();
		ButtonOf(brief, "ActionsOpen").Tap();
		Engine.Step();
		Engine.Run(1f);
		// The ActionsOpen tapped one step after GemsClose does not take: a second later panel 1's
		// open button and the challenge text are showing and input is free.
		Assert.True(!controls.blockInput && brief.openButtons[1].activeSelf && brief.messChallenge[1].activeSelf);
		ButtonOf(brief, "ActionsOpen").Tap();
		Engine.Step();
		Engine.Run(1f);
		ButtonOf(brief, "ActionsClose").Tap();
		Engine.Step();
		brief.gameObject.SetActive(false);
		brief.gameObject.SetActive(true);
		ButtonOf(brief, "ActionsOpen").Tap();
		Engine.Step();
		Assert.True(brief.messParent[1].activeSelf && !brief.messChallenge[1].activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BriefingReopensWithTheNewCharacterAndTheBestOfTheNewType()
	{
		// A saved best of 0 hides the high-score group.
		PlayerPrefs.SetInt("ppSurvivalHighScore", 0);
		PlayerPrefs.SetInt("ppCrunchTimeHighScore", 77);
		ControlsManager controls;
		ChallengeDiffMess brief = Briefing(1, 2, out controls);
		CharactersPrefab chars = brief.GetComponentInChildren<CharactersPrefab>();
		Assert.True(chars.ku.activeSelf && !chars.lono.activeSelf);
		Assert.False(brief.highScoreParent.activeSelf);

		// The new character and type are pressed while the briefing is inactive. Reactivating it
		// rereads both, so it shows Lono, challenge 3 and CrunchTime's 77.
		brief.gameObject.SetActive(false);
		MenuScene.Press(brief.mainMenu, "Lono");
		MenuScene.Press(brief.mainMenu, "CrunchTime");
		brief.gameObject.SetActive(true);
		Assert.True(chars.lono.activeSelf && !chars.ku.activeSelf && !chars.kane.activeSelf);
		Assert.True(brief.messChallenge[3].activeSelf && !brief.messChallenge[2].activeSelf);
		Assert.Equal("77", brief.highScoreLabel.Text);
	}

	[Fact]
	public void BriefingPanelOpensWhenTheGamepadFocusesItsButtonAndBlocksInputUntilItHasGrown()
	{
		ControlsManager controls;
		ChallengeDiffMess brief = Briefing(1, 1, out controls);
		Engine.Step();
		// Focus starts on Play Now. Stick up lands on select item 0, which opens panel 2
		// (PanelOfDeselect[0]) and moves focus to that panel's close item.
		brief.playNowButton.StartCoroutine(brief.playNowButton.Select());

		Input.SetAxis("Left Stick Vertical", 1);
		Engine.Step();
		Input.SetAxis("Left Stick Vertical", 0);
		Assert.True(brief.messParent[2].activeSelf && !brief.openButtons[2].activeSelf);
		Assert.Same(brief.deselectButtons[0], controls.currentSelected);
		// Button1 during the grow does not close the panel. After 0.9 s input is free, and Button1
		// closes it and returns focus to Play Now.
		Input.PressButton("Button1");
		Engine.Step();
		Input.ReleaseButton("Button1");
		Assert.False(brief.messChallenge[1].activeSelf);

		Engine.Run(0.9f);
		Assert.False(controls.blockInput);
		Input.PressButton("Button1");
		Engine.Step();
		Assert.True(brief.messChallenge[1].activeSelf);
		Assert.Same(brief.playNowButton, controls.currentSelected);
		Assert.Empty(Engine.Errors);
	}

	// ---- B8 gamepad and keyboard navigation --------------------------------------------------

	static MenuCount Receiver()
	{
		// A MenuCount with one label, used to receive the messages that select items send.
		return Make<MenuCount>("Receiver", c => c.label = Make<SpriteText>("Label", null, c));
	}

	[Fact]
	public void GamepadMovesTheFocusAndItemsSendTheirSelectConfirmAndBackMessages()
	{
		ControlsManager controls = Controls();
		MenuCount count = Receiver();
		UISelectObject first = Make<UISelectObject>("First");
		UISelectObject second = Make<UISelectObject>("Second", s =>
		{
			s.up = first; s.backSelection = first; s.remainSelected = true;
			s.selectObj = s.confirmObj = s.backObj = count.gameObject;
			s.selectFunction = "RedCheck"; s.confirmFunction = "ButtonUp"; s.backFunction = "ButtonDown";
		});
		first.down = second;
		Engine.Step();
		first.StartCoroutine(first.Select());

		// Stick down follows first.down to second. Its select message leaves count.red false.
		Input.SetAxis("Left Stick Vertical", -1);
		Engine.Step();
		Input.SetAxis("Left Stick Vertical", 0);
		Assert.Same(second, controls.currentSelected);
		Assert.True(second.isSelected && !first.isSelected && !count.red);
		// Button0 sends ButtonUp (label "11"). Backspace sends ButtonDown (label "10") and moves
		// focus to the back selection.
		Input.PressButton("Button0");
		Engine.Step();
		Assert.Equal("11", count.label.Text);
		Input.PressKey("backspace");
		Engine.Step();
		Assert.Equal("10", count.label.Text);
		Assert.Same(first, controls.currentSelected);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StickStepsOncePerPushOutsideTheDeadZoneAndVerticalWins()
	{
		ControlsManager controls = Controls();
		UISelectObject c = Make<UISelectObject>("C");
		UISelectObject b = Make<UISelectObject>("B", s => s.down = c);
		UISelectObject a = Make<UISelectObject>("A", s => { s.down = b; s.right = c; });
		Engine.Step();
		a.StartCoroutine(a.Select());

		// With vertical at 0.02 and horizontal fully right, focus stays on A rather than following
		// A.right to C.
		Input.SetAxis("Left Stick Vertical", 0.02f);
		Input.SetAxis("Left Stick Horizontal", 1);
		Engine.Step();
		Assert.Same(a, controls.currentSelected);
		Input.SetAxis("Left Stick Horizontal", 0);
		// Holding -0.8 for 0.1 s moves one step only, to B. The stick must come back to -0.02
		// before the next push reaches C.
		Input.SetAxis("Left Stick Vertical", -0.8f);
		Engine.Run(0.1f);
		Assert.Same(b, controls.currentSelected);
		Input.SetAxis("Left Stick Vertical", -0.02f);
		Engine.Step();
		Input.SetAxis("Left Stick Vertical", -0.8f);
		Engine.Step();
		Assert.Same(c, controls.currentSelected);
	}

	[Fact]
	public void MouseShowsTheCursorAndDropsTheFocusOutsideScrollLists()
	{
		ControlsManager controls = Controls();
		UISelectObject list = Make<UISelectObject>("List", s => s.verticalScrollList = true);
		UISelectObject item = Make<UISelectObject>("Item");
		Engine.Step();
		item.StartCoroutine(item.Select());
		// Moving the mouse shows the cursor and drops focus from an ordinary item. A vertical
		// scroll list keeps its selection.
		Input.SetAxis("Mouse X", 3);
		Engine.Step();
		Assert.True(Screen.showCursor && !controls.mouseHidden && !item.isSelected);

		list.StartCoroutine(list.Select());
		Engine.Step();
		Assert.True(list.isSelected && !controls.mouseHidden);
	}

	[Fact]
	public void WheelScrollsTheListPauseSendsOncePerPressAndBumpersMoveOn()
	{
		ControlsManager controls = Controls();
		MenuCount count = Receiver();
		UISelectObject next = Make<UISelectObject>("Next");
		UISelectObject below = Make<UISelectObject>("Below");
		UISelectObject list = Make<UISelectObject>("List", s =>
		{
			s.verticalScrollList = true; s.down = below;
			s.scrollController = s.pauseObj = s.rightBumpObj = count.gameObject;
			s.scrollDown = "DownCheck"; s.pauseFunction = "WhiteCheck"; s.rightBumpFunction = "BlueCheck";
			s.rightBumpSelection = next;
		});
		Engine.Step();
		list.StartCoroutine(list.Select());

		// One wheel notch down sends DownCheck to the scroll controller, allows scrolling and
		// moves focus along list.down.
		Input.SetAxis("Mouse ScrollWheel", -1);
		Engine.Step();
		Input.SetAxis("Mouse ScrollWheel", 0);
		Assert.True(count.down && controls.allowScroll);
		Assert.Same(below, controls.currentSelected);

		list.StartCoroutine(list.Select());
		// Holding Pause for 0.1 s sets count.white. After a release, the next press leaves it
		// false again.
		Input.PressButton("Pause");
		Engine.Run(0.1f);
		Assert.True(count.white);
		Input.ReleaseButton("Pause");
		Engine.Step();
		Input.PressButton("Pause");
		Engine.Step();
		Assert.False(count.white);

		// The right bumper moves focus to rightBumpSelection and deselects the list, while
		// count.blue stays false.
		Input.PressButton("ButtonR");
		Engine.Step();
		Assert.False(count.blue || list.isSelected);
		Assert.Same(next, controls.currentSelected);
	}

	// ---- B9 menu intro -----------------------------------------------------------------------

	static StartingCharacters Intro(out UISelectObject[] buttons, out AudioManager audio)
	{
		Controls();
		// Only slot 0 (Play) and slot 29 (Intro) of the thirty select buttons are filled, and the
		// rest stay null.
		UISelectObject[] select = buttons = new UISelectObject[30];
		buttons[0] = Make<UISelectObject>("Play");
		buttons[29] = Make<UISelectObject>("Intro");
		AudioManager sounds = audio = Audio();
		MainMenu2 menu = Menu(m => { m.audioMgr = sounds; m.selectButtons = select; });
		Animation playButton = Clips(new GameObject("PlayButton"), "StartButton");
		Animation kuRun = Clips(new GameObject("Ku"), "Anim_push01", "Anim_Kick02", "Anim_walk01");
		// The intro clips' events, as the animation assets hold them.
		return Make<StartingCharacters>("Characters", s =>
		{
			// The events chain the intro: KuReset calls RunIn at time 1, and KuStart calls KuKick
			// at 0.4 and PlayFlyIn at 1.
			Animation a = Clips(s.gameObject, "KuReset", "KuStart");
			Event(a, "KuReset", 1, "RunIn");
			Event(a, "KuStart", 0.4f, "KuKick");
			Event(a, "KuStart", 1, "PlayFlyIn");
			s.mainMenu = menu; s.ku = kuRun.gameObject; s.kuRun = kuRun; s.playButton = playButton;
		});
	}

	[Fact]
	public void IntroRunsKuInKicksFliesThePlayButtonInAndSelectsTheFirstMenuButton()
	{
		UISelectObject[] buttons;
		AudioManager audio;
		StartingCharacters intro = Intro(out buttons, out audio);
		Animation playButton = intro.playButton, kuRun = intro.kuRun;
		Engine.Step();
		// Focus is put on the Intro button, so the intro may hand focus to Play when it ends.
		buttons[29].StartCoroutine(buttons[29].Select());
		Assert.True(intro.animation.IsPlaying("KuReset"));
		Assert.Equal(1.5f, kuRun["Anim_push01"].speed);

		// KuStart begins within 1.1 s with the play button parked at x 244 and its clip frozen at
		// speed 0. The kick and its Ku sound follow within 0.5 s, and gameplay sound 15 about 0.12
		// s later.
		Assert.True(Engine.RunUntil(() => intro.animation.IsPlaying("KuStart"), 1.1f));
		Assert.Equal(244, playButton.transform.position.x);
		Assert.Equal(0, playButton["StartButton"].speed);
		Assert.True(Engine.RunUntil(() => kuRun.IsPlaying("Anim_Kick02"), 0.5f));
		Assert.True(Playing(audio, audio.characterKuSoundsS[3]));
		Engine.Run(0.12f);
		Assert.True(Playing(audio, audio.gameplaySoundsS[15]));
		// Play is selected within 0.6 s, once the button's clip runs at speed 1, and Ku walks on.
		Assert.True(Engine.RunUntil(() => buttons[0].isSelected, 0.6f));
		Assert.True(playButton.IsPlaying("StartButton") && playButton["StartButton"].speed == 1);
		Assert.Same(buttons[0], buttons[0].controlsManager.currentSelected);
		Assert.True(kuRun.IsPlaying("Anim_walk01"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void IntroLeavesTheFocusAloneUnlessOnTheIntroAndASkipEndsIt()
	{
		UISelectObject[] buttons;
		AudioManager audio;
		StartingCharacters intro = Intro(out buttons, out audio);
		// Without focus on the Intro button, the fly-in still happens after 2.1 s but Play is not
		// selected.
		Engine.Run(2.1f);
		Assert.True(intro.playButton.IsPlaying("StartButton"));
		Assert.False(buttons[0].isSelected);

		intro.gameObject.SetActive(false);
		intro.gameObject.SetActive(true);
		Engine.Run(1.1f);
		Assert.Equal(0, intro.playButton["StartButton"].speed);
		// After a restart the clip is frozen again. StartNow hides the intro at once and sets the
		// clip's speed back to 1.
		Button("Skip", intro, "StartNow").Tap();
		Engine.Step();
		Assert.False(intro.gameObject.activeSelf);
		Assert.Equal(1, intro.playButton["StartButton"].speed);
	}

	// ---- B10 legacy menus --------------------------------------------------------------------

	[Fact]
	public void LegacyMenuSpawnsTheGameWithTheChosenModeAndDifficulty()
	{
		MainMenu menu = Make<MainMenu>("Menu", m => m.spawnThis = Engine.Prefab("Game", null));
		Engine.Step();
		// Choosing Time Attack and then Hard spawns the game prefab and sets the mode flags, all
		// four directions, colour 4 and delay 1. One step later no GUI controls are left.
		Assert.True(GUI.Click("Time Attack"));
		Engine.Step();
		Engine.Step();
		Assert.True(GUI.Click("Hard"));
		Engine.Step();
		Assert.NotNull(GameObject.Find("Game(Clone)"));
		Assert.True(menu.timeAttack && menu.up && menu.left && menu.down && menu.right);
		Assert.True(menu.color == 4 && menu.delay == 1);
		Engine.Step();
		Assert.Empty(GUI.controls);
	}

	[Fact]
	public void LegacyMenuGamepadWrapsTheFocusFire1PicksAndEscapeHides()
	{
		MainMenu menu = Make<MainMenu>("Menu");
		Engine.Step();
		// Fire1 held over a few frames picks Survival only; held again on Return it goes back only.
		Input.PressButton("Fire1");
		Engine.Run(0.1f);
		Assert.Contains(GUI.controls, c => c.text == "Easy");
		Assert.False(menu.survival);
		Input.ReleaseButton("Fire1");
		// Stick up moves the IMGUI focus one control per push: from the first control to "Survival
		// Return", and from there to "Score Crunch".
		Input.SetAxis("Left Stick Vertical", 1);
		Engine.Step();
		Engine.Step();
		Assert.Equal("Survival Return", GUI.GetNameOfFocusedControl());
		Input.PressButton("Fire1");
		Engine.Run(0.1f);
		Input.ReleaseButton("Fire1");
		Assert.Contains(GUI.controls, c => c.text == "Menu");
		Input.SetAxis("Left Stick Vertical", 1);
		Engine.Step();
		Engine.Step();
		Assert.Equal("Score Crunch", GUI.GetNameOfFocusedControl());
		Input.PressButton("Fire1");
		Engine.Step();
		Engine.Step();
		Assert.Contains(GUI.controls, c => c.text == "Under Construction");
		// Escape removes every control and resets focus to 0.
		Input.PressKey("escape");
		Engine.Step();
		Assert.Empty(GUI.controls);
		Assert.Equal(0, menu.focus);
	}

	[Fact]
	public void ScoreAttackSettingsClampTheTypedValuesAndBeginUsesThem()
	{
		MainMenu menu = Make<MainMenu>("Menu", m => m.spawnThis = Engine.Prefab("Game", null));
		Engine.Step();
		GUI.Click("Score Attack");
		Engine.Step();
		Engine.Step();
		GUIControl[] fields = GUI.controls.Where(c => c.kind == "TextField").ToArray();
		// Typed values are clamped: 45 rows becomes 30, 3 columns becomes 5 and 9 colours becomes
		// 4. The slider clicked at its middle gives a delay between 2.5 and 2.6.
		string[] typed = { "45", "3", "9" };
		for (int i = 0; i < typed.Length; i++)
		{
			GUI.typedText = typed[i];
			GUI.Click(new Vector2(fields[i].rect.x + 10, fields[i].rect.y + 10));
			Engine.Step();
		}
		GUIControl slider = GUI.controls.Single(c => c.kind == "Slider");
		GUI.Click(new Vector2(slider.rect.x + slider.rect.width / 2, slider.rect.y + 10));
		Engine.Step();
		Assert.True(menu.rowSize == 30 && menu.colSize == 5 && menu.color == 4);
		Assert.InRange(menu.delay, 2.5f, 2.6f);
		GUI.Click("Begin");
		Engine.Step();
		Assert.NotNull(GameObject.Find("Game(Clone)"));
		Assert.Equal(30, menu.rowSize);
		Assert.True(menu.scoreAttack);
	}

	[Fact]
	public void SettingsCountersAndSliderWriteTheirLabels()
	{
		MenuCount count = Make<MenuCount>("Settings", c =>
		{
			c.label = Make<SpriteText>("Rows", null, c); c.label2 = Make<SpriteText>("Cols", null, c);
			c.label3 = Make<SpriteText>("Colours", null, c); c.label4 = Make<SpriteText>("Bombs", null, c);
			c.label5 = Make<SpriteText>("Delay", null, c);
		});
		UISlider slider = Make<UISlider>("DelaySlider", s => { s.scriptWithMethodToInvoke = count; s.methodToInvoke = "SlideScale"; });
		Engine.Step();
		// Each button is tapped once. The labels then read 11 rows, 9 columns, 3 colours and 16
		// bombs, and the slider at 0.5 writes "2.6".
		Button("RowsUp", count, "ButtonUp").Tap();
		Button("ColsDown", count, "CButtonDown").Tap();
		Button("ColoursUp", count, "ClButtonUp").Tap();
		Button("BombsUp", count, "BombButtonUp").Tap();
		slider.Value = 0.5f;
		slider.Tap();
		Engine.Step();
		Assert.Equal(new[] { "11", "9", "3", "16", "2.6" }, new[] { count.label, count.label2, count.label3, count.label4, count.label5 }.Select(l => l.Text));
	}

	[Fact]
	public void SettingsCountersStopAtTheirBoundsWithoutTouchingTheLabel()
	{
		MenuCount count = Make<MenuCount>("Settings", c =>
		{
			// The values start at their limits: 30 rows, 5 columns, 1 colour and 0 bombs. Stepping
			// beyond them changes neither the value nor the shared label, which stays "".
			c.intRwValue = 30; c.intClValue = 5; c.intValue = 1; c.intBmbValue = 0;
			c.label = c.label2 = c.label3 = c.label4 = Make<SpriteText>("Label", null, c);
		});
		count.ButtonUp();
		count.CButtonDown();
		count.ClButtonDown();
		count.BombButtonDown();
		Assert.True(count.intRwValue == 30 && count.intClValue == 5 && count.intValue == 1 && count.intBmbValue == 0);
		Assert.Equal("", count.label.Text);
	}

	// ---- B11 credits and scrolling -----------------------------------------------------------

	static UIScrollList Credits(out TriggerStopAutoScroller stop)
	{
		UIScrollList list = Make<UIScrollList>("Credits", l =>
		{
			for (int i = 0; i < 2; i++)
			{
				// The two list items sit at y -100 and y -200, and the stop trigger at y -150 lies
				// between them.
				GameObject item = Child("Item" + i, l);
				item.AddComponent<UIListItemContainer>();
				item.AddComponent<BoxCollider>();
				item.transform.position = new Vector3(0, -100 * (i + 1), 0);
			}
			l.gameObject.AddComponent<ScrollListAutoScroller>();
		});
		stop = Make<TriggerStopAutoScroller>("StopTrigger", t =>
		{
			t.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			t.transform.position = new Vector3(0, -150, 0);
		});
		return list;
	}

	[Fact]
	public void CreditsScrollOnTheirOwnFasterDownOrBackWithTheStickAndLockAtTheStopTrigger()
	{
		TriggerStopAutoScroller stop;
		UIScrollList list = Credits(out stop);
		// Left alone, the list moves 0.2 in 10 s. Stick down adds 0.2 in 5 s, and stick up takes
		// back 0.1 in 5 s.
		Engine.Run(10);
		Assert.InRange(list.ScrollPosition, 0.19f, 0.21f);
		Input.SetAxis("Left Stick Vertical", -1);
		Engine.Run(5);
		Assert.InRange(list.ScrollPosition, 0.39f, 0.41f);
		Input.SetAxis("Left Stick Vertical", 1);
		Engine.Run(5);
		Assert.InRange(list.ScrollPosition, 0.29f, 0.31f);
		Input.SetAxis("Left Stick Vertical", 0);
		Engine.Run(30);
		// The scroll carries the last item onto the stop trigger at 0.49; the lock restarts the
		// scroll from there (unlocked, it would be at 0.72).
		Assert.InRange(list.ScrollPosition, 0.65f, 0.67f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StopTriggerIgnoresOtherCollidersAndReEnableStartsAtTheTop()
	{
		TriggerStopAutoScroller stop;
		UIScrollList list = Credits(out stop);
		Engine.Run(10);
		// A non-trigger collider without the stop component at the trigger's spot leaves the
		// scroll running, reaching 0.4 after 10 more seconds.
		Make<BoxCollider>("Decor").transform.position = stop.transform.position;
		Engine.Run(10);
		Assert.InRange(list.ScrollPosition, 0.39f, 0.41f);

		// Re-enabling the list puts it back at 0, and the scroll resumes from the top, reaching
		// 0.1 after 5 s.
		list.gameObject.SetActive(false);
		list.gameObject.SetActive(true);
		Assert.Equal(0, list.ScrollPosition);
		Engine.Run(5);
		Assert.InRange(list.ScrollPosition, 0.09f, 0.11f);
	}

	[Fact]
	public void ScrollControlFollowsTheMouseWhileHeld()
	{
		ScrollControl scroll = Make<ScrollControl>("Scroll");
		// While the mouse state's last argument is true, the object's y follows the pointer (300,
		// then 420). After it turns false, the move to 500 is ignored.
		Input.SetMouse(new Vector3(10, 300, 0), 0, true);
		Input.PressButton("Fire1");
		Engine.Step();
		Assert.Equal(300, scroll.transform.position.y);
		Input.SetMouse(new Vector3(40, 420, 0), 0, true);
		Engine.Step();
		Assert.Equal(420, scroll.transform.position.y);
		Input.SetMouse(new Vector3(40, 500, 0), 0, false);
		Engine.Run(0.1f);
		Assert.Equal(420, scroll.transform.position.y);
	}
}
