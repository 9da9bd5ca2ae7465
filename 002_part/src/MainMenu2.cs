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

	public void FadeInEasy() { }
	public void FinalFadeIn() { }
	public void RestartGame() { }
	public void IncreaseTrialNum() { }
	public void LevelSelectMenu() { }
	public void ChallengeMenuReturn() { }
}
