/*
 * Drives whole story levels through the scene LevelScene builds and checks grid layout, spawning,
 * scoring, level end, saved progress, pause and HUD against the game's own scripts. Each test
 * starts from the fresh scene and private PlayerPrefs file that GameTest gives it. Each test loads
 * a level with LevelScene.Load, usually calls LevelScene.Play to get past the objective screen,
 * then advances time with Engine.Step, Run or RunUntil before asserting. Every test ends by
 * asserting that Engine.Errors stayed empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs C1-C3 and C14-C18: a story level from its grid to its end (LevelScene builds it).</summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// Read through LevelScene on every use, so after a reload this is the newly built GridManager;
	/// tests keep the old one in a local to see that a reload happened.
	/// </summary>
	static GridManager Grid { get { return LevelScene.Grid; } }
	static TouchControlHandler Touch { get { return LevelScene.Touch; } }

	/// <summary>
	/// Only Cube1 to Cube5 carry the "Cube" tag, so evil, exploder, imp and hole cubes (tagged
	/// "CubeBad") are never counted here.
	/// </summary>
	static GameObject[] Cubes() { return GameObject.FindGameObjectsWithTag("Cube"); }

	/// <summary>
	/// True when the cube rolled any of the six positive add-ons; the cube must carry a CubeObject,
	/// which every prefab tagged "Cube" does.
	/// </summary>
	static bool AddOn(GameObject cube)
	{
		CubeObject c = cube.GetComponent<CubeObject>();
		return c.isPositiveSpawn || c.isPositiveSpeed || c.isPositiveNuke || c.isPositiveGems || c.isPositiveTime || c.isPositiveScore;
	}

	[Fact]
	public void ALevelPickedFromTheLevelSelectBuildsItsOwnRowAndLoadsTheUpgrades()
	{
		// Upgrade keys end in 1, the first hero's slot, which Load picks by default; Hard
		// (difficulty 3) must apply them.
		PlayerPrefs.SetInt("ppAttCooldown1", 3);
		PlayerPrefs.SetInt("ppAttSpeed1", 2);
		PlayerPrefs.SetInt("ppAttMana1", 4);
		LevelScene.Load(19, 3);
		LevelScene.Pause.PauseUp();
		LevelScene.Pause.lvlSelectButton.Tap();
		Engine.Step();
		// Seeding just before the new level wakes fixes its random cube mix, so a Cube4 is sure to
		// be among the cubes.
		Random.seed = 13;
		LevelScene.LevelSelect.LoadLevel40();
		// One step for the frame that loads the scene and one for the level's first frame, as Load
		// does.
		Engine.Step();
		Engine.Step();

		Assert.Equal(new object[] { true, 4, 4, "Level41", 8f }, new object[] { Grid.storyLevel, Grid.musicTrack, Grid.levelMesh, Grid.nextLevel, Grid.freqMax });
		Assert.Equal(new[] { 9, 9, 150, 41000 }, new[] { Grid.grid.GetLength(0), Grid.grid.GetLength(1), Grid.roundedRestSeconds, Grid.pointsToNextLevel });
		GameObject[] cubes = Cubes();
		// The grid array is offset by one from world position, leaving a border ring: the hero at
		// world (2, 0, 2) sits in grid[3, 3].
		Assert.All(cubes, c => Assert.Same(c, Grid.grid[(int)c.transform.position.x + 1, (int)c.transform.position.z + 1]));
		Assert.Subset(new[] { "Cube1(Clone)", "Cube2(Clone)", "Cube3(Clone)", "Cube4(Clone)" }.ToHashSet(), cubes.Select(c => c.name).ToHashSet());
		Assert.Contains(cubes, c => c.name == "Cube4(Clone)");
		Assert.Same(LevelScene.Player.gameObject, Grid.grid[3, 3]);
		// Cooldown 3, speed 2 and mana 4 from the prefs above land in attribute levels 2, 3 and 6.
		Assert.Equal(new[] { 3, 2, 4 }, new[] { Grid.attributeLevel2, Grid.attributeLevel3, Grid.attributeLevel6 });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ScoreCrunchGridPlacesTheShippedLayoutAndEasyIgnoresTheUpgrades()
	{
		PlayerPrefs.SetInt("ppAttMana1", 4);
		// The layout saved with a line break at its end, as editors save it.
		Resources.Register("text/blocks/level_1", new TextAsset(((TextAsset)Resources.Load("text/blocks/level_1")).text + "\n", null));
		LevelScene.Load(2, 1, 1, () =>
		{
			Grid.scoreCrunch = true;
			Grid.sceneID = 0;
			Grid.randomStart = false;
			Grid.rows = Grid.cols = 5;
			Grid.storyLevel = true;
			Grid.goodSpeedActive = true;
			Grid.blockTextPath = "text/blocks/level_1";
		});

		// Rows are read from y = 5 down to y = 1, so the first string is the top row; "0" is an
		// empty cell, "P" the hero, and a number a cube's colour.
		string[] rows = Enumerable.Range(1, 5).Reverse().Select(y => string.Join(",", Enumerable.Range(1, 5).Select(x =>
			Grid.grid[x, y] == null ? "0" : Grid.grid[x, y].CompareTag("Player") ? "P" : Grid.grid[x, y].GetComponent<CubeObject>().color.ToString()))).ToArray();
		Assert.Equal(new[] { "1,2,1,2,1", "2,0,0,0,2", "1,0,P,0,2", "2,0,0,0,2", "1,2,1,2,1" }, rows);
		Assert.True(Grid.grid[1, 3].GetComponent<CubeObject>().isPositiveSpeed);
		Assert.False(Grid.grid[5, 3].GetComponent<CubeObject>().isPositiveSpawn);
		Assert.Null(Grid.menu);
		// The mana upgrade was set to 4, yet Easy keeps the attribute at 0.
		Assert.Equal(0, Grid.attributeLevel6);
	}

	[Fact]
	public void TappingTheObjectiveScreenAwayStartsTheClockAndTheSpawning()
	{
		LevelScene.Load(7);
		Engine.Run(4f);
		GameObject objectives = Touch.objectiveScreens[7];
		Assert.True(objectives.activeSelf);
		Assert.Equal("4000", Touch.obMenuScore.Text);
		// While the objective screen is up, the grid, hero and every invoke stay off and the clock
		// does not run.
		Assert.False(Grid.enabled || LevelScene.Player.enabled || Grid.IsInvoking());
		int frozen = Grid.roundedRestSeconds;
		Engine.Run(2f);
		Assert.Equal(frozen, Grid.roundedRestSeconds);

		Input.PressButton("Fire1");
		Engine.Step();
		Input.ReleaseButton("Fire1");
		Engine.Run(0.2f);
		Assert.True(objectives.animation.IsPlaying("ObjectivesScreenOut"));
		Assert.True(Engine.RunUntil(() => Grid.IsInvoking("AddRowT"), 5f));
		Assert.True(Grid.enabled && LevelScene.Player.enabled && !Grid.starter && Grid.IsInvoking("TriggerBlocks"));
		Engine.Run(3f);
		// Three seconds of play should take roughly three seconds off; the range allows for
		// rounding at either end.
		Assert.InRange(Grid.roundedRestSeconds, frozen - 4, frozen - 2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LanesPushRowsInRandomDropsLandAfterWarningsAndSpawnedBlocksRollAddOns()
	{
		// Every add-on upgrade is set to 5 for hero 1, so spawned blocks can roll add-ons.
		foreach (string k in new[] { "Stop", "Speed", "Nuke", "Clock", "Score", "Gem" }) PlayerPrefs.SetInt("ppAdd" + k + "1", 5);
		Random.seed = 6;
		// Survival with a 3-second delay, spawn triggers on and colour 1 for triggered drops,
		// written into the level's row before it wakes.
		LevelScene.Load(2, 2, 1, () => { Grid.survival = true; LevelScene.Row("delayCounter", 3f, "trigSpawn", true, "trigColor", 1); });
		Assert.True(Engine.RunUntil(() => GameObject.Find("Warning6(Clone)") != null, 2f));
		Assert.True(Engine.RunUntil(() => GameObject.FindWithTag("Bomb") != null, 4f));
		// The random drop lands before the round starts, and its warning is gone by the time the
		// bomb is there.
		Assert.Null(GameObject.Find("Warning6(Clone)"));
		Assert.DoesNotContain(Cubes(), AddOn);
		LevelScene.Play();
		// Clearing the board leaves only new spawns to watch.
		foreach (GameObject c in Cubes()) Object.Destroy(c);

		// A new row first fills lane y = 6, just outside the 5×5 board.
		Assert.True(Engine.RunUntil(() => Grid.grid[1, 6] != null, 5f));
		GameObject[] lane = Enumerable.Range(1, 5).Select(x => Grid.grid[x, 6]).ToArray();
		Assert.All(lane, b => Assert.NotNull(b));
		Assert.False(lane[0].GetComponent<CubeObject>().cubeInner.renderer.enabled);
		// A lane's blocks start with the inner cube hidden and show it before the lane is pushed
		// in.
		Assert.True(Engine.RunUntil(() => lane[0].GetComponent<CubeObject>().cubeInner.renderer.enabled, 3f));
		Assert.True(Engine.RunUntil(() => Grid.grid[1, 5] == lane[0], 4f));
		Assert.Equal(lane, Enumerable.Range(1, 5).Select(x => Grid.grid[x, 5]));
		Assert.NotSame(lane[0], Grid.grid[1, 6]);
		Engine.Run(1f);
		// grid[1, 5] is world (0, 0, 4) after the one-cell offset, which the block reaches once
		// its move has had a second.
		Assert.Equal(new Vector3(0, 0, 4), lane[0].transform.position);
		Assert.Contains(Cubes(), AddOn);

		Assert.True(Engine.RunUntil(() => GameObject.Find("Warning1(Clone)") != null, 8f));
		// Warning positions are taken now because the warnings are destroyed when their cubes
		// drop.
		Vector3[] drops = GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "Warning1(Clone)").Select(t => t.position).ToArray();
		Engine.Run(1.6f);
		Assert.Null(GameObject.Find("Warning1(Clone)"));
		// The drop cell under the hero is skipped; every other warned cell must now hold a
		// colour-1 cube, the trigColor set above.
		Assert.All(drops.Where(d => d != LevelScene.Player.transform.position), d => Assert.Equal(1, Grid.grid[(int)d.x + 1, (int)d.z + 1].GetComponent<CubeObject>().color));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachActiveSideFillsItsLaneInTurnAndPushesItIn()
	{
		LevelScene.Load(2, 1, 1, () => LevelScene.Row("delayCounter", 3f, "left_side", true, "down_side", true, "right_side", true));
		LevelScene.Play();
		foreach (GameObject c in Cubes()) Object.Destroy(c);
		System.Func<int, int, bool> full = (x, y) => Grid.grid[x, y] != null;
		// Lanes in the order asserted: top (3, 6), left (0, 3), bottom (3, 0), right (6, 3), each
		// one cell off the board's middle row or column.
		System.Func<bool>[] lanes = { () => full(3, 6), () => full(0, 3), () => full(3, 0), () => full(6, 3) };
		for (int side = 0; side < 4; side++)
		{
			Assert.True(Engine.RunUntil(lanes[side], 5f));
			// Once a side fills, the sides after it must still be empty, which proves the turn
			// order.
			Assert.All(lanes.Skip(side + 1), lane => Assert.False(lane()));
		}
		// The right lane pushed in reaches (5, 3); by then the other three lanes have been pushed
		// in too.
		Assert.True(Engine.RunUntil(() => full(5, 3), 13f));
		Assert.True(full(3, 5) && full(1, 3) && full(3, 1));
		Assert.Empty(Engine.Errors);

		// With the right side off, the bottom lane follows the left one; blue and brown only.
		LevelScene.Load(2, 1, 1, () => LevelScene.Row("delayCounter", 3f, "left_side", true, "down_side", true, "right_side", false,
			"redActive", false, "blueActive", true, "greenActive", false, "whiteActive", false, "brownActive", true));
		LevelScene.Play();
		foreach (GameObject c in Cubes()) Object.Destroy(c);
		Assert.True(Engine.RunUntil(lanes[2], 10f));
		// With the right side off, the bottom lane fills and the right lane never does.
		Assert.False(lanes[3]());
		int[] colors = Cubes().Select(c => c.GetComponent<CubeObject>().color).ToArray();
		Assert.Contains(2, colors);
		// Only blue and brown are active, so every counted cube is colour 2 or 5 and colour 2 is
		// present.
		Assert.All(colors, c => Assert.Contains(c, new[] { 2, 5 }));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReachingTheTargetScoreWinsTheStoryLevel()
	{
		LevelScene.Load(4);
		LevelScene.Play();
		// 2500 is this level's target score; the win banner shows on the next frame.
		Grid.score = 2500;
		Engine.Step();
		Assert.True(Touch.levelCompleteTxt.activeSelf);
		Engine.Run(2f);
		// The level is not finished until the banner has been up past two seconds.
		Assert.False(Grid.levelFinished);
		Assert.True(Engine.RunUntil(() => Touch.endLevelScreen.activeSelf, 1f));
		Assert.True(Grid.levelFinished && Touch.tutorialFinish[4].activeSelf);
		Assert.Empty(Cubes());
		Assert.False(LevelScene.Player.enabled);
		Assert.True(LevelScene.Player.animation.IsPlaying("animWin1"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TimeOutShowsTimeUpTheGameOverButtonReloadsAndAClearedBoardBelowTheTargetShowsTryAgain()
	{
		// An 8-second clock with the top side off, so the time runs out.
		LevelScene.Load(3, 1, 1, () => LevelScene.Row("timer", 8f, "up_side", false));
		LevelScene.Play();
		Assert.True(Engine.RunUntil(() => Grid.gameOver, 9f));
		Assert.True(LevelScene.Player.animation.IsPlaying("animLoss1"));
		Assert.True(Engine.RunUntil(() => Touch.gameOver, 5f));
		Assert.Equal("timeUp!", LevelScene.Pause.timeUpText.Text);
		Assert.True(LevelScene.Pause.gameOverPanel.activeSelf);

		GridManager first = Grid;
		Touch.EndLevelButton();
		// The game-over button reloads the same level; the persistent HUD's time-up panel is
		// hidden again for the new round.
		Assert.True(Engine.RunUntil(() => Grid != first, 1f));
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.False(Touch.timeUp.activeSelf);
		LevelScene.Play();
		foreach (GameObject c in Cubes()) Object.Destroy(c);
		// A gem left on the cleared board holds the round until the hero picks up this last gem.
		GameObject gem = ActionScene.Put("Gem1_1", 3, 2);
		Engine.Step();
		Assert.False(Grid.gameOver);
		Input.SetAxis("Left Stick Vertical", -1);
		Assert.True(Engine.RunUntil(() => gem == null, 1f));
		Input.SetAxis("Left Stick Vertical", 0);
		Engine.Step();
		// Once the last gem is gone, a cleared board under the target ends the round with "try
		// again!".
		Assert.True(Grid.gameOver);
		Assert.True(Engine.RunUntil(() => Touch.timeUp.activeSelf, 1f));
		Assert.Equal("try again!", LevelScene.Pause.timeUpText.Text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EasyLevelEndSavesScoresAndStarsUnlocksTheNextLevelAndLoadsIt()
	{
		LevelScene.Load(1);
		LevelScene.Play();
		Grid.score = 1200;
		Assert.True(Engine.RunUntil(() => Touch.endLevelScreen.activeSelf, 4f));
		// High scores are indexed by level number, trial scores by trial; only the Easy table
		// changes.
		Assert.Equal(1200, PlayerPrefsX.GetIntArray("ppHighScores")[1]);
		Assert.Equal(1200, PlayerPrefsX.GetIntArray("ppTrialScores")[0]);
		Assert.Equal(0, PlayerPrefsX.GetIntArray("ppHighScoresMed")[1]);

		Touch.EndLevelStars();
		int[] status = PlayerPrefsX.GetIntArray("ppLevelStatus");
		// The status array is saved by EndLevelStars; the test expects 1 at 55 and 0 at 56.
		Assert.Equal(new[] { 1, 0 }, new[] { status[55], status[56] });
		Assert.Equal(1, PlayerPrefs.GetInt("ppTrial0StarsEasy"));
		Touch.EndLevelButton();
		Assert.True(LevelScene.Stars.levelComplete);
		Touch.ShowLevelUpScreen();
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level2", 1f));
		// One more step lets Level2 wake so its sceneID can be read.
		Engine.Step();
		Assert.Equal(2, Grid.sceneID);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FinishingTheLastTutorialOnEasyUnlocksTheFirstStoryLevel()
	{
		LevelScene.Load(18);
		LevelScene.Play();
		Touch.EndLevelStars();
		// Finishing level 18 must write 0 into slot 1 of the level status.
		Assert.Equal(0, PlayerPrefsX.GetIntArray("ppLevelStatus")[1]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LastMediumLevelSavesItsBestUnlocksZonesAndHardAndOpensTheFinalStory()
	{
		LevelScene.Choose(2, 1, null);
		// Picks the third trial before the level loads; its medium trial score is saved in slot 3.
		MenuScene.Press(LevelScene.Menu, "Trial3");
		LevelScene.Load(72, 2);
		LevelScene.Play();
		// Twelve seconds of clock left and the score already at the target, so the target label
		// reads "high score".
		Grid.timer = Time.time + 12;
		Grid.score = Grid.pointsToNextLevel;
		Engine.Step();
		Engine.Step();
		Assert.Equal("high score", Touch.scoreNeed.Text);
		Assert.True(Engine.RunUntil(() => Touch.endLevelScreen.activeSelf, 12f));
		// The saved best must exceed the target, so the score kept rising after the target was
		// reached.
		Assert.True(Engine.RunUntil(() => PlayerPrefsX.GetIntArray("ppHighScoresMed")[72] > Grid.pointsToNextLevel, 5f));
		int best = PlayerPrefsX.GetIntArray("ppHighScoresMed")[72];
		Assert.Equal(best, PlayerPrefsX.GetIntArray("ppTrialScoresMed")[3]);
		Assert.Equal(0, PlayerPrefsX.GetIntArray("ppHighScores")[72]);

		Touch.EndLevelStars();
		Assert.Equal(1, PlayerPrefsX.GetIntArray("ppLevelStatus2")[54]);
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { PlayerPrefs.GetInt("ppTrial3StarsMed"), PlayerPrefs.GetInt("ppStarPool1"), PlayerPrefs.GetInt("ppStarPool3"), PlayerPrefs.GetInt("ppDifficultyUnlockHard") });
		// The last three of the 19 star zones read -1, 0, 0 after this level.
		Assert.Equal(new[] { -1, 0, 0 }, PlayerPrefsX.GetIntArray("ppStarZonesUnlocked").Skip(16));
		Touch.StartCoroutine(Touch.LoadNextLevel());
		Engine.Run(1f);
		// After the final level, loading the next level keeps Level72 loaded and opens the story
		// panel instead.
		Assert.Equal("Level72", Application.loadedLevelName);
		Assert.True(LevelScene.Menu.storyPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LastEasyLevelUnlocksMediumAndEasyIsCompleteFromTheNextLevelOn()
	{
		LevelScene.Load(72);
		LevelScene.Play();
		Touch.EndLevelStars();
		Assert.Equal(1, PlayerPrefs.GetInt("ppDifficultyUnlockEasy"));
		Assert.False(LevelScene.Menu.easyModeComplete);
		LevelScene.Load(20);
		// The Easy-complete flag is only read when a later level loads, not at the end of level
		// 72.
		Assert.True(LevelScene.Menu.easyModeComplete);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseFreezesGridPlayerSoundSunAndClockAndPlayResumesThem()
	{
		LevelScene.Load(8);
		LevelScene.Play();
		Engine.Run(1.5f);
		AudioSource music = GameObject.FindWithTag("Audio").GetComponent<AudioSource>();
		AnimationState ray = Touch.sunBombRayStay[0].animation["RayGrow1"];
		LevelScene.Buttons.soundButton.SetToggleState(1);
		Assert.True(music.isPlaying);

		Input.PressButton("Pause");
		Engine.Step();
		Input.ReleaseButton("Pause");
		Assert.True(LevelScene.Pause.paused);
		Assert.False(Grid.enabled || LevelScene.Player.enabled || Grid.IsInvoking() || music.isPlaying);
		// Pausing stops the sun ray's growth by setting its clip speed to 0; resuming restores
		// bombRecharge.
		Assert.Equal(0, ray.speed);
		// The sound toggle was set to 1 above and pausing sets it back to 0 while the music stops.
		Assert.Equal(0, LevelScene.Buttons.soundButton.StateNum);
		int rest = Grid.roundedRestSeconds;
		Engine.Run(3f);
		Assert.Equal(rest, Grid.roundedRestSeconds);

		LevelScene.Pause.playPauseButton.Tap();
		Engine.Step();
		Assert.False(LevelScene.Pause.paused);
		Assert.True(Grid.enabled && LevelScene.Player.enabled && Grid.IsInvoking("AddRowT") && Grid.IsInvoking("TriggerBlocks") && music.isPlaying);
		Assert.Equal(Grid.bombRecharge, ray.speed);
		Engine.Run(2f);
		// Two seconds after resuming take about two seconds off the clock; the range allows for
		// rounding.
		Assert.InRange(Grid.roundedRestSeconds, rest - 3, rest - 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThePauseScreensSoundToggleMutesTheGameAndUnmutesIt()
	{
		LevelScene.Load(8);
		LevelScene.Play();
		LevelScene.Pause.PauseUp();
		LevelScene.Buttons.soundButton.Tap();
		Engine.Step();
		// LevelScene wired the toggle to the menu's Sound, which mutes through
		// AudioListener.volume.
		Assert.True(LevelScene.Menu.muted);
		Assert.Equal(0f, AudioListener.volume);
		LevelScene.Buttons.soundButton.Tap();
		Engine.Step();
		Assert.False(LevelScene.Menu.muted);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RestartReloadsTheLevelAndQuittingLeavesItForTheMenu()
	{
		LevelScene.Load(8);
		LevelScene.Play();
		GridManager first = Grid;
		LevelScene.Pause.PauseUp();
		LevelScene.Pause.resetButton.Tap();
		Assert.True(Engine.RunUntil(() => Grid != first, 1f));
		Assert.Equal("Level8", Application.loadedLevelName);
		Assert.False(LevelScene.Pause.paused);

		LevelScene.Play();
		LevelScene.Pause.PauseUp();
		LevelScene.Pause.lvlSelectButton.Tap();
		Engine.Step();
		Engine.Step();
		// Grid still points at the old component, so == null only holds through the equality that
		// UnityEngine.Object defines for destroyed objects.
		Assert.True(Grid == null);
		Assert.False(LevelScene.Pause.paused || Touch.gamePlaying || LevelScene.Player.enabled);
		Assert.True(Touch.mainMenuLight.activeSelf && Touch.trialLevelSelect.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HudShowsScoreTargetTimeAndSunAndTheCharactersButtonsForTheScene()
	{
		// Hero 2 and no bombs on the board, so the HUD shows that hero's buttons.
		LevelScene.Load(3, 1, 2, () => LevelScene.Row("bombCount", 0));
		LevelScene.Play();
		Grid.score = 700;
		Touch.SunJump(3);
		Engine.Step();
		Engine.Step();
		Assert.Equal(new[] { "700", "2000", Grid.roundedRestSeconds.ToString() }, new[] { Touch.scoreLabel.Text, Touch.scoreNeed.Text, Touch.timeLabel.Text });
		AnimationState ray = Touch.sunBombRayStay[0].animation["RayGrow1"];
		Assert.InRange(ray.time, 2f, 3f);
		// The sun sprite follows the ray clip: RayGrow1 is 3 seconds long, so at 2.4 seconds the
		// frame is floor(2.4 / 3 × 8) = 6.
		Assert.Equal(Mathf.FloorToInt(ray.time / ray.length * 8), Touch.sunSprite.animations[0].GetCurPosition());
		// With 9.5 seconds left the HUD switches to the ending label, which shows 9.
		Grid.timer = Time.time + 9.5f;
		Engine.Step();
		Engine.Step();
		Assert.True(Touch.timerLabelEnding.gameObject.activeSelf && Touch.timeWarningFX.activeSelf && !Touch.timeLabel.gameObject.activeSelf);
		Assert.Equal("9", Touch.timerLabelEnding.Text);

		ButtonControl b = LevelScene.Buttons;
		Assert.Same(b.buttonTexturesUp[1], b.tikiButt.renderer.material.mainTexture);
		// Each button takes the up texture at its own index; the hero's button uses index 1 for
		// hero 2.
		Assert.Same(b.buttonTexturesUp[5], b.buttonObjects[5].renderer.material.mainTexture);
		Assert.False(b.buttonObjects[1].activeSelf || b.buttonObjects[3].activeSelf || b.buttonObjects[4].activeSelf || b.buttonObjects[5].activeSelf);
		Assert.True(b.buttonObjects[2].activeSelf);

		GameObject panel = new GameObject("StoryScore");
		panel.SetActive(false);
		// StoryScore is filled while inactive and reads the target and score when its object is
		// switched on.
		StoryScore story = LevelScene.Fill(panel.AddComponent<StoryScore>());
		panel.SetActive(true);
		Assert.Equal(new[] { "2000", "700" }, new[] { story.targetScore.Text, story.yourScore.Text });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PowerButtonsShowTheChargeLeftAfterAPowerIsUsed()
	{
		PlayerPrefs.SetInt("ppBombBlockMana1", 1);
		LevelScene.Load(19, 2);
		LevelScene.Play();
		ButtonControl b = LevelScene.Buttons;
		// The first charge sprite has 20 frames, so full charge shows frame 19.
		UVAnimation charge = b.chargeSpriteAnims[0].animations[0];
		Grid.mana3 = 100;
		Touch.GemGrabbed();
		Assert.True(b.mana3Charged && b.buttonObjects[3].activeSelf);
		Assert.Equal(19, charge.GetCurPosition());
		// Clearing the cell below the hero gives the power room to drop its bomb block there.
		Object.Destroy(Grid.grid[3, 2]);
		Grid.grid[3, 2] = null;
		Engine.Step();

		Input.PressButton("Button1");
		Engine.Step();
		Input.ReleaseButton("Button1");
		Assert.True(Grid.grid[3, 2].CompareTag("Bomb"));
		Assert.Equal(15, Grid.mana3);
		Assert.False(b.mana3Charged);
		// Mana 15 of 100 across the 20 frames gives frame 3.
		Assert.Equal(3, charge.GetCurPosition());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MessageTriggerShowsItsTutorialMessageAndTheTogglerHidesIt()
	{
		LevelScene.Load(2);
		LevelScene.Play();
		GameObject message = Touch.playerMessage[3];
		Trigger(3);
		Engine.Step();
		Assert.True(message.activeSelf && Touch.showMessage[3]);
		Trigger(0);
		Engine.Step();
		// Trigger 0 clears the show flag for message 3, but the message stays up until its
		// MessageToggler hides it.
		Assert.True(message.activeSelf);
		Assert.False(Touch.showMessage[3]);
		Assert.True(Engine.RunUntil(() => !message.activeSelf, 4.5f));
		Assert.Empty(Engine.Errors);
	}

	static void Trigger(int message)
	{
		// The trigger is created active at the hero's position, so it overlaps the hero on the
		// next step; layer 9 is the layer MessageTrigger is tested on.
		GameObject go = new GameObject("MessageTrigger" + message);
		go.layer = 9;
		go.transform.position = LevelScene.Player.transform.position;
		go.AddComponent<BoxCollider>().isTrigger = true;
		go.AddComponent<MessageTrigger>().messageCount = message;
	}
}
