/*
 * Tests for the menu scene. Most tests build a MenuScene for a difficulty (1, 2 or 3), sometimes
 * after saving level progress under that difficulty's PlayerPrefs key. They drive the scene with
 * presses, taps and engine steps, then check loaded level names, which objects are active, shared
 * materials, fade alphas and the sounds heard. The static helpers build the shared fixtures: a
 * shown menu, a status array, a difficulty screen and a numbered picker. Most tests end by
 * requiring Engine.Errors to be empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Builds and shows the menu for a difficulty, then steps one frame. Difficulty 1 uses the bare
	/// key "ppLevelStatus", and any other difficulty adds its number, so 3 gives "ppLevelStatus3".
	/// The array is written before Build, so it is already stored when the scene is built. A null
	/// status writes nothing and leaves whatever is stored.
	/// </summary>
	static MenuScene Menu(int difficulty, int[] status = null)
	{
		if (status != null) PlayerPrefsX.SetIntArray(difficulty == 1 ? "ppLevelStatus" : "ppLevelStatus" + difficulty, status);
		MenuScene m = MenuScene.Build(difficulty);
		m.Show();
		Engine.Step();
		return m;
	}

	// Story slots 1..54 are levels 19..72: done up to the given level, that one open, the rest locked.
	static int[] Status(int open)
	{
		// Index i stands for level i + 18. For example, Status(31) gives 1 at indices 0–12 (levels
		// 18–30), 0 at index 13 (level 31) and -1 from index 14 to 54.
		return Enumerable.Range(0, 55).Select(i => i + 18 < open ? 1 : i + 18 == open ? 0 : -1).ToArray();
	}

	/// <summary>
	/// Reads the alpha of the panel's own material colour. The fade-panel asserts compare these
	/// values against 1 for shown and 0 for hidden.
	/// </summary>
	static float Alpha(GameObject panel) { return panel.renderer.material.color.a; }

	// ---- B1 MainMenu2 --------------------------------------------------------------------------

	[Fact]
	public void LevelSceneGetsTheChosenHeroAndStartsTheRound()
	{
		MenuScene m = Menu(2);
		// The hero is pressed before the level loads, and the later asserts expect that choice in
		// the level: one Player-tagged object, named "lono".
		MenuScene.Press(m.menu, "Lono");
		m.levelMenu.LoadLevel20();
		Engine.Step();

		Assert.Equal("Level20", Application.loadedLevelName);
		GameObject lono = GameObject.FindWithTag("Player");
		Assert.Equal("lono", lono.name);
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		// The character's PlayerPrint and the HUD's tiki value must both be 3.
		Assert.Equal(new[] { 3, 3 }, new[] { lono.GetComponent<MainCharacterScript>().PlayerPrint(), m.hud.tiki });
		// The character script stays disabled even though the HUD already reports gamePlaying.
		Assert.False(lono.GetComponent<MainCharacterScript>().enabled);
		Assert.Same(lono.GetComponent<MainCharacterScript>(), m.hud.player);
		Assert.True(m.hud.gamePlaying);
		Assert.Equal(m.menu.rows, m.hud.grid.rows);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void QuittingALevelBringsBackTheLevelSelectOrTheChallengeBriefing()
	{
		MenuScene m = Menu(2);
		// Trials page 1 is configured before loading, so quitting has a level-select state to
		// return to.
		m.trials.AuxGUIConfigure(1);
		m.levelMenu.LoadLevel20();
		Engine.Step();
		Assert.False(m.trials.gameObject.activeSelf);
		// In Survival, quitting goes to the challenge briefing instead of the level select.
		m.hud.LevelSelectMenu();
		Assert.True(m.trials.gameObject.activeInHierarchy);
		Assert.Equal(new[] { false, true, false }, m.trials.scrollList.Select(l => l.gameObject.activeInHierarchy));
		Assert.False(m.hud.gamePlaying);

		MenuScene.Press(m.menu, "Survival");
		m.levelMenu.LoadLevel20();
		Engine.Step();
		m.hud.LevelSelectMenu();
		Assert.True(m.briefing.gameObject.activeInHierarchy);
		// Index 0 is skipped on both sides, so only indices 1–3 are compared. Skip(1) of {false,
		// false, true, false} is {false, true, false}, so challenge 2 (Survival) alone must be
		// active.
		Assert.Equal(new[] { false, false, true, false }.Skip(1), m.briefing.messChallenge.Skip(1).Select(g => g.activeSelf));
		Assert.DoesNotContain(m.briefing.messParent.Skip(1), g => g.activeSelf);
		CharactersPrefab heroes = m.briefing.GetComponentInChildren<CharactersPrefab>();
		// No hero is pressed in this test, and the briefing shows Kane alone.
		Assert.True(heroes.kane.activeSelf);
		Assert.False(heroes.ku.activeSelf || heroes.lono.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	// ---- B3 Difficulty lock --------------------------------------------------------------------

	static DifficultyMenuConfiguration Difficulty()
	{
		// The object is built inactive and the hard button starts disabled, so the fields are set
		// before the component runs and every state seen comes from the component itself.
		GameObject go = new GameObject("Difficulty");
		go.SetActive(false);
		DifficultyMenuConfiguration d = go.AddComponent<DifficultyMenuConfiguration>();
		d.uiHardButton = MenuScene.Child(go.transform, "Hard", typeof(UIButton)).GetComponent<UIButton>();
		d.uiHardButton.enabled = false;
		d.hardTxtOn = MenuScene.Child(go.transform, "HardOn");
		d.hardTxtOff = MenuScene.Child(go.transform, "HardOff");
		d.bambooX = MenuScene.Child(go.transform, "X");
		return d;
	}

	[Fact]
	public void HardShowsUnlockedOnceSaved()
	{
		// The key is saved before the first activation, which is when the component reads it.
		PlayerPrefs.SetInt("ppDifficultyUnlockHard", 1);
		DifficultyMenuConfiguration d = Difficulty();
		d.gameObject.SetActive(true);
		Assert.True(d.uiHardButton.enabled);
		Assert.False(d.bambooX.activeSelf);
		Assert.True(d.hardTxtOn.activeSelf);
		Assert.False(d.hardTxtOff.activeSelf);

		// Progress reset locks hard again, and the menu shown next no longer lets it be picked.
		d.gameObject.SetActive(false);
		PlayerPrefs.SetInt("ppDifficultyUnlockHard", 0);
		// Deactivating and reactivating the object runs the component's enable path again, so it
		// rereads the changed key.
		d.gameObject.SetActive(true);
		Assert.True(d.bambooX.activeSelf && !d.uiHardButton.enabled);
	}

	[Fact]
	public void HardShowsLockedAndAMissingKeyLeavesTheDisplay()
	{
		// No key is saved here. All three objects stay active as they were built, so a missing key
		// changes nothing.
		DifficultyMenuConfiguration d = Difficulty();
		d.gameObject.SetActive(true);
		Assert.True(d.bambooX.activeSelf && d.hardTxtOn.activeSelf && d.hardTxtOff.activeSelf);

		d.gameObject.SetActive(false);
		PlayerPrefs.SetInt("ppDifficultyUnlockHard", 0);
		d.gameObject.SetActive(true);
		Assert.True(d.bambooX.activeSelf);
		// With the key saved as 0, the hard button's first state label reads "Disabled".
		Assert.Equal("Disabled", d.uiHardButton.stateLabels[0]);
		Assert.False(d.hardTxtOn.activeSelf);
		Assert.True(d.hardTxtOff.activeSelf);
		Assert.False(d.uiHardButton.enabled);
	}

	// ---- B4 Story level select -----------------------------------------------------------------

	[Fact]
	public void LevelSelectShowsTheDifficultysProgressAndATapLoadsTheLevel()
	{
		// The progress is saved before Build, and sceneID is set before Show, so both are present
		// when the page is laid out.
		PlayerPrefsX.SetIntArray("ppLevelStatus2", Status(31));
		MenuScene m = MenuScene.Build(2);
		m.hud.sceneID = 31;
		m.Show();
		Engine.Step();

		// Level 31 puts the trials list on flick page 2 and lights dot 2 with dot material 1.
		Assert.Equal(2, m.trials.scrollList[0].flickIndex);
		Assert.Same(m.trials.dotsUIMaterials[1], m.trials.dotsUI[2].renderer.sharedMaterial);
		Assert.True(m.trials.leftButton.activeSelf);
		SetBambooX list = m.bamboo[1];
		// The asserts line bamboo[1] index k up with level 19 + k. Index 11 (level 30, done) gets
		// starOn and index 12 (level 31, open) gets starOff.
		Assert.Same(m.trials.starOn, list.lvlStar[11].sharedMaterial);
		Assert.Same(m.trials.starOff, list.lvlStar[12].sharedMaterial);
		Assert.True(m.levelButtons[31].controlIsEnabled);
		// Open level 31 has no X and an enabled button. Locked level 32 has its X, the X number
		// material and a disabled button.
		Assert.False(list.bambooX[12].enabled);
		Assert.False(m.levelButtons[32].controlIsEnabled);
		Assert.True(list.bambooX[13].enabled);
		Assert.Same(list.lvlNumMatX[13], list.lvlNumber[13].sharedMaterial);
		Assert.Same(m.trials, m.levelButtons[31].scriptWithMethodToInvoke);

		// Tapping the locked level loads nothing, so the loaded name stays "". Tapping the open
		// level loads it and sets the HUD's level text.
		MenuScene.Tap(m.levelButtons[32].gameObject);
		Assert.Equal("", Application.loadedLevelName);
		MenuScene.Tap(m.levelButtons[31].gameObject);
		Assert.Equal("Level31", Application.loadedLevelName);
		Assert.Equal("Level31", m.hud.levelText);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HardLevelSelectReadsItsStarsAndLevelsLockedOpensEveryLevel()
	{
		// The hard difficulty's stars come from the "Hard" key for trial 2, and its progress from
		// "ppLevelStatus3".
		PlayerPrefs.SetInt("ppTrial2StarsHard", 4);
		PlayerPrefsX.SetIntArray("ppLevelStatus3", Status(20));
		MenuScene m = MenuScene.Build(3);
		// With levelsLocked set, every slot from index 2 on reads 0 (open), although Status(20)
		// stored -1 from index 3 on, and the last level's button is enabled.
		m.hud.levelsLocked = true;
		m.Show();
		Assert.Equal(4, m.trials.stars2);
		Assert.Equal(1, m.trials.lvlStatus[1]);
		Assert.DoesNotContain(m.trials.lvlStatus.Skip(2), s => s != 0);
		Assert.True(m.levelButtons[72].controlIsEnabled);
	}

	[Fact]
	public void LevelFiftyFiveTellsTheStoryBeforeItLoads()
	{
		// Saves progress for difficulty 1 up to level 60, then quits a running level through the
		// pause menu's level-select button and waits one second so the menu is up.
		PlayerPrefsX.SetIntArray("ppLevelStatus", Status(60));
		LevelScene.Load(38, 1, 2);
		LevelScene.Play();
		LevelScene.Pause.PauseUp();
		LevelScene.Pause.lvlSelectButton.Tap();
		Engine.Run(1f);
		MenuScene m = LevelScene.Story;
		m.trials.AuxGUIConfigure(2);
		// The quit leaves the audio manager paused, so the menu's sounds share its pause source:
		// the story's first sound cuts the button's click in the same frame.
		m.levelButtons[55].Tap();
		// Listen(7) returns the next seven sound names heard, in order.
		Assert.Equal(new[] { "gameplay21", "gameplay09", "gameplay09", "gameplay04", "gameplay07", "gameplay06", "gameplay21" }, m.Listen(7));

		Assert.True(m.trials.loadingText.activeSelf);
		// While the story shows, every level button on the bamboo[3] page is disabled, so no other
		// level can be started.
		Assert.DoesNotContain(m.bamboo[3].levelButton, b => b.controlIsEnabled);
		// The first four fade panels are fully shown and the last three are hidden, the checkbox
		// is on, and gamepad focus sits on the first load button.
		Assert.Equal(new[] { 1f, 1, 1, 1, 0, 0, 0 }, m.fader.fadePanel.Select(Alpha));
		Assert.True(m.fader.checkBox.enabled);
		Assert.Same(m.fader.loadButton1.GetComponent<UISelectObject>(), m.controls.currentSelected);

		// Only the story's load button starts level 55, and doing so hides the story panel.
		m.fader.loadButton1.Tap();
		Engine.Step();
		Assert.Equal("Level55", Application.loadedLevelName);
		Assert.False(m.menu.storyPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PageArrowsTurnTheTrialsPagesAndDots()
	{
		// Saves progress up to level 19 on easy. AuxGUIConfigure(1) resets sceneID from 5 to 0 and
		// shows only the middle scroll list, with no left arrow on the first page.
		MenuScene m = Menu(1, Status(19));
		m.hud.sceneID = 5;
		m.trials.AuxGUIConfigure(1);
		Assert.Equal(0, m.hud.sceneID);
		Assert.Equal(new[] { false, true, false }, m.trials.scrollList.Select(l => l.gameObject.activeSelf));
		Assert.False(m.trials.leftButton.activeSelf);

		// A right-arrow tap moves focus to select button 9 and blocks input. Page 1 swaps the dot
		// materials so dot 1 is lit and dot 0 is not.
		MenuScene.Tap(m.trials.rightButton);
		Assert.Same(m.menu.selectButtons[9], m.controls.currentSelected);
		Assert.True(m.controls.blockInput);
		Assert.Equal(1, m.trials.scrollList[1].flickIndex);
		Assert.Same(m.trials.dotsUIMaterials[1], m.trials.dotsUI[1].renderer.sharedMaterial);
		Assert.Same(m.trials.dotsUIMaterials[0], m.trials.dotsUI[0].renderer.sharedMaterial);
		Assert.True(m.trials.leftButton.activeSelf && m.trials.rightButton.activeSelf);

		// At page 2, the last page, the right arrow hides. About one second later input is
		// unblocked again.
		MenuScene.Tap(m.trials.rightButton);
		Assert.Equal(2, m.trials.scrollList[1].flickIndex);
		Assert.False(m.trials.rightButton.activeSelf);
		Engine.Run(1);
		Assert.False(m.controls.blockInput);

		// Going back left restores page 1, its lit dot and the right arrow.
		MenuScene.Tap(m.trials.leftButton);
		Assert.Equal(1, m.trials.scrollList[1].flickIndex);
		Assert.True(m.trials.rightButton.activeSelf);
		Assert.Same(m.trials.dotsUIMaterials[1], m.trials.dotsUI[1].renderer.sharedMaterial);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TrialEntriesShowTheirBestAndTheTrialPanelsStartOnTrialOne()
	{
		MenuScene m = Menu(2);
		// The scores and stars are saved after the menu is built but before each entry is
		// activated. Each entry reads them only when it is enabled.
		PlayerPrefsX.SetIntArray("ppTrialScoresMed", new[] { 300, 500, 0, 0 });
		PlayerPrefsX.SetIntArray("ppTrialScoresHard", new[] { 200, 0, 0, 0 });
		PlayerPrefs.SetInt("ppTrial1StarsMed", 7);
		PlayerPrefs.SetInt("ppTrial0StarsMed", 4);
		PlayerPrefs.SetInt("ppTrial0StarsHard", 5);
		// The tens digit is the difficulty and the ones digit is the trial. For example, 21 is
		// medium trial 1, which gives score 500 and 7 stars, and 30 is hard trial 0, which gives
		// 200 and 5. Entry 22 has a saved score of 0, so its score group is hidden and its single
		// name shows.
		TrialScores[] entries = new[] { 21, 22, 20, 30 }.Select(entry =>
		{
			int trial = entry % 10;
			GameObject go = new GameObject("Trial" + trial);
			go.SetActive(false);
			TrialScores t = go.AddComponent<TrialScores>();
			t.difficulty = entry / 10;
			t.trialCount = trial;
			t.trialScores = new int[4];
			t.starCount = new int[4];
			t.button = MenuScene.Child(go.transform, "Button", typeof(UIButton)).GetComponent<UIButton>();
			t.button.methodToInvoke = "Trial" + trial;
			t.scoreTxt = MenuScene.Child(go.transform, "Score", typeof(SpriteText)).GetComponent<SpriteText>();
			t.starsTxt = MenuScene.Child(go.transform, "Stars", typeof(SpriteText)).GetComponent<SpriteText>();
			t.scoreGroup = new[] { MenuScene.Child(go.transform, "Group", typeof(MeshRenderer)).renderer };
			t.nameSingle = MenuScene.Child(go.transform, "Name", typeof(MeshRenderer)).renderer;
			go.SetActive(true);
			return t;
		}).ToArray();
		Assert.Equal("500", entries[0].scoreTxt.Text);
		Assert.Equal("7", entries[0].starsTxt.Text);
		Assert.True(entries[0].scoreGroup[0].enabled);
		Assert.False(entries[0].nameSingle.enabled);
		Assert.False(entries[1].scoreGroup[0].enabled);
		Assert.True(entries[1].nameSingle.enabled);
		Assert.Equal(new[] { "300", "4", "200", "5" }, new[] { entries[2].scoreTxt.Text, entries[2].starsTxt.Text, entries[3].scoreTxt.Text, entries[3].starsTxt.Text });
		Assert.Same(m.menu, entries[0].button.scriptWithMethodToInvoke);
		// The tapped button calls "Trial2" on the menu, which leaves trialNum at 2.
		entries[1].button.Tap();
		Engine.Step();
		Assert.Equal(2, m.menu.trialNum);

		GameObject panels = new GameObject("TrialMenu");
		panels.SetActive(false);
		Trial_menu_button_control c = panels.AddComponent<Trial_menu_button_control>();
		c.trial01 = MenuScene.Child(panels.transform, "Trial1");
		c.trial02 = MenuScene.Child(panels.transform, "Trial2");
		c.trial03 = MenuScene.Child(panels.transform, "Trial3");
		c.storyStage = MenuScene.Child(panels.transform, "Story");
		// Trial 2 starts inactive while trial 3 and the story stage start active. After the first
		// frame only trial 1 shows, and HideStart keeps it that way.
		c.trial02.SetActive(false);
		panels.SetActive(true);
		Engine.Step();
		Assert.True(c.trial01.activeSelf);
		Assert.False(c.trial02.activeSelf || c.trial03.activeSelf || c.storyStage.activeSelf);
		c.HideStart();
		Assert.False(c.trial02.activeSelf);
		Assert.True(c.trial01.activeSelf);
	}

	[Fact]
	public void GamepadSplitEntersTheCurrentTrialAndTheNextOneAfterIncreaseTrialNum()
	{
		MenuScene m = Menu(1, Status(40));
		// SplitTrial focuses the first button of the bamboo page for the current trial number, so
		// trial 1 gives bamboo[1] and IncreaseTrialNum moves it to bamboo[2].
		MenuScene.Press(m.menu, "Trial1");
		m.split.SplitTrial();
		Assert.Same(m.bamboo[1].firstButton, m.controls.currentSelected);

		m.menu.IncreaseTrialNum();
		m.split.SplitTrial();
		Assert.Same(m.bamboo[2].firstButton, m.controls.currentSelected);

		m.trials.AuxGUIConfigure(1);
		// After the trials page turns right, SplitTrial focuses the first offset2 item instead.
		MenuScene.Tap(m.trials.rightButton);
		m.split.SplitTrial();
		Assert.Same(m.split.offset2[0], m.controls.currentSelected);

		MenuScene.Press(m.menu, "TimeAttack");
		// In Time Attack, SplitMode focuses split slot 2.
		m.split.SplitMode();
		Assert.Same(m.split.splitArray[2], m.controls.currentSelected);
		Assert.Empty(Engine.Errors);
	}

	// ---- B5 Numbered level picker --------------------------------------------------------------

	static Char_Select_Button_Control Picker(MenuScene m, bool mobile)
	{
		// Adds sixty NumButton boxes under the menu root and lays them out while the picker is
		// inactive. x is i % 30 - 15, the first thirty sit at y -17 and the rest at y -14, all at
		// z -5. For example, button 29 is at (14, -17, -5) and button 48 is at (3, -14, -5). Each
		// button gets its own up and down texture.
		GameObject go = MenuScene.Child(m.root.transform, "Picker");
		go.SetActive(false);
		Char_Select_Button_Control p = go.AddComponent<Char_Select_Button_Control>();
		p.mobile = mobile;
		p.GUICam = Camera.main;
		p.levelSelect = m.levelMenu;
		p.buttonObjects = Enumerable.Range(0, 60).Select(i =>
		{
			GameObject b = MenuScene.Child(go.transform, i.ToString(), typeof(MeshRenderer), typeof(BoxCollider));
			b.tag = "NumButton";
			b.transform.position = new Vector3(i % 30 - 15, i < 30 ? -17 : -14, -5);
			return b;
		}).ToArray();
		p.buttonTexturesUp = Enumerable.Range(0, 60).Select(i => new Texture2D(1, 1)).ToArray();
		p.buttonTexturesDown = Enumerable.Range(0, 60).Select(i => new Texture2D(1, 1)).ToArray();
		go.SetActive(true);
		Engine.Step();
		return p;
	}

	[Fact]
	public void TouchOnANumberedButtonLoadsItsLevel()
	{
		MenuScene m = Menu(1);
		Char_Select_Button_Control p = Picker(m, true);
		// The tap swaps in the down texture at once. The level loads within 0.4 s, and the up
		// texture is back a second later.
		MenuScene.Tap(p.buttonObjects[3]);
		Assert.Same(p.buttonTexturesDown[3], p.buttonObjects[3].renderer.material.mainTexture);
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level3", 0.4f));
		Engine.Run(1);
		Assert.Same(p.buttonTexturesUp[3], p.buttonObjects[3].renderer.material.mainTexture);
	}

	[Fact]
	public void ClickPickerMapsLaterButtonsAndOnlyNumberedButtonsCount()
	{
		MenuScene m = Menu(1);
		Char_Select_Button_Control p = Picker(m, false);
		// A plain collider one unit further along -z over button 29 takes the click, so nothing
		// loads. Once it is destroyed, the same click loads a level.
		GameObject cover = MenuScene.Child(m.root.transform, "Cover", typeof(BoxCollider));
		cover.transform.position = p.buttonObjects[29].transform.position + new Vector3(0, 0, -1);
		Click(p.buttonObjects[29]);
		Engine.Run(0.5f);
		Assert.Equal("", Application.loadedLevelName);

		Object.DestroyImmediate(cover);
		Click(p.buttonObjects[29]);
		// With mouse clicks, button 29 loads Level25 and button 48 loads Level44, not the level
		// matching the button index.
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level25", 0.4f));
		Engine.Run(1);
		Click(p.buttonObjects[48]);
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level44", 0.4f));
	}

	static void Click(GameObject target)
	{
		// The mouse is placed on the target's screen point. Fire1 is held for exactly one engine
		// step and then released, so the press is seen in one frame only.
		Input.SetMouse(Camera.main.WorldToScreenPoint(target.transform.position), 0, false);
		Input.PressButton("Fire1");
		Engine.Step();
		Input.ReleaseButton("Fire1");
	}

	// ---- B6 Story panels -----------------------------------------------------------------------

	[Fact]
	public void MediumsEndTellsTheFinalStoryAndItsResetButtonRestartsTheGame()
	{
		MenuScene m = Menu(2);
		// Medium's ending uses the final story. Panels 0 and 3–6 are shown while 1–2 stay hidden,
		// the stars and checkbox 2 are on, and the reset button holds focus.
		m.menu.FinalFadeIn();
		Assert.Equal(new[] { "gameplay09", "gameplay09", "gameplay09", "gameplay08", "ku14", "gameplay09", "kane06", "lono06", "ku06" }, m.Listen(10));
		Assert.Equal(new[] { 1f, 0, 0, 1, 1, 1, 1 }, m.fader.fadePanel.Select(Alpha));
		Assert.True(m.fader.storyStars.activeSelf && m.fader.checkBox2.enabled);
		Assert.Same(m.fader.loadButtonReset.GetComponent<UISelectObject>(), m.controls.currentSelected);

		// The reset button loads scene index 0 and stops every audio source on the audio object.
		MenuScene.Tap(m.fader.loadButtonReset.gameObject);
		Assert.Equal(0, Application.loadedLevel);
		Assert.DoesNotContain(m.audio.GetComponents<AudioSource>(), s => s.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EasysEndTellsTheMediumStoryWhichOffersTheSecondButtonToLevelOne()
	{
		MenuScene m = Menu(1);
		m.menu.FinalFadeIn();
		// Easy's ending starts with load button 1 disabled and the reset button hidden, so an
		// early tap loads nothing. After 16 seconds the panels match medium's layout and button 2
		// is enabled.
		Assert.False(m.fader.loadButton1.enabled || m.fader.loadButtonReset.gameObject.activeSelf);
		MenuScene.Tap(m.fader.loadButton1.gameObject);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(16);
		Assert.Equal(new[] { 1f, 0, 0, 1, 1, 1, 1 }, m.fader.fadePanel.Select(Alpha));
		Assert.True(m.fader.storyStars.activeSelf && m.fader.checkBox.enabled && m.fader.loadButton2.enabled);

		MenuScene.Tap(m.fader.loadButton2.gameObject);
		// Button 2 loads Level1, fades every panel back to 0 and turns off the checkbox.
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(m.menu.storyPanel.activeSelf);
		Assert.DoesNotContain(m.fader.fadePanel, p => Alpha(p) > 0);
		Assert.False(m.fader.checkBox.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HardsEndTellsTheFinalHardStoryTheHardStoryFadesItsPanelsAndTheThirdButtonLoadsLevelOne()
	{
		MenuScene m = Menu(3);
		// The hard story is started directly by message on the recursively activated panel. After
		// nine seconds only panel 1 is hidden.
		m.menu.storyPanel.SetActiveRecursively(true);
		m.menu.storyPanel.SendMessage("FadeInHard");
		Engine.Run(9);
		Assert.Equal(new[] { 1f, 0, 1, 1, 1, 1, 1 }, m.fader.fadePanel.Select(Alpha));

		m.menu.storyPanel.SetActiveRecursively(false);
		// The final hard story, started after the panel is turned off, leaves panels 0, 5 and 6
		// shown after five seconds. Button 3 then loads Level1.
		m.menu.FinalFadeIn();
		Engine.Run(5);
		Assert.Equal(new[] { 1f, 0, 0, 0, 0, 1, 1 }, m.fader.fadePanel.Select(Alpha));

		MenuScene.Tap(m.fader.loadButton3.gameObject);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}
}
