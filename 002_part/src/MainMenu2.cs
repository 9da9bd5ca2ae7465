using UnityEngine;

/// <summary>
/// The menu controller, on the object tagged "Menu". It holds what the player chose in the menus
/// (mode, challenge type, trial, character, mute) and the tuning values GridManager.GridSetup
/// copies for a menu round.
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

	/// <summary>
	/// A level scene (past the splash and the menu) gets the chosen character first, so the
	/// other heroes are gone before NewLevel looks the player up by tag, then the round starts.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if (level > 1)
		{
			foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
				player.SendMessage("Tiki", tiki);
			touchControl.StartCoroutine(touchControl.NewLevel());
		}
	}

	// The story panel's StoryPanelFader runs the sequence of the same name as a coroutine.
	public void FadeInEasy()
	{
		storyPanel.SetActiveRecursively(true);
		storyPanel.SendMessage("FadeInEasy");
	}

	public void FinalFadeIn()
	{
		storyPanel.SetActiveRecursively(true);
		storyPanel.SendMessage("FinalFadeIn");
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

	// A quit story level leaves the menu as it is; the level select that the level load hid comes back.
	public void LevelSelectMenu()
	{
		touchControl.trialLevelSelect.SetActiveRecursively(true);
	}

	// A quit challenge goes back to its briefing, which resets itself when shown.
	public void ChallengeMenuReturn()
	{
		touchControl.buttonController.challengeDiff.gameObject.SetActiveRecursively(true);
	}
}
