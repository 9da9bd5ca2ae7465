/*
 * Runs the in-game HUD and level flow. Each frame, Update copies the GridManager's score, timers,
 * bomb count and finish/game-over state into labels, timer effects and the sun and ray charge
 * display, and reacts once to a level finish or a game over. NewLevel is the coroutine that finds
 * the Player and Grid by tag, resets per-level flags, zooms the cinematic camera in and opens one
 * objective screen; HideObjectiveScreen and ZoomOut then hand control back to the pause
 * controller. Sun, SunJump, TouchBomb, EmptySuns, PauseSun and UnPauseSun share the parallel ray
 * arrays and currentRayStay. At level end, ShowLevelEndScreen, SetHighScores and EndLevelStars
 * write scores, stars and level states to PlayerPrefs, then EndLevelButton and LoadNextLevel move
 * on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TouchControlHandler : MonoBehaviour
{

    public bool devBuild = false;
    public bool pcBuild = false;
    public bool freeVer = false;

    /// <summary>
    /// Set true by NewLevel and false by LevelSelectMenu.
    /// </summary>
    public bool gamePlaying = false;
    public Renderer triangle;

    public bool easyModeOnly = true;

    private SceneManager sceneMgr;

    public AudioManager audioMgr; //manages the sfx/music



    /// <summary>
    /// Chooses which PlayerPrefs key set is read and written: 1 uses the plain keys, 2 the "Med"
    /// keys, 3 the "Hard" keys. Any other value leaves the score arrays as they are.
    /// </summary>
    public int storyDiffNum;
    /// <summary>
    /// Set by WaveComplete and cleared by NewLevel. When true, SetCurrentWave shows currentStage +
    /// 1 instead of currentStage.
    /// </summary>
    public bool firstWaveComplete;


    /// <summary>
    /// Update accepts the tap that dismisses the objective screen only while this is false.
    /// EndLevelButton sets it true, and NewLevel or FinishLoading clear it.
    /// </summary>
    public bool loading;

    public bool victory = false;
    /// <summary>
    /// Indexed by sceneID. It is loaded per difficulty in OnLevelWasLoaded and overwritten with a
    /// new best score in ShowLevelEndScreen and SetHighScores.
    /// </summary>
    public int[] highScores;
    /// <summary>
    /// Indexed by currentTrial. When a scene gets a new best, the scene's old high score is taken
    /// out of the total and the new one added, so each entry tracks a running sum.
    /// </summary>
    public int[] trialScore;
    public int currentTrial;

    public SpriteText[] manaButtonLabel;

    /// <summary>
    /// Number of small suns Update has added so far. Update adds one per frame until this matches
    /// grid.bombCount, and the non-timer branch of TouchBomb removes one per fired bomb.
    /// </summary>
    public int currentBombs = 0;
    public int maxBombCount = 1;
    public float bombChargeSpeed = 0.2f;
    public bool[] showMessage;
    public int messageCheck;

    /// <summary>
    /// Update resets this to sunBombRayStay.Length - 1 each frame, so the decrements in TouchBomb
    /// and EmptySuns last only until the next frame.
    /// </summary>
    int smallSunCount = 8;
    public PackedSprite sunSprite;
    /// <summary>
    /// Index of the ray that is charging now. It is the shared cursor into sunBombRayStay, charged
    /// and sunFire for Sun, SunJump and TouchBomb.
    /// </summary>
    public int currentRayStay = 0;
    public GameObject bonusTen;
    public GameObject levelEndButton;
    public GameObject levelEndButtonPC;
    public UIButton lvlEndButton;
    public UIButton lvlEndButtonPC;
    public GameObject gameOverButton;
    public bool levelUpScreenOn;
    public GameObject levelUpMover;
    public GameObject highScoreMover;
    public GameObject getReadyTxt;
    public float readyWait = 2.5f;
    public GameObject timeWarningFX;
    public GameObject currentLevelArt;
    public int tiki;
    public GameObject[] playerMessage;
    public GameObject[] playerMessagePC;

    public MainCharacterScript player;
    public GridManager grid;
    /// <summary>
    /// Grab-button state for TouchGrabOn and TouchGrabOff. tempTime is when the grab began,
    /// kickTime is the last press, and buttonTime is the window in seconds for both a double press
    /// and a held grab.
    /// </summary>
    bool grabbed = false;
    float tempTime;
    float kickTime;
    public float buttonTime = 0.5f;
    private GameObject mainCamera;
    public bool bombReady = false;
    private float fps;

    int hideSun = 8;
    int shownSun = 0;
    bool nextToBomb = false;
    int tempCount = 0;

    int activeSunCount;

    public bool[] trialCheck;

    public bool[] levelUnlocked;
    public bool firstPause = true;
    public bool emptySuns = true;
    public UIButton bombSunButton;
    public PackedSprite sunBombStay;

    public PackedSprite[] sunBombRayStay;
    public FX_Toggle[] sunFire;
    public FX_Toggle sunFireCenter;
    public FXController blastRdyFX;
    public GameObject pauseButton;

    public SpriteText currentWaveLabel;
    public SpriteText highScoreLabel;
    public SpriteText scoreLabel;
    public SpriteText timeLabel;
    public SpriteText timerLabelEnding;
    public Renderer timeNormalTxt;
    public Renderer timeFrozenTxt;
    public Renderer timeEndTxt;
    public Renderer timeTxt;

    public SpriteText endLevelScore;
    public SpriteText scoreNeed;
    public GameObject gameoverMenu;
    public GameObject timeUp;
    public GameObject challengeComplete;
    public SpriteText obMenuScore;
    public SpriteText obMenuTime;
    public GameObject gameButtonParent;
    public GameObject endLevelScreen;
    public GameObject endLevelScreenPC;
    public GameObject levelUpScreen;
    public StarManager starManager;

    bool nextBomb;
    bool grown;
    bool rise;
    bool growing = true;

    private bool sunColorChange;
    private Color colorStart = new Color(1, 0, 0, 1);
    private Color colorEnd = new Color(1, 1, 0, 1);
    public float duration = 1.0f;


    private float sunColor;
    private float sawtoothColor = 1f;


    private bool paused = true;

    bool showGameOver;
    int pauseCheck;

    int bombCheck;
    /// <summary>
    /// When true, the next Update replays "RayStay" on every active ray below maxBombCount and
    /// "SunBombStay" on the centre sun, then clears the flag so this happens only once.
    /// </summary>
    private bool bombAnimLink;

    public UIButton playPauseButton;
    private bool objectivesActive;
    /// <summary>
    /// Set by EndLevelStars once stars are saved. It makes the first branch of EndLevelButton run,
    /// and that branch clears it again.
    /// </summary>
    private bool endLevelActive;
    /// <summary>
    /// Set by OverScore and cleared by NewLevel and OnLevelWasLoaded. While set, Update shows "high
    /// score" in scoreNeed for scenes 13 and up instead of the points still needed.
    /// </summary>
    private bool overScoring = false;
    private int checkFinished;
    private bool activeBombSelected;
    private string endTime;
    private bool firstGrow;

    private string tempString;

    private Color sunColorLerp = new Color(1, 0, 0, 1);
    private Color sawColorLerp = new Color(1, 1, 0, 1);
    private Color colorSet;

    public GameObject[] tempPauseVar;
    public int tempPauseCount;
    /// <summary>
    /// Set by ShowLevelEndScreen and cleared by EndLevelScreenOut. LevelSelectMenu uses it to slide
    /// the end screen out when leaving a finished level.
    /// </summary>
    private bool endLevel;

    public GameObject loadingScreenA;
    public GameObject loadingScreenB;

    /// <summary>
    /// NewLevel uses indices 0 to 18 for scenes of that number, 19 to 21 for survival, time attack
    /// and time crunch, and 22 to 27 for particular story scenes. The hiding loops bound both this
    /// array and the PC array by this array's Length, so the PC array must be at least as long.
    /// </summary>
    public GameObject[] objectiveScreens;
    public GameObject[] objectiveScreensPC;

    private bool started = true;
    public int currentScore;
    int highScore;



    private int finalScore;
    public string levelText = "No Level";

    public GameObject levelCompleteTxt;
    public GameObject levelCompleteTxt2;

    public GameObject waveCompleteObj;
    public SpriteText waveCompleteTxt;
    public SpriteText timeBonus;
    public GameObject levelStartTxt;
    public GameObject levelStartTxt2;

    /// <summary>
    /// Parallel to sunBombRayStay and sunFire. An entry is true once that ray has fully grown and
    /// can be spent by TouchBomb.
    /// </summary>
    public bool[] charged; //sun ray states

    public GameObject cinematicCamera;
    public Transform ccTransform;
    private float mainCamRotX;
    /// <summary>
    /// Set true by the zoom-in coroutines and false by ZoomOut and OnLevelWasLoaded. Dismissing the
    /// objective screen and pressing the game-over button both need it.
    /// </summary>
    bool zoomedIn;
    public PauseScreenControl pauseControl;
    public ButtonControl buttonController;
    public MainMenu2 mainMenu;
    int chargeFrame;
    public bool gameOver = false;
    public int trialNum;
    public GameObject trialLevelSelect;
    public GameObject mainMenuLight;
    bool finalTally;
    bool scoreWiggle;
    int tutorialCheck;
    int objectiveCheck;
    public bool starBonus = false;
    public bool scoreCounting;
    public bool finishGame = false;
    public int gameMode;

    public GameObject storyFinish;
    public GameObject[] tutorialFinish;
    public GameObject storyFinishPC;
    public GameObject[] tutorialFinishPC;

    /// <summary>
    /// Copied from grid.sceneID in NewLevel. -1 marks the survival, time attack and time crunch
    /// modes; 1 to 18, 19 to 36, 37 to 54 and 55 and above map to trials 0 to 3.
    /// </summary>
    public int sceneID;
    public GameObject endStarSingle;
    public GameObject endStarSinglePC;

    public GameObject kaneChar, kuChar, lonoChar;
    public GameObject button2, button3, button5, button6;
    public GameObject button19, button20, button21, button22;
    public GameObject starSingle;
    public GameObject starSinglePC;
    public float manaBar1 = 0;
    public float manaBar2 = 0;
    public float manaBar3 = 0;

    /// <summary>
    /// Level state per difficulty. EndLevelStars treats a value of 0 or less as "no star yet",
    /// writes 1 for a finished level, and turns the next level's -1 into 0.
    /// </summary>
    public int[] lvlStatus;
    public int[] lvlStatus2;
    public int[] lvlStatus3;
    public int starTotal;
    public int starPool1;
    public int starPool2;
    public int starPool3;
    public bool levelsLocked = false;
    public bool message5Completed = false;
    public bool quickFinished;
    public int trialStars;
    public GameObject mana1Prefab;
    public GameObject mana2Prefab;
    public GameObject mana3Prefab;
    public Transform manaSpawn1;
    public Transform manaSpawn2;
    public Transform manaSpawn3;
    public bool showFinish = false;










    // Use this for initialization
    public virtual void Awake()
    {
        // Clear all round-state flags before FindVars, so nothing from the inspector or an earlier
        // scene carries into the first frame.
        gamePlaying = false;
        started = true;
        finishGame = false;
        gameOver = false;
        overScoring = false;

        // Hide the wave, high-score and cinematic elements; NewLevel, SetCurrentWave and the zoom
        // coroutines turn them back on when needed.
        highScoreLabel.gameObject.SetActiveRecursively(false);
        currentWaveLabel.gameObject.SetActiveRecursively(false);
        cinematicCamera.SetActiveRecursively(false);

        levelStartTxt.SetActiveRecursively(false);
        levelStartTxt2.SetActiveRecursively(false);
        levelCompleteTxt.SetActiveRecursively(false);
        levelCompleteTxt2.SetActiveRecursively(false);
        waveCompleteObj.SetActiveRecursively(false);

        // FindVars must run before Audio: it fills audioMgr, and Audio calls it directly. Audio's
        // own lookup only covers the case where FindVars did not find one.
        FindVars();
        Audio();
    }

    public virtual void Audio()
    {
        // Tag lookup as a fallback when no AudioManager reference is set.
        if (!audioMgr)
            audioMgr = GameObject.FindWithTag("Audio").GetComponent<AudioManager>();

        audioMgr.Music(1, 0.1f);
    }

    // Use this for initialization
    public virtual void Start()
    {
        // Awake sets started true, so the first Start keeps the grid reference set in the
        // inspector. Only a later call, with started already false, looks the Grid up by tag.
        if (!started)
            grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();

        started = false;

        currentBombs = 0;
        currentRayStay = 0;
        firstPause = true;

        // Without a grid the wave label and the bomb settings keep their current values.
        if (grid)
        {
            if (mainMenu.challengeMode)
                SetCurrentWave();

            maxBombCount = grid.maxBombs;
            bombChargeSpeed = grid.bombRecharge;
        }



        sunColor = 0;
        sawtoothColor = 1;
        bombAnimLink = true;
        sunColorChange = true;
        // Show the centre sun and restart its idle animation, the same reset Update performs each
        // frame when there is no bomb timer.
        sunBombStay.gameObject.active = true;

        sunBombStay.PlayAnim("SunBombStay");

        // With a bomb timer the suns are only flagged here; Update empties and refills them
        // through EmptySuns once grid.rechargeActive is on and the first pause is over. Otherwise
        // every ray is cleared now.
        if (player.bombTimerActive)
            emptySuns = true;
        else
            SunClear();

        // A charge speed of 0 would leave every ray animation frozen, so 0 from the grid falls
        // back to 0.2.
        if (bombChargeSpeed == 0)
            bombChargeSpeed = 0.2f;

        nextBomb = true;


        if (pcBuild)
            endLevelScreenPC.SetActiveRecursively(false);
        else
            endLevelScreen.SetActiveRecursively(false);

        levelUpScreen.SetActiveRecursively(false);

        loadingScreenA.SetActiveRecursively(false);

        objectiveCheck = 0;

        // objectiveCheck is a field, so it is reset to 0 before reuse; each objective screen is
        // hidden for whichever build is in use.
        for (; objectiveCheck < objectiveScreens.Length; objectiveCheck++)
            if (pcBuild)
                objectiveScreensPC[objectiveCheck].SetActiveRecursively(false);
            else
                objectiveScreens[objectiveCheck].SetActiveRecursively(false);

        gameoverMenu.SetActiveRecursively(false);
        timeUp.SetActiveRecursively(false);
        challengeComplete.SetActiveRecursively(false);

        // Start the sun sprite's charge animation and stop it at once, so it shows a still frame
        // until the rays drive it.
        SunStart();

        // Clears loading, which lets Update accept the objective-dismiss tap.
        FinishLoading();

    }

    public virtual void FinishLoading()
    {
        loading = false;
    }

    public virtual void FindVars()
    {
        sceneMgr = GameObject.FindWithTag("SceneManager").GetComponent<SceneManager>();
        audioMgr = GameObject.FindWithTag("Audio").GetComponent<AudioManager>();
    }

    public virtual void LoadPlayerPrefs()
    {

        // A missing key leaves trialScore as it was, so an inspector value or earlier load
        // survives.
        switch (storyDiffNum)
        {

            case 1:

                if (PlayerPrefs.HasKey("ppTrialScores"))
                    trialScore = PlayerPrefsX.GetIntArray("ppTrialScores");

                break;

            case 2:

                if (PlayerPrefs.HasKey("ppTrialScoresMed"))
                    trialScore = PlayerPrefsX.GetIntArray("ppTrialScoresMed");


                break;

            case 3:


                if (PlayerPrefs.HasKey("ppTrialScoresHard"))
                    trialScore = PlayerPrefsX.GetIntArray("ppTrialScoresHard");


                break;
        }
    }


    public virtual void ShakeCam(float time)
    {
        // levelUpMover is optional; highScoreMover is shaken with no check, so it must always be
        // assigned.
        if (levelUpMover)
            iTween.ShakePosition(levelUpMover, new Vector3(1, 1, 0), time);

        iTween.ShakePosition(highScoreMover, new Vector3(1, 1, 0), time);
    }

    /// <summary>
    /// Coroutine that marks the target score as reached. It plays a cue, shows the level-complete
    /// text, turns on overScoring and records the remaining seconds in endTime.
    /// </summary>
    public virtual IEnumerator OverScore()
    {
        audioMgr.UI(4, 4, 1);

        levelCompleteTxt.SetActiveRecursively(true);

        overScoring = true;

        endTime = grid.roundedRestSeconds.ToString();

        // Scenes 13 and up keep playing for a high score and show whichever is larger, the live
        // score or the stored best. Lower scenes wait 2.5 seconds and then ask Update to finish
        // the level.
        if (sceneID >= 13)
        {

            highScoreLabel.gameObject.SetActiveRecursively(true);

            if (currentScore >= highScores[sceneID])
                highScoreLabel.Text = string.Empty + currentScore;
            else
                highScoreLabel.Text = string.Empty + highScores[sceneID];
        }
        else
        {
            yield return new WaitForSeconds(2.5f);
            {
                // quickFinished is set by ShowLevelEndScreen, so if the end screen is already up,
                // finishGame is not raised again. Update turns finishGame into grid.Victory only
                // after score counting stops.
                if (!quickFinished)
                    finishGame = true;
            }
        }


    }

    public virtual void SetCurrentWave()
    {
        if (!currentWaveLabel.gameObject.active)
            currentWaveLabel.gameObject.SetActiveRecursively(true);

        // Example: grid.currentStage 2 shows "wave 2" before any wave has completed, and "wave 3"
        // with the ScaleUp animation once WaveComplete has set firstWaveComplete.
        if (firstWaveComplete)
        {
            currentWaveLabel.gameObject.animation.Play("ScaleUp");
            currentWaveLabel.Text = "wave " + (grid.currentStage + 1);
        }
        else
            currentWaveLabel.Text = "wave " + grid.currentStage;
    }

    /// <summary>
    /// Unity calls this after each scene load. It reloads the high scores for the current
    /// difficulty, a missing key keeping the existing array, and then the trial scores through
    /// LoadPlayerPrefs.
    /// </summary>
    public virtual void OnLevelWasLoaded(int level)
    {
        zoomedIn = false;

        switch (storyDiffNum)
        {

            case 1:

                if (PlayerPrefs.HasKey("ppHighScores"))
                    highScores = PlayerPrefsX.GetIntArray("ppHighScores");

                break;

            case 2:

                if (PlayerPrefs.HasKey("ppHighScoresMed"))
                    highScores = PlayerPrefsX.GetIntArray("ppHighScoresMed");


                break;

            case 3:


                if (PlayerPrefs.HasKey("ppHighScoresHard"))
                    highScores = PlayerPrefsX.GetIntArray("ppHighScoresHard");


                break;
        }

        // Scene indices above 1 hide the menu-only objects and clear the controls manager's
        // selection.
        if (level > 1)
        {

            mainMenu.controlsManager.currentSelected = null;
            currentWaveLabel.gameObject.SetActiveRecursively(false);
            trialLevelSelect.SetActiveRecursively(false);
            mainMenuLight.SetActiveRecursively(false);
        }

        gameoverMenu.SetActiveRecursively(false);
        timeUp.SetActiveRecursively(false);
        challengeComplete.SetActiveRecursively(false);

        overScoring = false;
        LoadPlayerPrefs();

        // Forces a garbage collection straight after the load, before gameplay frames begin.
        System.GC.Collect();
    }

    public virtual void Update()
    {
        // Reads the default clip of the charging ray and converts its progress into a sun sprite
        // frame. Example: time 0.5 of length 1.0 with 9 frames gives floor(0.5 * 8) = 4.
        AnimationState rayState = sunBombRayStay[currentRayStay].gameObject.animation[sunBombRayStay[currentRayStay].gameObject.animation.clip.name];
        int rayFrame = Mathf.FloorToInt(rayState.time / rayState.length * (sunSprite.animations[0].GetFrameCount() - 1));

        // Challenge type 3 counts down from grid.roundedCountSeconds while the grid allows it. The
        // warning effect, the looping sound and the ending label are started once and stopped
        // once, using their active state as the guard.
        if (mainMenu.challengeType == 3)
        {
            if (grid.countDown && grid.countDownAllowed)
            {
                if (!timeWarningFX.active)
                {
                    timeWarningFX.SetActiveRecursively(true);
                    audioMgr.GameplayLoop(23, true, 1);
                }

                if (!timerLabelEnding.gameObject.active)
                {
                    timerLabelEnding.gameObject.SetActiveRecursively(true);
                    gameButtonParent.animation.Play("TimerCountDown");
                }

                timerLabelEnding.Text = grid.roundedCountSeconds.ToString();
            }
            else
            {
                if (timeWarningFX.active)
                {
                    timeWarningFX.SetActiveRecursively(false);
                    audioMgr.GameplayLoop(23, false, 1);
                }

                if (timerLabelEnding.gameObject.active)
                    timerLabelEnding.gameObject.SetActiveRecursively(false);
            }
        }

        // In survival the sun does not follow a ray. With framerate 0 it shows the last frame
        // whenever any bomb is held, and frame 0 with the triangle marker visible when none is.
        if (grid.survival)
        {
            sunSprite.animations[0].framerate = 0;

            if (grid.bombCount > 0)
            {
                triangle.enabled = false;
                sunSprite.PlayAnim("SunChargeAnim", sunSprite.animations[0].GetFrameCount() - 1);
            }
            else
            {
                sunSprite.PlayAnim("SunChargeAnim", 0);
                triangle.enabled = true;
            }
        }
        else if (rayState.time == 0 && sunSprite.animations[0].GetCurPosition() != 0)
            sunSprite.PlayAnim("SunChargeAnim", sunSprite.animations[0].GetFrameCount() - 1);
        else if (rayFrame > sunSprite.animations[0].GetCurPosition() || sunSprite.animations[0].GetCurPosition() == sunSprite.animations[0].GetFrameCount() - 1)
            sunSprite.PlayAnim("SunChargeAnim", rayFrame);

        // Waits until the score count-up has settled, then hands the finish to the grid and blocks
        // pausing. finishGame is cleared so this runs once.
        if (finishGame && !scoreCounting)
        {
            buttonController.canPause = false;
            finishGame = false;
            grid.levelFinished = true;
            grid.Victory();
        }

        // If the cached player object has been deactivated, for example after a character swap,
        // the active one is found again by its Player tag.
        if (!player.gameObject.active)
            player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();

        // showFinish makes the level-end sequence run once per level; NewLevel clears it. Pausing
        // is blocked on every frame after the finish.
        if (grid.levelFinished)
        {
            buttonController.canPause = false;

            if (!showFinish)
            {
                showFinish = true;
                buttonController.canPause = false;
                victory = true;
                gameButtonParent.animation.Play("ButtonParentMoveOut");
                pauseControl.ButtonsOut();
                ShowLevelEndScreen();
                ToggleOffMessages();
                levelCompleteTxt.SetActiveRecursively(false);
                levelCompleteTxt2.SetActiveRecursively(false);

                if (waveCompleteObj.active)
                    waveCompleteObj.SetActiveRecursively(false);
            }
        }

        // Follows the grid's bomb settings every frame, so power-ups that change them take effect
        // in the sun display.
        if (maxBombCount != grid.maxBombs)
            maxBombCount = grid.maxBombs;

        if (bombChargeSpeed != grid.bombRecharge)
            bombChargeSpeed = grid.bombRecharge;

        smallSunCount = sunBombRayStay.Length - 1;

        // Runs EmptySuns once after a flag from Start or NewLevel, but only after the first
        // unpause (firstPause false) and while the grid's recharge is active.
        if (emptySuns && grid.rechargeActive && !firstPause)
        {
            emptySuns = false;
            EmptySuns();
        }
        else if (!player.bombTimerActive)
        {
            sunColor = 0;
            sawtoothColor = 1;
            bombAnimLink = true;
            sunColorChange = true;
            sunBombStay.gameObject.active = true;
            sunBombStay.PlayAnim("SunBombStay");

            if (!bombReady && smallSunCount > 0)
                bombReady = true;

            if (currentBombs < grid.bombCount)
            {
                AddSmallSun();
                audioMgr.Gameplay(17, 17, 0.5f);
                currentBombs++;
            }
        }

        // Fire1 or Button0 closes the objective screen, but only after loading ends and the
        // zoom-in has reached zoomedIn.
        if (!loading && objectivesActive && zoomedIn)
        {
            if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Button0"))
            {
                audioMgr.UI(5, 5, 1);
                StartCoroutine(HideObjectiveScreen());
            }
        }

        // A grid game over that is not a victory runs once, guarded by showGameOver: it hides
        // messages, pauses through the pause controller and zooms in on the player.
        if (!showGameOver && grid.gameOver && !victory)
        {
            buttonController.canPause = false;
            ToggleOffMessages();
            showGameOver = true;
            pauseControl.GameOverPause();
            StartCoroutine(ZoomIn());
        }

        // Because the end of Update copies grid.score into currentScore, a score rise shows here
        // for one frame only. Example: grid.score goes from 100 to 150, so the label shows 107 and
        // scoreCounting is set; the next frame shows 150 and clears it.
        if (grid.score > currentScore)
        {
            currentScore += 7;
            scoreCounting = true;
        }
        else if (currentScore > grid.score)
        {
            currentScore = grid.score;
            scoreCounting = false;
        }

        if (scoreCounting && currentScore == grid.score)
            scoreCounting = false;

        scoreLabel.Text = currentScore.ToString();

        // sceneID 0 and -1 are skipped because highScores is indexed by sceneID. Once the live
        // score reaches the stored best, the high-score label tracks it.
        if (sceneID > 0 && currentScore >= highScores[sceneID])
            highScoreLabel.Text = currentScore.ToString();

        if (overScoring)
        {
            if (sceneID >= 13)
            {
                scoreNeed.Text = "high score";
                scoreNeed.gameObject.animation.Play("Overscore");
            }
        }
        else
            scoreNeed.Text = grid.pointsToNextLevel.ToString();

        // Levels without a timer hide both time displays; the countdown logic below can still
        // switch the label on again.
        if (!grid.timerActive)
        {
            timeLabel.gameObject.SetActiveRecursively(false);
            timeTxt.gameObject.SetActiveRecursively(false);
        }

        // In every challenge type except 3, fewer than 11 seconds left switches from the normal
        // time label to the red ending countdown. The loop sound is started or stopped together
        // with the label swap.
        if (mainMenu.challengeType != 3)
        {
            if (grid.roundedRestSeconds < 11)
            {
                if (!timeWarningFX.active)
                    timeWarningFX.SetActiveRecursively(true);

                if (timeLabel.gameObject.active == true)
                {
                    timeLabel.gameObject.SetActiveRecursively(false);
                    audioMgr.GameplayLoop(23, true, 1);
                }

                if (!timerLabelEnding.gameObject.active)
                {
                    timerLabelEnding.gameObject.SetActiveRecursively(true);
                    gameButtonParent.animation.Play("TimerCountDown");
                }

                timerLabelEnding.Text = grid.roundedRestSeconds.ToString();
            }
            else
            {
                if (timeWarningFX.active)
                    timeWarningFX.SetActiveRecursively(false);

                if (timerLabelEnding.gameObject.active)
                {
                    timerLabelEnding.gameObject.SetActiveRecursively(false);
                    audioMgr.GameplayLoop(23, false, 1);
                }

                if (!timeLabel.gameObject.active)
                    timeLabel.gameObject.SetActiveRecursively(true);

                if (overScoring)
                    timerLabelEnding.Text = grid.roundedRestSeconds.ToString();

                timeLabel.Text = grid.roundedRestSeconds.ToString();
            }
        }

        // Keeps currentScore equal to the grid score at the end of every frame, which is why the
        // 7-point step above lasts one frame.
        finalScore = grid.score;
        currentScore = finalScore;

        // Counts down from maxBombCount - 1 to 0 so each active ray restarts "RayStay" together
        // with the centre sun. This relies on sunBombRayStay having at least maxBombCount entries.
        if (bombAnimLink)
        {
            tempCount = maxBombCount;

            while (tempCount > 0)
            {
                tempCount--;

                if (sunBombRayStay[tempCount].gameObject.active)
                    sunBombRayStay[tempCount].PlayAnim("RayStay");
            }

            sunBombStay.PlayAnim("SunBombStay");
            bombAnimLink = false;
        }
    }

    /// <summary>
    /// Coroutine that prepares a freshly loaded level. The Player and Grid must both exist under
    /// their tags, because bomb settings are read from the grid straight after the lookup.
    /// </summary>
    public virtual IEnumerator NewLevel()
    {
        gamePlaying = true;
        currentScore = 0;
        quickFinished = false;
        victory = false;
        firstWaveComplete = false;

        timeLabel.gameObject.SetActiveRecursively(true);
        timerLabelEnding.gameObject.SetActiveRecursively(false);
        highScoreLabel.gameObject.SetActiveRecursively(false);
        currentWaveLabel.gameObject.SetActiveRecursively(false);
        cinematicCamera.SetActiveRecursively(false);

        endLevelActive = false;
        showGameOver = false;
        finishGame = false;
        scoreWiggle = false;
        finalTally = false;
        starBonus = false;
        scoreCounting = false;
        sunBombStay.gameObject.active = false;

        // Clears the cached references first so the tag lookups below always bind to the objects
        // in the new scene.
        player = null;
        grid = null;

        player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
        grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();

        currentBombs = 0;
        currentRayStay = 0;
        firstPause = true;
        maxBombCount = grid.maxBombs;
        bombChargeSpeed = grid.bombRecharge;
        message5Completed = false;
        smallSunCount = sunBombRayStay.Length - 1;
        SunStart();

        // With a grid recharge the suns are left for Update's EmptySuns pass; otherwise every ray
        // is cleared now.
        if (grid.rechargeActive)
            emptySuns = true;
        else
            SunClear();

        levelCompleteTxt.SetActiveRecursively(false);
        levelCompleteTxt2.SetActiveRecursively(false);

        if (waveCompleteObj.active)
            waveCompleteObj.SetActiveRecursively(false);

        levelStartTxt.SetActiveRecursively(false);
        levelStartTxt2.SetActiveRecursively(false);

        if (bombChargeSpeed == 0)
            bombChargeSpeed = 0.2f;

        nextBomb = true;

        if (pcBuild)
            endLevelScreenPC.SetActiveRecursively(false);
        else
            endLevelScreen.SetActiveRecursively(false);

        levelUpScreen.SetActiveRecursively(false);
        loadingScreenB.SetActiveRecursively(true);
        loadingScreenA.SetActiveRecursively(false);
        overScoring = false;
        ToggleOffMessages();

        // Freezes the sun and any active rays during the intro; the pause controller's later
        // unpause resumes them through UnPauseSun.
        PauseSun();

        // Waits 1.2 seconds, then lets the pause controller run its first pause for the level.
        yield return new WaitForSeconds(1.2f);
        pauseControl.FirstPause();

        if (grid)
        {
            sceneID = grid.sceneID;

            if (mainMenu.challengeMode)
                SetCurrentWave();

            if (grid.currentLevelArt)
                currentLevelArt = grid.currentLevelArt;
        }

        objectiveCheck = 0;
        for (; objectiveCheck < objectiveScreens.Length; objectiveCheck++)
            if (pcBuild)
                objectiveScreensPC[objectiveCheck].SetActiveRecursively(false);
            else
                objectiveScreens[objectiveCheck].SetActiveRecursively(false);

        pauseControl.sceneID = sceneID;
        challengeComplete.SetActiveRecursively(false);
        gameoverMenu.SetActiveRecursively(false);
        timeUp.SetActiveRecursively(false);

        loadingScreenB.SetActiveRecursively(false);
        mainCamera = null;
        StartCoroutine(ZoomInOpen());
        getReadyTxt.SetActiveRecursively(true);
        yield return new WaitForSeconds(readyWait);
        audioMgr.UI(4, 4, 1);

        // Chooses one objective screen. Scenes up to 18 use their own index, -1 uses 19 to 21 by
        // game mode, easy scenes 19, 37 and 55 use 22 to 26 (37 and 55 chosen by tiki), hard scene
        // 19 uses 27, and any other scene uses 0. Example: easy, sceneID 37, tiki 1 gives 24.
        if (sceneID <= 18 && sceneID != -1)
        {

            if (pcBuild)
                objectiveScreensPC[sceneID].SetActiveRecursively(true);
            else
                objectiveScreens[sceneID].SetActiveRecursively(true);
        }
        else if (sceneID == -1)
        {
            if (mainMenu.survival)
            {
                if (pcBuild)
                    objectiveScreensPC[19].SetActiveRecursively(true);
                else
                    objectiveScreens[19].SetActiveRecursively(true);
            }
            else if (mainMenu.timeAttack)
            {
                if (pcBuild)
                    objectiveScreensPC[20].SetActiveRecursively(true);
                else
                    objectiveScreens[20].SetActiveRecursively(true);
            }
            else if (mainMenu.timeCrunch)
            {
                if (pcBuild)
                    objectiveScreensPC[21].SetActiveRecursively(true);
                else
                    objectiveScreens[21].SetActiveRecursively(true);
            }
        }
        else if (storyDiffNum == 1)
        {
            if (sceneID == 19)
            {
                if (pcBuild)
                    objectiveScreensPC[22].SetActiveRecursively(true);
                else
                    objectiveScreens[22].SetActiveRecursively(true);
            }
            else if (sceneID == 37)
            {
                if (tiki == 1)
                {
                    if (pcBuild)
                        objectiveScreensPC[24].SetActiveRecursively(true);
                    else
                        objectiveScreens[24].SetActiveRecursively(true);
                }
                else
                {
                    if (pcBuild)
                        objectiveScreensPC[23].SetActiveRecursively(true);
                    else
                        objectiveScreens[23].SetActiveRecursively(true);
                }
            }
            else if (sceneID == 55)
            {
                if (tiki == 3)
                {
                    if (pcBuild)
                        objectiveScreensPC[26].SetActiveRecursively(true);
                    else
                        objectiveScreens[26].SetActiveRecursively(true);
                }
                else
                {
                    if (pcBuild)
                        objectiveScreensPC[25].SetActiveRecursively(true);
                    else
                        objectiveScreens[25].SetActiveRecursively(true);
                }
            }
            else if (pcBuild)
                objectiveScreensPC[0].SetActiveRecursively(true);
            else
                objectiveScreens[0].SetActiveRecursively(true);
        }
        else if (sceneID == 19 && storyDiffNum == 3)
        {
            if (pcBuild)
                objectiveScreensPC[27].SetActiveRecursively(true);
            else
                objectiveScreens[27].SetActiveRecursively(true);
        }
        else if (pcBuild)
            objectiveScreensPC[0].SetActiveRecursively(true);
        else
            objectiveScreens[0].SetActiveRecursively(true);

        objectivesActive = true;
        obMenuTime.Text = grid.roundedRestSeconds.ToString();
        obMenuScore.Text = grid.pointsToNextLevel.ToString();

        buttonController.ResetPowerUps();
        buttonController.ToggleButtons(sceneID);

        // These loads have no HasKey check, unlike the other PlayerPrefs reads.
        switch (storyDiffNum)
        {

            case 1:
                lvlStatus = PlayerPrefsX.GetIntArray("ppLevelStatus");
                break;

            case 2:
                lvlStatus2 = PlayerPrefsX.GetIntArray("ppLevelStatus2");
                break;

            case 3:
                lvlStatus3 = PlayerPrefsX.GetIntArray("ppLevelStatus3");
                break;
        }

        // Example: sceneID 40 gives trial 2. sceneID 0 or -1 leaves currentTrial from the previous
        // level.
        if (sceneID > 0 && sceneID <= 18)
            currentTrial = 0;
        else if (sceneID >= 19 && sceneID <= 36)
            currentTrial = 1;
        else if (sceneID >= 37 && sceneID <= 54)
            currentTrial = 2;
        else if (sceneID >= 55)
            currentTrial = 3;

        loading = false;

        // Clears the star manager's completion flag and the level-up guard, so EndLevelButton can
        // show the level-up screen again in this level.
        starManager.levelComplete = false;

        levelUpScreenOn = false;

        triangle.enabled = false;
        showFinish = false;
        System.GC.Collect();


    }

    /// <summary>
    /// Coroutine behind the dismiss tap and LevelSelectMenu. objectivesActive stops repeat taps
    /// from restarting it. The camera zoom-out runs alongside, and pausing is allowed again 0.4
    /// seconds in, which ZoomOut checks before unpausing.
    /// </summary>
    public virtual IEnumerator HideObjectiveScreen()
    {
        if (objectivesActive)
        {
            getReadyTxt.SetActiveRecursively(false);

            objectivesActive = false;

            StartCoroutine(ZoomOut());
            yield return new WaitForSeconds(.1f);

            // Scenes up to 17, except 14, animate their own screen out. Scene 14, 18, -1 and all
            // later scenes scan every screen and animate whichever is active.
            if (sceneID <= 17 && sceneID != 14 && sceneID != -1)
            {
                if (pcBuild)
                    objectiveScreensPC[sceneID].animation.Play("ObjectivesScreenOut");
                else
                    objectiveScreens[sceneID].animation.Play("ObjectivesScreenOut");
            }
            else
            {
                objectiveCheck = 0;
                for (; objectiveCheck < objectiveScreens.Length; objectiveCheck++)
                    if (pcBuild)
                    {
                        if (objectiveScreensPC[objectiveCheck].active)
                            objectiveScreensPC[objectiveCheck].animation.Play("ObjectivesScreenOut");
                    }
                    else
                    {
                        if (objectiveScreens[objectiveCheck].active)
                            objectiveScreens[objectiveCheck].animation.Play("ObjectivesScreenOut");
                    }
            }
            yield return new WaitForSeconds(.3f);

            levelStartTxt.SetActiveRecursively(true);
            buttonController.canPause = true;
        }

        // Clears input so the tap that closed the screen is not also read as gameplay input this
        // frame.
        Input.ResetInputAxes();
    }

    /// <summary>
    /// Coroutine that moves the cinematic camera from the main camera's pose to 2.7 units up and
    /// 3.5 behind the player with a 15-degree pitch over 4 seconds. After 1.5 seconds it sets
    /// zoomedIn, which enables the game-over button, and freezes the sun.
    /// </summary>
    public virtual IEnumerator ZoomIn()
    {

        if (mainCamera == null)
            mainCamera = GameObject.FindWithTag("MainCamera");

        ccTransform.position = mainCamera.transform.position;
        ccTransform.rotation = mainCamera.transform.rotation;
        cinematicCamera.SetActiveRecursively(true);

        iTween.MoveTo(cinematicCamera, new Vector3(player.gameObject.transform.position.x, 2.7f, player.gameObject.transform.position.z - 3.5f), 4);
        iTween.RotateTo(cinematicCamera, new Vector3(15, 0, 0), 4);

        yield return new WaitForSeconds(1.5f);

        zoomedIn = true;
        PauseSun();



    }

    /// <summary>
    /// Same path as ZoomIn but 7 seconds long for the level intro. It freezes the sun at 1.5
    /// seconds and sets zoomedIn at 2.5 seconds, so the objective screen cannot be dismissed before
    /// then.
    /// </summary>
    public virtual IEnumerator ZoomInOpen()
    {
        if (mainCamera == null)
            mainCamera = GameObject.FindWithTag("MainCamera");

        ccTransform.position = mainCamera.transform.position;
        ccTransform.rotation = mainCamera.transform.rotation;
        cinematicCamera.SetActiveRecursively(true);

        iTween.MoveTo(cinematicCamera, new Vector3(player.gameObject.transform.position.x, 2.7f, player.gameObject.transform.position.z - 3.5f), 7);
        iTween.RotateTo(cinematicCamera, new Vector3(15, 0, 0), 7);

        yield return new WaitForSeconds(1.5f);

        PauseSun();

        yield return new WaitForSeconds(1f);

        zoomedIn = true;

    }

    /// <summary>
    /// Coroutine that tweens the cinematic camera back to the main camera over 2.5 seconds. The
    /// game buttons come in after 1 second, and the camera is switched off at the end. Unpausing
    /// happens only if HideObjectiveScreen has set canPause by then.
    /// </summary>
    public virtual IEnumerator ZoomOut()
    {
        pauseControl.paused = false;
        zoomedIn = false;

        if (mainCamera == null)
            mainCamera = GameObject.FindWithTag("MainCamera");

        mainCamRotX = mainCamera.transform.rotation.x;

        iTween.MoveTo(cinematicCamera, mainCamera.transform.position, 2.5f);
        iTween.RotateTo(cinematicCamera, new Vector3(mainCamera.transform.eulerAngles.x, 0, 0), 2.5f);

        yield return new WaitForSeconds(1);

        pauseControl.StartCoroutine(pauseControl.ButtonsIn(sceneID));
        yield return new WaitForSeconds(1.5f);

        cinematicCamera.SetActiveRecursively(false);

        if (buttonController.canPause)
            pauseControl.StartCoroutine(pauseControl.UnPause(true));
    }

    public virtual void TutorialLevel()
    {
    }

    public virtual void SunSpot()
    {
    }

    /// <summary>
    /// Framerate 0 holds the sprite still; Update and the sun methods pick its frame directly.
    /// </summary>
    public virtual void SunStart()
    {
        sunSprite.PlayAnim("SunChargeAnim");
        sunSprite.animations[0].framerate = 0;
    }

    public virtual void SunCharged()
    {
    }

    /// <summary>
    /// Fires a bomb from the touch button and updates the sun display. It does nothing while
    /// paused. The player is sent Fire1, and the display changes only if player.boom is set
    /// afterward.
    /// </summary>
    public virtual void TouchBomb()
    {
        if (pauseControl.paused)
            return;

        buttonController.TurnOffGrab(false);
        bool anyCharged = false;
        float rayTime = 0;

        // Without a bomb timer, bombs are counted small suns: the top one, index currentBombs - 1,
        // is hidden, uncharged and its flame turned off.
        if (!player.bombTimerActive)
        {
            if (grid.bombCount <= 0)
                return;

            player.gameObject.SendMessage("Fire1");

            if (player.boom)
            {
                player.blastEffect.animation.Play("Char_Blast");
                currentBombs--;
                sunBombRayStay[currentBombs].gameObject.active = false;
                charged[currentBombs] = false;
                sunFire[currentBombs].ToggleOff();
                sunFireCenter.StartCoroutine(sunFireCenter.ToggleOn());
            }
        }
        else if (smallSunCount >= 0)
        {
            // With a bomb timer, a bomb can only fire if at least one ray is fully charged.
            for (int i = 0; i < charged.Length; i++)
            {
                if (charged[i])
                {
                    anyCharged = true;
                    break;
                }
            }

            if (anyCharged)
            {
                player.gameObject.SendMessage("Fire1");

                if (player.bombTimerActive)
                {
                    if (player.boom)
                    {
                        player.blastEffect.animation.Play("Char_Blast");
                        bombCheck = maxBombCount;
                        activeBombSelected = false;

                        if (showMessage[1] == true)
                            ToggleOffMessages();

                        // If the charging ray is not full yet, its progress moves down one slot.
                        // Example: ray 0 charged and ray 1 at time 0.3: ray 0 is spent and
                        // restarts at 0.3, ray 1 is hidden, and currentRayStay becomes 0.
                        if (sunBombRayStay[currentRayStay].gameObject.active)
                        {
                            if (!charged[currentRayStay])
                            {
                                foreach (AnimationState state in sunBombRayStay[currentRayStay].gameObject.animation)
                                {
                                    rayTime = state.time;
                                    state.time = 0;
                                }

                                sunFireCenter.StartCoroutine(sunFireCenter.ToggleOn());
                                sunColor = 0;
                                sunColorChange = true;
                                smallSunCount--;
                                sunBombRayStay[currentRayStay].gameObject.active = false;
                                currentRayStay--;
                                charged[currentRayStay] = false;
                                sunFire[currentRayStay].ToggleOff();
                                sunBombRayStay[currentRayStay].gameObject.active = false;
                                sunBombRayStay[currentRayStay].gameObject.active = true;

                                foreach (AnimationState state in sunBombRayStay[currentRayStay].gameObject.animation)
                                {
                                    state.time = rayTime;
                                    state.speed = bombChargeSpeed;
                                    // Moves the sun sprite to the frame that matches the
                                    // carried-over progress, using the same formula as Update.
                                    sunSprite.PlayAnim("SunChargeAnim", Mathf.FloorToInt(state.time / state.length * (sunSprite.animations[0].GetFrameCount() - 1)));
                                }

                                activeBombSelected = true;
                            }
                            else
                            {
                                sunColor = 0;
                                sunColorChange = true;
                                smallSunCount--;
                                charged[currentRayStay] = false;
                                sunFire[currentRayStay].ToggleOff();
                                sunFireCenter.StartCoroutine(sunFireCenter.ToggleOn());
                                sunBombRayStay[currentRayStay].gameObject.active = false;
                                sunBombRayStay[currentRayStay].gameObject.active = true;

                                foreach (AnimationState state in sunBombRayStay[currentRayStay].gameObject.animation)
                                {
                                    state.speed = bombChargeSpeed;
                                    sunSprite.PlayAnim("SunChargeAnim");
                                }

                                activeBombSelected = true;
                            }
                        }
                    }
                }
                else
                {
                    // No ray is charged: the highest small sun is hidden instead.
                    sunBombRayStay[smallSunCount].gameObject.active = false;
                    smallSunCount--;
                }
            }
        }
    }

    /// <summary>
    /// Stores the sprite's current frame and holds it there. Each active ray's "RayGrowN" clip,
    /// with N the index plus one, gets speed 0. Example: index 2 uses "RayGrow3".
    /// </summary>
    public virtual void PauseSun()
    {
        chargeFrame = sunSprite.animations[0].GetCurPosition();
        sunSprite.animations[0].framerate = 0;
        sunSprite.PlayAnim("SunChargeAnim", chargeFrame);

        pauseCheck = sunBombRayStay.Length - 1;

        while (pauseCheck > -1)
        {
            if (sunBombRayStay[pauseCheck].gameObject.active)
            {
                tempPauseCount = pauseCheck + 1;
                tempString = "RayGrow" + tempPauseCount.ToString();
                sunBombRayStay[pauseCheck].gameObject.animation[tempString].speed = 0;
            }

            pauseCheck--;
        }
    }

    /// <summary>
    /// Sets each active ray's grow clip back to bombChargeSpeed and gives the sprite a framerate of
    /// 0.1 from its held frame. Clearing firstPause lets Update run EmptySuns and lets Sun start
    /// new rays moving.
    /// </summary>
    public virtual void UnPauseSun()
    {
        pauseCheck = sunBombRayStay.Length - 1;

        while (pauseCheck > -1)
        {
            if (sunBombRayStay[pauseCheck].gameObject.active)
            {
                tempPauseCount = pauseCheck + 1;
                tempString = "RayGrow" + tempPauseCount.ToString();
                sunBombRayStay[pauseCheck].gameObject.animation[tempString].speed = bombChargeSpeed;
                chargeFrame = sunSprite.animations[0].GetCurPosition();
                sunSprite.animations[0].framerate = 0.1f;
                sunSprite.PlayAnim("SunChargeAnim", chargeFrame);
            }

            pauseCheck--;
        }

        if (firstPause)
            firstPause = false;
    }

    /// <summary>
    /// Adds a gem's charge to the charging ray: num 1, 2 and 3 pick the small, medium and large
    /// amounts from the grid, and any other value adds 0. A ray that is already charged is left
    /// alone.
    /// </summary>
    public virtual void SunJump(int num)
    {
        float jump = 0;

        if (charged[currentRayStay])
            return;

        switch (num)
        {
            case 1:
                jump = grid.gemBombSmall;
                break;

            case 2:
                jump = grid.gemBombMedium;
                break;

            case 3:
                jump = grid.gemBombLarge;
                break;
        }

        foreach (AnimationState state in sunBombRayStay[currentRayStay].gameObject.animation)
        {
            state.time = state.time + jump;

            // Overshoot is clamped and the ray is marked charged. Example: time 0.8, length 1.0
            // and a jump of 0.3 give 1.1, which is clamped to 1.0 and lights the ray's flame.
            if (state.time >= state.length)
            {
                state.time = state.length;
                charged[currentRayStay] = true;
                sunFire[currentRayStay].StartCoroutine(sunFire[currentRayStay].ToggleOn());
            }
            else
                state.speed = bombChargeSpeed;
        }
    }

    /// <summary>
    /// Hides every ray, clears its charge and turns its flame off. The sprite goes back to frame 0
    /// except when sceneID is -1.
    /// </summary>
    public virtual void SunClear()
    {
        for (int i = sunBombRayStay.Length - 1; i >= 0; i--)
        {
            sunBombRayStay[i].gameObject.active = false;
            charged[i] = false;
            sunFire[i].ToggleOff();
        }

        if (sceneID != -1)
            sunSprite.PlayAnim("SunChargeAnim", 0);
    }

    /// <summary>
    /// Marks the current ray charged, lights its effects and plays a cue. It moves on to the next
    /// ray only while there is room. Example: maxBombCount 3 with currentRayStay 1 advances to 2;
    /// at 2 it stays there.
    /// </summary>
    public virtual void Sun()
    {
        bombAnimLink = true;
        charged[currentRayStay] = true;
        sunFire[currentRayStay].StartCoroutine(sunFire[currentRayStay].ToggleOn());
        blastRdyFX.StartCoroutine(blastRdyFX.StartEmit());
        sunFireCenter.StartCoroutine(sunFireCenter.ToggleOn());
        audioMgr.Gameplay(17, 17, 0.5f);

        if (maxBombCount > currentRayStay + 1)
        {
            currentRayStay++;

            // The sprite restarts from frame 0 only when the next ray was not already showing.
            if (!sunBombRayStay[currentRayStay].gameObject.active)
                sunSprite.PlayAnim("SunChargeAnim", 0);

            sunBombRayStay[currentRayStay].gameObject.active = true;

            foreach (AnimationState state in sunBombRayStay[currentRayStay].gameObject.animation)
            {
                // Before the first unpause new rays sit still; after it they grow at the current
                // charge speed.
                if (firstPause)
                    state.speed = 0;
                else
                    state.speed = bombChargeSpeed;
            }
        }
    }

    /// <summary>
    /// Shows the first hidden ray among indices 0 to 8 already fully grown and lights its flame. It
    /// relies on sunBombRayStay and sunFire having entries up to the first hidden index.
    /// </summary>
    public virtual void AddSmallSun()
    {
        for (int i = 0; i < 9; i++)
        {
            if (!sunBombRayStay[i].gameObject.active)
            {
                string growAnim = "RayGrow" + (i + 1);
                sunBombRayStay[i].gameObject.active = true;
                sunBombRayStay[i].gameObject.animation[growAnim].time = sunBombRayStay[i].gameObject.animation[growAnim].length;
                sunFire[i].StartCoroutine(sunFire[i].ToggleOn());
                break;
            }
        }
    }

    /// <summary>
    /// The index arrives as an object and is converted with Convert.ToInt32, so any convertible
    /// numeric value works.
    /// </summary>
    public virtual void AddSunRay(object rayIndex)
    {
        sunBombRayStay[System.Convert.ToInt32(rayIndex)].gameObject.active = true;
    }

    /// <summary>
    /// Clears rays from smallSunCount down to 0, then rebuilds them from grid.bombCount. The loop
    /// leaves smallSunCount at -1 whenever it started at -1 or above, and the rebuild runs only in
    /// that case.
    /// </summary>
    public virtual void EmptySuns()
    {
        for (; smallSunCount >= 0; smallSunCount--)
        {
            sunBombRayStay[smallSunCount].gameObject.active = false;
            charged[smallSunCount] = false;
            sunFire[smallSunCount].ToggleOff();
        }

        if (smallSunCount == -1)
        {
            sunColor = 0;
            sawtoothColor = 1;
            bombAnimLink = true;
            sunColorChange = true;
            sunBombStay.gameObject.active = true;
            sunBombStay.PlayAnim("SunBombStay");

            smallSunCount = grid.bombCount;

            // With no bombs, ray 0 is shown and starts charging as the current ray.
            if (smallSunCount == 0)
            {
                currentRayStay = 0;
                sunBombRayStay[smallSunCount].gameObject.active = true;

                foreach (AnimationState state in sunBombRayStay[smallSunCount].gameObject.animation)
                    state.speed = bombChargeSpeed;
            }
            else
            {
                // With N bombs, rays 0 to N-1 are shown at full length and all but the last are
                // marked charged. Example: N = 3 charges rays 0 and 1, leaves ray 2 full but
                // uncharged, and sets currentRayStay to 1.
                for (int i = 0; i < smallSunCount; i++)
                {
                    sunBombRayStay[i].gameObject.active = true;

                    foreach (AnimationState state in sunBombRayStay[i].gameObject.animation)
                    {
                        state.time = state.length;

                        if (i == smallSunCount - 1)
                            state.speed = bombChargeSpeed;
                    }

                    // With N = 1 the single ray is i = 0, so currentRayStay and charged[0] keep
                    // their earlier values.
                    if (i == smallSunCount - 1)
                    {
                        if (i > 0)
                        {
                            currentRayStay = i - 1;
                            charged[i] = false;
                            sunFire[i].ToggleOff();
                        }
                    }
                    else
                    {
                        charged[i] = true;
                        sunFire[i].StartCoroutine(sunFire[i].ToggleOn());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each press toggles the grab on or off. A second press within buttonTime of the one before
    /// becomes a kick and ends the grab. Example: with buttonTime 0.5, presses at 10.0 and 10.3
    /// send Kick and Fire2Off.
    /// </summary>
    public virtual void TouchGrabOn()
    {
        if (grabbed)
        {
            player.SendMessage("Fire2Off");
            grabbed = false;
        }
        else
        {
            player.SendMessage("Fire2On");
            tempTime = Time.time;
            grabbed = true;
        }

        if (Time.time - kickTime < buttonTime)
        {
            player.SendMessage("Kick");
            player.SendMessage("Fire2Off");
            buttonController.TurnOffGrab(true);
            grabbed = false;
        }

        kickTime = Time.time;
    }

    public virtual void TouchGrabOff()
    {
        // && binds before ||, so releasing ends a grab held longer than buttonTime, or any grab
        // when the player's facing is 0. A quick tap-and-release keeps the grab on.
        if (grabbed && Time.time - tempTime > buttonTime || player.facing == 0)
        {
            player.SendMessage("Fire2Off");
            grabbed = false;
            buttonController.TurnOffGrab(false);
        }
    }

    public virtual void TouchStore()
    {
    }

    public virtual void TouchPause()
    {
    }

    public virtual void TouchPower1()
    {
    }

    public virtual void TouchPower2()
    {
    }

    public virtual void TouchPower3()
    {
    }

    public virtual void TouchPower4()
    {
    }

    public virtual void TouchPower5()
    {
    }

    public virtual void FinishRun()
    {
    }

    /// <summary>
    /// Blocks pausing, shows both loading screens and asks Unity to unload unused assets while they
    /// cover the view.
    /// </summary>
    public virtual void LoadingScreenOn()
    {

        buttonController.canPause = false;
        loadingScreenA.SetActiveRecursively(true);
        loadingScreenB.SetActiveRecursively(true);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Leaves gameplay for the menus. Challenge mode returns to the challenge menu; otherwise
    /// messages and texts are hidden, the objective screen closes and the level-select menu opens.
    /// Either way the rays are cleared and the level art hidden.
    /// </summary>
    public virtual void LevelSelectMenu()
    {
        buttonController.canPause = false;
        mainMenuLight.SetActiveRecursively(true);

        if (mainMenu.challengeMode)
        {
            grid.menu.gameObject.active = true;
            mainMenu.ChallengeMenuReturn();

            if (challengeComplete.active)
                challengeComplete.SetActiveRecursively(false);

            if (waveCompleteObj.active)
                waveCompleteObj.SetActiveRecursively(false);
        }
        else
        {
            ToggleOffMessages();
            levelStartTxt.SetActiveRecursively(false);
            levelStartTxt2.SetActiveRecursively(false);
            levelCompleteTxt.SetActiveRecursively(false);
            levelCompleteTxt2.SetActiveRecursively(false);

            // Looks up the menu by its Menu tag only when no reference is set, because it is used
            // right after.
            if (mainMenu == null)
                mainMenu = GameObject.FindWithTag("Menu").GetComponent<MainMenu2>();

            StartCoroutine(HideObjectiveScreen());
            mainMenu.LevelSelectMenu();

            // After a game over the end screens are simply hidden; after a finished level the end
            // screen slides out instead.
            if (gameOver)
            {
                gameoverMenu.SetActiveRecursively(false);
                timeUp.SetActiveRecursively(false);

                if (pcBuild)
                    endLevelScreenPC.SetActiveRecursively(false);
                else
                    endLevelScreen.SetActiveRecursively(false);
            }
            else if (endLevel)
                EndLevelScreenOut();
        }

        SunClear();

        if (currentLevelArt)
            currentLevelArt.SetActiveRecursively(false);

        gamePlaying = false;
    }

    /// <summary>
    /// Shows the end-of-level screen. quickFinished stops a pending OverScore from raising
    /// finishGame again. Every tutorial finish panel from index 1 up is hidden before the scene's
    /// own panel is shown.
    /// </summary>
    public virtual void ShowLevelEndScreen()
    {
        buttonController.canPause = false;
        quickFinished = true;

        pauseControl.LevelPause();
        levelCompleteTxt.SetActiveRecursively(false);
        levelCompleteTxt2.SetActiveRecursively(false);

        if (pcBuild)
        {
            endLevelScreenPC.SetActiveRecursively(true);
            storyFinishPC.SetActiveRecursively(false);
        }
        else
        {
            endLevelScreen.SetActiveRecursively(true);
            storyFinish.SetActiveRecursively(false);
        }

        tutorialCheck = 1;

        for (; tutorialCheck < tutorialFinish.Length; tutorialCheck++)
            if (pcBuild)
                tutorialFinishPC[tutorialCheck].SetActiveRecursively(false);
            else
                tutorialFinish[tutorialCheck].SetActiveRecursively(false);


        // Scenes below 19, except -1, show their own panel. On a new best, the trial total swaps
        // the old best for the new one. Example: total 500, old best 120, score 150 gives 530.
        if (sceneID < 19 && sceneID != -1)
        {

            if (pcBuild)
                tutorialFinishPC[sceneID].SetActiveRecursively(true);
            else
                tutorialFinish[sceneID].SetActiveRecursively(true);

            if (storyDiffNum == 1)
            {
                if (PlayerPrefs.HasKey("ppLevelStatus"))
                    lvlStatus = PlayerPrefsX.GetIntArray("ppLevelStatus");
            }

            if (currentScore >= highScores[sceneID])
            {
                trialScore[currentTrial] = trialScore[currentTrial] - highScores[sceneID];
                trialScore[currentTrial] = trialScore[currentTrial] + currentScore;

                switch (storyDiffNum)
                {

                    case 1:

                        // Nothing is saved, and the in-memory best is not updated, unless the
                        // difficulty's trial key already exists.
                        if (PlayerPrefs.HasKey("ppTrialScores"))
                        {
                            PlayerPrefsX.SetIntArray("ppTrialScores", trialScore);
                            highScores[sceneID] = currentScore;

                            if (PlayerPrefs.HasKey("ppHighScores"))
                                PlayerPrefsX.SetIntArray("ppHighScores", highScores);
                        }
                        break;

                    case 2:

                        if (PlayerPrefs.HasKey("ppTrialScoresMed"))
                        {
                            PlayerPrefsX.SetIntArray("ppTrialScoresMed", trialScore);
                            highScores[sceneID] = currentScore;

                            if (PlayerPrefs.HasKey("ppHighScoresMed"))
                                PlayerPrefsX.SetIntArray("ppHighScoresMed", highScores);
                        }
                        break;

                    case 3:

                        if (PlayerPrefs.HasKey("ppTrialScoresHard"))
                        {
                            PlayerPrefsX.SetIntArray("ppTrialScoresHard", trialScore);
                            highScores[sceneID] = currentScore;

                            if (PlayerPrefs.HasKey("ppHighScoresHard"))
                                PlayerPrefsX.SetIntArray("ppHighScoresHard", highScores);
                        }
                        break;
                }




            }
        }
        else
        {
            // Story scenes and -1 show the story finish panel with the single end star hidden;
            // EndLevelStars turns that star on later.
            if (pcBuild)
            {
                storyFinishPC.SetActiveRecursively(true);
                endStarSinglePC.SetActiveRecursively(false);
            }
            else
            {
                storyFinish.SetActiveRecursively(true);
                endStarSingle.SetActiveRecursively(false);
            }

        }

        endLevel = true;
        StartCoroutine(ZoomIn());

        pauseControl.highScore = highScores[sceneID];

        // The score is zeroed after saving and handed to the pause controller; finalTally marks
        // that the end tally has begun.
        currentScore = 0;
        finalTally = true;
        pauseControl.score = currentScore;

        if (sceneID >= 19)
            pauseControl.SetStoryComplete();

    }

    /// <summary>
    /// Saves a new best in the same way as ShowLevelEndScreen, except that the old best is
    /// subtracted only when the trial total is nonzero. Example: total 0, old best 80, score 100
    /// gives 100. Either way the end-level button is then enabled.
    /// </summary>
    public virtual void SetHighScores()
    {
        if (currentScore >= highScores[sceneID])
        {

            if (trialScore[currentTrial] != 0)
                trialScore[currentTrial] = trialScore[currentTrial] - highScores[sceneID];

            trialScore[currentTrial] = trialScore[currentTrial] + currentScore;

            switch (storyDiffNum)
            {

                case 1:

                    if (PlayerPrefs.HasKey("ppTrialScores"))
                    {
                        PlayerPrefsX.SetIntArray("ppTrialScores", trialScore);
                        highScores[sceneID] = currentScore;

                        if (PlayerPrefs.HasKey("ppHighScores"))
                            PlayerPrefsX.SetIntArray("ppHighScores", highScores);
                    }
                    break;

                case 2:

                    if (PlayerPrefs.HasKey("ppTrialScoresMed"))
                    {
                        PlayerPrefsX.SetIntArray("ppTrialScoresMed", trialScore);
                        highScores[sceneID] = currentScore;

                        if (PlayerPrefs.HasKey("ppHighScoresMed"))
                            PlayerPrefsX.SetIntArray("ppHighScoresMed", highScores);
                    }
                    break;

                case 3:

                    if (PlayerPrefs.HasKey("ppTrialScoresHard"))
                    {
                        PlayerPrefsX.SetIntArray("ppTrialScoresHard", trialScore);
                        highScores[sceneID] = currentScore;

                        if (PlayerPrefs.HasKey("ppHighScoresHard"))
                            PlayerPrefsX.SetIntArray("ppHighScoresHard", highScores);
                    }
                    break;
            }
        }

        if (pcBuild)
            lvlEndButtonPC.enabled = true;
        else
            lvlEndButton.enabled = true;
    }

    /// <summary>
    /// Slides the end-level screen out and tells the star manager the level is complete. mainCamera
    /// is cleared so the next zoom finds the camera again by tag.
    /// </summary>
    public virtual void EndLevelScreenOut()
    {
        mainCamera = null;

        starManager.levelComplete = true;

        if (pcBuild)
            endLevelScreenPC.animation.Play("EndLevelScreenOut");
        else
            endLevelScreen.animation.Play("EndLevelScreenOut");

        endLevel = false;
    }

    /// <summary>
    /// Awards stars and unlocks levels. It first loads the difficulty's level states and the
    /// current trial's star count, then updates them for this scene and saves only keys that
    /// already exist. Finishing the last scene on medium sets the hard unlock, matching the easy
    /// unlock below.
    /// </summary>
    public virtual void EndLevelStars()
    {

        switch (storyDiffNum)
        {

            case 1:

                if (PlayerPrefs.HasKey("ppLevelStatus"))
                    lvlStatus = PlayerPrefsX.GetIntArray("ppLevelStatus");

                switch (mainMenu.trialNum)
                {

                    case 0:

                        if (PlayerPrefs.HasKey("ppTrial0StarsEasy"))
                            trialStars = PlayerPrefs.GetInt("ppTrial0StarsEasy");

                        break;

                    case 1:


                        if (PlayerPrefs.HasKey("ppTrial1StarsEasy"))
                            trialStars = PlayerPrefs.GetInt("ppTrial1StarsEasy");

                        break;

                    case 2:


                        if (PlayerPrefs.HasKey("ppTrial2StarsEasy"))
                            trialStars = PlayerPrefs.GetInt("ppTrial2StarsEasy");

                        break;

                    case 3:

                        if (PlayerPrefs.HasKey("ppTrial3StarsEasy"))
                            trialStars = PlayerPrefs.GetInt("ppTrial3StarsEasy");

                        break;
                }

                // Finishing the last scene on easy unlocks medium difficulty.
                if (sceneID == sceneMgr.allScenes.Length)
                    PlayerPrefs.SetInt("ppDifficultyUnlockEasy", 1);

                break;

            case 2:

                if (PlayerPrefs.HasKey("ppLevelStatus2"))
                    lvlStatus2 = PlayerPrefsX.GetIntArray("ppLevelStatus2");

                switch (mainMenu.trialNum)
                {

                    case 1:


                        if (PlayerPrefs.HasKey("ppTrial1StarsMed"))
                            trialStars = PlayerPrefs.GetInt("ppTrial1StarsMed");

                        break;

                    case 2:


                        if (PlayerPrefs.HasKey("ppTrial2StarsMed"))
                            trialStars = PlayerPrefs.GetInt("ppTrial2StarsMed");

                        break;

                    case 3:

                        if (PlayerPrefs.HasKey("ppTrial3StarsMed"))
                            trialStars = PlayerPrefs.GetInt("ppTrial3StarsMed");

                        break;
                }

                if (sceneID == sceneMgr.allScenes.Length)
                    PlayerPrefs.SetInt("ppDifficultyUnlockHard", 1);

                break;

            case 3:

                if (PlayerPrefs.HasKey("ppLevelStatus3"))
                    lvlStatus3 = PlayerPrefsX.GetIntArray("ppLevelStatus3");

                switch (mainMenu.trialNum)
                {

                    case 1:

                        if (PlayerPrefs.HasKey("ppTrial1StarsHard"))
                            trialStars = PlayerPrefs.GetInt("ppTrial1StarsHard");

                        break;

                    case 2:


                        if (PlayerPrefs.HasKey("ppTrial2StarsHard"))
                            trialStars = PlayerPrefs.GetInt("ppTrial2StarsHard");

                        break;

                    case 3:

                        if (PlayerPrefs.HasKey("ppTrial3StarsHard"))
                            trialStars = PlayerPrefs.GetInt("ppTrial3StarsHard");

                        break;
                }
                break;

        }

        // Scenes above 18 use status index sceneID - 18 and unlock index sceneID - 17. Example:
        // scene 20 marks index 2 done and turns index 3 from -1 to 0.
        if (sceneID > 18)
        {

            if (pcBuild)
                endStarSinglePC.SetActiveRecursively(true);
            else
                endStarSingle.SetActiveRecursively(true);

            switch (storyDiffNum)
            {
                case 1:

                    // A star is added only the first time the level is finished (status 0 or
                    // less). The trial star count is saved under the current trial's key.
                    if (lvlStatus[sceneID - 18] <= 0)
                    {
                        trialStars++;

                        switch (mainMenu.trialNum)
                        {

                            case 1:


                                if (PlayerPrefs.HasKey("ppTrial1StarsEasy"))
                                    PlayerPrefs.SetInt("ppTrial1StarsEasy", trialStars);

                                break;

                            case 2:


                                if (PlayerPrefs.HasKey("ppTrial2StarsEasy"))
                                    PlayerPrefs.SetInt("ppTrial2StarsEasy", trialStars);

                                break;

                            case 3:

                                if (PlayerPrefs.HasKey("ppTrial3StarsEasy"))
                                    PlayerPrefs.SetInt("ppTrial3StarsEasy", trialStars);

                                break;
                        }
                    }

                    lvlStatus[sceneID - 18] = 1;

                    if (lvlStatus[sceneID - 17] == -1)
                        lvlStatus[sceneID - 17] = 0;

                    if (PlayerPrefs.HasKey("ppLevelStatus"))
                        PlayerPrefsX.SetIntArray("ppLevelStatus", lvlStatus);

                    break;

                case 2:


                    if (lvlStatus2[sceneID - 18] <= 0)
                    {

                        // On medium and hard a first finish also adds one to each of the three
                        // star pools, each read from and written back to its own key.
                        if (PlayerPrefs.HasKey("ppStarPool1"))
                        {
                            starPool1 = PlayerPrefs.GetInt("ppStarPool1");
                            PlayerPrefs.SetInt("ppStarPool1", starPool1 + 1);
                        }

                        if (PlayerPrefs.HasKey("ppStarPool2"))
                        {
                            starPool2 = PlayerPrefs.GetInt("ppStarPool2");
                            PlayerPrefs.SetInt("ppStarPool2", starPool2 + 1);
                        }

                        if (PlayerPrefs.HasKey("ppStarPool3"))
                        {
                            starPool3 = PlayerPrefs.GetInt("ppStarPool3");
                            PlayerPrefs.SetInt("ppStarPool3", starPool3 + 1);
                        }

                        trialStars++;

                        switch (mainMenu.trialNum)
                        {

                            case 1:


                                if (PlayerPrefs.HasKey("ppTrial1StarsMed"))
                                    PlayerPrefs.SetInt("ppTrial1StarsMed", trialStars);

                                break;

                            case 2:


                                if (PlayerPrefs.HasKey("ppTrial2StarsMed"))
                                    PlayerPrefs.SetInt("ppTrial2StarsMed", trialStars);

                                break;

                            case 3:


                                if (PlayerPrefs.HasKey("ppTrial3StarsMed"))
                                    PlayerPrefs.SetInt("ppTrial3StarsMed", trialStars);

                                break;
                        }
                    }

                    // Unlocks the two star zones in row sceneID - 19 of the scene manager's
                    // powerUpUnlock table unless the level was already finished. Example: scene 20
                    // uses row 1.
                    if (lvlStatus2[sceneID - 18] != 1)
                    {
                        starManager.UnlockStarZone(sceneMgr.powerUpUnlock[sceneID - 19, 0]);
                        starManager.UnlockStarZone(sceneMgr.powerUpUnlock[sceneID - 19, 1]);
                    }

                    lvlStatus2[sceneID - 18] = 1;

                    if (lvlStatus2[sceneID - 17] == -1)
                        lvlStatus2[sceneID - 17] = 0;

                    if (PlayerPrefs.HasKey("ppLevelStatus2"))
                        PlayerPrefsX.SetIntArray("ppLevelStatus2", lvlStatus2);

                    break;

                case 3:


                    if (lvlStatus3[sceneID - 18] <= 0)
                    {

                        if (PlayerPrefs.HasKey("ppStarPool1"))
                        {
                            starPool1 = PlayerPrefs.GetInt("ppStarPool1");
                            PlayerPrefs.SetInt("ppStarPool1", starPool1 + 1);
                        }

                        if (PlayerPrefs.HasKey("ppStarPool2"))
                        {
                            starPool2 = PlayerPrefs.GetInt("ppStarPool2");
                            PlayerPrefs.SetInt("ppStarPool2", starPool2 + 1);
                        }

                        if (PlayerPrefs.HasKey("ppStarPool3"))
                        {
                            starPool3 = PlayerPrefs.GetInt("ppStarPool3");
                            PlayerPrefs.SetInt("ppStarPool3", starPool3 + 1);
                        }

                        trialStars++;

                        switch (mainMenu.trialNum)
                        {

                            case 1:


                                if (PlayerPrefs.HasKey("ppTrial1StarsHard"))
                                    PlayerPrefs.SetInt("ppTrial1StarsHard", trialStars);

                                break;

                            case 2:


                                if (PlayerPrefs.HasKey("ppTrial2StarsHard"))
                                    PlayerPrefs.SetInt("ppTrial2StarsHard", trialStars);

                                break;

                            case 3:

                                if (PlayerPrefs.HasKey("ppTrial3StarsHard"))
                                    PlayerPrefs.SetInt("ppTrial3StarsHard", trialStars);

                                break;
                        }
                    }

                    if (lvlStatus3[sceneID - 18] != 1)
                    {
                        starManager.UnlockStarZone(sceneMgr.powerUpUnlock[sceneID - 19, 0]);
                        starManager.UnlockStarZone(sceneMgr.powerUpUnlock[sceneID - 19, 1]);
                    }

                    lvlStatus3[sceneID - 18] = 1;

                    if (lvlStatus3[sceneID - 17] == -1)
                        lvlStatus3[sceneID - 17] = 0;

                    if (PlayerPrefs.HasKey("ppLevelStatus3"))
                        PlayerPrefsX.SetIntArray("ppLevelStatus3", lvlStatus3);

                    break;
            }


        }
        else
        {
            // Scenes 18 and below use status index sceneID + 54, on the easy array and easy
            // trial-0 key whatever the difficulty. Example: scene 3 uses index 57 and unlocks 58;
            // if the index equals the scene count, index 1 is unlocked instead.
            if (lvlStatus[sceneID + 54] <= 0)
            {
                trialStars++;

                if (PlayerPrefs.HasKey("ppTrial0StarsEasy"))
                    PlayerPrefs.SetInt("ppTrial0StarsEasy", trialStars);
            }

            if (lvlStatus[sceneID + 54] == 0)
                lvlStatus[sceneID + 54] = 1;

            if (sceneID + 54 == sceneMgr.allScenes.Length)
            {
                if (lvlStatus[1] == -1)
                    lvlStatus[1] = 0;
            }
            else
            {
                if (lvlStatus[sceneID + 55] == -1)
                    lvlStatus[sceneID + 55] = 0;
            }

            if (PlayerPrefs.HasKey("ppLevelStatus"))
                PlayerPrefsX.SetIntArray("ppLevelStatus", lvlStatus);
        }

        // Arms EndLevelButton and sends Select to the level-end button for the current build.
        endLevelActive = true;

        if (pcBuild)
            lvlEndButtonPC.SendMessage("Select");
        else
            lvlEndButton.SendMessage("Select");
    }

    /// <summary>
    /// Flips levelsLocked each time it is called.
    /// </summary>
    public virtual void UnlockLevels()
    {
        if (levelsLocked)
            levelsLocked = false;
        else
            levelsLocked = true;
    }

    /// <summary>
    /// Scenes 0 to 18, and every easy level, go straight to the next level. Otherwise the level-up
    /// screen shows the character chosen by tiki, hides four of the upgrade buttons and adds the
    /// star pool for that tiki.
    /// </summary>
    public virtual void ShowLevelUpScreen()
    {
        mainCamera = null;

        if (sceneID <= 18 && sceneID != -1)
        {

            StartCoroutine(LoadNextLevel());
        }
        else
        {
            if (storyDiffNum == 1)
                StartCoroutine(LoadNextLevel());
            else
            {
                levelUpScreen.SetActiveRecursively(true);

                switch (tiki)
                {

                    case 1:
                        kaneChar.SetActiveRecursively(false);
                        kuChar.SetActiveRecursively(true);
                        lonoChar.SetActiveRecursively(false);
                        button19.SetActiveRecursively(false);
                        button20.SetActiveRecursively(false);
                        button21.SetActiveRecursively(false);
                        button22.SetActiveRecursively(false);
                        break;

                    case 2:
                        kaneChar.SetActiveRecursively(true);
                        kuChar.SetActiveRecursively(false);
                        lonoChar.SetActiveRecursively(false);
                        button19.SetActiveRecursively(false);
                        button3.SetActiveRecursively(false);
                        button21.SetActiveRecursively(false);
                        button6.SetActiveRecursively(false);
                        break;

                    case 3:
                        kaneChar.SetActiveRecursively(false);
                        kuChar.SetActiveRecursively(false);
                        lonoChar.SetActiveRecursively(true);
                        button2.SetActiveRecursively(false);
                        button3.SetActiveRecursively(false);
                        button5.SetActiveRecursively(false);
                        button6.SetActiveRecursively(false);
                        break;
                }

                starManager.AddStarPool(tiki);
            }
        }


    }

    /// <summary>
    /// The final scene, where sceneID equals the scene count, fades to the ending. Any other scene
    /// shows the loading screens, takes the next level's name from the grid and asks the grid to
    /// load it half a second later.
    /// </summary>
    public virtual IEnumerator LoadNextLevel()
    {
        if (sceneID == sceneMgr.allScenes.Length)
            mainMenu.FinalFadeIn();
        else
        {
            LoadingScreenOn();
            levelText = grid.nextLevel;
            levelUpScreen.SetActiveRecursively(false);
            mainCamera = null;
            yield return new WaitForSeconds(.5f);
            grid.LoadNextLevel();
        }

    }

    /// <summary>
    /// The first branch runs once after EndLevelStars and moves the end screen out. The second
    /// handles the game-over button after the zoom-in, outside challenge mode.
    /// </summary>
    public virtual void EndLevelButton()
    {
        if (endLevelActive)
        {
            if (pcBuild)
            {
                levelEndButtonPC.SetActiveRecursively(false);
                lvlEndButtonPC.enabled = false;
            }
            else
            {
                levelEndButton.SetActiveRecursively(false);
                lvlEndButton.enabled = false;
            }

            loading = true;
            endLevelActive = false;

            // Every 18th scene ends a trial and advances the menu's trial number. Example: 18, 36
            // and 54, and also 0.
            if (sceneID % 18 == 0)
                mainMenu.IncreaseTrialNum();

            EndLevelScreenOut();
        }
        else if (showGameOver && zoomedIn && !mainMenu.challengeMode)
        {
            gameOverButton.SetActiveRecursively(false);

            // After a game over in scenes above 19 with easy mode complete, the level-up screen
            // opens once. Otherwise the level restarts through GameoverReturn.
            if (sceneID > 19 && mainMenu.easyModeComplete)
            {
                if (!levelUpScreenOn)
                {
                    levelUpScreenOn = true;
                    starManager.levelComplete = false;
                    ShowLevelUpScreen();
                }
            }
            else
                StartCoroutine(GameoverReturn());
        }
    }

    /// <summary>
    /// Sends Kill up the hierarchy and loads scene 0.
    /// </summary>
    public virtual void GameoverBack()
    {
        SendMessageUpwards("Kill");
        mainCamera = null;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Points player at the new character object.
    /// </summary>
    public virtual void ChangePlayer(GameObject character)
    {

        player = character.GetComponent<MainCharacterScript>();
    }

    /// <summary>
    /// Coroutine that restarts the current level after a game over. It closes the objective
    /// screens, shows the loading screens, reactivates the grid's menu if present and reloads after
    /// half a second. The hide calls after LoadLevel clear this object's panels as well.
    /// </summary>
    public virtual IEnumerator GameoverReturn()
    {
        pauseControl.CheckPauseScreen();

        if (pcBuild)
        {
            if (sceneID <= 17 && sceneID != -1)
            {
                // Scene 14 also hides objective screen 0.
                if (sceneID == 14)
                    objectiveScreensPC[0].SetActiveRecursively(false);

                objectiveScreensPC[sceneID].SetActiveRecursively(false);
            }
            else
            {
                objectiveCheck = 0;
                for (; objectiveCheck < objectiveScreensPC.Length; objectiveCheck++)
                    if (objectiveScreensPC[objectiveCheck].active)
                        objectiveScreensPC[objectiveCheck].animation.Play("ObjectivesScreenOut");
            }
        }
        else
        {
            if (sceneID <= 17 && sceneID != -1)
            {
                if (sceneID == 14)
                    objectiveScreens[0].SetActiveRecursively(false);

                objectiveScreens[sceneID].SetActiveRecursively(false);
            }
            else
            {
                objectiveCheck = 0;
                for (; objectiveCheck < objectiveScreens.Length; objectiveCheck++)
                    if (objectiveScreens[objectiveCheck].active)
                        objectiveScreens[objectiveCheck].animation.Play("ObjectivesScreenOut");
            }

        }

        mainCamera = null;
        LoadingScreenOn();

        if (grid.menu != null)
            grid.menu.gameObject.active = true;

        yield return new WaitForSeconds(.5f);
        Application.LoadLevel(Application.loadedLevel);
        gameoverMenu.SetActiveRecursively(false);
        timeUp.SetActiveRecursively(false);
        challengeComplete.SetActiveRecursively(false);

        if (pcBuild)
            endLevelScreenPC.SetActiveRecursively(false);
        else
            endLevelScreen.SetActiveRecursively(false);

        victory = false;


    }

    /// <summary>
    /// Passes each grid mana total divided by 5 to the button controller.
    /// </summary>
    public virtual void GemGrabbed()
    {
        manaBar1 = grid.mana1 / 5;
        manaBar2 = grid.mana2 / 5;
        manaBar3 = grid.mana3 / 5;

        buttonController.AddMana(manaBar1, manaBar2, manaBar3);
    }

    /// <summary>
    /// Spawns a floating "+N" label at the spawn point for the given colour, only while that point
    /// is active. Example: manaLabel 3 with colour 1 sends "+3" to a new mana1Prefab. Colours 1, 2
    /// and 5 are handled; any other value spawns nothing.
    /// </summary>
    public virtual void ManaLabel(int manaLabel, int color)
    {

        switch (color)
        {
            case 1:
                if (manaSpawn1.gameObject.active == true)
                {
                    var manaText1 = string.Empty + "+" + manaLabel;
                    GameObject manaNum1 = Instantiate(mana1Prefab, manaSpawn1.position, manaSpawn1.rotation) as GameObject;
                    manaNum1.SendMessage("SetMana", manaText1);
                }

                break;

            case 2:

                if (manaSpawn2.gameObject.active == true)
                {
                    var manaText2 = string.Empty + "+" + manaLabel;
                    GameObject manaNum2 = Instantiate(mana2Prefab, manaSpawn2.position, manaSpawn2.rotation) as GameObject;
                    manaNum2.SendMessage("SetMana", manaText2);
                }

                break;

            case 5:

                if (manaSpawn3.gameObject.active == true)
                {
                    var manaText3 = string.Empty + "+" + manaLabel;
                    GameObject manaNum3 = Instantiate(mana3Prefab, manaSpawn3.position, manaSpawn3.rotation) as GameObject;
                    manaNum3.SendMessage("SetMana", manaText3);
                }

                break;
        }







    }


    /// <summary>
    /// Shows tutorial messages by code. 0 sends ToggleMessagesOff to every active message; 1 brings
    /// the sun in and adds message 1 without hiding others; 5 shows its message once per level; 20
    /// brings the sun in and marks the second tutorial finished; any other code hides all and shows
    /// its own message.
    /// </summary>
    public virtual void TriggerHit(int message)
    {

        if (message == 0)
        {
            // Both message loops are bounded by playerMessage.Length, so playerMessagePC and
            // showMessage need at least that many entries.
            for (messageCheck = 0; messageCheck < playerMessage.Length; messageCheck++)
            {
                if (pcBuild)
                {
                    if (playerMessagePC[messageCheck].active)
                        playerMessagePC[messageCheck].SendMessage("ToggleMessagesOff");
                }
                else
                {
                    if (playerMessage[messageCheck].active)
                        playerMessage[messageCheck].SendMessage("ToggleMessagesOff");
                }

                showMessage[messageCheck] = false;
            }
        }
        else if (message == 1)
        {
            pauseControl.SunIn();

            if (pcBuild)
                playerMessagePC[1].SetActiveRecursively(true);
            else
                playerMessage[1].SetActiveRecursively(true);

            showMessage[1] = true;
        }
        else if (message == 5)
        {
            for (messageCheck = 0; messageCheck < playerMessage.Length; messageCheck++)
            {
                if (pcBuild)
                {
                    if (playerMessagePC[messageCheck].active)
                    {
                        playerMessagePC[messageCheck].SetActiveRecursively(false);
                        showMessage[messageCheck] = false;
                    }
                }
                else
                {
                    if (playerMessage[messageCheck].active)
                    {
                        playerMessage[messageCheck].SetActiveRecursively(false);
                        showMessage[messageCheck] = false;
                    }
                }
            }

            // message5Completed is cleared only by NewLevel, so message 5 appears at most once per
            // level.
            if (!message5Completed)
            {
                message5Completed = true;

                if (pcBuild)
                {
                    playerMessagePC[message].SetActiveRecursively(true);
                    showMessage[message] = true;
                }
                else
                {
                    playerMessage[message].SetActiveRecursively(true);
                    showMessage[message] = true;
                }
            }
        }
        else if (message == 20)
        {

            pauseControl.SunIn();
            pauseControl.tutorial2Finished = true;

        }
        else if (message == 9 || message == 19)
        {
            for (messageCheck = 0; messageCheck < playerMessage.Length; messageCheck++)
            {
                if (pcBuild)
                {
                    if (playerMessagePC[messageCheck].active)
                    {
                        playerMessagePC[messageCheck].SetActiveRecursively(false);
                        showMessage[messageCheck] = false;
                    }
                }
                else
                {
                    if (playerMessage[messageCheck].active)
                    {
                        playerMessage[messageCheck].SetActiveRecursively(false);
                        showMessage[messageCheck] = false;
                    }
                }

            }
            if (pcBuild)
                playerMessagePC[message].SetActiveRecursively(true);
            else
                playerMessage[message].SetActiveRecursively(true);

            showMessage[message] = true;
        }
        else
        {
            for (messageCheck = 0; messageCheck < playerMessage.Length; messageCheck++)
            {
                if (pcBuild)
                {
                    if (playerMessagePC[messageCheck].active)
                    {
                        playerMessagePC[messageCheck].SetActiveRecursively(false);
                        showMessage[messageCheck] = false;
                    }
                }
                else
                {
                    if (playerMessage[messageCheck].active)
                    {
                        playerMessage[messageCheck].SetActiveRecursively(false);
                        showMessage[messageCheck] = false;
                    }
                }
            }

            // Codes other than those above show their message only if that entry is assigned, so
            // gaps in the array are skipped.
            if (pcBuild)
            {
                if (playerMessagePC[message] != null)
                {
                    playerMessagePC[message].SetActiveRecursively(true);
                    showMessage[message] = true;
                }
            }
            else if (playerMessage[message] != null)
            {
                playerMessage[message].SetActiveRecursively(true);
                showMessage[message] = true;
            }
        }

    }

    /// <summary>
    /// Turns every message object off directly and clears its showMessage flag, with no messages
    /// sent.
    /// </summary>
    public virtual void ToggleOffMessages()
    {
        for (messageCheck = 0; messageCheck < playerMessage.Length; messageCheck++)
        {
            if (pcBuild)
                playerMessagePC[messageCheck].SetActiveRecursively(false);
            else
                playerMessage[messageCheck].SetActiveRecursively(false);
            showMessage[messageCheck] = false;
        }
    }

    /// <summary>
    /// Example: with grid.currentStage 2 the wave label becomes "wave 3" and the banner reads "wave
    /// 2 complete!". Time attack also shows the seconds gained; other modes clear that line.
    /// </summary>
    public virtual void WaveComplete()
    {
        firstWaveComplete = true;
        SetCurrentWave();
        audioMgr.UI(4, 4, 1);

        waveCompleteObj.SetActiveRecursively(true);
        waveCompleteTxt.Text = "wave " + grid.currentStage + " complete!";

        if (grid.timeAttack)
            timeBonus.Text = "time bonus + " + grid.timeGain;
        else
            timeBonus.Text = string.Empty;
    }

    /// <summary>
    /// Overwrites the same timeBonus label with the grid's time gain.
    /// </summary>
    public virtual void BonusTen()
    {
        timeBonus.Text = "extra time + " + grid.timeGain;
    }




}
