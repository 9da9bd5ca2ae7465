using UnityEngine;
using System.Collections;

[System.Serializable]
public class GridManager : MonoBehaviour {
	
	//cube and warning prefabs, as well as rows/columns to size the grid
	public int rows;
	public int cols;
	
	/// <summary>
	/// One block per cell, indexed [column, row] and sized cols+2 by rows+2 in GridSetup. Columns
	/// 1..cols and rows 1..rows form the board, while column 0, column cols+1, row 0 and row rows+1
	/// are the spawn lanes that AddRowL, AddRowR, AddRowB and AddRowT fill before pushing inward. A
	/// null entry means an empty cell, and TimeCheck treats a board with no null interior entry as
	/// full.
	/// </summary>
	public GameObject[,] grid;
	/// <summary>
	/// World position of each grid cell, with the same shape and index order as grid. Spawners
	/// place blocks at locations[x,y], and player.endPoint is compared with it to tell whether the
	/// player already stands on a cell or is still moving there.
	/// </summary>
	public Vector3[,] locations;
	
	/// <summary>
	/// Source of menu settings. Awake takes it from touchController outside score crunch, and
	/// GridSetup reads it only when sceneID is 0 or less.
	/// </summary>
	public MainMenu2 menu;
	/// <summary>
	/// Found on the object tagged SceneManager in Awake. Its parallel arrays hold one entry per
	/// scene and are read at index sceneID-1.
	/// </summary>
	SceneManager sceneMgr;
	/// <summary>
	/// Sits on the same tagged object as sceneMgr; Progress reads its per-stage arrays at index
	/// currentStage.
	/// </summary>
	ChallengeManager challengeMgr;
	TouchControlHandler touchController;
	public AudioManager audioMgr;
	
	public MainCharacterScript player;
	
	/// <summary>
	/// A value above 0 selects an entry of the scene tables, so sceneID 1 reads index 0. A value of
	/// 0 or less marks a menu round, and in a -1 run, reaching pointsToNextLevel calls Progress
	/// instead of setting won.
	/// </summary>
	public int sceneID;
	
	/// <summary>
	/// Resources path of the text asset that Cubes parses into cubeSet.
	/// </summary>
	public string blockTextPath = "text/blocks/level_#";
	
	public GameObject currentLevelArt;
	/// <summary>
	/// Optional; Awake finds it by the Boss tag. Each hazard spawn makes it play its attack and
	/// passes its spawnLoc to the new block, and the end-of-round methods send it PlayWin or
	/// PlayLose.
	/// </summary>
	public BossController bossChar;
	private GameObject tempLoad;
	
	/// <summary>
	/// Resource names under Objects/ that Awake loads into cube: cubeLow when optimize is set,
	/// cubeS otherwise. As the spawn code uses them, slots 0..4 are the colour cubes, slot 5 the
	/// evil block and slots 6, 7 and 8 the capped hazards explode2, imp and hole.
	/// </summary>
	public string[] cubeS;
	public string[] cubeLow;
	/// <summary>
	/// Warning prefab names, loaded into warning the same way. ColorSetup copies slots 0, 6 and 7
	/// straight across and maps slots 1..5 per colour.
	/// </summary>
	public string[] warningS;
	public string[] warningLow;
	public GameObject[] cube;
	public GameObject[] warning;
	/// <summary>
	/// Colour prefabs packed by ColorSetup. Slot n holds the (n+1)th active colour in the order
	/// red, blue, green, white, brown, so with only blue and brown active, slot 0 is blue and slot
	/// 1 brown.
	/// </summary>
	private GameObject[] tempCube = new GameObject[5];
	/// <summary>
	/// Warnings in the same packing shifted by one: slot n+1 matches tempCube[n]. BombPlace uses
	/// slot 6, and every hazard and evil placement uses slot 7.
	/// </summary>
	private GameObject[] tempWarning = new GameObject[8];
	/// <summary>
	/// Resource name of the bomb prefab loaded into bomb in Awake. CreateBlock, CreateBomb,
	/// BombPlace and BlockPlacement code 6 all place it.
	/// </summary>
	public string bombS;
	public GameObject bomb;
	
	/// <summary>
	/// Seconds between one side firing and the next. A single side repeats every delayCounter times
	/// the number of active sides, and SpawnDelay scales this value for a while.
	/// </summary>
	public float delayCounter;
	/// <summary>
	/// Copy of delayCounter taken at the end of Awake's setup. SpawnDelay and TimeStop restore this
	/// value after their effect, so a delayCounter set later by Progress is replaced by it.
	/// </summary>
	public float tempDelay;
	public float speedUpTime = 2.0f; //time it takes to speed up, should match animation
	
	/// <summary>
	/// Number of active colours, counted in GridSetup and reset by Progress. CreateBlock,
	/// TriggerBlocks and BlockStartup draw random colour codes from 0 up to this value.
	/// </summary>
	private int colors;
	/// <summary>
	/// Colour flags. ColorSetup clears and restores them while packing, and BlockPlacementStart
	/// places a colour from the layout only if its flag is set.
	/// </summary>
	public bool redActive = true;
	public bool blueActive = true;
	public bool greenActive;
	public bool whiteActive;
	public bool brownActive;
	
	/// <summary>
	/// These gate the modifier messages that BlockPlacementStart sends for the ones digits 1..6 of
	/// a compound layout code.
	/// </summary>
	public bool goodSpawnActive;
	public bool goodSpeedActive;
	public bool goodNukeActive;
	public bool goodGemActive;
	public bool goodTimeActive;
	public bool goodScoreActive;
	public bool goodManaActive; //mana
	public bool goodColorActive; //color trans
	public bool goodLineActive; //line clear
	public bool goodAreaBombActive;

	/// <summary>
	/// These gate each bad block kind in CreateBlock, TriggerBlocks and BlockPlacementStart.
	/// GridSetup and Progress set several of them from whether the matching percentage is above
	/// zero.
	/// </summary>
	public bool badEvilActive;
	public bool badNoMoveActive;
	public bool badHardActive;
	public bool badExplode1Active;
	public bool badExplode2Active;
	public bool badImpActive;
	public bool badHoleActive;
	public bool badDirectionalActive;
	public bool badLineActive; //line spawn
	public bool badSquareActive;
	
	/// <summary>
	/// Each is tested as Random.Range(0, 100) &lt;= value. A value p therefore passes on p+1 of the
	/// 100 draws, so 8 gives 9%, and 0 still passes on a draw of 0 when its flag is on.
	/// </summary>
	public float badNoMovePercentage;
	public float badHardPercentage;
	public float badExplode1Percentage;
	public float badExplode2Percentage;
	public float badImpPercentage;
	public float badHolePercentage;
	public float badDirectionalPercentage;
	public float badLinePercentage;
	public float badSquarePercentage;
	public float badEvilPercentage;
	
	public float badExplodeMin;
	public float badExplodeMax;
	public float badHoleStepDelay;
	public int badHoleStepAmount;
	public float badImpMoveWaitMin;
	public float badImpMoveWaitMax;
	public int badImpMoveAmountMin;
	public int badImpMoveAmountMax;
	public int badImpLifetime;
	
	
	/// <summary>
	/// Chance of a random bomb in CreateBlock and TriggerBlocks, tested as Random.Range(0, 100)
	/// &lt;= value, and only while rechargeActive is false.
	/// </summary>
	public int bombPercentage = 15;
	public int bombCount = 3;
	/// <summary>
	/// AttributeLoad sets maxBombs, and GridSetup replaces it in a menu round.
	/// </summary>
	public int maxBombs = 5;
	public float bombRecharge = 0.1f;
	
	/// <summary>
	/// Mode flags; in a menu round GridSetup copies them from the menu. survival adds timed bombs
	/// and fixes gem label text to time gains. scoreCrunch makes Awake parse the layout file and
	/// makes GemLabel report mana through touchController.
	/// </summary>
	public bool survival;
	public bool scoreAttack;
	public bool timeAttack;
	public bool timeCrunch;
	public bool scoreCrunch;
	private bool speeding;
	/// <summary>
	/// When set, each push may run through the far lane; the block pushed into that lane is told to
	/// Sink. Otherwise pushes stop at the last board cell.
	/// </summary>
	public bool avalanche;
	
	/// <summary>
	/// These mark which lanes take part in the spawning rotation. CubeStart and Awake check them in
	/// the order top, left, bottom, right.
	/// </summary>
	public bool up_side = true;
	public bool right_side;
	public bool down_side;
	public bool left_side;
	
	/// <summary>
	/// Side code of the last row that fired: 1 top, 2 left, 3 bottom, 4 right, or 0 before any has
	/// fired. CubeStart resumes the rotation after this side, and SpawnDelay and TimeStop restart
	/// rows only when it is above 0.
	/// </summary>
	private int rowSpawn;
	/// <summary>
	/// First active side in the order top, left, bottom, right, as set by Awake.
	/// </summary>
	private int start;
	/// <summary>
	/// Seconds since each side last fired. Update counts a side only while it is scheduled, and the
	/// side's AddRow call resets it. CubeStart subtracts it from the first delay, so a rebuilt
	/// schedule keeps its phase.
	/// </summary>
	public float topTimer;
	public float bottomTimer;
	public float leftTimer;
	public float rightTimer;
	/// <summary>
	/// Seconds since TriggerBlocks and TriggerBomb last ran, counted the same way and subtracted by
	/// TriggerStart and SpawnDelay.
	/// </summary>
	private float triggerTimer;
	private float triggerBombTimer;
	/// <summary>
	/// Length of one full rotation, delayCounter times the number of active sides. CubeSize
	/// measures the time left before a side fires against it.
	/// </summary>
	private float totalDelay;
	
	/// <summary>
	/// These allow one flash per side per rotation: CubeSize sets a flag and the side's AddRow call
	/// clears it.
	/// </summary>
	private bool topFlashing;
	private bool bottomFlashing;
	private bool leftFlashing;
	private bool rightFlashing;
	
	/// <summary>
	/// Seconds before a side fires at which CubeSize flashes its lane. CubeStart lowers it to
	/// delayCounter when a full rotation lasts less than 5 s.
	/// </summary>
	public float flashStart = 4f;
	public int flashNum = 5;
	
	/// <summary>
	/// Score values shown on gem labels; PointsFrenzy scales them for a while.
	/// </summary>
	public int gemScoreSmall = 300;
	public int gemScoreMedium = 1200;
	public int gemScoreLarge = 3000;
	
	/// <summary>
	/// Seconds shown on gem labels in survival; PointsFrenzy scales them too.
	/// </summary>
	public float gemTimeSmall = 0.5f;
	public float gemTimeMedium = 1.0f;
	public float gemTimeLarge = 2.0f;
	
	public float gemBombSmall;
	public float gemBombMedium;
	public float gemBombLarge;
	public float gemVanish = 10.0f;
	
	/// <summary>
	/// Per-colour counts, statuses and time stamps. Update zeroes a count once more than half a
	/// second has passed since its stamp while that colour's status is 0.
	/// </summary>
	public int redCount;
	public int blueCount;
	public int greenCount;
	public int whiteCount;
	public int brownCount;
	
	public int rStatus;
	public int bStatus;
	public int gStatus;
	public int wStatus;
	public int brStatus;
	
	public float rTime;
	public float bTime;
	public float gTime;
	public float wTime;
	public float brTime;
	
	/// <summary>
	/// Character speed. AttributeLoad multiplies it, and GridSetup and Progress may replace it
	/// outright.
	/// </summary>
	public float charSpeed = 5;
	
	/// <summary>
	/// While set, CreateBlock and TriggerBlocks never choose a random bomb.
	/// </summary>
	public bool rechargeActive = true;
	/// <summary>
	/// While true, BlockPlacement skips the warning, the pending counters and the 1.5 s wait and
	/// places at once. With its default of true, BlockStartup's random board appears immediately.
	/// </summary>
	public bool starter = true;
	
	/// <summary>
	/// Time.time at which the board became full, stamped by TimeCheck and moved later by
	/// CountdownAdd.
	/// </summary>
	private float startTime;
	
	private int restSeconds;
	public int roundedRestSeconds;
	private int displaySeconds;
	private int displayMinutes;
	/// <summary>
	/// Set by TimeCheck while every board cell is filled. OnGUI then ends the round once
	/// countDownTime seconds have passed since startTime.
	/// </summary>
	public bool countDown;
	public bool countDownAllowed = true;
	private int countDownSeconds;
	public int roundedCountSeconds;
	public bool timerActive;
	public int countDownTime;
	/// <summary>
	/// An absolute deadline on the Time.time clock, not a remaining time. Start sets it, and
	/// AddTime, TimeStop and Progress push it later.
	/// </summary>
	public float timer;
	/// <summary>
	/// Round length in seconds, from the scene tables or the menu.
	/// </summary>
	private float maxTimer;
	public float totalTime;
	/// <summary>
	/// Seconds that Progress adds to the deadline at each stage.
	/// </summary>
	public float timeGain;
	
	public int score;
	
	/// <summary>
	/// Mana pools, clamped to 100 each frame by Update; each manaBar holds the same value as a
	/// fraction from 0 to 1.
	/// </summary>
	public int mana1;
	public float manaBar1;
	/// <summary>
	/// Mana amounts reported for small, medium and large gems in score crunch; colour 1 uses mana1,
	/// 2 uses mana2 and 5 uses mana3.
	/// </summary>
	public int mana1RegenSmall = 4;
	public int mana1RegenMedium = 8;
	public int mana1RegenLarge = 10;
	
	public int mana2;
	public float manaBar2;
	public int mana2RegenSmall = 4;
	public int mana2RegenMedium = 8;
	public int mana2RegenLarge = 10;
	
	public int mana3;
	public float manaBar3;
	public int mana3RegenSmall = 4;
	public int mana3RegenMedium = 8;
	public int mana3RegenLarge = 10;
	
	/// <summary>
	/// Set by GameOver and VictoryFree. OnGUI returns at once, and BombPlace and BlockPlacement
	/// place nothing once they find it set after their wait.
	/// </summary>
	public bool gameOver;
	
	public int[] progression;
	private bool progress1;
	private bool progress2;
	private bool progress3;
	private bool progress4;
	private bool progress5;
	private bool progress6;
	private bool progress7;
	private bool progress8;
	private bool progress9;
	private bool progress10;
	private bool progress11;
	private bool progress12;
	private bool progress13;
	private bool progress14;
	private bool progress15;
	private bool progress16;
	private bool progress17;
	private bool progress18;
	
	private bool easy;
	private bool medium;
	private bool hard;
	
	/// <summary>
	/// Set by Victory and VictoryKill. Like gameOver it stops delayed placements, and it keeps
	/// VictoryKill from running after a finish.
	/// </summary>
	public bool levelFinished;
	public bool storyLevel;
	/// <summary>
	/// Scene name that LoadNextLevel opens, taken from sceneMgr.allScenes in Awake.
	/// </summary>
	public string nextLevel;
	/// <summary>
	/// Score threshold. In a story level, reaching it sets won; in a -1 run, it calls Progress,
	/// which raises it cumulatively.
	/// </summary>
	public int pointsToNextLevel;
	/// <summary>
	/// Set once when a story level reaches its score. In this class it changes what the time-out
	/// and countdown paths call: Victory instead of GameOver.
	/// </summary>
	private bool won;
	
	/// <summary>
	/// Stage number starting at 1. Progress reads the challenge arrays at this value, one past the
	/// stage just finished, then increments it.
	/// </summary>
	public int currentStage = 1;
	
	/// <summary>
	/// Settings for TriggerBlocks: trigNum blocks every trigTime seconds. A trigColor of 0 picks a
	/// random type per block, and any other value forces that placement code for the whole batch.
	/// </summary>
	public bool trigSpawn;
	public int trigNum = 4;
	public float trigTime = 5.0f;
	public int trigColor;
	/// <summary>
	/// When set, a triggered block destroys whatever occupies its target cell. When clear, the
	/// block is dropped, or with findBlockSpot tried once more at another random cell.
	/// </summary>
	public bool killBlock = true;
	public bool findBlockSpot;
	public bool randomStart;
	/// <summary>
	/// Starting layout codes, rows*cols of them, read by BlockStartup row by row from the top row
	/// down. Cubes fills it in score crunch; otherwise it comes from the inspector.
	/// </summary>
	public int[] cubeSet;
	
	public float instantiateDelay;
	
	/// <summary>
	/// Interval in seconds between TriggerBomb calls in survival.
	/// </summary>
	public float bombAddTime = 60f;
	
	public string gemLabelPrefabS;
	public GameObject gemLabelPrefab;
	
	public int gameMode = 2;
	public int levelMesh;
	
	/// <summary>
	/// Guard flags for the three timed effects. While an effect runs, another call only extends its
	/// end time: wait3 for PointsFrenzy, wait1 for SpawnDelay, wait2 for TimeStop.
	/// </summary>
	public bool gemFrenzy;
	
	public bool spawnTime;
	public bool stopTime;
	public float wait1;
	public float wait2;
	public float wait3;
	
	public float freqMin;
	public float freqMid;
	public float freqMax;
	
	/// <summary>
	/// Upgrade levels read from PlayerPrefs in OnLevelWasLoaded. AttributeLoad maps level 2 to bomb
	/// recharge, level 3 to speed and level 6 to mana, and ManaStart and ManaRegen read level 6.
	/// </summary>
	public int attributeLevel1;
	public int attributeLevel2;
	public int attributeLevel3;
	public int attributeLevel5;
	public int attributeLevel6;
	
	public int spawnMax = 1; //total this number if enable picked
	public int spawnNum;
	public int speedMax = 2; //total this number if enable picked
	public int speedNum;
	public int nukeMax = 3; //total this number if enable picked
	public int nukeNum;
	public int gemMax = 1; //total this number if enable picked
	public int gemNum;
	public int timeMax = 2; //total this number if enable picked
	public int timeNum;
	public int scoreMax = 3; //total this number if enable picked
	public int scoreNum;
	
	public int goodMax = 3;
	public int goodNum;
	
	/// <summary>
	/// Caps and counts for the three modifier kinds (non-moving, hard, small exploder) and their
	/// shared total. The Add fields count blocks already placed and the TrigAdd fields count those
	/// still waiting behind a warning in BlockPlacement; TriggerBlocks adds both when testing a
	/// cap.
	/// </summary>
	public int moveAddMax = 5; //total this number if enable picked
	public int moveAdd;
	public int moveTrigAdd;
	public int hardAddMax = 5; //total this number if enable picked
	public int hardAdd;
	public int hardTrigAdd;
	public int explodeAddMax = 3; //total this number if enable picked
	public int explodeAdd;
	public int explodeTrigAdd;
	public int badAddMax = 15; //total this number if enable picked
	public int badAdd;
	public int badTrigAdd;
	
	/// <summary>
	/// The same scheme for the hazard prefabs cube[8], cube[7] and cube[6], with badNum and badMax
	/// as their shared total and the TrigNum fields as pending counts.
	/// </summary>
	public int blackHoleMax = 1; //total this number if enable picked
	public int blackHoleNum;
	public int blackHoleTrigNum;
	public int impMax = 2; //total this number if enable picked
	public int impNum;
	public int impTrigNum;
	public int explodeMax = 3; //total this number if enable picked
	public int explodeNum;
	public int explodeTrigNum;
	
	public int badMax = 3;
	public int badNum;
	public int badTrigNum;
	
	public int chainBonus;
	public int blockBonus;
	public int gemBonus;
	public int manaBonus;
	public int timeBonus;
	public int bombBonus;
	public int blastBonus;
	public int crunchBonus;
	
	/// <summary>
	/// MusicStart plays track musicTrack+1 and the environment sound numbered musicTrack.
	/// </summary>
	public int musicTrack = 1;
	
	/// <summary>
	/// Awake sets optimize when sceneMgr.deviceNum is 1 or 3, and it selects the cubeLow and
	/// warningLow prefab lists.
	/// </summary>
	public bool cheatingRemove;
	public bool optimize;
	/// <summary>
	/// Copied from touchController in Awake. From stage 10 on, Progress ends the run with
	/// VictoryFree.
	/// </summary>
	public bool freeVer;
	
	void Awake ()
	{
		// These settings are global to the physics engine, not per object: contacts between layer
		// 0 and layers 0, 8, 12, 13 and 14 are ignored for the whole scene.
		Physics.IgnoreLayerCollision(0, 0);
		Physics.IgnoreLayerCollision(0, 8);
		Physics.IgnoreLayerCollision(0, 12);
		Physics.IgnoreLayerCollision(0, 13);
		Physics.IgnoreLayerCollision(0, 14);
		// Objects tagged SceneManager and Audio must exist, since GetComponent is called straight
		// on the lookup result.
		sceneMgr = GameObject.FindWithTag("SceneManager").GetComponent<SceneManager>();
		challengeMgr = GameObject.FindWithTag("SceneManager").GetComponent<ChallengeManager>();
		audioMgr = GameObject.FindWithTag("Audio").GetComponent<AudioManager>();
		
		// touchController is found by type only when it is not already set. It must exist for a
		// scene round, the audio switch and AttributeLoad.
		if(touchController == null)
		{
			touchController = (TouchControlHandler)FindObjectOfType(typeof(TouchControlHandler));
		}
		
		// The boss is optional; bossChar stays null without a Boss-tagged object, and every boss
		// call below checks for that.
		if(GameObject.FindWithTag("Boss"))
		{
			bossChar = GameObject.FindWithTag("Boss").GetComponent<BossController>();
		}
		
		if(sceneMgr)
		{
			if(sceneMgr.deviceNum == 1 || sceneMgr.deviceNum == 3)
			{
				optimize = true;
			}
		}
		
		// A positive sceneID turns the timer on and loads the level from the scene tables at index
		// sceneID-1; for example, sceneID 3 reads entry 2 of every array.
		if(sceneID > 0)
		{
			timerActive = true;
			
			rows = sceneMgr.allRows[sceneID-1];
			cols = sceneMgr.allCols[sceneID-1];
			
			redActive = sceneMgr.redActive[sceneID-1];
			blueActive = sceneMgr.blueActive[sceneID-1];
			greenActive = sceneMgr.greenActive[sceneID-1];
			whiteActive = sceneMgr.whiteActive[sceneID-1];
			brownActive = sceneMgr.brownActive[sceneID-1];
			
			goodSpawnActive = sceneMgr.goodSpawnActive[sceneID-1];
			goodSpeedActive = sceneMgr.goodSpeedActive[sceneID-1];
			goodNukeActive = sceneMgr.goodNukeActive[sceneID-1];
			goodGemActive = sceneMgr.goodGemActive[sceneID-1];
			goodTimeActive = sceneMgr.goodTimeActive[sceneID-1];
			goodScoreActive = sceneMgr.goodScoreActive[sceneID-1];
			goodManaActive = sceneMgr.goodManaActive[sceneID-1];
			goodColorActive = sceneMgr.goodColorActive[sceneID-1];
			goodLineActive = sceneMgr.goodLineActive[sceneID-1];
			goodAreaBombActive = sceneMgr.goodAreaBombActive[sceneID-1];
			
			bombPercentage = sceneMgr.bombPercentage[sceneID-1];
			
			up_side = sceneMgr.up_side[sceneID-1];
			right_side = sceneMgr.right_side[sceneID-1];
			down_side = sceneMgr.down_side[sceneID-1];
			left_side = sceneMgr.left_side[sceneID-1];
			
			avalanche = sceneMgr.avalanche[sceneID-1];
			
			gemTimeSmall = sceneMgr.gemTimeSmall[sceneID-1];
			gemTimeMedium = sceneMgr.gemTimeMedium[sceneID-1];
			gemTimeLarge = sceneMgr.gemTimeLarge[sceneID-1];
			
			mana1RegenSmall = sceneMgr.mana1RegenS[sceneID-1];
			mana1RegenMedium = sceneMgr.mana1RegenM[sceneID-1];
			mana1RegenLarge = sceneMgr.mana1RegenL[sceneID-1];
			
			mana2RegenSmall = sceneMgr.mana2RegenS[sceneID-1];
			mana2RegenMedium = sceneMgr.mana2RegenM[sceneID-1];
			mana2RegenLarge = sceneMgr.mana2RegenL[sceneID-1];
			
			mana3RegenSmall = sceneMgr.mana3RegenS[sceneID-1];
			mana3RegenMedium = sceneMgr.mana3RegenM[sceneID-1];
			mana3RegenLarge = sceneMgr.mana3RegenL[sceneID-1];
			
			delayCounter = sceneMgr.delayCounter[sceneID-1];
			charSpeed = sceneMgr.charSpeed[sceneID-1];
			countDownAllowed = sceneMgr.countDownAllowed[sceneID-1];
			countDownTime = sceneMgr.countDownTime[sceneID-1];
			gameMode = sceneMgr.gameMode[sceneID-1];
			levelMesh = sceneMgr.levelMesh[sceneID-1];
			storyLevel = sceneMgr.storyLevel[sceneID-1];
			
			trigSpawn = sceneMgr.trigSpawn[sceneID-1];
			trigNum = sceneMgr.trigNum[sceneID-1];
			trigTime = sceneMgr.trigTime[sceneID-1];
			trigColor = sceneMgr.trigColor[sceneID-1];
			killBlock = sceneMgr.killBlock[sceneID-1];
			findBlockSpot = sceneMgr.findBlockSpot[sceneID-1];
			
			randomStart = sceneMgr.randomStart[sceneID-1];
			instantiateDelay = sceneMgr.instantiateDelay[sceneID-1];
			
			spawnMax = sceneMgr.spawnMax[sceneID-1];
			speedMax = sceneMgr.speedMax[sceneID-1];
			nukeMax = sceneMgr.nukeMax[sceneID-1];
			gemMax = sceneMgr.gemMax[sceneID-1];
			timeMax = sceneMgr.timeMax[sceneID-1];
			scoreMax = sceneMgr.scoreMax[sceneID-1];
			
			goodMax = sceneMgr.goodMax[sceneID-1];
			
			musicTrack = sceneMgr.musicTrack[sceneID-1];
			// storyDiffNum picks the table set: 1 the plain arrays, 2 and 3 the arrays suffixed 2
			// and 3. Any other value leaves the hazard, bomb, gem, cap and timer fields at their
			// inspector values, maxTimer included.
			switch(touchController.storyDiffNum)
			{
			case 1:
				freqMin = sceneMgr.freqMin[sceneID-1];
				freqMid = sceneMgr.freqMid[sceneID-1];
				freqMax = sceneMgr.freqMax[sceneID-1];
				
				badEvilActive = sceneMgr.badEvilActive[sceneID-1];
				badNoMoveActive = sceneMgr.badNoMoveActive[sceneID-1];
				badHardActive = sceneMgr.badHardActive[sceneID-1];
				badExplode1Active = sceneMgr.badExplode1Active[sceneID-1];
				
				badExplode2Active = sceneMgr.badExplode2Active[sceneID-1];
				badImpActive = sceneMgr.badImpActive[sceneID-1];
				badHoleActive = sceneMgr.badHoleActive[sceneID-1];
				badDirectionalActive = sceneMgr.badDirectionalActive[sceneID-1];
				
				badLineActive = sceneMgr.badLineActive[sceneID-1];
				badSquareActive = sceneMgr.badSquareActive[sceneID-1];
				
				badNoMovePercentage = sceneMgr.badNoMovePct[sceneID-1];
				badHardPercentage = sceneMgr.badHardPct[sceneID-1];
				badExplode1Percentage = sceneMgr.badExplode1Pct[sceneID-1];
				badExplode2Percentage = sceneMgr.badExplode2Pct[sceneID-1];
				badImpPercentage = sceneMgr.badImpPct[sceneID-1];
				badHolePercentage = sceneMgr.badHolePct[sceneID-1];
				
				badDirectionalPercentage = sceneMgr.badDirectionalPct[sceneID-1];
				badLinePercentage = sceneMgr.badLinePct[sceneID-1];
				badSquarePercentage = sceneMgr.badSquarePct[sceneID-1];
				badEvilPercentage = sceneMgr.badEvilPct[sceneID-1];
				
				badExplodeMin = sceneMgr.badExplodeMin[sceneID-1];
				badExplodeMax = sceneMgr.badExplodeMax[sceneID-1];
				badHoleStepDelay = sceneMgr.badHoleStepDelay[sceneID-1];
				badHoleStepAmount = sceneMgr.badHoleStepAmount[sceneID-1];
				badImpMoveWaitMin = sceneMgr.badImpMoveWaitMin[sceneID-1];
				badImpMoveWaitMax = sceneMgr.badImpMoveWaitMax[sceneID-1];
				badImpMoveAmountMin = sceneMgr.badImpMoveAmountMin[sceneID-1];
				badImpMoveAmountMax = sceneMgr.badImpMoveAmountMax[sceneID-1];
				badImpLifetime = sceneMgr.badImpLifetime[sceneID-1];
				
				bombCount = sceneMgr.bombCount[sceneID-1];
				maxBombs = sceneMgr.maxBombs[sceneID-1];
				bombRecharge = sceneMgr.bombRecharge[sceneID-1];
				
				gemScoreSmall = sceneMgr.gemScoreSmall[sceneID-1];
				gemScoreMedium = sceneMgr.gemScoreMedium[sceneID-1];
				gemScoreLarge = sceneMgr.gemScoreLarge[sceneID-1];
				gemVanish = sceneMgr.gemVanish[sceneID-1];
				
				// maxTimer becomes the round length that Start turns into the deadline.
				maxTimer = sceneMgr.timer[sceneID-1];
				
				pointsToNextLevel = sceneMgr.pointsToNextLevel[sceneID-1];
				
				moveAddMax = sceneMgr.moveAddMax[sceneID-1];
				hardAddMax = sceneMgr.hardAddMax[sceneID-1];
				explodeAddMax = sceneMgr.explodeAddMax[sceneID-1];
				badAddMax = sceneMgr.badAddMax[sceneID-1];
				
				blackHoleMax = sceneMgr.blackHoleMax[sceneID-1];
				impMax = sceneMgr.impMax[sceneID-1];
				explodeMax = sceneMgr.explodeMax[sceneID-1];
				badMax = sceneMgr.badMax[sceneID-1];
				break;
				
			case 2:
				freqMin = sceneMgr.freqMin2[sceneID-1];
				freqMid = sceneMgr.freqMid2[sceneID-1];
				freqMax = sceneMgr.freqMax2[sceneID-1];
				
				badEvilActive = sceneMgr.badEvilActive2[sceneID-1];
				badNoMoveActive = sceneMgr.badNoMoveActive2[sceneID-1];
				badHardActive = sceneMgr.badHardActive2[sceneID-1];
				badExplode1Active = sceneMgr.badExplode1Active2[sceneID-1];
				
				badExplode2Active = sceneMgr.badExplode2Active2[sceneID-1];
				badImpActive = sceneMgr.badImpActive2[sceneID-1];
				badHoleActive = sceneMgr.badHoleActive2[sceneID-1];
				badDirectionalActive = sceneMgr.badDirectionalActive2[sceneID-1];
				
				badLineActive = sceneMgr.badLineActive2[sceneID-1];
				badSquareActive = sceneMgr.badSquareActive2[sceneID-1];
				
				badNoMovePercentage = sceneMgr.badNoMovePct2[sceneID-1];
				badHardPercentage = sceneMgr.badHardPct2[sceneID-1];
				badExplode1Percentage = sceneMgr.badExplode1Pct2[sceneID-1];
				badExplode2Percentage = sceneMgr.badExplode2Pct2[sceneID-1];
				badImpPercentage = sceneMgr.badImpPct2[sceneID-1];
				badHolePercentage = sceneMgr.badHolePct2[sceneID-1];
				
				badDirectionalPercentage = sceneMgr.badDirectionalPct2[sceneID-1];
				badLinePercentage = sceneMgr.badLinePct2[sceneID-1];
				badSquarePercentage = sceneMgr.badSquarePct2[sceneID-1];
				badEvilPercentage = sceneMgr.badEvilPct2[sceneID-1];
				
				badExplodeMin = sceneMgr.badExplodeMin2[sceneID-1];
				badExplodeMax = sceneMgr.badExplodeMax2[sceneID-1];
				badHoleStepDelay = sceneMgr.badHoleStepDelay2[sceneID-1];
				badHoleStepAmount = sceneMgr.badHoleStepAmount2[sceneID-1];
				badImpMoveWaitMin = sceneMgr.badImpMoveWaitMin2[sceneID-1];
				badImpMoveWaitMax = sceneMgr.badImpMoveWaitMax2[sceneID-1];
				badImpMoveAmountMin = sceneMgr.badImpMoveAmountMin2[sceneID-1];
				badImpMoveAmountMax = sceneMgr.badImpMoveAmountMax2[sceneID-1];
				badImpLifetime = sceneMgr.badImpLifetime2[sceneID-1];
				
				bombCount = sceneMgr.bombCount2[sceneID-1];
				maxBombs = sceneMgr.maxBombs2[sceneID-1];
				bombRecharge = sceneMgr.bombRecharge2[sceneID-1];
				
				gemScoreSmall = sceneMgr.gemScoreSmall2[sceneID-1];
				gemScoreMedium = sceneMgr.gemScoreMedium2[sceneID-1];
				gemScoreLarge = sceneMgr.gemScoreLarge2[sceneID-1];
				gemVanish = sceneMgr.gemVanish2[sceneID-1];
				
				maxTimer = sceneMgr.timer2[sceneID-1];
				
				pointsToNextLevel = sceneMgr.pointsToNextLevel2[sceneID-1];
				
				moveAddMax = sceneMgr.moveAddMax2[sceneID-1];
				hardAddMax = sceneMgr.hardAddMax2[sceneID-1];
				explodeAddMax = sceneMgr.explodeAddMax2[sceneID-1];
				badAddMax = sceneMgr.badAddMax2[sceneID-1];
				
				blackHoleMax = sceneMgr.blackHoleMax2[sceneID-1];
				impMax = sceneMgr.impMax2[sceneID-1];
				explodeMax = sceneMgr.explodeMax2[sceneID-1];
				badMax = sceneMgr.badMax2[sceneID-1];
				break;
				
			case 3:
				freqMin = sceneMgr.freqMin3[sceneID-1];
				freqMid = sceneMgr.freqMid3[sceneID-1];
				freqMax = sceneMgr.freqMax3[sceneID-1];
				
				badEvilActive = sceneMgr.badEvilActive3[sceneID-1];
				badNoMoveActive = sceneMgr.badNoMoveActive3[sceneID-1];
				badHardActive = sceneMgr.badHardActive3[sceneID-1];
				badExplode1Active = sceneMgr.badExplode1Active3[sceneID-1];
				
				badExplode2Active = sceneMgr.badExplode2Active3[sceneID-1];
				badImpActive = sceneMgr.badImpActive3[sceneID-1];
				badHoleActive = sceneMgr.badHoleActive3[sceneID-1];
				badDirectionalActive = sceneMgr.badDirectionalActive3[sceneID-1];
				
				badLineActive = sceneMgr.badLineActive3[sceneID-1];
				badSquareActive = sceneMgr.badSquareActive3[sceneID-1];
				
				badNoMovePercentage = sceneMgr.badNoMovePct3[sceneID-1];
				badHardPercentage = sceneMgr.badHardPct3[sceneID-1];
				badExplode1Percentage = sceneMgr.badExplode1Pct3[sceneID-1];
				badExplode2Percentage = sceneMgr.badExplode2Pct3[sceneID-1];
				badImpPercentage = sceneMgr.badImpPct3[sceneID-1];
				badHolePercentage = sceneMgr.badHolePct3[sceneID-1];
				
				badDirectionalPercentage = sceneMgr.badDirectionalPct3[sceneID-1];
				badLinePercentage = sceneMgr.badLinePct3[sceneID-1];
				badSquarePercentage = sceneMgr.badSquarePct3[sceneID-1];
				badEvilPercentage = sceneMgr.badEvilPct3[sceneID-1];

				badExplodeMin = sceneMgr.badExplodeMin3[sceneID-1];
				badExplodeMax = sceneMgr.badExplodeMax3[sceneID-1];
				badHoleStepDelay = sceneMgr.badHoleStepDelay3[sceneID-1];
				badHoleStepAmount = sceneMgr.badHoleStepAmount3[sceneID-1];
				badImpMoveWaitMin = sceneMgr.badImpMoveWaitMin3[sceneID-1];
				badImpMoveWaitMax = sceneMgr.badImpMoveWaitMax3[sceneID-1];
				badImpMoveAmountMin = sceneMgr.badImpMoveAmountMin3[sceneID-1];
				badImpMoveAmountMax = sceneMgr.badImpMoveAmountMax3[sceneID-1];
				badImpLifetime = sceneMgr.badImpLifetime3[sceneID-1];
				
				bombCount = sceneMgr.bombCount3[sceneID-1];
				maxBombs = sceneMgr.maxBombs3[sceneID-1];
				bombRecharge = sceneMgr.bombRecharge3[sceneID-1];
				
				gemScoreSmall = sceneMgr.gemScoreSmall3[sceneID-1];
				gemScoreMedium = sceneMgr.gemScoreMedium3[sceneID-1];
				gemScoreLarge = sceneMgr.gemScoreLarge3[sceneID-1];
				gemVanish = sceneMgr.gemVanish3[sceneID-1];
				
				maxTimer = sceneMgr.timer3[sceneID-1];
				
				pointsToNextLevel = sceneMgr.pointsToNextLevel3[sceneID-1];
				
				moveAddMax = sceneMgr.moveAddMax3[sceneID-1];
				hardAddMax = sceneMgr.hardAddMax3[sceneID-1];
				explodeAddMax = sceneMgr.explodeAddMax3[sceneID-1];
				badAddMax = sceneMgr.badAddMax3[sceneID-1];
				
				blackHoleMax = sceneMgr.blackHoleMax3[sceneID-1];
				impMax = sceneMgr.impMax3[sceneID-1];
				explodeMax = sceneMgr.explodeMax3[sceneID-1];
				badMax = sceneMgr.badMax3[sceneID-1];
				break;
			}
			// nextLevel takes the entry after this scene's own, index sceneID rather than
			// sceneID-1. For the last scene in the table it keeps its inspector value.
			if(sceneID < sceneMgr.allScenes.Length)
			{
				nextLevel = sceneMgr.allScenes[sceneID];
			}
		}
		
		// Both branches size cube and warning from the chosen name list. Whatever the lists hold,
		// the spawn code indexes cube up to 8 and warning up to 7.
		if(optimize)
		{
			cube = new GameObject[cubeLow.Length];
			warning = new GameObject[warningLow.Length];
			
			for(int i = 0; i < cube.Length; i++)
			{
				// Resources.Load returns null for a name it cannot find, so an entry can be null
				// here without any error until a spawn uses it.
				cube[i] = Resources.Load("Objects/" + cubeLow[i]) as GameObject;
			}
			for(int j = 0; j < warning.Length; j++)
			{
				warning[j] = Resources.Load("Objects/" + warningLow[j]) as GameObject;
			}
		}
		
		else
		{
			cube = new GameObject[cubeS.Length];
			warning = new GameObject[warningS.Length];
			
			for(int i = 0; i < cube.Length; i++)
			{
				cube[i] = Resources.Load("Objects/" + cubeS[i]) as GameObject;
			}
			for(int j = 0; j < warning.Length; j++)
			{
				warning[j] = Resources.Load("Objects/" + warningS[j]) as GameObject;
			}
		}
		
		// Loaded the same way; GemLabel instantiates the label prefab and every bomb placement
		// uses bomb.
		gemLabelPrefab = Resources.Load("Objects/" + gemLabelPrefabS) as GameObject;
		
		bomb = Resources.Load("Objects/" + bombS) as GameObject;
		
		// AttributeLoad must run before GridSetup, because in a menu round GridSetup overwrites
		// maxBombs, bombRecharge and charSpeed with menu values.
		AttributeLoad();
	
		// The menu reference comes from touchController only outside score crunch. In a menu round
		// GridSetup then copies menu settings over the values loaded above.
		if(!scoreCrunch)
		{
			menu = touchController.mainMenu;
			freeVer = touchController.freeVer;
		}
		
		// Cubes runs before GridSetup, so cubeSet is sized from the rows and cols in force now,
		// the scene or inspector values. The test uses the inspector's scoreCrunch, as the menu
		// has not been copied yet.
		if(scoreCrunch)
		{
			Cubes();
		}
		
		// GridSetup allocates grid and locations and counts colors; everything below needs both.
		GridSetup();
		
		// These are reset so a reused component starts the round neither won nor finished.
		levelFinished = false;
		won = false;
		
		// Taken after GridSetup, so a menu round saves the menu's delayCounter.
		tempDelay = delayCounter;
		
		// Records the first active side in the order top, left, bottom, right; with no side
		// active, start keeps its previous value.
		if(up_side)
		{
			start = 1;
		}
		
		else if(left_side)
		{
			start = 2;
		}
		
		else if(down_side)
		{
			start = 3;
		}
		
		else if(right_side)
		{
			start = 4;
		}
		
		// ColorSetup needs colors from GridSetup, and a random board from BlockStartup needs the
		// packed tempCube, so the order of these two calls matters.
		ColorSetup();
		BlockStartup();
		
		// Sets the first displayed time before OnGUI computes it from the deadline: 99 with no
		// timer, the whole round length otherwise.
		if(!timerActive)
		{
			restSeconds = 99;
		}
		
		else
		{
			restSeconds = (int)maxTimer;
		}
		
		roundedRestSeconds = Mathf.CeilToInt(restSeconds);
		
		audioMgr.Off();
		
		// Plays the voice of the chosen character; any tiki value other than 1, 2 or 3 plays
		// nothing.
		switch(touchController.tiki)
		{
		case 1:
		audioMgr.CharacterKu(12,14,0.9f);
		break;
		
		case 2:
		audioMgr.CharacterKane(12,14,0.9f);
		break;
		
		case 3:
		audioMgr.CharacterLono(12,14,0.9f);
		break;
		}
		
		StartCoroutine(MusicStart());
	} //end Awake
	
	/// <summary>
	/// Starts the music one second into the round. The environment coroutine runs on audioMgr, so
	/// its life follows that component rather than this one.
	/// </summary>
	IEnumerator MusicStart()
	{
		yield return new WaitForSeconds(1f);
		audioMgr.Music(musicTrack+1, 0.1f);
		audioMgr.StartCoroutine(audioMgr.Environment(musicTrack, 0.2f));
	}
	
	void Start ()
	{
		if(timerActive)
		{
			// Turns the round length into an absolute deadline on the Time.time clock, replacing
			// the value GridSetup left in timer.
			timer = maxTimer + Time.time;
			if(sceneID == -1) //temp
			{
				timer += 2;
			}
		}
		
		audioMgr.KillSFX();
		
		// In survival the first bomb comes after one second; the repeating schedule from
		// TriggerStart follows later.
		if(survival)
		{
			Invoke("TriggerBomb", 1.0f); //introduce bomb faster to encourage use
		}
	} //end Start
	
	/// <summary>
	/// After a scene load, refreshes touchController and player. In story levels it also sets the
	/// attribute levels that AttributeLoad and the mana methods read.
	/// </summary>
	void OnLevelWasLoaded ()
	{
		touchController = (TouchControlHandler)FindObjectOfType(typeof(TouchControlHandler));
		
		if(GameObject.FindWithTag("Player") != null)
		{
			player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		}
		
		if(storyLevel)
		{
			switch(touchController.storyDiffNum)
			{
				// Difficulty 1 zeroes all four upgrade levels, so no upgrade applies.
				case 1:
					attributeLevel1 = 0;
					attributeLevel2 = 0;
					attributeLevel3 = 0;
					attributeLevel6 = 0;
					break;
				
				default:
				// Other difficulties read the upgrade keys of the character number from
				// PlayerPrint, 1 to 3. A missing key keeps the level as it was, and any other
				// character number changes nothing.
				switch(player.PlayerPrint())
				{
					case 1:
					if(PlayerPrefs.HasKey("ppAttBombs1"))
					{
						attributeLevel1 = PlayerPrefs.GetInt("ppAttBombs1");
					}
					if(PlayerPrefs.HasKey("ppAttCooldown1"))
					{
						attributeLevel2 = PlayerPrefs.GetInt("ppAttCooldown1");
					}
					if(PlayerPrefs.HasKey("ppAttSpeed1"))
					{
						attributeLevel3 = PlayerPrefs.GetInt("ppAttSpeed1");
					}
					if(PlayerPrefs.HasKey("ppAttMana1"))
					{
						attributeLevel6 = PlayerPrefs.GetInt("ppAttMana1");
					}
					break;
					
					case 2:
					if(PlayerPrefs.HasKey("ppAttBombs2"))
					{
						attributeLevel1 = PlayerPrefs.GetInt("ppAttBombs2");
					}
					if(PlayerPrefs.HasKey("ppAttCooldown2"))
					{
						attributeLevel2 = PlayerPrefs.GetInt("ppAttCooldown2");
					}
					if(PlayerPrefs.HasKey("ppAttSpeed2"))
					{
						attributeLevel3 = PlayerPrefs.GetInt("ppAttSpeed2");
					}
					if(PlayerPrefs.HasKey("ppAttMana2"))
					{
						attributeLevel6 = PlayerPrefs.GetInt("ppAttMana2");
					}
					break;
					
					case 3:
					if(PlayerPrefs.HasKey("ppAttBombs3"))
					{
						attributeLevel1 = PlayerPrefs.GetInt("ppAttBombs3");
					}
					if(PlayerPrefs.HasKey("ppAttCooldown3"))
					{
						attributeLevel2 = PlayerPrefs.GetInt("ppAttCooldown3");
					}
					if(PlayerPrefs.HasKey("ppAttSpeed3"))
					{
						attributeLevel3 = PlayerPrefs.GetInt("ppAttSpeed3");
					}
					if(PlayerPrefs.HasKey("ppAttMana3"))
					{
						attributeLevel6 = PlayerPrefs.GetInt("ppAttMana3");
					}
					break;
				}
				break;
			}
		}
	} //end level load
	
	/// <summary>
	/// Each frame, advances the elapsed timers of scheduled spawns, checks the score threshold,
	/// expires the colour counts and clamps the mana pools.
	/// </summary>
	void Update ()
	{
		// Each elapsed timer grows only while its method is scheduled. When a freeze cancels every
		// invoke the timers stand still, and CubeStart and TriggerStart can then resume at the
		// same point of the cycle.
		if(IsInvoking())
		{
			if(IsInvoking("AddRowT"))
			{
				topTimer += Time.deltaTime;
			} //end add row top
			
			if(IsInvoking("AddRowB"))
			{
				bottomTimer += Time.deltaTime;
			} //end add row bottom
			
			if(IsInvoking("AddRowL"))
			{
				leftTimer += Time.deltaTime;
			} //end add row left
			
			if(IsInvoking("AddRowR"))
			{
				rightTimer += Time.deltaTime;
			} //end add row right
			
			if(IsInvoking("TriggerBlocks"))
			{
				triggerTimer += Time.deltaTime;
			} //end trigger blocks
			
			if(IsInvoking("TriggerBomb"))
			{
				triggerBombTimer += Time.deltaTime;
			} //end trigger bomb
		} //end invoking
		
		// Fires once per story level, as won blocks a repeat. timeBonus keeps the whole seconds
		// left at that moment.
		if(storyLevel && score >= pointsToNextLevel && !won)
		{
			audioMgr.Gameplay(21, 21, 1);
			won = true;
			touchController.StartCoroutine(touchController.OverScore());
			timeBonus = roundedRestSeconds;
		}
		
		else if(sceneID == -1 && score >= pointsToNextLevel) //temp
		{
			// In a -1 run, crossing the threshold plays the cue, reports the wave and calls
			// Progress. Progress raises pointsToNextLevel in its stage branches, which keeps this
			// from repeating every frame.
			audioMgr.Gameplay(21, 21, 1);
			touchController.WaveComplete();
			Progress();
		}
		
		// A colour's count falls back to zero once more than 0.5 s has passed since its time
		// stamp, but only while its status is 0.
		if(Time.time-rTime > 0.5 && rStatus == 0)
		{
			redCount = 0;
		}
		
		if(Time.time-bTime > 0.5 && bStatus == 0)
		{
			blueCount = 0;
		}
		
		if(Time.time-gTime > 0.5 && gStatus == 0)
		{
			greenCount = 0;
		}
		
		if(Time.time-wTime > 0.5 && wStatus == 0)
		{
			whiteCount = 0;
		}
		
		if(Time.time-brTime > 0.5 && brStatus == 0)
		{
			brownCount = 0;
		}
		
		// Clamps each pool to 100, then exposes it as a fraction: mana1 of 130 becomes 100 and
		// manaBar1 1.0, while 45 gives 0.45.
		if(mana1 > 100)
		{
			mana1 = 100;
		}
		if(mana2 > 100)
		{
			mana2 = 100;
		}
		if(mana3 > 100)
		{
			mana3 = 100;
		}
		manaBar1 = mana1/100f;
		manaBar2 = mana2/100f;
		manaBar3 = mana3/100f;
	} //end update
	
	/// <summary>
	/// OnGUI can run more than once per frame. Each call recomputes the remaining time, ends the
	/// round when it runs out, refreshes the full-board state and runs the countdown.
	/// </summary>
	void OnGUI ()
	{
		// After GameOver or VictoryFree this stops all further time checks. Victory and
		// VictoryKill disable the component instead, which stops OnGUI as well.
		if(gameOver)
		{
			return;
		}
		
		if(timerActive)
		{
			// Whole seconds to the deadline, truncated; timer 125.7 at Time.time 60.2 gives 65.
			restSeconds = (int)(timer - Time.time);
		}
		
		else
		{
			restSeconds = 99;
		}
		
		totalTime = Time.time;
		
		// On time-out, the round ends with Victory if the story score was reached and with
		// GameOver otherwise.
		if(restSeconds <= 0)
		{
			audioMgr.GameplayLoop(23, false, 1);
			
			if(won)
			{
				Victory();
			}
			
			else
			{
				GameOver();
			}
		}
		
		roundedRestSeconds = Mathf.CeilToInt(restSeconds);
		
		// Splits the seconds for display: 125 gives 2 minutes and 5 seconds.
		displaySeconds = roundedRestSeconds % 60;
		displayMinutes = roundedRestSeconds / 60;
		
		// Checks the board on every call, so placing a block into the last empty cell starts the
		// countdown and clearing any cell stops it.
		TimeCheck();
		
		// The countdown runs only while allowed and not paused. startTime is not moved during a
		// pause, so the elapsed time still includes it.
		if(countDown && countDownAllowed && !touchController.pauseControl.paused)
		{
			float countTimer = Time.time-startTime;
			// Whole seconds left: with countDownTime 10 and 3.4 s elapsed, this gives 6. At 0 or
			// below, the round ends just as on time-out.
			countDownSeconds = (int)(countDownTime - countTimer);
			
			if(countDownSeconds <= 0)
			{
				countDown = false;
				
				audioMgr.GameplayLoop(23, false, 1);
				
				if(won)
				{
					Victory();
				}
				
				else
				{
					GameOver();
				}
			}
			
			roundedCountSeconds = Mathf.CeilToInt(countDownSeconds);
		}
	} //end OnGUI
	
	/// <summary>
	/// Feeds a column in from the left lane. For each row from the top down, it shifts the run of
	/// blocks that starts in lane column 0 one cell to the right, then refills lane cell [0,j]
	/// through CreateBlock.
	/// </summary>
	void AddRowL ()
	{
		int j = rows;
		GameObject tempBlock = null;
		// Marks left as the last side fired, restarts its elapsed timer and re-arms its lane flash
		// for the next cycle.
		rowSpawn = 2;
		leftTimer = 0;
		leftFlashing = false;
		audioMgr.Gameplay(22, 22, 1);
		for(;j>0;j--)
		{
			int i = 0;
			int blockEnd = 0;
			GameObject temp = null;
			
			bool pushBlocked = false;
			
			if(!avalanche)
			{
				// Finds where the run from the lane ends. blockEnd becomes the last filled column
				// before the first empty one, for example 2 when columns 0..2 are filled and 3 is
				// empty, and -1 when the lane itself is empty. If columns 0..cols are all filled,
				// nothing breaks the loop, blockEnd stays 0 and nothing moves.
				for(;i<=cols;i++)
				{
					temp = grid[i,j];
					
					if(temp == null)
					{
						blockEnd = i-1;
						break;
					}
					
					// An unmovable block anywhere in the run blocks the push, and so does a
					// CubeBad block other than an exploder (7) or an imp (8). The whole row then
					// stays put, but the lane is still refilled below.
					if(temp.CompareTag("CubeUnmovable"))
					{
						pushBlocked = true;
						break;
					}
					
					if(temp.CompareTag("CubeBad"))
					{
						if(ColorCheck(temp) != 7 && ColorCheck(temp) != 8)
						{
							pushBlocked = true;
							break;
						}
					}
				}
				
				// Walks from the far end back to the lane, so each block moves into the cell its
				// neighbour has just left: with blockEnd 2, block 2 goes to 3, then 1 to 2, then 0
				// to 1. blockEnd < cols keeps the destination inside the board.
				for(;blockEnd>=0 && !pushBlocked;blockEnd--)
				{
					if(blockEnd < cols)
					{
						if(grid[0,j] != null)
						{
							tempBlock = grid[blockEnd,j];
							
							if(tempBlock == null)
							{
								break;
							}
							
							else if(tempBlock.CompareTag("Player") && player.endPoint != locations[blockEnd,j])
							{
								// A player who is between cells, with endPoint elsewhere, halts
								// the push where it stands; the blocks behind the player stay put.
								tempBlock = null;
								break;
							}
							
							else if(grid[blockEnd+1,j] == null && tempBlock != null)
							{
								// The player is snapped to the new cell, while every other block
								// receives SetMove with the target position and moves itself
								// there.
								grid[blockEnd+1,j] = tempBlock;
								if(grid[blockEnd+1,j].CompareTag("Player"))
								{
									grid[blockEnd+1,j].transform.position = locations[blockEnd+1,j];
								} //end player
								
								else
								{
									grid[blockEnd+1,j].SendMessage("SetMove", locations[blockEnd+1,j]);
								} //end non-player
								
								// The old cell is cleared before Pushed is sent, so a receiver
								// that inspects the grid sees the block only at its new cell.
								grid[blockEnd,j] = null;
								grid[blockEnd+1,j].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
							} //end valid push
						} //end something is there
					} //end blocks checked
				} //end pushing
			} //end not avav
			
			else //aka IS avav
			{
				// In avalanche the scan runs through the far lane at cols+1, and a run may be
				// pushed into that lane.
				for(;i<=cols+1;i++)
				{
					temp = grid[i,j];
					
					if(temp == null)
					{
						blockEnd = i-1;
						break;
					}
					
					if(temp.CompareTag("CubeUnmovable"))
					{
						pushBlocked = true;
						break;
					}
					
					if(temp.CompareTag("CubeBad"))
					{
						if(ColorCheck(temp) != 7 && ColorCheck(temp) != 8)
						{
							pushBlocked = true;
							break;
						}
					}
				}
				
				for(;blockEnd>=0 && !pushBlocked;blockEnd--)
				{
					if(blockEnd < cols+1)
					{
						if(grid[0,j] != null)
						{
							tempBlock = grid[blockEnd,j];
							
							if(tempBlock == null)
							{
								break;
							}
							
							else if(tempBlock.CompareTag("Player") && player.endPoint != locations[blockEnd,j])
							{
								tempBlock = null;
								break;
							}
							
							else if(grid[blockEnd+1,j] == null && tempBlock != null)
							{
								// The player is never pushed from the last board column into the
								// far lane; the push stops there.
								if(tempBlock.CompareTag("Player") && blockEnd == cols)
								{
									break;
								}
								
								grid[blockEnd+1,j] = tempBlock;
								if(grid[blockEnd+1,j].CompareTag("Player"))
								{
									grid[blockEnd+1,j].transform.position = locations[blockEnd+1,j];
								} //end player
								
								else
								{
									grid[blockEnd+1,j].SendMessage("SetMove", locations[blockEnd+1,j]);
								} //end non-player
								
								grid[blockEnd,j] = null;
								grid[blockEnd+1,j].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
								
								// A block that has just entered the far lane is told to Sink.
								if(blockEnd == cols)
								{
									grid[blockEnd+1,j].SendMessage("Sink", SendMessageOptions.DontRequireReceiver);
								}
							} //end valid push
						} //end something is there
					} //end blocks checked
				} //end pushing
			} //end avav
			
			// CreateBlock destroys whatever still sits in lane cell [0,j] before spawning. A lane
			// block that was not pushed, because the run was blocked, the player halted it or the
			// row was full, is therefore replaced rather than kept.
			CreateBlock(0, j);
		} //end cols
	} //end add row L
	
	/// <summary>
	/// Works like AddRowL turned a quarter turn. For each column from cols down to 1, the run that
	/// starts in lane row 0 moves one row toward rows, and lane cell [j,0] is refilled.
	/// </summary>
	void AddRowB ()
	{
		int j = cols;
		GameObject tempBlock = null;
		rowSpawn = 3;
		bottomTimer = 0;
		bottomFlashing = false;
		audioMgr.Gameplay(22, 22, 1);
		for(;j>0;j--)
		{
			int i = 0;
			int blockEnd = 0;
			GameObject temp = null;
			
			bool pushBlocked = false;
			
			if(!avalanche)
			{
				// blockEnd becomes the last filled row of the run from lane row 0, or -1 when the
				// lane is empty. It stays 0, so nothing moves, when rows 0..rows are all filled.
				for(;i<=rows;i++)
				{
					temp = grid[j,i];
					
					if(temp == null)
					{
						blockEnd = i-1;
						break;
					}
					
					if(temp.CompareTag("CubeUnmovable"))
					{
						pushBlocked = true;
						break;
					}
					
					if(temp.CompareTag("CubeBad"))
					{
						if(ColorCheck(temp) != 7 && ColorCheck(temp) != 8)
						{
							pushBlocked = true;
							break;
						}
					}
				}
				
				// Moves blocks from the far end of the run back to the lane, each one row up, with
				// the destination kept at rows or below.
				for(;blockEnd>=0 && !pushBlocked;blockEnd--)
				{
					if(blockEnd < rows)
					{
						if(grid[j,0] != null)
						{
							tempBlock = grid[j,blockEnd];
							
							if(tempBlock == null)
							{
								break;
							}
							
							else if(tempBlock.CompareTag("Player") && player.endPoint != locations[j,blockEnd])
							{
								tempBlock = null;
								break;
							}
							
							else if(grid[j,blockEnd+1] == null && tempBlock != null)
							{
								grid[j,blockEnd+1] = tempBlock;
								if(grid[j,blockEnd+1].CompareTag("Player"))
								{
									grid[j,blockEnd+1].transform.position = locations[j,blockEnd+1];
								} //end player
								
								else
								{
									grid[j,blockEnd+1].SendMessage("SetMove", locations[j,blockEnd+1]);
								} //end non-player
								
								grid[j,blockEnd] = null;
								grid[j,blockEnd+1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
							} //end valid push
						} //end something is there
					} //end blocks checked
				} //end pushing
			} //end not avav
			
			else //aka IS avav
			{
				// In avalanche the scan reaches the far lane at rows+1. A block moved into it is
				// told to Sink, and the player never enters it.
				for(;i<=rows+1;i++)
				{
					temp = grid[j,i];
					
					if(temp == null)
					{
						blockEnd = i-1;
						break;
					}
					
					if(temp.CompareTag("CubeUnmovable"))
					{
						pushBlocked = true;
						break;
					}
					
					if(temp.CompareTag("CubeBad"))
					{
						if(ColorCheck(temp) != 7 && ColorCheck(temp) != 8)
						{
							pushBlocked = true;
							break;
						}
					}
				}
				
				for(;blockEnd>=0 && !pushBlocked;blockEnd--)
				{
					if(blockEnd < rows+1)
					{
						if(grid[j,0] != null)
						{
							tempBlock = grid[j,blockEnd];
							
							if(tempBlock == null)
							{
								break;
							}
							
							else if(tempBlock.CompareTag("Player") && player.endPoint != locations[j,blockEnd])
							{
								tempBlock = null;
								break;
							}
							
							else if(grid[j,blockEnd+1] == null && tempBlock != null)
							{
								if(tempBlock.CompareTag("Player") && blockEnd == rows)
								{
									break;
								}
								
								grid[j,blockEnd+1] = tempBlock;
								if(grid[j,blockEnd+1].CompareTag("Player"))
								{
									grid[j,blockEnd+1].transform.position = locations[j,blockEnd+1];
								} //end player
								
								else
								{
									grid[j,blockEnd+1].SendMessage("SetMove", locations[j,blockEnd+1]);
								} //end non-player
								
								grid[j,blockEnd] = null;
								grid[j,blockEnd+1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
								
								if(blockEnd == rows)
								{
									grid[j,blockEnd+1].SendMessage("Sink", SendMessageOptions.DontRequireReceiver);
								}
							} //end valid push
						} //end something is there
					} //end blocks checked
				} //end pushing
			} //end avav
			
			// Refills lane cell [j,0]; a lane block that did not move is destroyed and replaced.
			CreateBlock(j, 0);
		} //end cols
	} //end add row B
	
	/// <summary>
	/// Mirror of AddRowL for the right lane. For each row, the run that ends in lane column cols+1
	/// moves one column toward column 1, and lane cell [cols+1,j] is refilled.
	/// </summary>
	void AddRowR ()
	{
		int j = rows;
		GameObject tempBlock = null;
		rowSpawn = 4;
		rightTimer = 0;
		rightFlashing = false;
		audioMgr.Gameplay(22, 22, 1);
		for(;j>0;j--)
		{
			int i = cols;
			int blockEnd = 0;
			GameObject temp = null;
			
			bool pushBlocked = false;
			
			if(!avalanche)
			{
				// Scans from column cols toward 1; lane column cols+1 is not part of the scan.
				// blockEnd becomes the first filled column of the run next to the lane, cols+1 if
				// column cols is already empty, and stays 0 when no empty cell is found, in which
				// case nothing moves.
				for(;i>=1;i--)
				{
					temp = grid[i,j];
					
					if(temp == null)
					{
						blockEnd = i+1;
						break;
					}
					
					if(temp.CompareTag("CubeUnmovable"))
					{
						pushBlocked = true;
						break;
					}
					
					if(temp.CompareTag("CubeBad"))
					{
						if(ColorCheck(temp) != 7 && ColorCheck(temp) != 8)
						{
							pushBlocked = true;
							break;
						}
					}
				}
				
				// Moves from the inner end toward the lane, each block one column left into the
				// cell just emptied. With cols 6, lane 7 and columns 6 and 5 filled and 4 empty,
				// blockEnd is 5: 5 goes to 4, 6 to 5 and 7 to 6. blockEnd > 1 keeps the
				// destination at column 1 or more.
				for(;blockEnd<=cols+1 && !pushBlocked;blockEnd++)
				{
					if(blockEnd > 1)
					{
						if(grid[cols+1,j] != null)
						{
							tempBlock = grid[blockEnd,j];
							
							if(tempBlock == null)
							{
								break;
							}
							
							else if(tempBlock.CompareTag("Player") && player.endPoint != locations[blockEnd,j])
							{
								tempBlock = null;
								break;
							}
							
							else if(grid[blockEnd-1,j] == null && tempBlock != null)
							{
								grid[blockEnd-1,j] = tempBlock;
								if(grid[blockEnd-1,j].CompareTag("Player"))
								{
									grid[blockEnd-1,j].transform.position = locations[blockEnd-1,j];
								} //end player
								
								else
								{
									grid[blockEnd-1,j].SendMessage("SetMove", locations[blockEnd-1,j]);
								} //end non-player
								
								grid[blockEnd,j] = null;
								grid[blockEnd-1,j].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
							} //end valid push
						} //end something is there
					} //end blocks checked
				} //end pushing
			} //end not avav
			
			else //aka IS avav
			{
				// In avalanche the scan reaches column 0, the left lane. The block moved from
				// column 1 into it is told to Sink, and the player is never moved there.
				for(;i>=0;i--)
				{
					temp = grid[i,j];
					
					if(temp == null)
					{
						blockEnd = i+1;
						break;
					}
					
					if(temp.CompareTag("CubeUnmovable"))
					{
						pushBlocked = true;
						break;
					}
					
					if(temp.CompareTag("CubeBad"))
					{
						if(ColorCheck(temp) != 7 && ColorCheck(temp) != 8)
						{
							pushBlocked = true;
							break;
						}
					}
				}
				
				for(;blockEnd<=cols+1 && !pushBlocked;blockEnd++)
				{
					if(blockEnd > 0)
					{
						if(grid[cols+1,j] != null)
						{
							tempBlock = grid[blockEnd,j];
							
							if(tempBlock == null)
							{
								break;
							}
							
							else if(tempBlock.CompareTag("Player") && player.endPoint != locations[blockEnd,j])
							{
								tempBlock = null;
								break;
							}
							
							else if(grid[blockEnd-1,j] == null && tempBlock != null)
							{
								if(tempBlock.CompareTag("Player") && blockEnd == 1)
								{
									break;
								}
								
								grid[blockEnd-1,j] = tempBlock;
								if(grid[blockEnd-1,j].CompareTag("Player"))
								{
									grid[blockEnd-1,j].transform.position = locations[blockEnd-1,j];
								} //end player
								
								else
								{
									grid[blockEnd-1,j].SendMessage("SetMove", locations[blockEnd-1,j]);
								} //end non-player
								
								grid[blockEnd,j] = null;
								grid[blockEnd-1,j].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);

								if(blockEnd == 1)
								{
									grid[blockEnd-1,j].SendMessage("Sink", SendMessageOptions.DontRequireReceiver);
								}
							} //end valid push
						} //end something is there
					} //end blocks checked
				} //end pushing
			} //end avav
			
			// Refills lane cell [cols+1,j]; a lane block that did not move is destroyed and
			// replaced.
			CreateBlock(cols+1, j);
		} //end cols
	} //end add row R
	
	/// <summary>
	/// Mirror of AddRowB for the top lane. For each column, the run that ends in lane row rows+1
	/// moves one row toward row 1, and lane cell [j,rows+1] is refilled.
	/// </summary>
	void AddRowT ()
	{
		int j = cols;
		GameObject tempBlock = null;
		rowSpawn = 1;
		topTimer = 0;
		topFlashing = false;
		audioMgr.Gameplay(22, 22, 1);
		for(;j>0;j--)
		{
			int i = rows;
			int blockEnd = 0;
			GameObject temp = null;
			
			bool pushBlocked = false;
			
			if(!avalanche)
			{
				// Scans from row rows toward 1, lane row excluded. blockEnd becomes the first
				// filled row of the run next to the lane, rows+1 when row rows is empty, and stays
				// 0 so nothing moves when no empty cell is found.
				for(;i>=1;i--)
				{
					temp = grid[j,i];
					
					if(temp == null)
					{
						blockEnd = i+1;
						break;
					}
					
					if(temp.CompareTag("CubeUnmovable"))
					{
						pushBlocked = true;
						break;
					}
					
					if(temp.CompareTag("CubeBad"))
					{
						if(ColorCheck(temp) != 7 && ColorCheck(temp) != 8)
						{
							pushBlocked = true;
							break;
						}
					}
				}
				
				// Moves each block of the run one row down, starting at the inner end, with the
				// destination kept at row 1 or above.
				for(;blockEnd<=rows+1 && !pushBlocked;blockEnd++)
				{
					if(blockEnd > 1)
					{
						if(grid[j,rows+1] != null)
						{
							tempBlock = grid[j,blockEnd];
							
							if(tempBlock == null)
							{
								break;
							}
							
							else if(tempBlock.CompareTag("Player") && player.endPoint != locations[j,blockEnd])
							{
								tempBlock = null;
								break;
							}
							
							else if(grid[j,blockEnd-1] == null && tempBlock != null)
							{
								grid[j,blockEnd-1] = tempBlock;
								if(grid[j,blockEnd-1].CompareTag("Player"))
								{
									grid[j,blockEnd-1].transform.position = locations[j,blockEnd-1];
								} //end player
								
								else
								{
									grid[j,blockEnd-1].SendMessage("SetMove", locations[j,blockEnd-1]);
								} //end non-player
								
								grid[j,blockEnd] = null;
								grid[j,blockEnd-1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
							} //end valid push
						} //end something is there
					} //end blocks checked
				} //end pushing
			} //end not avav
			
			else //aka IS avav
			{
				// In avalanche the scan reaches row 0, the bottom lane. The block moved from row 1
				// into it is told to Sink, and the player is never moved there.
				for(;i>=0;i--)
				{
					temp = grid[j,i];
					
					if(temp == null)
					{
						blockEnd = i+1;
						break;
					}
					
					if(temp.CompareTag("CubeUnmovable"))
					{
						pushBlocked = true;
						break;
					}
					
					if(temp.CompareTag("CubeBad"))
					{
						if(ColorCheck(temp) != 7 && ColorCheck(temp) != 8)
						{
							pushBlocked = true;
							break;
						}
					}
				}
				
				for(;blockEnd<=rows+1 && !pushBlocked;blockEnd++)
				{
					if(blockEnd > 0)
					{
						if(grid[j,rows+1] != null)
						{
							tempBlock = grid[j,blockEnd];
							
							if(tempBlock == null)
							{
								break;
							}
							
							else if(tempBlock.CompareTag("Player") && player.endPoint != locations[j,blockEnd])
							{
								tempBlock = null;
								break;
							}
							
							else if(grid[j,blockEnd-1] == null && tempBlock != null)
							{
								if(tempBlock.CompareTag("Player") && blockEnd == 1)
								{
									break;
								}
								
								grid[j,blockEnd-1] = tempBlock;
								if(grid[j,blockEnd-1].CompareTag("Player"))
								{
									grid[j,blockEnd-1].transform.position = locations[j,blockEnd-1];
								} //end player
								
								else
								{
									grid[j,blockEnd-1].SendMessage("SetMove", locations[j,blockEnd-1]);
								} //end non-player
								
								grid[j,blockEnd] = null;
								grid[j,blockEnd-1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);

								if(blockEnd == 1)
								{
									grid[j,blockEnd-1].SendMessage("Sink", SendMessageOptions.DontRequireReceiver);
								}
							} //end valid push
						} //end something is there
					} //end blocks checked
				} //end pushing
			} //end avav
			
			// Refills lane cell [j,rows+1]; a lane block that did not move is destroyed and
			// replaced.
			CreateBlock(j, rows+1);
		} //end cols/rows
	} //end add row T
	
	/// <summary>
	/// Packs the active colours into tempCube and tempWarning. Each pass takes the first colour
	/// whose flag is still set and clears that flag, so the next pass moves on; the t flags then
	/// restore only the colours that were taken. With colors 2 and blue and brown set, tempCube
	/// gets blue then brown and tempWarning[1] and [2] get warning[2] and [5]. A flag set beyond
	/// the first colors ones ends up false.
	/// </summary>
	void ColorSetup ()
	{
		bool tR = false;
		bool tB = false;
		bool tG = false;
		bool tW = false;
		bool tBr = false;
		//Switching between true and false fixes an array indexing issue with multiple colors
		for(int i = 0; i<colors; i++)
		{
			if(redActive)
			{
				tempCube[i] = cube[0];
				tempWarning[i+1] = warning[1];
				redActive = false;
				tR = true;
			}
			else if(blueActive)
			{
				tempCube[i] = cube[1];
				tempWarning[i+1] = warning[2];
				blueActive = false;
				tB = true;
			}
			else if(greenActive)
			{
				tempCube[i] = cube[2];
				tempWarning[i+1] = warning[3];
				greenActive = false;
				tG = true;
			}
			else if(whiteActive)
			{
				tempCube[i] = cube[3];
				tempWarning[i+1] = warning[4];
				whiteActive = false;
				tW = true;
			}
			else if(brownActive)
			{
				tempCube[i] = cube[4];
				tempWarning[i+1] = warning[5];
				brownActive = false;
				tBr = true;
			}
		}
		
		// These three slots do not depend on the colours: slot 0, the bomb warning in slot 6 and
		// the hazard warning in slot 7.
		tempWarning[0] = warning[0];
		tempWarning[6] = warning[6];
		tempWarning[7] = warning[7];
		
		redActive = tR;
		blueActive = tB;
		greenActive = tG;
		whiteActive = tW;
		brownActive = tBr;
	} //end color setup
	
	/// <summary>
	/// Fills cell (x,y); the AddRow methods call it for lane cells. It destroys the cell's current
	/// object, then takes the first outcome that passes in a fixed order: a modifier for a coloured
	/// cube, a capped hazard, an evil block, a bomb, and finally a plain colour.
	/// </summary>
	public void CreateBlock(int x, int y)
	{
		int badBlockSet = 0;
		float randomColor;
		// An integer Random.Range excludes its maximum, so this yields 0..colors. With 2 colours,
		// the values 0 and 1 give tempCube[0] and 2 gives tempCube[1].
		randomColor = Random.Range(0, colors+1);
		
		// Whatever the cell held is destroyed before the choice, so a call always replaces the
		// occupant.
		Destroy(grid[x,y]);
		
		//I am not sure if I want all bad blocks to count towards same pool of 8% or not
		//The script only lets one bad block spawn per block
		if(!(Random.Range(0, 100) > badNoMovePercentage) && badBlockSet == 0 && badNoMoveActive && moveAdd < moveAddMax && badAdd < badAddMax)
		{
			// The counts rise when the modifier is chosen, before any block exists. The modifier
			// message itself is sent at the end, and only if the placed block is tagged Cube. Each
			// test draws its own random number.
			badBlockSet = 1;
			moveAdd++;
			badAdd++;
		}
		
		// A later modifier is tried only when the earlier ones missed, since each needs
		// badBlockSet still 0.
		if(!(Random.Range(0, 100) > badHardPercentage) && badBlockSet == 0 && badHardActive && hardAdd < hardAddMax && badAdd < badAddMax)
		{
			badBlockSet = 2;
			hardAdd++;
			badAdd++;
		}
		
		if(!(Random.Range(0, 100) > badExplode1Percentage) && badBlockSet == 0 && badExplode1Active && explodeAdd < explodeAddMax && badAdd < badAddMax)
		{
			badBlockSet = 3;
			explodeAdd++;
			badAdd++;
		}
		
		// Once a modifier is chosen, badBlockSet is non-zero and every branch up to the bomb is
		// skipped, so the modifier always lands on a coloured cube. Hazard caps here count only
		// placed blocks, not those pending behind a warning.
		if(!(Random.Range(0,100) > badExplode2Percentage) && badBlockSet == 0 && badExplode2Active && explodeNum < explodeMax && badNum < badMax)
		{
			// cube[6] is the hazard that the explode counters track; the imp and hole branches
			// below use cube[7] and cube[8] with their own counters, all sharing badNum.
			tempLoad = cube[6];
			grid[x,y] = Instantiate(tempLoad, locations[x,y], tempLoad.transform.rotation) as GameObject;
			explodeNum++;
			badNum++;
			
			// With a boss present, it plays its attack if its object is active, and the new block
			// always receives the boss spawn location.
			if(bossChar != null)
			{
				if(bossChar.gameObject.active)
				{
					bossChar.SendMessage("PlayAttack");
				}
				
				grid[x,y].SendMessage("BossSpawn", bossChar.spawnLoc);
			}
		}
		
		else if(!(Random.Range(0, 100) > badImpPercentage) && badBlockSet == 0 && badImpActive && impNum < impMax && badNum < badMax)
		{
			tempLoad = cube[7];
			grid[x,y] = Instantiate(tempLoad, locations[x,y], tempLoad.transform.rotation) as GameObject;
			impNum++;
			badNum++;
			
			if(bossChar != null)
			{
				if(bossChar.gameObject.active)
				{
					bossChar.SendMessage("PlayAttack");
				}
				
				grid[x,y].SendMessage("BossSpawn", bossChar.spawnLoc);
			}
		}
		
		else if(!(Random.Range(0, 100) > badHolePercentage) && badBlockSet == 0 && badHoleActive && blackHoleNum < blackHoleMax && trigSpawn && badNum < badMax)
		{
			tempLoad = cube[8];
			grid[x,y] = Instantiate(tempLoad, locations[x,y], tempLoad.transform.rotation) as GameObject;
			blackHoleNum++;
			badNum++;
			
			if(bossChar != null)
			{
				if(bossChar.gameObject.active)
				{
					bossChar.SendMessage("PlayAttack");
				}
				
				grid[x,y].SendMessage("BossSpawn", bossChar.spawnLoc);
			}
		}
		
		else if(!(Random.Range(0, 100) > badEvilPercentage) && badBlockSet == 0 && badEvilActive && trigSpawn)
		{
			// The evil block counts against no cap; it needs only its flag, trigSpawn and the
			// draw.
			tempLoad = cube[5];
			grid[x,y] = Instantiate(tempLoad, locations[x,y], tempLoad.transform.rotation) as GameObject;
		}
		
		else if(Random.Range(0, 100) <= bombPercentage && badBlockSet == 0 && !rechargeActive)
		{	
			// Random bombs appear only after recharge has been switched off.
			tempLoad = bomb;
			grid[x,y] = Instantiate(tempLoad, locations[x,y], tempLoad.transform.rotation) as GameObject;
		}
		
		else if(randomColor <= 1)
		{
			tempLoad = tempCube[0];
			grid[x,y] = Instantiate(tempLoad, locations[x,y], tempLoad.transform.rotation) as GameObject;
		}
		
		else if(randomColor <= 2)
		{
			tempLoad = cube[1];
			// Colours come from the packed tempCube slots. tempLoad is assigned but not used
			// here.
			grid[x,y] = Instantiate(tempCube[1], locations[x,y], tempCube[1].transform.rotation) as GameObject;
		}
		
		else if(randomColor <= 3)
		{
			tempLoad = cube[2];
			grid[x,y] = Instantiate(tempCube[2], locations[x,y], tempCube[2].transform.rotation) as GameObject;
		}
		
		else if(randomColor <= 4)
		{
			tempLoad = cube[3];
			grid[x,y] = Instantiate(tempCube[3], locations[x,y], tempCube[3].transform.rotation) as GameObject;
		}
		
		else if(randomColor <= 5)
		{
			tempLoad = cube[4];
			grid[x,y] = Instantiate(tempCube[4], locations[x,y], tempCube[4].transform.rotation) as GameObject;
		}
		
		// Only Cube-tagged blocks receive the modifier and JustSpawned; hazards, evil blocks and
		// bombs get neither.
		if(grid[x,y].CompareTag("Cube"))
		{
			switch(badBlockSet)
			{
				case 1:
				grid[x,y].SendMessage("NegativeNonmove");
				break;
				
				case 2:
				grid[x,y].SendMessage("NegativeHard");
				break;
				
				case 3:
				grid[x,y].SendMessage("NegativeExploder");
				break;
			}
			
			grid[x,y].SendMessage("JustSpawned");
		} //end send message
	} //end create block
	
	/// <summary>
	/// Places a bomb at once with no warning. Unlike CreateBlock, it does not destroy the cell's
	/// previous object; it only overwrites the grid entry.
	/// </summary>
	public void CreateBomb(int x, int y)
	{
		tempLoad = bomb;
		grid[x,y] = Instantiate(tempLoad, locations[x,y], tempLoad.transform.rotation) as GameObject;
	} //end create bomb
	
	/// <summary>
	/// Schedules the repeating AddRow calls so the active sides fire delayCounter seconds apart in
	/// the cycle top, left, bottom, right, with each side repeating every full rotation. It also
	/// starts the lane flashes polled by CubeSize.
	/// </summary>
	public void CubeStart(int start)
	{
		float tempTimer = 0;
		// When a side has already fired, the requested start is replaced by the next active side
		// after it in the cycle, and tempTimer takes that side's elapsed time; for example,
		// rowSpawn 2 with bottom off and right on gives start 4. When no other side is active,
		// start keeps the caller's value.
		switch(rowSpawn) //fix for freeze on final row
		{
			case 1:
			tempTimer = topTimer;
			
			if(left_side)
			{
				start = 2;
			}
			
			else if(down_side)
			{
				start = 3;
			}
			
			else if(right_side)
			{
				start = 4;
			}
			break;
			
			case 2:
			tempTimer = leftTimer;
			
			if(down_side)
			{
				start = 3;
			}
			
			else if(right_side)
			{
				start = 4;
			}
			
			else if(up_side)
			{
				start = 1;
			}
			break;
			
			case 3:
			tempTimer = bottomTimer;
			
			if(right_side)
			{
				start = 4;
			}
			
			else if(up_side)
			{
				start = 1;
			}
			
			else if(left_side)
			{
				start = 2;
			}
			break;
			
			case 4:
			tempTimer = rightTimer;
			
			if(up_side)
			{
				start = 1;
			}
			
			else if(left_side)
			{
				start = 2;
			}
			
			else if(down_side)
			{
				start = 3;
			}
			break;
		}
		
		int sideCount = 0; //amount of sides active
		if(up_side)
		{
			sideCount++;
		}
		if(left_side)
		{
			sideCount++;
		}
		if(down_side)
		{
			sideCount++;
		}
		if(right_side)
		{
			sideCount++;
		}
		
		// Full rotation length, also used by CubeSize to measure how soon each side fires.
		totalDelay = delayCounter*sideCount;
		
		// The start side fires first at delayCounter minus tempTimer, and the others follow at
		// two, three and four times delayCounter minus tempTimer. With delayCounter 3, all four
		// sides, start 2 and tempTimer 1.5, left fires at 1.5 s, bottom at 4.5, right at 7.5 and
		// top at 10.5, each repeating every 12 s, so top comes 12 s after its last firing.
		switch(start)
		{
			case 1:
			if(left_side && down_side && right_side)
			{
				InvokeRepeating("AddRowL", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowB", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowR", (delayCounter*4)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(left_side && down_side)
			{
				InvokeRepeating("AddRowL", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowB", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(left_side && right_side)
			{
				InvokeRepeating("AddRowL", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowR", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(down_side && right_side)
			{
				InvokeRepeating("AddRowB", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowR", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(left_side)
			{
				InvokeRepeating("AddRowL", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(down_side)
			{
				InvokeRepeating("AddRowB", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(right_side)
			{
				InvokeRepeating("AddRowR", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			InvokeRepeating("AddRowT", delayCounter-tempTimer, (delayCounter*sideCount));
			break;
			
			case 2:
			if(up_side && down_side && right_side)
			{
				InvokeRepeating("AddRowB", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowR", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowT", (delayCounter*4)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(up_side && down_side)
			{
				InvokeRepeating("AddRowB", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowT", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(up_side && right_side)
			{
				InvokeRepeating("AddRowR", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowT", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(down_side && right_side)
			{
				InvokeRepeating("AddRowB", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowR", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(up_side)
			{
				InvokeRepeating("AddRowT", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(down_side)
			{
				InvokeRepeating("AddRowB", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(right_side)
			{
				InvokeRepeating("AddRowR", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			InvokeRepeating("AddRowL", delayCounter-tempTimer, (delayCounter*sideCount));
			break;
			
			case 3:
			 if(left_side && up_side && right_side)
			{
				InvokeRepeating("AddRowR", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowT", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowL", (delayCounter*4)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(left_side && up_side)
			{
				InvokeRepeating("AddRowT", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowL", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(left_side && right_side)
			{
				InvokeRepeating("AddRowR", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowL", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(up_side && right_side)
			{
				InvokeRepeating("AddRowR", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowT", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(left_side)
			{
				InvokeRepeating("AddRowL", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(up_side)
			{
				InvokeRepeating("AddRowT", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(right_side)
			{
				InvokeRepeating("AddRowR", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			InvokeRepeating("AddRowB", delayCounter-tempTimer, (delayCounter*sideCount));
			break;
			
			case 4:
			if(left_side && down_side && up_side)
			{
				InvokeRepeating("AddRowT", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowL", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowB", (delayCounter*4)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(left_side && down_side)
			{
				InvokeRepeating("AddRowL", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowB", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(left_side && up_side)
			{
				InvokeRepeating("AddRowT", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowL", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(down_side && up_side)
			{
				InvokeRepeating("AddRowT", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
				InvokeRepeating("AddRowB", (delayCounter*3)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(left_side)
			{
				InvokeRepeating("AddRowL", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(down_side)
			{
				InvokeRepeating("AddRowB", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			else if(up_side)
			{
				InvokeRepeating("AddRowT", (delayCounter*2)-tempTimer, (delayCounter*sideCount));
			}
			
			InvokeRepeating("AddRowR", delayCounter-tempTimer, (delayCounter*sideCount));
			break;
		}
		
		// A rotation shorter than 5 s would leave too little time for the default lead, so the
		// flash then starts one delayCounter before the side fires.
		if(!(delayCounter*sideCount>=5))
		{
			flashStart = delayCounter;
		}
		
		// CubeSize is polled every 0.1 s and checks whether any lane should start flashing.
		InvokeRepeating("CubeSize", 0, 0.1f);
	} //end cube spawn
	
	/// <summary>
	/// Tells every block in one lane to Sink, using the same side codes as rowSpawn. The grid
	/// entries themselves are left as they are.
	/// </summary>
	public void ClearSide(int side)
	{
		int i;
		switch(side)
		{
			case 1:
			for(i=1;i<=cols;i++)
			{
				if(grid[i,rows+1] != null)
				{
					grid[i,rows+1].SendMessage("Sink");
				}
			}
			break;
			
			case 2:
			for(i=1;i<=rows;i++)
			{
				if(grid[0,i] != null)
				{
					grid[0,i].SendMessage("Sink");
				}
			}
			break;
			
			case 3:
			for(i=1;i<=cols;i++)
			{
				if(grid[i,0] != null)
				{
					grid[i,0].SendMessage("Sink");
				}
			}
			break;
			
			case 4:
			for(i=1;i<=rows;i++)
			{
				if(grid[cols+1,i] != null)
				{
					grid[cols+1,i].SendMessage("Sink");
				}
			}
			break;
		}
	} //end clear side
	
	/// <summary>
	/// For each scheduled side, once the time left before it fires (totalDelay minus its timer) is
	/// flashStart or less, sends CubeFlash with 5 to every block in that lane, once per rotation.
	/// With totalDelay 12 and flashStart 4, the flash starts when that side's timer reaches 8.
	/// </summary>
	public void CubeSize()
	{
		int i;
		
		if(IsInvoking("AddRowT"))
		{
			if(!(totalDelay-topTimer > flashStart) && !topFlashing)
			{
				topFlashing = true;
				for(i=1;i<=cols;i++)
				{
					if(grid[i,rows+1] != null)
					{
						grid[i,rows+1].SendMessage("CubeFlash", 5, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		} //end top check
		
		if(IsInvoking("AddRowB"))
		{
			if(!(totalDelay-bottomTimer > flashStart) && !bottomFlashing)
			{
				bottomFlashing = true;
				for(i=1;i<=cols;i++)
				{
					if(grid[i,0] != null)
					{
						grid[i,0].SendMessage("CubeFlash", 5, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		} //end bottom check
		
		if(IsInvoking("AddRowL"))
		{
			if(!(totalDelay-leftTimer > flashStart) && !leftFlashing)
			{
				leftFlashing = true;
				for(i=1;i<=rows;i++)
				{
					if(grid[0,i] != null)
					{
						grid[0,i].SendMessage("CubeFlash", 5, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		} //end left check
		
		if(IsInvoking("AddRowR"))
		{
			if(!(totalDelay-rightTimer > flashStart) && !rightFlashing)
			{
				rightFlashing = true;
				for(i=1;i<=rows;i++)
				{
					if(grid[cols+1,i] != null)
					{
						grid[cols+1,i].SendMessage("CubeFlash", 5, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		} //end right check
	} //end cube size
	
	/// <summary>
	/// Stops at the first empty board cell and clears countDown. When no cell is empty it sets
	/// countDown and, only at the change from not full to full with the countdown allowed, stamps
	/// startTime, so later calls do not restart the count.
	/// </summary>
	public void TimeCheck()
	{
		for(int i = 1; i <= cols; i++)
		{
			for(int j = 1; j <= rows; j++)
			{
				if(grid[i,j] == null)
				{
					countDown = false;
					return;
				}
			}
		}
		
		if(!countDown && countDownAllowed)
		{
			startTime = Time.time;
		}
		
		countDown = true;
	} //end time check
	
	/// <summary>
	/// Moves the countdown start later, giving a full board that many more seconds before the
	/// countdown ends the round.
	/// </summary>
	public void CountdownAdd(float time)
	{
		startTime += time;
	} //end add time
	
	/// <summary>
	/// Parses the layout text into cubeSet: lines are split on newlines and tokens on commas, and
	/// the codes are stored in reading order. With rows 2 and cols 3, the text "1,2,0" then "3,0,1"
	/// gives 1,2,0,3,0,1; BlockStartup puts the first three in the top row and the last three in
	/// the bottom row.
	/// </summary>
	public void Cubes()
	{
		int i;
		int j;
		int k = 0;
		int temp = 0;
		string[] tokens;
		
		// Room for exactly rows*cols codes. More tokens throw an index error, and fewer leave
		// zeros, which BlockPlacementStart places as empty cells.
		cubeSet = new int[rows*cols];
		
		// The asset must exist under Resources, as txt.text is read without a check.
		TextAsset txt = Resources.Load(blockTextPath) as TextAsset;
		
		string content = txt.text;
		
		// Only newline characters split the lines, so a carriage return stays attached to the last
		// token of each line; a line break at the end of the file is trimmed first.
		string[] lines = content.TrimEnd().Split("\n"[0]);
		
		for( i = 0; i < lines.Length; i++)
		{
			string line = lines[i];
			tokens = line.Split(","[0]);
			
			for(j=0;j < tokens.Length; j++)
			{
				// int.Parse accepts trailing whitespace by default, so a carriage return left on a
				// line's last token still parses. An empty token or one that is not a number
				// throws.
				temp = int.Parse(tokens[j]);
				cubeSet[k] = temp;
				k++;
			}
		}
	} //end cubes
	
	/// <summary>
	/// In a menu round (sceneID 0 or less) with a menu present, its mode settings override the
	/// inspector's; a story level keeps the row Awake read. The grid is then built with a one-cell
	/// lane on every side.
	/// </summary>
	public void GridSetup()
	{
		// Bad block flags for the hazard kinds follow from whether the menu's percentage is above
		// zero. Green and white are not copied, so they keep their current values.
		if(menu != null && sceneID <= 0)
		{
			survival = menu.survival;
			scoreAttack = menu.scoreAttack;
			timeAttack = menu.timeAttack;
			timeCrunch = menu.timeCrunch;
			scoreCrunch = menu.scoreCrunch;
			
			rows = menu.rows;
			cols = menu.cols;
			
			maxTimer = menu.timer;
			timerActive = menu.timerActive;
			countDownAllowed = menu.countDownAllowed;
			
			rechargeActive = menu.rechargeActive;
			randomStart = menu.randomStart;
			
			gemScoreSmall = menu.gemScoreSmall;
			gemScoreMedium = menu.gemScoreMedium;
			gemScoreLarge = menu.gemScoreLarge;
			
			bombCount = menu.bombCount;
			maxBombs = menu.maxBombs;
			
			pointsToNextLevel = menu.pointsToNextLevel;
			timeGain = menu.timeGain;
			charSpeed = menu.charSpeed;
			
			redActive = menu.redActive;
			blueActive = menu.blueActive;
			brownActive = menu.brownActive;
			
			delayCounter = menu.delayCounter;
			up_side = menu.up_side;
			right_side = menu.right_side;
			down_side = menu.down_side;
			left_side = menu.left_side;
			
			trigSpawn = menu.trigSpawn;
			trigNum = menu.trigNum;
			trigTime = menu.trigTime;
			trigColor = menu.trigColor;
			killBlock = menu.killBlock;
			findBlockSpot = menu.findBlockSpot;
			
			countDownTime = menu.countDownTime;
			bombAddTime = menu.bombAddTime;
			bombPercentage = menu.bombPercentage;
			bombRecharge = menu.bombRecharge;
			
			gemTimeSmall = menu.gemTimeSmall;
			gemTimeMedium = menu.gemTimeMedium;
			gemTimeLarge = menu.gemTimeLarge;
			gemBombSmall = menu.gemBombSmall;
			gemBombMedium = menu.gemBombMedium;
			gemBombLarge = menu.gemBombLarge;
			gemVanish = menu.gemVanish;
			
			badExplode1Percentage = menu.badExplode1Pct;
			badImpPercentage = menu.badImpPct;
			badExplode2Percentage = menu.badExplode2Pct;
			badHolePercentage = menu.badHolePct;

			badExplodeMin = menu.badExplodeMin;
			badExplodeMax = menu.badExplodeMax;
			badHoleStepDelay = menu.badHoleStepDelay;
			badHoleStepAmount = menu.badHoleStepAmount;
			badImpMoveWaitMin = menu.badImpMoveWaitMin;
			badImpMoveWaitMax = menu.badImpMoveWaitMax;
			badImpMoveAmountMin = menu.badImpMoveAmountMin;
			badImpMoveAmountMax = menu.badImpMoveAmountMax;
			badImpLifetime = menu.badImpLifetime;
			
			if(badExplode1Percentage > 0)
			{
				badExplode1Active = true;
			}

			else
			{
				badExplode1Active = false;
			}
			
			if(badExplode2Percentage > 0)
			{
				badExplode2Active = true;
			}

			else
			{
				badExplode2Active = false;
			}
			
			if(badImpPercentage > 0)
			{
				badImpActive = true;
			}

			else
			{
				badImpActive = false;
			}
			
			if(badHolePercentage > 0)
			{
				badHoleActive = true;
			}

			else
			{
				badHoleActive = false;
			}
			
			
			currentStage = menu.currentStage;
			
			easy = menu.easy;
			medium = menu.medium;
			hard = menu.hard;
			
			// colors is added to, not assigned, so the count builds on any value it already held;
			// Awake calls GridSetup once.
			if(redActive)
			{
				colors+=1;
			}
			
			if(blueActive)
			{
				colors+=1;
			}
			
			if(greenActive)
			{
				colors+=1;
			}
			
			if(whiteActive)
			{
				colors+=1;
			}
			
			if(brownActive)
			{
				colors+=1;
			}
		} //end menu check
		
		else
		{
			if(redActive)
			{
				colors+=1;
			}
			
			if(blueActive)
			{
				colors+=1;
			}
			
			if(greenActive)
			{
				colors+=1;
			}
			
			if(whiteActive)
			{
				colors+=1;
			}
			
			if(brownActive)
			{
				colors+=1;
			}
		}
		
		// The extra row and column on each side are the spawn lanes around the board.
		locations = new Vector3[cols+2,rows+2]; //was resizing oddly before, now just 2 more than row/col
		grid = new GameObject[cols+2,rows+2];
		
		for(int i = 0;i<cols+2;i++)
		{
			for(int j = 0;j<rows+2;j++)
			{
				// Maps cells to world positions: board cell [3,4] sits at (2, 0, 3). Lanes sit
				// half a unit below the board, and the top lane half a unit above it. The side
				// lanes are offset by a further half unit outward, so column 0 sits at x -1.5 and
				// column cols+1 at x cols+0.5. Corner cells of row 0 take the bottom-lane branch
				// first.
				if(j == 0)
				{
					locations[i,j] = new Vector3(i-1,-0.5f,j-1);
				}
				
				else if(i == 0)
				{
					locations[i,j] = new Vector3(i-1.5f,-0.5f,j-1);
				}
				
				else if(i == cols+1)
				{
					locations[i,j] = new Vector3(i-0.5f,-0.5f,j-1);
				}
				
				else if(j == rows+1)
				{
					locations[i,j] = new Vector3(i-1,0.5f,j-1);
				}
				
				else
				{
					locations[i,j] = new Vector3(i-1,0,j-1);
				}
				
				grid[i,j] = null;
			}
		}
		
		// Adds the current time to timer. When the timer is active, Start later overwrites timer
		// with the real deadline.
		timer+= Time.time;
	} //end grid setup
	
	/// <summary>
	/// Fills the board at round start, either randomly through BlockPlacement or from cubeSet
	/// through BlockPlacementStart.
	/// </summary>
	public void BlockStartup()
	{
		if(randomStart)
		{
			for(int i = 1; i < cols+1; i++)
			{
				for(int j = 1; j < rows+1; j++)
				{
					// Each cell gets a code rounded from -0.5..colors+0.5, so with 2 colours the
					// codes 0, 1 and 2 are about equally likely and 0 leaves the cell empty.
					StartCoroutine(BlockPlacement(i, j, Mathf.RoundToInt(Random.Range(-0.5f, colors+0.5f)), false, 0));
				} //end rows
			} //end cols
		} //end randomStart
		
		else
		{
			int temp = 0;
			// cubeSet is read from the top board row down and left to right within each row,
			// matching the line order of the layout text.
			for(int i = rows; i > 0; i--)
			{
				for(int j = 1; j < cols+1; j++)
				{
					StartCoroutine(BlockPlacementStart(j, i, cubeSet[temp]));
					temp++;
				} //end rows
			} //end cols
		} //end else
	} //end block start
	
	/// <summary>
	/// Schedules TriggerBlocks every trigTime seconds, with the first call shortened by the time
	/// already elapsed so the cycle keeps its phase; survival also schedules bombs the same way.
	/// </summary>
	public void TriggerStart()
	{
		InvokeRepeating("TriggerBlocks", trigTime-triggerTimer, trigTime);
		
		if(survival)
		{
			InvokeRepeating("TriggerBomb", bombAddTime-triggerBombTimer, bombAddTime);
		}
	} //end trigger start
	
	/// <summary>
	/// Drops trigNum blocks at random board cells through BlockPlacement. They use either the
	/// forced code in trigColor or a per-block choice of modifier, hazard, evil block, bomb or
	/// colour.
	/// </summary>
	public void TriggerBlocks()
	{
		int badBlockSet = 0;
		int blockColor = 0;
		float randomTrig;
		
		triggerTimer = 0;
		
		// A forced hazard batch is abandoned whole when placed plus pending counts already reach
		// the cap. The test runs once before the loop, not once per block.
		if(trigColor != 0)
		{
			if(trigColor == 7)
			{
				if(explodeNum+explodeTrigNum >= explodeMax || badNum+badTrigNum >= badMax)
				{
					return;
				}
			}
			if(trigColor == 8)
			{
				if(impNum+impTrigNum >= impMax || badNum+badTrigNum >= badMax)
				{
					return;
				}
			}
			if(trigColor == 9)
			{
				if(blackHoleNum+blackHoleTrigNum >= blackHoleMax || badNum+badTrigNum >= badMax)
				{
					return;
				}
			}
			// Rounding Random.Range(0.5, cols+0.5) yields a board column from 1 to cols, and
			// likewise for rows.
			for(int i = 1; i <= trigNum; i++)
			{
				StartCoroutine(BlockPlacement(Mathf.RoundToInt(Random.Range(0.5f, cols+0.5f)), Mathf.RoundToInt(Random.Range(0.5f, rows+0.5f)), trigColor, false, badBlockSet));
			}
		}
		
		else
		{
			for(int i = 1; i <= trigNum; i++)
			{
				// The colour code runs from 0 to colors, and 0 means an empty cell.
				randomTrig = Mathf.RoundToInt(Random.Range(-0.5f, colors+0.5f));
				
				badBlockSet = 0;
				
				//I am not sure if I want all bad blocks to count towards same pool of 8% or not
				//The script only lets one bad block spawn per block
				if(badNoMoveActive && badBlockSet == 0 && moveAdd+moveTrigAdd < moveAddMax && badAdd+badTrigAdd < badAddMax && !(Random.Range(0, 100) > badNoMovePercentage))
				{
					// Caps here add the pending TrigAdd counts, so blocks still waiting behind a
					// warning count toward them. The percentage draw comes last in each test, so
					// no random number is taken when a flag or cap already fails.
					badBlockSet = 1;
				} //end move
				
				if(badHardActive && badBlockSet == 0 && hardAdd+hardTrigAdd < hardAddMax && badAdd+badTrigAdd < badAddMax && !(Random.Range(0, 100) > badHardPercentage))
				{
					badBlockSet = 2;
				} //end hard
				
				if(badExplode1Active && badBlockSet == 0 && explodeAdd+explodeTrigAdd < explodeAddMax && badAdd+badTrigAdd < badAddMax && !(Random.Range(0, 100) > badExplode1Percentage))
				{
					badBlockSet = 3;
				} //end small explode
				
				if(badExplode2Active && badBlockSet == 0 && explodeNum+explodeTrigNum < explodeMax && badNum+badTrigNum < badMax && !(Random.Range(0, 100) > badExplode2Percentage))
				{
					// A chosen modifier makes badBlockSet non-zero, which skips this chain down to
					// the colour branches, so modifiers go only on colour codes. A code 0 then
					// drops the modifier, since nothing is placed.
					blockColor = 7;
				} //end big explode
				
				else if(badImpActive && badBlockSet == 0 && impNum+impTrigNum < impMax && trigSpawn && badNum+badTrigNum < badMax && !(Random.Range(0, 100) > badImpPercentage))
				{
					blockColor = 8;
				} //end imp
				
				else if(badHoleActive && badBlockSet == 0 && blackHoleNum+blackHoleTrigNum < blackHoleMax && trigSpawn && badNum+badTrigNum < badMax && !(Random.Range(0, 100) > badHolePercentage))
				{
					blockColor = 9;
				} //end hole
				
				else if(badEvilActive && badBlockSet == 0 && trigSpawn && !(Random.Range(0, 100) > badEvilPercentage))
				{
					blockColor = 10;
				}
				
				else if(!rechargeActive && badBlockSet == 0 && Random.Range(0, 100) <= bombPercentage)
				{
					// Code 6 is the bomb in BlockPlacement's table.
					blockColor = 6;
				}
				
				else if(randomTrig <= 0)
				{
					// Code 0 places nothing: after the warning delay it only clears the cell, if
					// killBlock lets it destroy the occupant.
					blockColor = 0;
				}
				
				else if(randomTrig <= 1)
				{
					// Colour codes 1 to 5 map in BlockPlacement to the packed tempCube slots 0 to
					// 4, not to fixed colours.
					blockColor = 1;
				}
				
				else if(randomTrig <= 2)
				{
					blockColor = 2;
				}
				
				else if(randomTrig <= 3)
				{
					blockColor = 3;
				}
				
				else if(randomTrig <= 4)
				{
					blockColor = 4;
				}
				
				else if(randomTrig <= 5)
				{
					blockColor = 5;
				}
	
				StartCoroutine(BlockPlacement(Mathf.RoundToInt(Random.Range(0.5f, cols+0.5f)), Mathf.RoundToInt(Random.Range(0.5f, rows+0.5f)), blockColor, false, badBlockSet));
			} //end num
		} //end else
	} //end trigger blocks
	
	/// <summary>
	/// Restarts the bomb interval count and sends a bomb to a random board cell.
	/// </summary>
	public void TriggerBomb()
	{
		triggerBombTimer = 0;
		StartCoroutine(BombPlace(Mathf.RoundToInt(Random.Range(0.5f, cols+0.5f)), Mathf.RoundToInt(Random.Range(0.5f, rows+0.5f))));
	} //end trigger bomb
	
	/// <summary>
	/// Shows the bomb warning for 1.5 s, then puts a bomb in the cell, destroying the occupant
	/// first.
	/// </summary>
	IEnumerator BombPlace(int x, int z)
	{
		GameObject tempWarn = null;
		
		tempWarn = Instantiate(tempWarning[6], locations[x,z], tempWarning[6].transform.rotation) as GameObject;
		yield return new WaitForSeconds (1.5f);
		
		// If the player is in or moving to the cell, or a gem is there, the warning is removed and
		// a new random cell is drawn instead; nothing is destroyed.
		if(grid[x,z] != null)
		{
			if(grid[x,z].CompareTag("Player") || player.endPoint == locations[x,z])
			{
				if(tempWarn != null) Destroy(tempWarn);
				TriggerBomb();
				yield break;
			}
			
			if(grid[x,z].CompareTag("Gem"))
			{
				if(tempWarn != null) Destroy(tempWarn);
				TriggerBomb();
				yield break;
			}
			
			Destroy(grid[x,z]);
		} //end destroy block
		
		Destroy(tempWarn);
		
		// Once the round is over, the cell has still been cleared but no bomb is placed.
		if(gameOver || levelFinished)
		{
			yield break;
		}
		
		tempLoad = bomb;
		grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
	} //end bomb place
	
	/// <summary>
	/// colorOverride selects what to place, with 0 meaning empty, 1..5 colours, 6 bomb, 7..9 capped
	/// hazards and 10 evil. The last argument, badBlockSet, is the modifier code 1..3. secondLook
	/// limits findBlockSpot to one retry.
	/// </summary>
	IEnumerator BlockPlacement(int x, int z, int colorOverride, bool secondLook, int badBlockSet)
	{
		GameObject tempWarn = null;
		
		// Outside the starter phase, the warning is shown and the pending counters are held for
		// 1.5 s so TriggerBlocks can respect the caps meanwhile.
		if(!starter) //Added to prevent flooding in timer-based/low area levels
		{
			// Colour n uses tempWarning[n], matching tempCube[n-1]. Codes 7 to 10 share the hazard
			// warning in slot 7, and code 0 shows none.
			switch(colorOverride)
			{
				case 1:
				tempWarn = Instantiate(tempWarning[1], locations[x,z], tempWarning[1].transform.rotation) as GameObject;
				break;
				
				case 2:
				tempWarn = Instantiate(tempWarning[2], locations[x,z], tempWarning[2].transform.rotation) as GameObject;
				break;
				
				case 3:
				tempWarn = Instantiate(tempWarning[3], locations[x,z], tempWarning[3].transform.rotation) as GameObject;
				break;
				
				case 4:
				tempWarn = Instantiate(tempWarning[4], locations[x,z], tempWarning[4].transform.rotation) as GameObject;
				break;
				
				case 5:
				tempWarn = Instantiate(tempWarning[5], locations[x,z], tempWarning[5].transform.rotation) as GameObject;
				break;
				
				case 6:
				tempWarn = Instantiate(tempWarning[6], locations[x,z], tempWarning[6].transform.rotation) as GameObject;
				break;
				
				case 7:
				tempWarn = Instantiate(tempWarning[7], locations[x,z], tempWarning[7].transform.rotation) as GameObject;
				explodeTrigNum+=1;
				badTrigNum+=1;
				break;
				
				case 8:
				tempWarn = Instantiate(tempWarning[7], locations[x,z], tempWarning[7].transform.rotation) as GameObject;
				impTrigNum+=1;
				badTrigNum+=1;
				break;
				
				case 9:
				tempWarn = Instantiate(tempWarning[7], locations[x,z], tempWarning[7].transform.rotation) as GameObject;
				blackHoleTrigNum+=1;
				badTrigNum+=1;
				break;
				
				case 10:
				tempWarn = Instantiate(tempWarning[7], locations[x,z], tempWarning[7].transform.rotation) as GameObject;
				break;
			}
			
			switch(badBlockSet)
			{
				case 1:
				moveTrigAdd+=1;
				badTrigAdd+=1;
				break;
				
				case 2:
				hardTrigAdd+=1;
				badTrigAdd+=1;
				break;
				
				case 3:
				explodeTrigAdd+=1;
				badTrigAdd+=1;
				break;
			}
			
			yield return new WaitForSeconds (1.5f);
			
			// The pending counts are released before placing. The placed counts below take over
			// only if the block actually appears.
			switch(colorOverride)
			{
				case 7:
				explodeTrigNum-=1;
				badTrigNum-=1;
				break;
				
				case 8:
				impTrigNum-=1;
				badTrigNum-=1;
				break;
				
				case 9:
				blackHoleTrigNum-=1;
				badTrigNum-=1;
				break;
			}
			
			switch(badBlockSet)
			{
				case 1:
				moveTrigAdd-=1;
				badTrigAdd-=1;
				break;
				
				case 2:
				hardTrigAdd-=1;
				badTrigAdd-=1;
				break;
				
				case 3:
				explodeTrigAdd-=1;
				badTrigAdd-=1;
				break;
			}
		}
		
		if(grid[x,z] != null)
		{
			// The player's current or target cell is never overwritten; the placement is
			// abandoned.
			if(grid[x,z].CompareTag("Player") || player.endPoint == locations[x,z])
			{
				if(tempWarn != null) Destroy(tempWarn);
				yield break;
			}
			
			if(killBlock)
			{
				Destroy(grid[x,z]);
			} //end destroy block
			
			else
			{
				// The retry draws a new cell and a new colour code from 0 to colors but keeps
				// badBlockSet. A hazard or bomb code is therefore not carried over, and secondLook
				// stops a further retry.
				if(findBlockSpot && !secondLook)
				{
					Destroy(tempWarn);
					StartCoroutine(BlockPlacement(Mathf.RoundToInt(Random.Range(0.5f, cols+0.5f)), Mathf.RoundToInt(Random.Range(0.5f, rows+0.5f)), Mathf.RoundToInt(Random.Range(-0.5f, colors+0.5f)), true, badBlockSet));
					yield break;
				}
				
				else
				{
					Destroy(tempWarn);
					yield break;
				}
			}
		} //end check if something is there to destroy
		
		Destroy(tempWarn); //this is a null if above destroy was not used
		
		// After the round has ended, nothing is placed, though an occupant may already have been
		// destroyed.
		if(gameOver || levelFinished)
		{
			yield break;
		}
		
		// Colour code n takes packed slot tempCube[n-1], so with only blue and brown active, code
		// 1 is blue and code 2 is brown.
		switch(colorOverride)
		{
			case 0:
			grid[x,z] = null;
			break;
			
			case 1:
			grid[x,z] = Instantiate(tempCube[0], locations[x,z], tempCube[0].transform.rotation) as GameObject;
			break;
			
			case 2:
			grid[x,z] = Instantiate(tempCube[1], locations[x,z], tempCube[1].transform.rotation) as GameObject;
			break;
			
			case 3:
			grid[x,z] = Instantiate(tempCube[2], locations[x,z], tempCube[2].transform.rotation) as GameObject;
			break;
			
			case 4:
			grid[x,z] = Instantiate(tempCube[3], locations[x,z], tempCube[3].transform.rotation) as GameObject;
			break;
			
			case 5:
			grid[x,z] = Instantiate(tempCube[4], locations[x,z], tempCube[4].transform.rotation) as GameObject;
			break;
			
			case 6:
			tempLoad = bomb;
			grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
			break;
			
			// Hazard placements raise the placed counts that the caps in CreateBlock and
			// TriggerBlocks test.
			case 7:
			tempLoad = cube[6];
			grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
			explodeNum+=1;
			badNum+=1;
			
			if(bossChar != null)
			{
				if(bossChar.gameObject.active)
				{
					bossChar.SendMessage("PlayAttack");
				}
				
				grid[x,z].SendMessage("BossSpawn", bossChar.spawnLoc);
			}
			break;
			
			case 8:
			tempLoad = cube[7];
			grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
			impNum+=1;
			badNum+=1;
			
			if(bossChar != null)
			{
				if(bossChar.gameObject.active)
				{
					bossChar.SendMessage("PlayAttack");
				}
				
				grid[x,z].SendMessage("BossSpawn", bossChar.spawnLoc);
			}
			break;
			
			case 9:
			tempLoad = cube[8];
			grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
			blackHoleNum+=1;
			badNum+=1;
			
			if(bossChar != null)
			{
				if(bossChar.gameObject.active)
				{
					bossChar.SendMessage("PlayAttack");
				}
				
				grid[x,z].SendMessage("BossSpawn", bossChar.spawnLoc);
			}
			break;
			
			case 10:
			tempLoad = cube[5];
			grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
			break;
		}
		
		// A modifier is applied and counted only when a Cube-tagged block was placed; a modifier
		// chosen with a hazard or bomb has no effect.
		if(grid[x,z] != null)
		{
			if(grid[x,z].CompareTag("Cube"))
			{
				switch(badBlockSet)
				{
					case 1:
					grid[x,z].SendMessage("NegativeNonmove");
					moveAdd+=1;
					badAdd+=1;
					break;
					
					case 2:
					grid[x,z].SendMessage("NegativeHard");
					hardAdd+=1;
					badAdd+=1;
					break;
					
					case 3:
					grid[x,z].SendMessage("NegativeExploder");
					explodeAdd+=1;
					badAdd+=1;
					break;
				}
			}
			
			// Every placed block receives Inside; a block without a receiver is ignored.
			grid[x,z].SendMessage("Inside", SendMessageOptions.DontRequireReceiver);
		} //end send message
	} //end triggered block placement
	
	/// <summary>
	/// Places a starting block only into an empty cell, using the layout code table, which differs
	/// from BlockPlacement's. Codes 1 to 5 are fixed colours from cube[] rather than packed slots,
	/// 6 is the evil block and 7 to 9 the hazards, with no counters raised. Codes of 10 and above
	/// combine a colour and a modifier. An inactive colour or kind leaves the cell empty.
	/// </summary>
	IEnumerator BlockPlacementStart(int x, int z, int colorOverride)
	{		
		if(grid[x,z] == null)
		{
			if(colorOverride < 10)
			{
				switch(colorOverride)
				{
					case 0:
					grid[x,z] = null;
					break;
					
					case 1:
					if(redActive)
					{
						tempLoad = cube[0];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 2:
					if(blueActive)
					{
						tempLoad = cube[1];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 3:
					if(greenActive)
					{
						tempLoad = cube[2];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 4:
					if(whiteActive)
					{
						tempLoad = cube[3];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 5:
					if(brownActive)
					{
						tempLoad = cube[4];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 6:
					if(badEvilActive)
					{
						tempLoad = cube[5];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 7:
					if(badExplode2Active)
					{
						tempLoad = cube[6];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 8:
					if(badImpActive)
					{
						tempLoad = cube[7];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 9:
					if(badHoleActive)
					{
						tempLoad = cube[8];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					default:
					break;
				}
			} //end Cube Starts
			
			else
			{
				// The tens digit picks the colour: 23 gives blue from cube[1], then the ones digit
				// 3 sends PositiveNuke if goodNukeActive is set.
				int colorTemp = colorOverride;
				
				colorTemp = colorTemp/10;
				
				switch(colorTemp)
				{
					case 0:
					grid[x,z] = null;
					break;
					
					case 1:
					if(redActive)
					{
						tempLoad = cube[0];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 2:
					if(blueActive)
					{
						tempLoad = cube[1];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 3:
					if(greenActive)
					{
						tempLoad = cube[2];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 4:
					if(whiteActive)
					{
						tempLoad = cube[3];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
					
					case 5:
					if(brownActive)
					{
						tempLoad = cube[4];
						grid[x,z] = Instantiate(tempLoad, locations[x,z], tempLoad.transform.rotation) as GameObject;
					}
					break;
				}
				
				colorTemp = colorOverride%10;
				
				// Ones digits 1 to 6 send positive modifiers and 7 to 9 negative ones, each only
				// if its flag is set; 0 sets the grid entry to null.
				switch(colorTemp)
				{
					case 0:
					grid[x,z] = null;
					break;
					
					case 1:
					if(goodSpawnActive)
					{
						grid[x,z].SendMessage("PositiveSpawn");
					}
					break;
					
					case 2:
					if(goodSpeedActive)
					{
						grid[x,z].SendMessage("PositiveSpeed");
					}
					break;
					
					case 3:
					if(goodNukeActive)
					{
						grid[x,z].SendMessage("PositiveNuke");
					}
					break;
					
					case 4:
					if(goodGemActive)
					{
						grid[x,z].SendMessage("PositiveGems");
					}
					break;
					
					case 5:
					if(goodTimeActive)
					{
						grid[x,z].SendMessage("PositiveTime");
					}
					break;
					
					case 6:
					if(goodScoreActive)
					{
						grid[x,z].SendMessage("PositiveScore");
					}
					break;
					
					case 7:
					if(badNoMoveActive)
					{
						grid[x,z].SendMessage("NegativeNonmove");
					}
					break;
					
					case 8:
					if(badHardActive)
					{
						grid[x,z].SendMessage("NegativeHard");
					}
					break;
					
					case 9:
					if(badExplode1Active)
					{
						grid[x,z].SendMessage("NegativeExploder");
					}
					break;
					
					default:
					break;
				}
			} //end compound block
		} //end block empty
		
		yield break;
	} //end block placement start
	
	/// <summary>
	/// Ends the round as a loss. It clears the grid, stops all scheduled calls, sets gameOver and
	/// hands the outcome to the player and boss.
	/// </summary>
	public void GameOver()
	{
		if(GameObject.FindWithTag("Player") != null)
		{
			player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		}
		
		audioMgr.Off();
		// Destroys every grid object except the player and CubeBad blocks whose ColorCheck value
		// is 6.
		foreach(GameObject t in grid)
		{
			if(t != null && !t.CompareTag("Player"))
			{
				if(!(t.CompareTag("CubeBad") && ColorCheck(t) == 6))
				{
					Destroy(t);
				}
			}
		} //end destroy blocks loop
		
		gameOver = true;
		CancelInvoke();
		
		if(bossChar != null)
		{
			if(bossChar.gameObject.active)
			{
				bossChar.SendMessage("PlayWin");
			}
		}
		
		// A -1 run ends through the player's victory sequence, any other round through the loss
		// sequence.
		if(sceneID == -1) //Temp
		{
			player.StartCoroutine(player.Victory());
		}
		
		else
		{
			player.StartCoroutine(player.Lose());
		}
		
		player.enabled = false;
	} //end game over
	
	/// <summary>
	/// Ends the round as a win. It keeps Player and Boss objects, disables this component, which
	/// stops Update and OnGUI, and makes the boss play its loss.
	/// </summary>
	public void Victory()
	{
		levelFinished = true;
		
		if(GameObject.FindWithTag("Player") != null)
		{
			player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		}
		
		audioMgr.Off();
		foreach(GameObject t in grid)
		{
			if(t != null && !t.CompareTag("Player") && !t.CompareTag("Boss"))
			{
				if(!(t.CompareTag("CubeBad") && ColorCheck(t) == 6))
				{
					Destroy(t);
				}
			}
		} //end destroy blocks loop
		
		enabled = false;
		CancelInvoke();
		
		if(bossChar != null)
		{
			if(bossChar.gameObject.active)
			{
				bossChar.SendMessage("PlayLose");
			}
		}
		
		player.StartCoroutine(player.Victory());
		player.enabled = false;
	} //end victory
	
	/// <summary>
	/// Same steps as GameOver, called by Progress on the free version. It sets gameOver, makes the
	/// boss play its win and plays the player's victory only in a -1 run.
	/// </summary>
	public void VictoryFree()
	{
		if(GameObject.FindWithTag("Player") != null)
		{
			player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		}
		
		audioMgr.Off();
		foreach(GameObject t in grid)
		{
			if(t != null && !t.CompareTag("Player"))
			{
				if(!(t.CompareTag("CubeBad") && ColorCheck(t) == 6))
				{
					Destroy(t);
				}
			}
		} //end destroy blocks loop
		
		gameOver = true;
		CancelInvoke();
		
		if(bossChar != null)
		{
			if(bossChar.gameObject.active)
			{
				bossChar.SendMessage("PlayWin");
			}
		}
		
		if(sceneID == -1) //Temp
		{
			player.StartCoroutine(player.Victory());
		}
		
		else
		{
			player.StartCoroutine(player.Lose());
		}
		
		player.enabled = false;
	} //end victory free
	
	/// <summary>
	/// After killDelay seconds, runs the same steps as Victory unless levelFinished is already set,
	/// so it never repeats a finish.
	/// </summary>
	public IEnumerator VictoryKill(int killDelay)
	{
		yield return new WaitForSeconds(killDelay);
		
		if(!levelFinished)
		{
			levelFinished = true;
			
			if(GameObject.FindWithTag("Player") != null)
			{
				player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
			}
			
			audioMgr.Off();
			foreach(GameObject t in grid)
			{
				if(t != null && !t.CompareTag("Player") && !t.CompareTag("Boss"))
				{
					if(!(t.CompareTag("CubeBad") && ColorCheck(t) == 6))
					{
						Destroy(t);
					}
				}
			} //end destroy blocks loop
			
			enabled = false;
			CancelInvoke();
			
			if(bossChar != null)
			{
				if(bossChar.gameObject.active)
				{
					bossChar.SendMessage("PlayLose");
				}
			}
			
			player.StartCoroutine(player.Victory());
			player.enabled = false;
		}
	} //end victory kill
	
	/// <summary>
	/// Loads the scene named in nextLevel, which Awake took from the scene table.
	/// </summary>
	public void LoadNextLevel()
	{
		Application.LoadLevel(nextLevel);
	} //link to next level
	
	/// <summary>
	/// Restarts the per-second mana regeneration after a CancelInvoke. Unlike AttributeLoad, it
	/// grants no starting mana again.
	/// </summary>
	public void ManaStart()
	{
		if(attributeLevel6 >= 1)
		{
			InvokeRepeating("ManaRegen", 0, 1);
		}
	} //mana regen start
	
	
	/// <summary>
	/// Returns the color field of the block's CubeObject; the block must carry that component.
	/// </summary>
	public int ColorCheck(GameObject tempBlock)
	{
		int returnColor = 0;
		
		CubeObject tempCubeObject = tempBlock.GetComponent<CubeObject>();
		returnColor = tempCubeObject.color;
		
		return returnColor;
	} //end color check
	
	/// <summary>
	/// For time seconds, speeds up or slows down spawning by scaling the row and trigger intervals
	/// by delay, so 0.5 with a saved delay of 4 fires sides every 2 s. It then restores the normal
	/// schedule.
	/// </summary>
	public IEnumerator SpawnDelay(float delay, float time)
	{
		if(spawnTime)
		{
			wait1+= time;
			yield break;
		}
		
		spawnTime = true;
		wait1 = Time.time + time;
		// CancelInvoke stops every scheduled call, including ManaRegen, CubeSize and TriggerBomb.
		// TriggerBomb returns only through TriggerStart at the end, which runs only when trigSpawn
		// is set.
		CancelInvoke();
		
		if(rowSpawn > 0)
		{
			delayCounter = tempDelay*delay;
			CubeStart(rowSpawn);
		}
		
		if(trigSpawn)
		{
			InvokeRepeating("TriggerBlocks", (trigTime*delay)-triggerTimer, (trigTime*delay));
		}
		
		ManaStart();
		
		// Polls each frame rather than waiting a fixed time, so calls made meanwhile can extend
		// wait1.
		while(Time.time < wait1)
		{
			yield return null;
		}
		
		CancelInvoke();
		
		if(rowSpawn > 0)
		{
			delayCounter = tempDelay;
			CubeStart(rowSpawn);
		}
		
		if(trigSpawn)
		{
			TriggerStart();
		}
		
		ManaStart();
		
		spawnTime = false;
	} //end spawn delay
	
	/// <summary>
	/// This freezes all scheduled spawning for the given time and then restarts it. The deadline
	/// moves back by time when the freeze starts, so the clock loses nothing and cannot run out
	/// during it. Overlapping calls extend the freeze and the deadline.
	/// </summary>
	public IEnumerator TimeStop(float time)
	{
		if(stopTime)
		{
			wait2+= time;
			timer+= time;
			yield break;
		}
		
		stopTime = true;
		wait2 = Time.time + time;
		timer+= time;
		// Every invoke stops, and the side and trigger timers stand still because Update counts
		// only scheduled methods; the restart below resumes each cycle where it paused.
		CancelInvoke();
		
		while(Time.time < wait2)
		{
			yield return null;
		}
		
		// Rows restart only if a side had fired before, and at the saved tempDelay.
		if(rowSpawn > 0)
		{
			delayCounter = tempDelay;
			CubeStart(rowSpawn);
		}
		
		if(trigSpawn)
		{
			TriggerStart();
		}
		
		ManaStart();
		
		stopTime = false;
	} //end time stop
	
	/// <summary>
	/// Moves the deadline later by time seconds.
	/// </summary>
	public void AddTime(float time)
	{
		timer+= time;
	}
	
	/// <summary>
	/// Multiplies gem scores and gem times by score for time seconds, then divides them back.
	/// Scores are truncated to whole numbers at each step; with a factor of 2, 300 becomes 600 and
	/// returns to 300.
	/// </summary>
	public IEnumerator PointsFrenzy(float score, float time)
	{
		if(gemFrenzy)
		{
			wait3+= time;
			yield break;
		}
		
		gemFrenzy = true;
		wait3 = Time.time + time;
		
		gemScoreSmall = (int)(gemScoreSmall*score);
		gemScoreMedium = (int)(gemScoreMedium*score);
		gemScoreLarge = (int)(gemScoreLarge*score);
		
		gemTimeSmall*= score;
		gemTimeMedium*= score;
		gemTimeLarge*= score;
		
		while(Time.time < wait3)
		{
			yield return null;
		}
		
		gemScoreSmall = (int)(gemScoreSmall/score);
		gemScoreMedium = (int)(gemScoreMedium/score);
		gemScoreLarge = (int)(gemScoreLarge/score);
		
		gemTimeSmall/= score;
		gemTimeMedium/= score;
		gemTimeLarge/= score;
		
		gemFrenzy = false;
	} //end score multiplication
	
	/// <summary>
	/// Sends Nuked to up to amount Cube-tagged blocks of blockColor: the last one gets 0 and the
	/// others 1. With amount 3 and five matches, two get 1, the third gets 0 and the rest are
	/// untouched; with fewer matches than amount, none gets 0.
	/// </summary>
	public void Nuke(int blockColor, int amount)
	{
		GameObject[] cubes = null;
		int nukeCounter = 0;
			
		//Everything with this tag.
		cubes = GameObject.FindGameObjectsWithTag("Cube");
					
		foreach(GameObject block in cubes)
		{
			if(nukeCounter < amount)
			{
				if(ColorCheck(block)==blockColor)
				{
					nukeCounter += 1;
								
					//Blow up the last and quit.
					if(nukeCounter == amount)
					{
						block.SendMessage("Nuked", (object)0);
					}
					else
					{
						block.SendMessage("Nuked", 1);
					}
				}
			}
		}
	} //end nuke
	
	public void AttributeLoad()
	{
		// Because attributeLevel1 is set to 1 just before the switch, the switch sets maxBombs to
		// 3 whatever level was loaded; GridSetup may still replace it in a menu round.
		attributeLevel1 = 1;
		
		switch(attributeLevel1)
		{
			case 1:
			maxBombs = 3;
			break;
			
			case 2:
			maxBombs = 4;
			break;
			
			case 3:
			maxBombs = 5;
			break;
			
			case 4:
			maxBombs = 6;
			break;
				
			case 5:
			maxBombs = 8;
			break;
			
			case 6:
			maxBombs = 9;
			break;
		}
		
		// Level n gives a recharge of 0.2 + 0.1n, so level 3 gives 0.5; level 0 leaves the current
		// value.
		switch(attributeLevel2)
		{
			case 1:
			bombRecharge = 0.3f;
			break;
			
			case 2:
			bombRecharge = 0.4f;
			break;
			
			case 3:
			bombRecharge = 0.5f;
			break;
			
			case 4:
			bombRecharge = 0.6f;
			break;
			
			case 5:
			bombRecharge = 0.7f;
			break;
			
			case 6:
			bombRecharge = 0.8f;
			break;
		}
		
		// Level n multiplies speed by 1 + 0.15n, so level 2 turns 5 into 6.5; level 0 leaves it
		// unchanged.
		switch(attributeLevel3)
		{
			case 1:
			charSpeed*= 1.15f;
			break;
			
			case 2:
			charSpeed*= 1.3f;
			break;
			
			case 3:
			charSpeed*= 1.45f;
			break;
			
			case 4:
			charSpeed*= 1.6f;
			break;
			
			case 5:
			charSpeed*= 1.75f;
			break;
			
			case 6:
			charSpeed*= 1.9f;
			break;
		}
		
		// Any level from 1 starts regeneration once a second. Levels 2 and 3 also grant 15 to each
		// pool, 4 grants 30 and 5 and 6 grant 40, followed by a GemGrabbed refresh.
		switch(attributeLevel6)
		{
			case 1:
				InvokeRepeating("ManaRegen", 0, 1);
				break;
				
			case 2:
				mana1+= 15;
				mana2+= 15;
				mana3+= 15;
				touchController.GemGrabbed();
				InvokeRepeating("ManaRegen", 0, 1);
				break;
				
			case 3:
				mana1+= 15;
				mana2+= 15;
				mana3+= 15;
				touchController.GemGrabbed();
				InvokeRepeating("ManaRegen", 0, 1);
				break;
				
			case 4:
				mana1+= 30;
				mana2+= 30;
				mana3+= 30;
				touchController.GemGrabbed();
				InvokeRepeating("ManaRegen", 0, 1);
				break;
				
			case 5:
				mana1+= 40;
				mana2+= 40;
				mana3+= 40;
				touchController.GemGrabbed();
				InvokeRepeating("ManaRegen", 0, 1);
				break;
			
			case 6:
				mana1+= 40;
				mana2+= 40;
				mana3+= 40;
				touchController.GemGrabbed();
				InvokeRepeating("ManaRegen", 0, 1);
				break;
		}
	}
	
	/// <summary>
	/// Adds 3 to each pool per call at level 6 or more, 2 at 3 to 5 and 1 at 1 or 2, then refreshes
	/// through GemGrabbed. At level 4, an empty pool reaches the Update clamp of 100 after 50
	/// calls.
	/// </summary>
	public void ManaRegen()
	{
		if(attributeLevel6 >= 6)
		{
			mana1+=3;
			mana2+=3;
			mana3+=3;
		}
		
		else if(attributeLevel6 >= 3)
		{
			mana1+=2;
			mana2+=2;
			mana3+=2;
		}
		
		else if(attributeLevel6 >= 1)
		{
			mana1+=1;
			mana2+=1;
			mana3+=1;
		}
		
		touchController.GemGrabbed();
	} //end mana regen
	
	/// <summary>
	/// Spawns a gem label at loc for size 1, 2 or 3, showing the gem score and, by mode, a mana or
	/// time figure. Any other size leaves labelChild null before SendMessage.
	/// </summary>
	public void GemLabel(int size, Transform loc, int color)
	{
		string scoreSpawn = null;
		string manaSpawn = null;
		
		GameObject label = null;
		GameObject labelChild = null;
		
		if(size == 1) //small
		{
			// In score crunch, colours 1, 2 and 5 report mana through ManaLabel, and 3 and 4
			// report none. The label itself then gets NoMana, so the figure reaches the player
			// only through ManaLabel.
			if(scoreCrunch)
			{
				switch(color)
				{
					case 1:
					manaSpawn = mana1RegenSmall.ToString();
					touchController.ManaLabel(mana1RegenSmall, color);
					break;
					
					case 2:
					manaSpawn = mana2RegenSmall.ToString();
					touchController.ManaLabel(mana2RegenSmall, color);
					break;
					
					case 3:
					case 4:
					break;
					
					case 5:
					manaSpawn = mana3RegenSmall.ToString();
					touchController.ManaLabel(mana3RegenSmall, color);
					break;
				}
			}
			
			else if(survival)
			{
				manaSpawn = gemTimeSmall.ToString();
			}
			
			scoreSpawn = gemScoreSmall.ToString();
			
			label = gemLabelPrefab;
			labelChild = Instantiate(label, loc.position, loc.rotation) as GameObject;
		}
		
		else if(size == 2) //medium
		{
			if(scoreCrunch)
			{
				switch(color)
				{
					case 1:
					manaSpawn = mana1RegenMedium.ToString();
					touchController.ManaLabel(mana1RegenMedium, color);
					break;
					
					case 2:
					manaSpawn = mana2RegenMedium.ToString();
					touchController.ManaLabel(mana2RegenMedium, color);
					break;
					
					case 3:
					case 4:
					break;
					
					case 5:
					manaSpawn = mana3RegenMedium.ToString();
					touchController.ManaLabel(mana3RegenMedium, color);
					break;
				}
			}
			
			else if(survival)
			{
				manaSpawn = gemTimeMedium.ToString();
			}
			
			scoreSpawn = gemScoreMedium.ToString();
			
			label = gemLabelPrefab;
			labelChild = Instantiate(label, loc.position, loc.rotation) as GameObject;
		}
		
		else if(size == 3) //big
		{
			if(scoreCrunch)
			{
				switch(color)
				{
					case 1:
					manaSpawn = mana1RegenLarge.ToString();
					touchController.ManaLabel(mana1RegenLarge, color);
					break;
					
					case 2:
					manaSpawn = mana2RegenLarge.ToString();
					touchController.ManaLabel(mana2RegenLarge, color);
					break;
					
					case 3:
					case 4:
					break;
					
					case 5:
					manaSpawn = mana3RegenLarge.ToString();
					touchController.ManaLabel(mana3RegenLarge, color);
					break;
				}
			}
			
			else if(survival)
			{
				manaSpawn = gemTimeLarge.ToString();
			}
			
			scoreSpawn = gemScoreLarge.ToString();
			
			label = gemLabelPrefab;
			labelChild = Instantiate(label, loc.position, loc.rotation) as GameObject;
		}
		
		// Outside survival and score crunch, manaSpawn stays null, and SetMana receives null
		// unless the mode sends NoMana.
		labelChild.SendMessage("SetText", scoreSpawn);
		
		if(timeCrunch || timeAttack || scoreCrunch)
		{
			labelChild.SendMessage("NoMana");
		}
		
		else
		{
			labelChild.SendMessage("SetMana", manaSpawn);
		}
	} //end gem label
	
	/// <summary>
	/// Advances one stage. It adds the time gain to the deadline, then either ends a free run,
	/// repeats the last stage's targets or loads the next stage's settings and rebuilds the spawn
	/// schedule.
	/// </summary>
	public void Progress()
	{
		if(survival)
		{
			// In survival only the tenth-stage bonus below can add time.
			timeGain = 0;
		}
		
		// Every tenth stage (10, 20 and so on), outside time crunch, adds 10 s to the gain and
		// shows the bonus.
		if(currentStage%10 == 0 && !timeCrunch)
		{
			timeGain+=10; //chain text only comes up if chain % 10 =  0 or timeCrunch
			touchController.BonusTen();
		}
		
		if(!timeCrunch)
		{
			timer+= timeGain;
			timeBonus = (int)(timeBonus + timeGain); //Just allow the timer to refill at the very end for less hassle
		}
		
		if(freeVer && currentStage >= 10)
		{
			currentStage++;
			VictoryFree();
		}
		
		else if(currentStage >= challengeMgr.pointsToNextLevel.Length)
		{
			//fourth AKA max
			pointsToNextLevel+= challengeMgr.pointsToNextLevel[challengeMgr.pointsToNextLevel.Length-1];
			// Beyond the table, every further stage repeats its last entry: the threshold grows by
			// that entry's points and timeGain takes its value, while spawn settings stay as they
			// are and spawning keeps running.
			timeGain = challengeMgr.timeGain[challengeMgr.pointsToNextLevel.Length-1];
			
			currentStage++;
		}
		
		else
		{
			// Only the row, trigger and bomb schedules are cancelled; ManaRegen and CubeSize keep
			// running.
			CancelInvoke("AddRowL");
			CancelInvoke("AddRowR");
			CancelInvoke("AddRowB");
			CancelInvoke("AddRowT");
			
			CancelInvoke("TriggerBlocks");
			CancelInvoke("TriggerBomb");
			
			// The threshold is cumulative: 1000 plus an entry of 1500 makes the next target a
			// total score of 2500.
			pointsToNextLevel+= challengeMgr.pointsToNextLevel[currentStage]; //current is 1 ahead
			timeGain = challengeMgr.timeGain[currentStage];
			charSpeed = challengeMgr.charSpeed[currentStage];
			
			redActive = challengeMgr.redActive[currentStage];
			blueActive = challengeMgr.blueActive[currentStage];
			brownActive = challengeMgr.brownActive[currentStage];
			
			delayCounter = challengeMgr.delayCounter[currentStage];
			up_side = challengeMgr.up_side[currentStage];
			right_side = challengeMgr.right_side[currentStage];
			down_side = challengeMgr.down_side[currentStage];
			left_side = challengeMgr.left_side[currentStage];
			
			trigSpawn = challengeMgr.trigSpawn[currentStage];
			trigNum = challengeMgr.trigNum[currentStage];
			trigTime = challengeMgr.trigTime[currentStage];
			trigColor = challengeMgr.trigColor[currentStage];
			killBlock = challengeMgr.killBlock[currentStage];
			findBlockSpot = challengeMgr.findBlockSpot[currentStage];
			
			countDownTime = (int)challengeMgr.countDownTime[currentStage];
			bombAddTime = challengeMgr.bombAddTime[currentStage];
			bombPercentage = (int)challengeMgr.bombPercentage[currentStage];
			bombRecharge = challengeMgr.bombRecharge[currentStage];
			
			gemTimeSmall = challengeMgr.gemTimeSmall[currentStage];
			gemTimeMedium = challengeMgr.gemTimeMedium[currentStage];
			gemTimeLarge = challengeMgr.gemTimeLarge[currentStage];
			gemBombSmall = challengeMgr.gemBombSmall[currentStage];
			gemBombMedium = challengeMgr.gemBombMedium[currentStage];
			gemBombLarge = challengeMgr.gemBombLarge[currentStage];
			gemVanish = challengeMgr.gemVanish[currentStage];
			
			badNoMovePercentage = challengeMgr.badNoMovePct[currentStage];
			badHardPercentage = challengeMgr.badHardPct[currentStage];
			badExplode1Percentage = challengeMgr.badExplode1Pct[currentStage];
			badImpPercentage = challengeMgr.badImpPct[currentStage];
			badExplode2Percentage = challengeMgr.badExplode2Pct[currentStage];
			badHolePercentage = challengeMgr.badHolePct[currentStage];
			
			badExplodeMin = challengeMgr.badExplodeMin[currentStage];
			badExplodeMax = challengeMgr.badExplodeMax[currentStage];
			badHoleStepDelay = challengeMgr.badHoleStepDelay[currentStage];
			badHoleStepAmount = challengeMgr.badHoleStepAmount[currentStage];
			badImpMoveWaitMin = challengeMgr.badImpMoveWaitMin[currentStage];
			badImpMoveWaitMax = challengeMgr.badImpMoveWaitMax[currentStage];
			badImpMoveAmountMin = challengeMgr.badImpMoveAmountMin[currentStage];
			badImpMoveAmountMax = challengeMgr.badImpMoveAmountMax[currentStage];
			badImpLifetime = challengeMgr.badImpLifetime[currentStage];
		
			// As in GridSetup, each kind is active exactly when its percentage is above zero.
			if(badNoMovePercentage > 0)
			{
				badNoMoveActive = true;
			}

			else
			{
				badNoMoveActive = false;
			}
			
			if(badHardPercentage > 0)
			{
				badHardActive = true;
			}

			else
			{
				badHardActive = false;
			}
			
			if(badExplode1Percentage > 0)
			{
				badExplode1Active = true;
			}

			else
			{
				badExplode1Active = false;
			}
			
			if(badExplode2Percentage > 0)
			{
				badExplode2Active = true;
			}

			else
			{
				badExplode2Active = false;
			}
			
			if(badImpPercentage > 0)
			{
				badImpActive = true;
			}

			else
			{
				badImpActive = false;
			}
			
			if(badHolePercentage > 0)
			{
				badHoleActive = true;
			}

			else
			{
				badHoleActive = false;
			}
			
			// Brown sets 3 colours and blue 2; with neither, colors keeps its value before
			// ColorSetup repacks the slots.
			if(brownActive)
			{
				colors = 3;
			}
			
			else if(blueActive)
			{
				colors = 2;
			}
			
			ColorSetup();
			
			// With rowSpawn above 0, CubeStart replaces this side with the one after the side that
			// last fired.
			if(up_side)
			{
				CubeStart(1);
			}

			else if(left_side)
			{
				CubeStart(2);
			}

			else if(down_side)
			{
				CubeStart(3);
			}

			else if(right_side)
			{
				CubeStart(4);
			}
			
			// Lanes of sides that are now inactive sink their waiting blocks.
			if(!up_side)
			{
				ClearSide(1);
			}

			if(!left_side)
			{
				ClearSide(2);
			}
			
			if(!down_side)
			{
				ClearSide(3);
			}
			
			if(!right_side)
			{
				ClearSide(4);
			}
			
			// TriggerStart schedules TriggerBlocks whether or not trigSpawn is set, and bombs in
			// survival.
			TriggerStart();
			
			currentStage++;
		}
	} //end progress
	
	public void Progression()
	{
	} //end gradual progression
}
