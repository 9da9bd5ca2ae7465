/*
 * Plays challenge and story levels through ChallengeScene and LevelScene, then checks wave
 * progress, the stage tables, the end-of-run result screens and the debug overlay. Setup lambdas
 * set inspector values before the level wakes, and LevelScene.Play starts play. Scores and bonuses
 * are written straight to GridManager so that progress or the run's end follows, and Engine.Step,
 * Run and RunUntil advance the frames. Saved bests and score lists are read back from PlayerPrefs
 * as the result screens write them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs C19-C22: challenge waves, the challenge and story results screens, the debug overlay.</summary>
public class ChallengeTests : GameTest
{
	/// <summary>
	/// Re-reads LevelScene on every access, so these follow each new Load.
	/// </summary>
	static GridManager Grid { get { return LevelScene.Grid; } }
	static TouchControlHandler Touch { get { return LevelScene.Touch; } }

	[Fact]
	public void ReachingTheWaveScoreCompletesTheWaveAndPlaysTheNextStageOfTheTable()
	{
		// Time attack with a timeGain of 15. A score of 1000 meets stage 1's goal and completes
		// wave 1.
		ChallengeScene.Load(1, () => LevelScene.Menu.timeGain = 15);
		LevelScene.Play();
		Assert.Equal("wave 1", Touch.currentWaveLabel.Text);
		float timer = Grid.timer;
		Grid.score = 1000;
		Engine.Step();
		Assert.Equal(new[] { "wave 2", "wave 1 complete!", "time bonus + 15" }, new[] { Touch.currentWaveLabel.Text, Touch.waveCompleteTxt.Text, Touch.timeBonus.Text });
		Assert.True(Touch.waveCompleteObj.activeSelf);
		// Wave 2 aims at 2500 and the timer gains timeGain, so a timer of 60 would become 75.
		// Stage 2 spawns from the bottom side only, with AddRowT invoked.
		Assert.Equal(new object[] { 2, 2500, timer + 15, 15f }, new object[] { Grid.currentStage, Grid.pointsToNextLevel, Grid.timer, Grid.timeGain });
		Assert.True(Grid.down_side && !Grid.left_side && Grid.IsInvoking("AddRowT"));
		// 2600 passes the 2500 goal. Stage 3 aims at 4500 and spawns from the left.
		Grid.score = 2600;
		Engine.Step();
		Assert.Equal(new object[] { 3, 4500, "wave 3", true }, new object[] { Grid.currentStage, Grid.pointsToNextLevel, Touch.currentWaveLabel.Text, Grid.left_side });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayNowStartsTheChosenChallengeAtTheStageItsDifficultyNames()
	{
		// Crunch time on difficulty 2 starts at stage 2: an 8x8 grid, 90 s, no countdown, goal
		// 2000, gain 10 and delay 2.5.
		ChallengeScene.Load(3, null, 2);
		Assert.Equal("Challenge", Application.loadedLevelName);
		Assert.True(Grid.timeCrunch && !Grid.timeAttack && !Grid.survival);
		Assert.Equal(new object[] { 8, 8, 90f, false, 2000, 10f, 2.5f, 2 }, new object[] { Grid.rows, Grid.cols, LevelScene.Menu.timer, Grid.countDownAllowed, Grid.pointsToNextLevel, Grid.timeGain, Grid.delayCounter, Grid.currentStage });
		// Progress advances one stage without any score. Stage 3's goal here is 4500.
		Grid.Progress();
		Assert.Equal(4500, Grid.pointsToNextLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachChallengeTypePlaysItsOwnStageTableAndAFreeRunEndsAtStageTen()
	{
		// The goal and time gain after one Progress from stage 1, for each type: time attack
		// 2500/15, survival 2500/0, crunch 3500/10.
		int[][] next = { new[] { 2500, 15 }, new[] { 2500, 0 }, new[] { 3500, 10 } };
		for (int type = 1; type <= 3; type++)
		{
			ChallengeScene.Load(type);
			Grid.Progress();
			Assert.Equal(next[type - 1], new[] { Grid.pointsToNextLevel, (int)Grid.timeGain });
		}
		// A full run goes on past stage 10 to stage 11 (goal 3000) without ending the game.
		ChallengeScene.Load(1, () => LevelScene.Menu.currentStage = 10);
		Grid.Progress();
		Assert.Equal(new object[] { 11, 3000, false }, new object[] { Grid.currentStage, Grid.pointsToNextLevel, Grid.gameOver });

		// In the free version, stage 10 is the last one. The Progress past it ends the game, and
		// within 0.2 s every Cube is gone and the results screen shows wave 10.
		ChallengeScene.Load(1, () => { Touch.freeVer = true; LevelScene.Menu.currentStage = 9; });
		Grid.Progress();
		Assert.Equal(10, Grid.currentStage);
		Grid.Progress();
		Assert.True(Grid.gameOver);
		Engine.Run(0.2f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Cube"));
		ChallengeComplete screen = LevelScene.Pause.challengeComplete;
		Assert.True(screen.gameObject.activeSelf);
		Assert.Equal("wave 10", screen.complete.Text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChallengeRunEndTalliesTheBonusesAndSavesTheScoreListAndTheNewBest()
	{
		// A 2 s timer makes the run end inside the 3 s RunUntil.
		ChallengeScene.Load(1, () => LevelScene.Menu.timer = 2);
		LevelScene.Play();
		Grid.score = 800;
		Grid.chainBonus = 3;
		Grid.blockBonus = 60;
		ChallengeComplete screen = LevelScene.Pause.challengeComplete;
		Assert.True(Engine.RunUntil(() => screen.gameObject.activeSelf, 3f));
		Assert.Equal(new[] { "time attack", "wave 0", "800" }, new[] { screen.challengeMode.Text, screen.complete.Text, screen.scoreLabel.Text });
		Assert.True(Engine.RunUntil(() => screen.panelButton.activeSelf, 8f));
		Engine.Run(1.4f);
		// The bonus of 1300 is 300 for a chain of 3 plus 1000 for 60 blocks, the same rates as the
		// story tally below (200 and 2000 for 2 and 120). 800 + 1300 = 2100 is shown as both the
		// score and the best.
		Assert.Equal(new[] { "2100", "1300", "2100" }, new[] { screen.scoreLabel.Text, screen.bonusScoreLabel.Text, screen.highScoreLabel.Text });
		Assert.True(screen.newHighscore.activeSelf);
		Assert.Equal(new[] { 2100, 2100 }, new[] { PlayerPrefs.GetInt("ppTimeAttackHighScore"), PlayerPrefs.GetInt("ppTimeAttackScoreLatest") });
		// 2100 is slotted into the ten-entry default list, pushing out the 1000. The list stays
		// sorted high to low and ten long.
		Assert.Equal(new[] { 10000, 9000, 8000, 7000, 6000, 5000, 4000, 3000, 2100, 2000 }, PlayerPrefsX.GetIntArray("ppListTimeAttackHighScores"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachRunSavesItsOwnScoreAndOnlyABestAboveTheStoredOneReplacesIt()
	{
		ChallengeScene.Load(2);
		ChallengeComplete screen = LevelScene.Pause.challengeComplete;
		// Three survival runs, each given as score and bonus count at 100 a bonus: 2500 + 500 =
		// 3000, then 2000, then 4000 + 1000 = 5000.
		foreach (int[] run in new[] { new[] { 2500, 5 }, new[] { 2000, 0 }, new[] { 4000, 10 } })
		{
			// The screen is switched off and on before each call, so each tally runs on a freshly
			// activated screen.
			screen.gameObject.SetActiveRecursively(false);
			screen.gameObject.SetActiveRecursively(true);
			// The stored best is passed in as the high score, so each run is compared with the
			// best saved by the runs before it.
			screen.SetChallengeComplete(2, run[0], PlayerPrefs.GetInt("ppSurvivalHighScore"), run[1], 0, 0, 0, 0, 0, 0, 0);
			Assert.True(Engine.RunUntil(() => screen.panelButton.activeSelf, 3f));
		}
		Engine.Run(1.4f);
		Assert.Equal(new[] { 5000, 5000 }, new[] { PlayerPrefs.GetInt("ppSurvivalHighScore"), PlayerPrefs.GetInt("ppSurvivalScoreLatest") });
		Assert.Equal(new[] { "1000", "5000" }, new[] { screen.bonusScoreLabel.Text, screen.highScoreLabel.Text });
		// The three totals are inserted in order, and the other seven slots hold 0.
		Assert.Equal(new[] { 5000, 3000, 2000, 0, 0, 0, 0, 0, 0, 0 }, PlayerPrefsX.GetIntArray("ppListSurvivalHighScores"));

		// Without a stored score list the run still ends with its buttons and keeps its latest score.
		PlayerPrefs.DeleteKey("ppListSurvivalHighScores");
		screen.gameObject.SetActiveRecursively(false);
		screen.gameObject.SetActiveRecursively(true);
		screen.SetChallengeComplete(2, 1500, PlayerPrefs.GetInt("ppSurvivalHighScore"), 0, 0, 0, 0, 0, 0, 0, 0);
		Assert.True(Engine.RunUntil(() => screen.panelButton.activeSelf, 3f));
		// The best stays 5000 because 1500 is lower, while the latest score still becomes 1500.
		Assert.Equal(new[] { 5000, 1500 }, new[] { PlayerPrefs.GetInt("ppSurvivalHighScore"), PlayerPrefs.GetInt("ppSurvivalScoreLatest") });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALevelFromNineteenOnWonTalliesTheStoryBonusesAndSavesTheNewBest()
	{
		// Level 19 with its timer row set to 3, so the level ends within the 4 s RunUntil.
		LevelScene.Load(19, 1, 1, () => LevelScene.Row("timer", 3f));
		LevelScene.Play();
		Grid.score = 10000;
		Grid.chainBonus = 2;
		Grid.blockBonus = 120;
		StoryComplete screen = LevelScene.Pause.storyComplete;
		Assert.True(Engine.RunUntil(() => Touch.endLevelScreen.activeSelf, 4f));
		Engine.Step();
		// A one-frame Fire1 press moves on from the end-level screen to the story tally.
		Input.PressButton("Fire1");
		Engine.Step();
		Input.ReleaseButton("Fire1");
		Assert.True(Engine.RunUntil(() => screen.newHigh.activeSelf, 6f));
		// Score 10000, plus 200 for chain 2, plus 2000 for 120 blocks, plus the mana bonus, plus
		// 100 per unit of time bonus. The grid values are read once the tally has reached its new
		// best, so they are final.
		int total = 10000 + 200 + 2000 + Grid.manaBonus + Grid.timeBonus * 100;
		Engine.Run(1.4f);
		Assert.Equal(new[] { total.ToString(), total.ToString() }, new[] { screen.scoreLabel.Text, screen.highScoreLabel.Text });
		// The total is saved in slot 19 of ppHighScores, the level's own slot.
		Assert.Equal(total, PlayerPrefsX.GetIntArray("ppHighScores")[19]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DebugOverlayFreezesTheGridSetsSidesDelayAndBombsAndExitOrEscapeRestartsSpawning()
	{
		LevelScene.Load(2);
		LevelScene.Play();
		// Adding the overlay during play stops the grid, the player and every pending invoke
		// within one frame.
		DebugMenu debug = new GameObject("DebugMenu").AddComponent<DebugMenu>();
		Engine.Step();
		Assert.False(Grid.enabled || LevelScene.Player.enabled || Grid.IsInvoking());
		float timer = Grid.timer;
		GUI.Click("Top Side");
		Engine.Step();
		GUI.Click("Left Side");
		Engine.Step();
		GUIControl[] sliders = GUI.controls.Where(c => c.kind == "Slider").ToArray();
		foreach (GUIControl slider in sliders)
		{
			// Clicks the middle of each slider's track, setting it to its midpoint: a delay of
			// 2.55 and a bomb percentage of 25.
			GUI.Click(new Vector2(slider.rect.x + slider.rect.width / 2, slider.rect.y + 5));
			Engine.Step();
		}
		Assert.True(!Grid.up_side && Grid.left_side);
		Assert.Equal(2.55f, Grid.delayCounter, 3);
		Assert.Equal(25, Grid.bombPercentage);
		Engine.Run(1f);
		GUI.Click("Exit");
		Engine.Step();
		Assert.True(Grid.enabled && LevelScene.Player.enabled && !debug.enabled && Grid.IsInvoking("AddRowL"));
		Assert.Equal(2.55f, Grid.tempDelay, 3);
		// The timer is compared with its value when the overlay opened. The range covers the 1 s
		// run plus the click frames.
		Assert.InRange(Grid.timer - timer, 1.05f, 1.15f);

		// Re-enabling the same overlay freezes the grid again, and escape closes it just as Exit
		// does, restarting the left-side row spawning.
		debug.enabled = true;
		Assert.False(Grid.enabled || Grid.IsInvoking());
		Input.PressKey("escape");
		Engine.Step();
		Assert.True(Grid.enabled && LevelScene.Player.enabled && !debug.enabled && Grid.IsInvoking("AddRowL"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AStoryTallyBelowTheStoredBestKeepsItAndSavesNothing()
	{
		// Calls the tally directly with score 1000 against a stored best of 5000 and 120 blocks.
		// 1000 + 2000 + 300 = 3300 stays below the best, so no new best is shown and slot 19 stays
		// 0.
		LevelScene.Load(19);
		StoryComplete screen = LevelScene.Pause.storyComplete;
		screen.StartCoroutine(screen.SetStoryComplete(1000, 5000, 0, 120, 0, 0, 3));
		Engine.Step();
		Input.PressButton("Fire1");
		Engine.Step();
		Input.ReleaseButton("Fire1");
		Engine.Run(3f);
		Assert.Equal(new[] { "3300", "5000", "time bonus" }, new[] { screen.scoreLabel.Text, screen.highScoreLabel.Text, screen.bonusText.Text });
		Assert.False(screen.newHigh.activeSelf || screen.bonusParent.activeSelf);
		Assert.Equal(0, PlayerPrefsX.GetIntArray("ppHighScores")[19]);
		Assert.Empty(Engine.Errors);
	}
}
