using UnityEngine;

/// <summary>
/// The menu controller, on the object tagged "Menu". It holds what the player chose in the menus
/// (mode, challenge type, trial, character, mute) and the tuning values GridManager.GridSetup
/// copies for a menu round. Its buttons (EZ GUI, scriptWithMethodToInvoke on this script) call
/// the handlers below by name, without arguments.
/// </summary>
public class MainMenu2 : MonoBehaviour
{
	public AudioManager audioMgr;
	public ControlsManager controlsManager;
	public TouchControlHandler touchControl;
	public UISelectObject[] selectButtons;
	public GameObject storyPanel;

	public bool challengeMode;
	public bool muted;
	public bool easyModeComplete;
	public int challengeType;
	public int trialNum;
	public int tiki;

	// Tuning values for a menu round (GridManager.GridSetup).
	public bool survival, scoreAttack, timeAttack, timeCrunch, scoreCrunch;
	public int rows, cols;
	public float timer;
	public bool timerActive, countDownAllowed, rechargeActive, randomStart;
	public int gemScoreSmall, gemScoreMedium, gemScoreLarge, bombCount, maxBombs, pointsToNextLevel;
	public float timeGain, charSpeed;
	public bool redActive, blueActive, brownActive;
	public float delayCounter;
	public bool up_side, right_side, down_side, left_side, trigSpawn;
	public int trigNum;
	public float trigTime;
	public int trigColor;
	public bool killBlock, findBlockSpot;
	public int countDownTime;
	public float bombAddTime;
	public int bombPercentage;
	public float bombRecharge, gemTimeSmall, gemTimeMedium, gemTimeLarge, gemBombSmall, gemBombMedium, gemBombLarge, gemVanish, badExplode1Pct, badImpPct, badExplode2Pct, badHolePct, badExplodeMin, badExplodeMax, badHoleStepDelay;
	public int badHoleStepAmount;
	public float badImpMoveWaitMin, badImpMoveWaitMax;
	public int badImpMoveAmountMin, badImpMoveAmountMax, badImpLifetime, currentStage;
	public bool easy, medium, hard;
	// The scene that Play Now loads for a challenge (its GridManager has sceneID -1).
	public string challengeLevel;

	/// <summary>
	/// A level scene (past the splash and the menu) gets the chosen character first, so the
	/// other heroes are gone before NewLevel looks the player up by tag, then the round starts.
	/// Easy is complete once its last level has saved the medium unlock.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if (level > 1)
		{
			foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
				player.SendMessage("Tiki", tiki);
			easyModeComplete = PlayerPrefs.GetInt("ppDifficultyUnlockEasy") == 1;
			touchControl.StartCoroutine(touchControl.NewLevel());
		}
	}

	// Mode buttons: the story, or a challenge type (1 time attack, 2 survival, 3 crunch time) with its flag.
	public void StoryMode() { Mode(0); }
	public void TimeAttack() { Mode(1); }
	public void Survival() { Mode(2); }
	public void CrunchTime() { Mode(3); }

	void Mode(int type)
	{
		challengeMode = type > 0;
		challengeType = type;
		timeAttack = type == 1;
		survival = type == 2;
		timeCrunch = type == 3;
	}

	// Hero buttons: 1 ku, 2 kane, 3 lono, for the player and the HUD.
	public void Ku() { tiki = touchControl.tiki = 1; }
	public void Kane() { tiki = touchControl.tiki = 2; }
	public void Lono() { tiki = touchControl.tiki = 3; }

	// Difficulty buttons: the HUD's story difficulty (1 easy, 2 medium, 3 hard) and the challenge's.
	public void Easy() { Difficulty(1); }
	public void Medium() { Difficulty(2); }
	public void Hard() { Difficulty(3); }

	void Difficulty(int level)
	{
		touchControl.storyDiffNum = level;
		easy = level == 1;
		medium = level == 2;
		hard = level == 3;
	}

	// Trial entries: 0 the tutorials, then the story's three trials.
	public void Trial0() { trialNum = 0; }
	public void Trial1() { trialNum = 1; }
	public void Trial2() { trialNum = 2; }
	public void Trial3() { trialNum = 3; }

	// The sound toggle: muted silences the listener; unmuted, the audio manager turns it up again.
	public void Sound()
	{
		muted = !muted;
		if (muted) AudioListener.volume = 0;
		else audioMgr.MasterSoundOn();
	}

	/// <summary>
	/// Play Now: the chosen type's row of the challenge table and the stage row that the
	/// difficulty's start stage names become the round's tuning values, then the challenge level
	/// loads. currentStage stays one ahead of the stage played, so Progress goes on with the next row.
	/// </summary>
	public void PlayNow()
	{
		ChallengeManager c = GameObject.FindWithTag("SceneManager").GetComponent<ChallengeManager>();
		int t = challengeType - 1;
		if (challengeType == 1) c.TimeAttack();
		else if (challengeType == 2) c.BombCollect();
		else c.BombCrunch();
		rows = c.rows[t]; cols = c.cols[t]; timer = c.timer[t];
		timerActive = c.timerActive[t]; countDownAllowed = c.countDownAllowed[t]; rechargeActive = c.rechargeActive[t]; randomStart = c.randomStart[t];
		gemScoreSmall = c.gemScoreSmall[t]; gemScoreMedium = c.gemScoreMedium[t]; gemScoreLarge = c.gemScoreLarge[t];
		bombCount = c.bombCount[t]; maxBombs = c.maxBombs[t];
		currentStage = hard ? c.hardStart[t] : medium ? c.mediumStart[t] : c.easyStart[t];
		int s = currentStage - 1;
		pointsToNextLevel = c.pointsToNextLevel[s]; timeGain = c.timeGain[s]; charSpeed = c.charSpeed[s];
		redActive = c.redActive[s]; blueActive = c.blueActive[s]; brownActive = c.brownActive[s];
		delayCounter = c.delayCounter[s]; up_side = c.up_side[s]; right_side = c.right_side[s]; down_side = c.down_side[s]; left_side = c.left_side[s];
		trigSpawn = c.trigSpawn[s]; trigNum = c.trigNum[s]; trigTime = c.trigTime[s]; trigColor = c.trigColor[s]; killBlock = c.killBlock[s]; findBlockSpot = c.findBlockSpot[s];
		countDownTime = (int)c.countDownTime[s]; bombAddTime = c.bombAddTime[s]; bombPercentage = (int)c.bombPercentage[s]; bombRecharge = c.bombRecharge[s];
		gemTimeSmall = c.gemTimeSmall[s]; gemTimeMedium = c.gemTimeMedium[s]; gemTimeLarge = c.gemTimeLarge[s];
		gemBombSmall = c.gemBombSmall[s]; gemBombMedium = c.gemBombMedium[s]; gemBombLarge = c.gemBombLarge[s]; gemVanish = c.gemVanish[s];
		badExplode1Pct = c.badExplode1Pct[s]; badImpPct = c.badImpPct[s]; badExplode2Pct = c.badExplode2Pct[s]; badHolePct = c.badHolePct[s];
		badExplodeMin = c.badExplodeMin[s]; badExplodeMax = c.badExplodeMax[s]; badHoleStepDelay = c.badHoleStepDelay[s]; badHoleStepAmount = c.badHoleStepAmount[s];
		badImpMoveWaitMin = c.badImpMoveWaitMin[s]; badImpMoveWaitMax = c.badImpMoveWaitMax[s];
		badImpMoveAmountMin = c.badImpMoveAmountMin[s]; badImpMoveAmountMax = c.badImpMoveAmountMax[s]; badImpLifetime = c.badImpLifetime[s];
		Application.LoadLevel(challengeLevel);
	}

	// The story panel's StoryPanelFader runs the sequence of the same name as a coroutine.
	public void FadeInEasy()
	{
		storyPanel.SetActiveRecursively(true);
		storyPanel.SendMessage("FadeInEasy");
	}

	// The end of the story plays the sequence of the difficulty just finished: easy reaches medium
	// (FadeInMedium ticks the first box and offers level 1), medium reaches hard (FinalFadeIn ticks
	// the second box and offers the restart), hard ends the story (FadeInFinal).
	public void FinalFadeIn()
	{
		storyPanel.SetActiveRecursively(true);
		storyPanel.SendMessage(new string[] { "FadeInMedium", "FinalFadeIn", "FadeInFinal" }[touchControl.storyDiffNum - 1]);
	}

	public void RestartGame()
	{
		Application.LoadLevel(0);
	}

	// Trials are blocks of 18 levels; finishing the last level of one moves the story on.
	public void IncreaseTrialNum()
	{
		trialNum++;
	}

	// A quit story level leaves the menu as it is; the level select that the level load hid comes
	// back with the trial list that was active, and the level list takes the selection that the load
	// cleared, as the page arrows give it. This is AuxGUIConfigure's list loop alone: that method
	// also clears the HUD's sceneID, which the level select's OnEnable has just used to focus the page.
	public void LevelSelectMenu()
	{
		touchControl.trialLevelSelect.SetActiveRecursively(true);
		Trial_button_Control trials = touchControl.trialLevelSelect.GetComponent<Trial_button_Control>();
		for (int i = 0; i < trials.scrollList.Length; i++)
			if (i != trials.activeScrollList) trials.scrollList[i].gameObject.SetActiveRecursively(false);
		trials.SetSelection();
	}

	// A quit challenge goes back to its briefing, which resets itself when shown.
	public void ChallengeMenuReturn()
	{
		touchControl.buttonController.challengeDiff.gameObject.SetActiveRecursively(true);
	}
}
