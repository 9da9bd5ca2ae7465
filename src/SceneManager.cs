/*
 * Loads per-level tuning tables from text data and keeps them alive across scene changes. In Awake
 * the component loads fifteen comma-separated text assets from Resources, named by textPaths in a
 * fixed order, and turns each file into parallel arrays: row i of a file becomes element i of
 * every array filled from that file, and each column's position is fixed in the parser for that
 * file. Each file is sized and filled on its own, so arrays fed by different files can differ in
 * length. The parsed values exist only as public fields, and they hold parsed data only after
 * Awake has run.
 */
using UnityEngine;
using System.Globalization;

// This script for holding all parameters in the scene, but without any easy accesss

[System.Serializable]
public class SceneManager : MonoBehaviour {

	// Scene load
	public int deviceNum;
	/// <summary>
	/// Resource paths of the fifteen data files, read by index 0 to 14 in Awake; the index decides
	/// which parser reads which file, so reordering entries feeds one file's columns to another
	/// section's parser. Fewer than fifteen entries throw IndexOutOfRangeException in the load
	/// block, before any array is filled.
	/// </summary>
	public string[] textPaths;
	/// <summary>
	/// Replaced in Awake with one entry per line of the scene list file at textPaths[0]. The lines
	/// are kept as raw strings, so with CRLF line endings every entry except the last keeps its
	/// trailing carriage return.
	/// </summary>
	public	string[] allScenes;
	public string[] activeTypes;
	/// <summary>
	/// allRows and allCols come from the two columns of each rows/cols line; a line "8,6" gives
	/// allRows[i] = 8 and allCols[i] = 6.
	/// </summary>
	public int[] allRows;
	public int[] allCols;
	/// <summary>
	/// rows and cols, like deviceNum and activeTypes, are never assigned in this class and keep
	/// whatever value was serialized.
	/// </summary>
	public int rows;
	public int cols;

	// Gem States
	public bool[] redActive;
	/// <summary>
	/// The five colour flags are columns 0 to 4 of each gem states line, in the order red, blue,
	/// green, white, brown.
	/// </summary>
	public bool[] blueActive;
	public bool[] greenActive;
	public bool[] whiteActive;
	public bool[] brownActive;

	// Good States
	public bool[] goodSpawnActive;
	/// <summary>
	/// The ten good flags are columns 0 to 9 of each pickups line, in declaration order from
	/// goodSpawnActive to goodAreaBombActive.
	/// </summary>
	public bool[] goodSpeedActive;
	public bool[] goodNukeActive;
	public bool[] goodGemActive;
	public bool[] goodTimeActive;
	public bool[] goodScoreActive;
	public bool[] goodManaActive;
	public bool[] goodColorActive;
	public bool[] goodLineActive;
	public bool[] goodAreaBombActive;

	// Good Freq
	public float[] freqMin;
	/// <summary>
	/// freqMin, freqMid and freqMax are columns 10 to 12 of the pickups file.
	/// </summary>
	public float[] freqMid;
	public float[] freqMax;

	// Bad States
	public bool[] badEvilActive;
	public bool[] badNoMoveActive;
	public bool[] badHardActive;
	public bool[] badExplode1Active;
	public bool[] badExplode2Active;
	public bool[] badImpActive;
	public bool[] badHoleActive;
	public bool[] badDirectionalActive;
	public bool[] badLineActive;
	public bool[] badSquareActive;

	// Bad Percentage
	public float[] badEvilPct;
	/// <summary>
	/// Each percentage is read from the column right after its matching active flag, so the bad
	/// file alternates flag and percentage through columns 0 to 19, evil first and square last.
	/// </summary>
	public float[] badNoMovePct;
	public float[] badHardPct;
	public float[] badExplode1Pct;
	public float[] badExplode2Pct;
	public float[] badImpPct;
	public float[] badHolePct;
	public float[] badDirectionalPct;
	public float[] badLinePct;
	public float[] badSquarePct;
	public float[] badExplodeMin;
	public float[] badExplodeMax;
	public float[] badHoleStepDelay;
	/// <summary>
	/// The hole step delay (column 22) is a float but the step amount (column 23) is an int, so a
	/// value such as 2.5 in column 23 throws FormatException.
	/// </summary>
	public int[] badHoleStepAmount;
	public float[] badImpMoveWaitMin;
	public float[] badImpMoveWaitMax;
	public int[] badImpMoveAmountMin;
	public int[] badImpMoveAmountMax;
	public int[] badImpLifetime;

	// Bomb vars
	public int[] bombPercentage;
	/// <summary>
	/// The bomb fields are the four columns of each bomb line; "25,3,5,2.5" gives bombPercentage
	/// 25, bombCount 3, maxBombs 5 and bombRecharge 2.5.
	/// </summary>
	public int[] bombCount;
	public int[] maxBombs;
	public float[] bombRecharge;

	// Up to Next
	public bool[] up_side;
	/// <summary>
	/// The four side flags and avalanche are columns 0 to 4 of each line of the sides file at
	/// textPaths[5].
	/// </summary>
	public bool[] right_side;
	public bool[] down_side;
	public bool[] left_side;
	public bool[] avalanche;
	// Gem Vars
	public int[] gemScoreSmall;
	public int[] gemScoreMedium;
	public int[] gemScoreLarge;
	public float[] gemTimeSmall;
	public float[] gemTimeMedium;
	public float[] gemTimeLarge;
	public float[] gemVanish;

	/// <summary>
	/// The nine mana regen values are columns 7 to 15 of the gem score file, grouped per mana
	/// number as S, M, L: mana1 takes 7 to 9, mana2 10 to 12 and mana3 13 to 15.
	/// </summary>
	public int[] mana1RegenS;
	public int[] mana1RegenM;
	public int[] mana1RegenL;

	public int[] mana2RegenS;
	public int[] mana2RegenM;
	public int[] mana2RegenL;

	public int[] mana3RegenS;
	public int[] mana3RegenM;
	public int[] mana3RegenL;

	// Difficulty Vars
	public float[] delayCounter;
	public float[] charSpeed;
	/// <summary>
	/// timer is column 2 of the difficulty file; timer2 and timer3 come from the separate layer
	/// files.
	/// </summary>
	public float[] timer;
	public bool[] countDownAllowed;
	public int[] countDownTime;
	public int[] gameMode;
	public int[] levelMesh;
	public bool[] storyLevel;

	/// <summary>
	/// Column 9 of the difficulty file, the last column read there.
	/// </summary>
	public int[] pointsToNextLevel;

	// Trigger Vars
	public bool[] trigSpawn;
	/// <summary>
	/// trigSpawn through instantiateDelay are the eight columns of the triggers file at
	/// textPaths[7], in declaration order.
	/// </summary>
	public int[] trigNum;
	public float[] trigTime;
	public int[] trigColor;
	public bool[] killBlock;
	public bool[] findBlockSpot;
	public bool[] randomStart;
	public float[] instantiateDelay;

	// Pickups
	public int[] spawnMax;
	/// <summary>
	/// The seven pickup maximum counts are columns 13 to 19 of the pickups file, spawnMax first and
	/// goodMax last.
	/// </summary>
	public int[] speedMax;
	public	int[] nukeMax;
	public int[] gemMax;
	public int[] timeMax;
	public int[] scoreMax;
	public int[] goodMax;

	// Bad One-Shot Counts
	public int[] moveAddMax;
	/// <summary>
	/// Columns 29 to 32 of the bad file, in the order move, hard, explode, bad.
	/// </summary>
	public int[] hardAddMax;
	public int[] explodeAddMax;
	public int[] badAddMax;

	// Constant Bad
	public int[] blackHoleMax;
	/// <summary>
	/// Columns 33 to 36 of the bad file, in the order black hole, imp, explode, bad.
	/// </summary>
	public int[] impMax;
	public int[] explodeMax;
	public int[] badMax;

	//Powerups
	public int[,] powerUpUnlock;

	// Layer two extra
	public int[] gemScoreSmall2;
	/// <summary>
	/// The layer two set repeats a subset of the base fields (gem scores, vanish, timer, the three
	/// frequencies, bomb count, max and recharge, points to next level) from its own twelve-column
	/// file at textPaths[11]; gem times, mana regen and bomb percentage have no layer variant.
	/// </summary>
	public int[] gemScoreMedium2;
	public int[] gemScoreLarge2;
	public float[] gemVanish2;
	public float[] timer2;
	public float[] freqMin2;
	public float[] freqMid2;
	public float[] freqMax2;
	public int[] bombCount2;
	public int[] maxBombs2;
	public float[] bombRecharge2;
	public int[] pointsToNextLevel2;

	// Layer three extra
	public int[] gemScoreSmall3;
	/// <summary>
	/// Same twelve-column layout as layer two, read from textPaths[12].
	/// </summary>
	public int[] gemScoreMedium3;
	public int[] gemScoreLarge3;
	public float[] gemVanish3;
	public float[] timer3;
	public float[] freqMin3;
	public float[] freqMid3;
	public float[] freqMax3;
	public int[] bombCount3;
	public int[] maxBombs3;
	public float[] bombRecharge3;
	public int[] pointsToNextLevel3;

	// Layer two extra
	public bool[] badEvilActive2;
	/// <summary>
	/// These fields use exactly the bad file's 37-column layout but are read from textPaths[13]; a
	/// column change has to be made in all three bad parsers to keep them aligned.
	/// </summary>
	public bool[] badNoMoveActive2;
	public bool[] badHardActive2;
	public bool[] badExplode1Active2;
	public bool[] badExplode2Active2;
	public bool[] badImpActive2;
	public bool[] badHoleActive2;
	public bool[] badDirectionalActive2;
	public bool[] badLineActive2;
	public bool[] badSquareActive2;

	// Bad Percentage
	public float[] badEvilPct2;
	public float[] badNoMovePct2;
	public float[] badHardPct2;
	public float[] badExplode1Pct2;
	public float[] badExplode2Pct2;
	public float[] badImpPct2;
	public float[] badHolePct2;
	public float[] badDirectionalPct2;
	public float[] badLinePct2;
	public float[] badSquarePct2;
	public float[] badExplodeMin2;
	public float[] badExplodeMax2;
	public float[] badHoleStepDelay2;
	public int[] badHoleStepAmount2;
	public float[] badImpMoveWaitMin2;
	public float[] badImpMoveWaitMax2;
	public int[] badImpMoveAmountMin2;
	public int[] badImpMoveAmountMax2;
	public int[] badImpLifetime2;

	// Bad One-Shot Counts
	public int[] moveAddMax2;
	public int[] hardAddMax2;
	public int[] explodeAddMax2;
	public int[] badAddMax2;

	// Constant Bad
	public int[] blackHoleMax2;
	public int[] impMax2;
	public int[] explodeMax2;
	public int[] badMax2;

	// Layer three extra
	public bool[] badEvilActive3;
	/// <summary>
	/// Layer three bad fields, same 37-column layout again, read from textPaths[14].
	/// </summary>
	public bool[] badNoMoveActive3;
	public bool[] badHardActive3;
	public bool[] badExplode1Active3;
	public bool[] badExplode2Active3;
	public bool[] badImpActive3;
	public bool[] badHoleActive3;
	public bool[] badDirectionalActive3;
	public bool[] badLineActive3;
	public bool[] badSquareActive3;

	// Bad Percentage
	public float[] badEvilPct3;
	public float[] badNoMovePct3;
	public float[] badHardPct3;
	public float[] badExplode1Pct3;
	public float[] badExplode2Pct3;
	public float[] badImpPct3;
	public float[] badHolePct3;
	public float[] badDirectionalPct3;
	public float[] badLinePct3;
	public float[] badSquarePct3;
	public float[] badExplodeMin3;
	public float[] badExplodeMax3;
	public float[] badHoleStepDelay3;
	public int[] badHoleStepAmount3;
	public float[] badImpMoveWaitMin3;
	public float[] badImpMoveWaitMax3;
	public int[] badImpMoveAmountMin3;
	public int[] badImpMoveAmountMax3;
	public int[] badImpLifetime3;

	// Bad One-Shot Counts
	public int[] moveAddMax3;
	public int[] hardAddMax3;
	public int[] explodeAddMax3;
	public int[] badAddMax3;

	// Constant Bad
	public int[] blackHoleMax3;
	public int[] impMax3;
	public int[] explodeMax3;
	public int[] badMax3;

	/// <summary>
	/// Filled from column 8 of the difficulty file, between storyLevel and pointsToNextLevel.
	/// </summary>
	public int[] musicTrack;
	
	/// <summary>
	/// Runs once when the component is created, before Start. All fifteen assets are loaded first,
	/// then parsed file by file; a throw inside a section leaves that section's new arrays partly
	/// filled with default values and every later section's fields as they were before Awake.
	/// </summary>
	void Awake () {
		// Marks the whole GameObject, not just this component, to survive scene loads, so the
		// parsed arrays outlive the scene that created it. Unity applies this only to root
		// objects. A later scene holding another instance produces a second persistent object with
		// its own parse.
		DontDestroyOnLoad(transform.gameObject);
		// Resources.Load takes a path relative to a Resources folder without file extension; if
		// nothing is found or the asset is not a TextAsset, the as cast yields null and the first
		// .text access in that file's section throws NullReferenceException.
		TextAsset sceneListFile = Resources.Load(textPaths[0]) as TextAsset;
		TextAsset gemStatesFile = Resources.Load(textPaths[1]) as TextAsset;
		TextAsset rowsColsFile = Resources.Load(textPaths[2]) as TextAsset;
		TextAsset bombFile = Resources.Load(textPaths[3]) as TextAsset;
		TextAsset gemScoreFile = Resources.Load(textPaths[4]) as TextAsset;
		TextAsset sidesFile = Resources.Load(textPaths[5]) as TextAsset;
		TextAsset difficultyFile = Resources.Load(textPaths[6]) as TextAsset;
		TextAsset triggersFile = Resources.Load(textPaths[7]) as TextAsset;
		TextAsset pickupsFile = Resources.Load(textPaths[8]) as TextAsset;
		TextAsset badFile = Resources.Load(textPaths[9]) as TextAsset;
		TextAsset unlocksFile = Resources.Load(textPaths[10]) as TextAsset;
		TextAsset layerTwoFile = Resources.Load(textPaths[11]) as TextAsset;
		TextAsset layerThreeFile = Resources.Load(textPaths[12]) as TextAsset;
		TextAsset badTwoFile = Resources.Load(textPaths[13]) as TextAsset;
		TextAsset badThreeFile = Resources.Load(textPaths[14]) as TextAsset;

		// Scene Load
		allScenes = sceneListFile.text.TrimEnd().Split("\n"[0]); // Split out each level

		// GEM STATES
		string[] allGemStates = gemStatesFile.text.TrimEnd().Split("\n"[0]);
		// Every section follows this pattern: TrimEnd strips trailing whitespace so a final
		// newline adds no empty row ("a\nb\n" gives two rows, not three), Split on the newline
		// character gives one string per row, and each array is sized to that row count.
		redActive = new bool[allGemStates.Length];
		blueActive = new bool[allGemStates.Length];
		greenActive = new bool[allGemStates.Length];
		whiteActive = new bool[allGemStates.Length];
		brownActive = new bool[allGemStates.Length];
		// The row index becomes the array index; nothing checks that this file has as many rows as
		// the scene list or any other file.
		for(int current = 0; current < allGemStates.Length; current++){
			string data = allGemStates[current];
			// "\n"[0] and ","[0] index a string to get a single char, which selects the char-array
			// Split overload. An empty row in the middle of a file splits into one empty field,
			// which the first Parse rejects with FormatException.
			string[] curData = data.Split(","[0]); // Split out each level attribute

			// Possible gem types
			redActive[current] = bool.Parse(curData[0]);
			// bool.Parse accepts only true or false in any letter case and ignores surrounding
			// whitespace; 1, 0 or yes throw FormatException. The same whitespace rule, shared by
			// int.Parse and float.Parse, lets the carriage return that CRLF endings leave on a
			// row's last field pass.
			blueActive[current] = bool.Parse(curData[1]);
			greenActive[current] = bool.Parse(curData[2]);
			whiteActive[current] = bool.Parse(curData[3]);
			brownActive[current] = bool.Parse(curData[4]);
		}
		
		// ROWS/COLS
		string[] allRC = rowsColsFile.text.TrimEnd().Split("\n"[0]);
		allRows = new int[allRC.Length];
		allCols = new int[allRC.Length];
		for(int current = 0; current < allRC.Length; current++){
			string data = allRC[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Row/cols
			allRows[current] = int.Parse(curData[0]);
			// A row with only one field throws IndexOutOfRangeException here. In every section,
			// fields beyond the last index read are ignored.
			allCols[current] = int.Parse(curData[1]);
		}	

		// PERCENTAGE
		string[] allPct = bombFile.text.TrimEnd().Split("\n"[0]);
		// The bomb file needs four columns per row: three ints followed by one float.
		bombPercentage = new int[allPct.Length];
		bombCount = new int[allPct.Length];
		maxBombs = new int[allPct.Length];
		bombRecharge = new float[allPct.Length];
		for(int current = 0; current < allPct.Length; current++){
			string data = allPct[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Bomb Pct
			bombPercentage[current] = int.Parse(curData[0]);
			// int.Parse uses the device's current culture and throws OverflowException for values
			// outside the int range; "3.0" throws FormatException because integer columns allow no
			// decimal point.
			bombCount[current] = int.Parse(curData[1]);
			maxBombs[current] = int.Parse(curData[2]);
			// float.Parse reads a '.' decimal whatever the device's culture; a comma could not
			// appear inside a field here anyway because commas already split the fields.
			bombRecharge[current] = float.Parse(curData[3], CultureInfo.InvariantCulture);
		}	

		// GEM SCORE - TIME
		string[] allGemScore = gemScoreFile.text.TrimEnd().Split("\n"[0]);
		// The gem score file needs at least sixteen columns per row: three scores, three times,
		// vanish, then nine mana regen values.
		gemScoreSmall = new int[allGemScore.Length];
		gemScoreMedium = new int[allGemScore.Length];
		gemScoreLarge = new int[allGemScore.Length];
		gemTimeSmall = new float[allGemScore.Length];
		gemTimeMedium = new float[allGemScore.Length];
		gemTimeLarge = new float[allGemScore.Length];
		gemVanish = new float[allGemScore.Length];
		// Mana arrays share the gem score file's row count, since they are filled from the same
		// rows.
		mana1RegenS = new int[allGemScore.Length];
		mana1RegenM = new int[allGemScore.Length];
		mana1RegenL = new int[allGemScore.Length];
		mana2RegenS = new int[allGemScore.Length];
		mana2RegenM = new int[allGemScore.Length];
		mana2RegenL = new int[allGemScore.Length];
		mana3RegenS = new int[allGemScore.Length];
		mana3RegenM = new int[allGemScore.Length];
		mana3RegenL = new int[allGemScore.Length];
		for(int current = 0; current < allGemScore.Length; current++){
			string data = allGemScore[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Gem Score
			gemScoreSmall[current] = int.Parse(curData[0]);
			gemScoreMedium[current] = int.Parse(curData[1]);
			gemScoreLarge[current] = int.Parse(curData[2]);
			
			// Gem Time
			gemTimeSmall[current] = float.Parse(curData[3], CultureInfo.InvariantCulture);
			// Gem times and vanish parse as floats, so "1.5" is accepted here while the score
			// columns above need whole numbers.
			gemTimeMedium[current] = float.Parse(curData[4], CultureInfo.InvariantCulture);
			gemTimeLarge[current] = float.Parse(curData[5], CultureInfo.InvariantCulture);

			gemVanish[current] = float.Parse(curData[6], CultureInfo.InvariantCulture);

			// Recharges
			mana1RegenS[current] = int.Parse(curData[7]);
			mana1RegenM[current] = int.Parse(curData[8]);
			mana1RegenL[current] = int.Parse(curData[9]);
			mana2RegenS[current] = int.Parse(curData[10]);
			mana2RegenM[current] = int.Parse(curData[11]);
			mana2RegenL[current] = int.Parse(curData[12]);
			mana3RegenS[current] = int.Parse(curData[13]);
			mana3RegenM[current] = int.Parse(curData[14]);
			mana3RegenL[current] = int.Parse(curData[15]);
		}

		// TRIGGER
		string[] allTrigger = sidesFile.text.TrimEnd().Split("\n"[0]);
		// This section reads the sides file (textPaths[5]) into the four side flags and avalanche;
		// the trigger fields themselves are filled from textPaths[7] further down.
		up_side = new bool[allTrigger.Length];
		right_side = new bool[allTrigger.Length];
		down_side = new bool[allTrigger.Length];
		left_side = new bool[allTrigger.Length];
		avalanche = new bool[allTrigger.Length];
		for(int current = 0; current < allTrigger.Length; current++){
			string data = allTrigger[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Sides
			up_side[current] = bool.Parse(curData[0]);
			right_side[current] = bool.Parse(curData[1]);
			down_side[current] = bool.Parse(curData[2]);
			left_side[current] = bool.Parse(curData[3]);
			avalanche[current] = bool.Parse(curData[4]);
		}

		// DIFFICULTY
		string[] allDifficulty = difficultyFile.text.TrimEnd().Split("\n"[0]);
		// The difficulty file needs ten columns per row, mixing floats, bools and ints; musicTrack
		// is sized and filled here with the other difficulty arrays.
		delayCounter = new float[allDifficulty.Length];
		charSpeed = new float[allDifficulty.Length];
		timer = new float[allDifficulty.Length];
		countDownAllowed = new bool[allDifficulty.Length];
		countDownTime = new int[allDifficulty.Length];
		gameMode = new int[allDifficulty.Length];
		levelMesh = new int[allDifficulty.Length];
		storyLevel = new bool[allDifficulty.Length];
		musicTrack = new int[allDifficulty.Length];
		pointsToNextLevel = new int[allDifficulty.Length];
		for(int current = 0; current < allDifficulty.Length; current++){
			string data = allDifficulty[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Data
			delayCounter[current] = float.Parse(curData[0], CultureInfo.InvariantCulture);
			charSpeed[current] = float.Parse(curData[1], CultureInfo.InvariantCulture);
			timer[current] = float.Parse(curData[2], CultureInfo.InvariantCulture);
			// Column 3 must be a true/false word; a numeric flag such as 1 fails bool.Parse and
			// stops the rest of Awake.
			countDownAllowed[current] = bool.Parse(curData[3]);
			countDownTime[current] = int.Parse(curData[4]);
			gameMode[current] = int.Parse(curData[5]);
			levelMesh[current] = int.Parse(curData[6]);
			storyLevel[current] = bool.Parse(curData[7]);
			musicTrack[current] = int.Parse(curData[8]);
			pointsToNextLevel[current] = int.Parse(curData[9]);
		}

		// TRIGGERS
		string[] allTriggers = triggersFile.text.TrimEnd().Split("\n"[0]);
		// The triggers file needs eight columns per row: column 0 a bool, 1 an int, 2 a float, 3
		// an int, 4 to 6 bools and 7 a float.
		trigSpawn = new bool[allTriggers.Length];
		trigNum = new int[allTriggers.Length];
		trigTime = new float[allTriggers.Length];
		trigColor = new int[allTriggers.Length];
		killBlock = new bool[allTriggers.Length];
		findBlockSpot = new bool[allTriggers.Length];
		randomStart = new bool[allTriggers.Length];
		instantiateDelay = new float[allTriggers.Length];
		for(int current = 0; current < allTriggers.Length; current++){
			string data = allTriggers[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Data
			trigSpawn[current] = bool.Parse(curData[0]);
			// trigNum and trigColor are integer columns, so a value such as 2.0 throws
			// FormatException while trigTime accepts it.
			trigNum[current] = int.Parse(curData[1]);
			trigTime[current] = float.Parse(curData[2], CultureInfo.InvariantCulture);
			trigColor[current] = int.Parse(curData[3]);
			killBlock[current] = bool.Parse(curData[4]);
			findBlockSpot[current] = bool.Parse(curData[5]);
			randomStart[current] = bool.Parse(curData[6]);
			instantiateDelay[current] = float.Parse(curData[7], CultureInfo.InvariantCulture);
		}

		// PICKUPS
		string[] allGoodies = pickupsFile.text.TrimEnd().Split("\n"[0]);
		// The pickups file has twenty columns per row: ten flags, three frequencies, then seven
		// maximum counts.
		goodSpawnActive = new bool[allGoodies.Length];
		goodSpeedActive = new bool[allGoodies.Length];
		goodNukeActive = new bool[allGoodies.Length];
		goodGemActive = new bool[allGoodies.Length];
		goodTimeActive = new bool[allGoodies.Length];
		goodScoreActive = new bool[allGoodies.Length];
		goodManaActive = new bool[allGoodies.Length];
		goodColorActive = new bool[allGoodies.Length];
		goodLineActive = new bool[allGoodies.Length];
		goodAreaBombActive = new bool[allGoodies.Length];
		freqMin = new float[allGoodies.Length];
		freqMid = new float[allGoodies.Length];
		freqMax = new float[allGoodies.Length];
		spawnMax = new int[allGoodies.Length];
		speedMax = new int[allGoodies.Length];	
		nukeMax = new int[allGoodies.Length];
		gemMax = new int[allGoodies.Length];
		timeMax = new int[allGoodies.Length];
		scoreMax = new int[allGoodies.Length];
		goodMax = new int[allGoodies.Length];
		for(int current = 0; current < allGoodies.Length; current++){
			string data = allGoodies[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Data
			goodSpawnActive[current] = bool.Parse(curData[0]);
			goodSpeedActive[current] = bool.Parse(curData[1]);
			goodNukeActive[current] = bool.Parse(curData[2]);
			goodGemActive[current] = bool.Parse(curData[3]);
			goodTimeActive[current] = bool.Parse(curData[4]);
			goodScoreActive[current] = bool.Parse(curData[5]);
			goodManaActive[current] = bool.Parse(curData[6]);
			goodColorActive[current] = bool.Parse(curData[7]);
			goodLineActive[current] = bool.Parse(curData[8]);
			goodAreaBombActive[current] = bool.Parse(curData[9]);
			// A row with 0.2,0.5,0.9 in columns 10 to 12 gives freqMin 0.2, freqMid 0.5 and
			// freqMax 0.9 for that row; the values are stored as written with no ordering check.
			freqMin[current] = float.Parse(curData[10], CultureInfo.InvariantCulture);
			freqMid[current] = float.Parse(curData[11], CultureInfo.InvariantCulture);
			freqMax[current] = float.Parse(curData[12], CultureInfo.InvariantCulture);
			// The maximum counts start at column 13, right after the three frequencies, so
			// inserting a column before them shifts every count.
			spawnMax[current] = int.Parse(curData[13]);
			speedMax[current] = int.Parse(curData[14]);
			nukeMax[current] = int.Parse(curData[15]);
			gemMax[current] = int.Parse(curData[16]);
			timeMax[current] = int.Parse(curData[17]);
			scoreMax[current] = int.Parse(curData[18]);
			goodMax[current] = int.Parse(curData[19]);
		}

		// BAD 
		string[] allBad = badFile.text.TrimEnd().Split("\n"[0]);
		// The bad file needs 37 columns per row: ten flag/percentage pairs in columns 0 to 19,
		// explode range 20 to 21, hole step 22 to 23, imp movement and lifetime 24 to 28, one-shot
		// counts 29 to 32 and constant counts 33 to 36.
		badEvilActive = new bool[allBad.Length];
		badNoMoveActive = new bool[allBad.Length];
		badHardActive = new bool[allBad.Length];
		badExplode1Active = new bool[allBad.Length];
		badExplode2Active = new bool[allBad.Length];
		badImpActive = new bool[allBad.Length];
		badHoleActive = new bool[allBad.Length];
		badDirectionalActive = new bool[allBad.Length];
		badLineActive = new bool[allBad.Length];
		badSquareActive = new bool[allBad.Length];
		badEvilPct = new float[allBad.Length];
		badNoMovePct = new float[allBad.Length];
		badHardPct = new float[allBad.Length];
		badExplode1Pct = new float[allBad.Length];
		badExplode2Pct = new float[allBad.Length];
		badImpPct = new float[allBad.Length];
		badHolePct = new float[allBad.Length];
		badDirectionalPct = new float[allBad.Length];
		badLinePct = new float[allBad.Length];
		badSquarePct = new float[allBad.Length];
		badExplodeMin = new float[allBad.Length];
		badExplodeMax = new float[allBad.Length];
		badHoleStepDelay = new float[allBad.Length];
		badHoleStepAmount = new int[allBad.Length];
		badImpMoveWaitMin = new float[allBad.Length];
		badImpMoveWaitMax = new float[allBad.Length];
		badImpMoveAmountMin = new int[allBad.Length];
		badImpMoveAmountMax = new int[allBad.Length];
		badImpLifetime = new int[allBad.Length];

		// Bad One-Shot Counts
		moveAddMax = new int[allBad.Length];
		// Each one-shot and constant count array shares the bad file's row count with the flag and
		// percentage arrays above.
		hardAddMax = new int[allBad.Length];
		explodeAddMax = new int[allBad.Length];
		badAddMax = new int[allBad.Length];

		// Constant Bad
		blackHoleMax = new int[allBad.Length];
		impMax = new int[allBad.Length];
		explodeMax = new int[allBad.Length];
		badMax = new int[allBad.Length];
		for(int current = 0; current < allBad.Length; current++){
			string data = allBad[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Evil
			badEvilActive[current] = bool.Parse(curData[0]);
			// Percentages are parsed as floats and stored as written; nothing here scales, clamps
			// or sums them, so "12.5" stays 12.5.
			badEvilPct[current] = float.Parse(curData[1], CultureInfo.InvariantCulture);

			// No Move
			badNoMoveActive[current] = bool.Parse(curData[2]);
			badNoMovePct[current] = float.Parse(curData[3], CultureInfo.InvariantCulture);

			// Hard
			badHardActive[current] = bool.Parse(curData[4]);
			badHardPct[current] = float.Parse(curData[5], CultureInfo.InvariantCulture);

			// Explode1
			badExplode1Active[current] = bool.Parse(curData[6]);
			badExplode1Pct[current] = float.Parse(curData[7], CultureInfo.InvariantCulture);

			// Explode2
			badExplode2Active[current] = bool.Parse(curData[8]);
			badExplode2Pct[current] = float.Parse(curData[9], CultureInfo.InvariantCulture);

			// Imp
			badImpActive[current] = bool.Parse(curData[10]);
			badImpPct[current] = float.Parse(curData[11], CultureInfo.InvariantCulture);

			// Hole
			badHoleActive[current] = bool.Parse(curData[12]);
			badHolePct[current] = float.Parse(curData[13], CultureInfo.InvariantCulture);

			// Directional
			badDirectionalActive[current] = bool.Parse(curData[14]);
			badDirectionalPct[current] = float.Parse(curData[15], CultureInfo.InvariantCulture);

			// Line
			badLineActive[current] = bool.Parse(curData[16]);
			badLinePct[current] = float.Parse(curData[17], CultureInfo.InvariantCulture);

			// Square
			badSquareActive[current] = bool.Parse(curData[18]);
			badSquarePct[current] = float.Parse(curData[19], CultureInfo.InvariantCulture);

			// Explode
			badExplodeMin[current] = float.Parse(curData[20], CultureInfo.InvariantCulture);
			// The explode range is stored as two independent values; nothing here requires the
			// minimum to be at most the maximum.
			badExplodeMax[current] = float.Parse(curData[21], CultureInfo.InvariantCulture);

			// Hole
			badHoleStepDelay[current] = float.Parse(curData[22], CultureInfo.InvariantCulture);
			badHoleStepAmount[current] = int.Parse(curData[23]);

			// Imp
			badImpMoveWaitMin[current] = float.Parse(curData[24], CultureInfo.InvariantCulture);
			badImpMoveWaitMax[current] = float.Parse(curData[25], CultureInfo.InvariantCulture);
			// Imp move amounts and lifetime are ints, while the two wait bounds just above are
			// floats.
			badImpMoveAmountMin[current] = int.Parse(curData[26]);
			badImpMoveAmountMax[current] = int.Parse(curData[27]);
			badImpLifetime[current] = int.Parse(curData[28]);

			// Bad One-Shot Counts
			moveAddMax[current] = int.Parse(curData[29]);
			hardAddMax[current] = int.Parse(curData[30]);
			explodeAddMax[current] = int.Parse(curData[31]);
			badAddMax[current] = int.Parse(curData[32]);

			// Constant Bad
			blackHoleMax[current] = int.Parse(curData[33]);
			impMax[current] = int.Parse(curData[34]);
			explodeMax[current] = int.Parse(curData[35]);
			badMax[current] = int.Parse(curData[36]);
		}
		
		// Powerup Unlock
		string[] allUnlocks = unlocksFile.text.TrimEnd().Split("\n"[0]);
		// A rectangular array with two columns per unlock row. Unity does not serialize
		// multidimensional arrays, so this field has no Inspector value and exists only after
		// Awake.
		powerUpUnlock = new int[allUnlocks.Length,2];
		for(int current = 0; current < allUnlocks.Length; current++){
			string data = allUnlocks[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// A line "3,12" stores powerUpUnlock[i,0] = 3 and powerUpUnlock[i,1] = 12; a third
			// field would be ignored.
			powerUpUnlock[current,0] = int.Parse(curData[0]);
			powerUpUnlock[current,1] = int.Parse(curData[1]);
		}
		
		// LAYER TWO and THREE
		string[] allLayers = layerTwoFile.text.TrimEnd().Split("\n"[0]);
		// The layer two file has its own row count, so gemScoreSmall2.Length can differ from
		// gemScoreSmall.Length.
		gemScoreSmall2 = new int[allLayers.Length];
		gemScoreMedium2 = new int[allLayers.Length];
		gemScoreLarge2 = new int[allLayers.Length];
		gemVanish2 = new float[allLayers.Length];
		timer2 = new float[allLayers.Length];
		freqMin2 = new float[allLayers.Length];
		freqMid2 = new float[allLayers.Length];
		freqMax2 = new float[allLayers.Length];
		bombCount2 = new int[allLayers.Length];
		maxBombs2 = new int[allLayers.Length];
		bombRecharge2 = new float[allLayers.Length];
		pointsToNextLevel2 = new int[allLayers.Length];
		// Each row is parsed column by column, so a bad value leaves the arrays of that row set
		// only up to the failing column.
		for(int current = 0; current < allLayers.Length; current++){
			string data = allLayers[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Gem Vars
			gemScoreSmall2[current] = int.Parse(curData[0]);
			gemScoreMedium2[current] = int.Parse(curData[1]);
			gemScoreLarge2[current] = int.Parse(curData[2]);
			// Vanish is column 3 here, while in the base gem score file it is column 6; the layer
			// files use their own compact column order.
			gemVanish2[current] = float.Parse(curData[3], CultureInfo.InvariantCulture);
			
			// Other
			timer2[current] = float.Parse(curData[4], CultureInfo.InvariantCulture);
			freqMin2[current] = float.Parse(curData[5], CultureInfo.InvariantCulture);
			freqMid2[current] = float.Parse(curData[6], CultureInfo.InvariantCulture);
			freqMax2[current] = float.Parse(curData[7], CultureInfo.InvariantCulture);
			bombCount2[current] = int.Parse(curData[8]);
			maxBombs2[current] = int.Parse(curData[9]);
			bombRecharge2[current] = float.Parse(curData[10], CultureInfo.InvariantCulture);
			// Column 11 is the last one read, so each layer row needs at least twelve fields.
			pointsToNextLevel2[current] = int.Parse(curData[11]);
		}
		
		//THREE
		string[] allLayers3 = layerThreeFile.text.TrimEnd().Split("\n"[0]);
		// Layer three uses the same twelve-column layout, parsed from textPaths[12] into the
		// arrays ending in 3.
		gemScoreSmall3 = new int[allLayers3.Length];
		gemScoreMedium3 = new int[allLayers3.Length];
		gemScoreLarge3 = new int[allLayers3.Length];
		gemVanish3 = new float[allLayers3.Length];
		timer3 = new float[allLayers3.Length];
		freqMin3 = new float[allLayers3.Length];
		freqMid3 = new float[allLayers3.Length];
		freqMax3 = new float[allLayers3.Length];
		bombCount3 = new int[allLayers3.Length];
		maxBombs3 = new int[allLayers3.Length];
		bombRecharge3 = new float[allLayers3.Length];
		pointsToNextLevel3 = new int[allLayers3.Length];
		// Rows are matched to array slots by position only, the same as in every other section.
		for(int current = 0; current < allLayers3.Length; current++){
			string data = allLayers3[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Gem Vars
			gemScoreSmall3[current] = int.Parse(curData[0]);
			gemScoreMedium3[current] = int.Parse(curData[1]);
			gemScoreLarge3[current] = int.Parse(curData[2]);
			gemVanish3[current] = float.Parse(curData[3], CultureInfo.InvariantCulture);
			
			// Other
			timer3[current] = float.Parse(curData[4], CultureInfo.InvariantCulture);
			freqMin3[current] = float.Parse(curData[5], CultureInfo.InvariantCulture);
			freqMid3[current] = float.Parse(curData[6], CultureInfo.InvariantCulture);
			freqMax3[current] = float.Parse(curData[7], CultureInfo.InvariantCulture);
			bombCount3[current] = int.Parse(curData[8]);
			maxBombs3[current] = int.Parse(curData[9]);
			bombRecharge3[current] = float.Parse(curData[10], CultureInfo.InvariantCulture);
			pointsToNextLevel3[current] = int.Parse(curData[11]);
		}

		//TWO
		// BAD 
		string[] allTwo = badTwoFile.text.TrimEnd().Split("\n"[0]);
		// This block and the layer three block repeat the base bad parser field for field, writing
		// to the arrays ending in 2 and 3, so each layer's bad file is read with the base bad
		// file's column numbers.
		badEvilActive2 = new bool[allTwo.Length];
		badNoMoveActive2 = new bool[allTwo.Length];
		badHardActive2 = new bool[allTwo.Length];
		badExplode1Active2 = new bool[allTwo.Length];
		badExplode2Active2 = new bool[allTwo.Length];
		badImpActive2 = new bool[allTwo.Length];
		badHoleActive2 = new bool[allTwo.Length];
		badDirectionalActive2 = new bool[allTwo.Length];
		badLineActive2 = new bool[allTwo.Length];
		badSquareActive2 = new bool[allTwo.Length];
		badEvilPct2 = new float[allTwo.Length];
		badNoMovePct2 = new float[allTwo.Length];
		badHardPct2 = new float[allTwo.Length];
		badExplode1Pct2 = new float[allTwo.Length];
		badExplode2Pct2 = new float[allTwo.Length];
		badImpPct2 = new float[allTwo.Length];
		badHolePct2 = new float[allTwo.Length];
		badDirectionalPct2 = new float[allTwo.Length];
		badLinePct2 = new float[allTwo.Length];
		badSquarePct2 = new float[allTwo.Length];
		badExplodeMin2 = new float[allTwo.Length];
		badExplodeMax2 = new float[allTwo.Length];
		badHoleStepDelay2 = new float[allTwo.Length];
		badHoleStepAmount2 = new int[allTwo.Length];
		badImpMoveWaitMin2 = new float[allTwo.Length];
		badImpMoveWaitMax2 = new float[allTwo.Length];
		badImpMoveAmountMin2 = new int[allTwo.Length];
		badImpMoveAmountMax2 = new int[allTwo.Length];
		badImpLifetime2 = new int[allTwo.Length];

		// Bad One-Shot Counts
		moveAddMax2 = new int[allTwo.Length];
		hardAddMax2 = new int[allTwo.Length];
		explodeAddMax2 = new int[allTwo.Length];
		badAddMax2 = new int[allTwo.Length];

		// Constant Bad
		blackHoleMax2 = new int[allTwo.Length];
		impMax2 = new int[allTwo.Length];
		explodeMax2 = new int[allTwo.Length];
		badMax2 = new int[allTwo.Length];
		// The row count comes from the layer two bad file alone and can differ from both the base
		// and layer three bad files.
		for(int current = 0; current < allTwo.Length; current++){
			string data = allTwo[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Evil
			badEvilActive2[current] = bool.Parse(curData[0]);
			badEvilPct2[current] = float.Parse(curData[1], CultureInfo.InvariantCulture);

			// No Move
			badNoMoveActive2[current] = bool.Parse(curData[2]);
			badNoMovePct2[current] = float.Parse(curData[3], CultureInfo.InvariantCulture);

			// Hard
			badHardActive2[current] = bool.Parse(curData[4]);
			badHardPct2[current] = float.Parse(curData[5], CultureInfo.InvariantCulture);

			// Explode1
			badExplode1Active2[current] = bool.Parse(curData[6]);
			badExplode1Pct2[current] = float.Parse(curData[7], CultureInfo.InvariantCulture);

			// Explode2
			badExplode2Active2[current] = bool.Parse(curData[8]);
			badExplode2Pct2[current] = float.Parse(curData[9], CultureInfo.InvariantCulture);

			// Imp
			badImpActive2[current] = bool.Parse(curData[10]);
			badImpPct2[current] = float.Parse(curData[11], CultureInfo.InvariantCulture);

			// Hole
			badHoleActive2[current] = bool.Parse(curData[12]);
			badHolePct2[current] = float.Parse(curData[13], CultureInfo.InvariantCulture);

			// Directional
			badDirectionalActive2[current] = bool.Parse(curData[14]);
			badDirectionalPct2[current] = float.Parse(curData[15], CultureInfo.InvariantCulture);

			// Line
			badLineActive2[current] = bool.Parse(curData[16]);
			badLinePct2[current] = float.Parse(curData[17], CultureInfo.InvariantCulture);

			// Square
			badSquareActive2[current] = bool.Parse(curData[18]);
			badSquarePct2[current] = float.Parse(curData[19], CultureInfo.InvariantCulture);

			// Explode
			badExplodeMin2[current] = float.Parse(curData[20], CultureInfo.InvariantCulture);
			badExplodeMax2[current] = float.Parse(curData[21], CultureInfo.InvariantCulture);

			// Hole
			badHoleStepDelay2[current] = float.Parse(curData[22], CultureInfo.InvariantCulture);
			badHoleStepAmount2[current] = int.Parse(curData[23]);

			// Imp
			badImpMoveWaitMin2[current] = float.Parse(curData[24], CultureInfo.InvariantCulture);
			badImpMoveWaitMax2[current] = float.Parse(curData[25], CultureInfo.InvariantCulture);
			badImpMoveAmountMin2[current] = int.Parse(curData[26]);
			badImpMoveAmountMax2[current] = int.Parse(curData[27]);
			badImpLifetime2[current] = int.Parse(curData[28]);

			// Bad One-Shot Counts
			moveAddMax2[current] = int.Parse(curData[29]);
			hardAddMax2[current] = int.Parse(curData[30]);
			explodeAddMax2[current] = int.Parse(curData[31]);
			badAddMax2[current] = int.Parse(curData[32]);

			// Constant Bad
			blackHoleMax2[current] = int.Parse(curData[33]);
			impMax2[current] = int.Parse(curData[34]);
			explodeMax2[current] = int.Parse(curData[35]);
			badMax2[current] = int.Parse(curData[36]);
		}

		// THREE
		string[] allThree = badThreeFile.text.TrimEnd().Split("\n"[0]);
		// Layer three bad arrays are sized from textPaths[14], independently of the other two bad
		// files.
		badEvilActive3 = new bool[allThree.Length];
		badNoMoveActive3 = new bool[allThree.Length];
		badHardActive3 = new bool[allThree.Length];
		badExplode1Active3 = new bool[allThree.Length];
		badExplode2Active3 = new bool[allThree.Length];
		badImpActive3 = new bool[allThree.Length];
		badHoleActive3 = new bool[allThree.Length];
		badDirectionalActive3 = new bool[allThree.Length];
		badLineActive3 = new bool[allThree.Length];
		badSquareActive3 = new bool[allThree.Length];
		badEvilPct3 = new float[allThree.Length];
		badNoMovePct3 = new float[allThree.Length];
		badHardPct3 = new float[allThree.Length];
		badExplode1Pct3 = new float[allThree.Length];
		badExplode2Pct3 = new float[allThree.Length];
		badImpPct3 = new float[allThree.Length];
		badHolePct3 = new float[allThree.Length];
		badDirectionalPct3 = new float[allThree.Length];
		badLinePct3 = new float[allThree.Length];
		badSquarePct3 = new float[allThree.Length];
		badExplodeMin3 = new float[allThree.Length];
		badExplodeMax3 = new float[allThree.Length];
		badHoleStepDelay3 = new float[allThree.Length];
		badHoleStepAmount3 = new int[allThree.Length];
		badImpMoveWaitMin3 = new float[allThree.Length];
		badImpMoveWaitMax3 = new float[allThree.Length];
		badImpMoveAmountMin3 = new int[allThree.Length];
		badImpMoveAmountMax3 = new int[allThree.Length];
		badImpLifetime3 = new int[allThree.Length];

		// Bad One-Shot Counts
		moveAddMax3 = new int[allThree.Length];
		hardAddMax3 = new int[allThree.Length];
		explodeAddMax3 = new int[allThree.Length];
		badAddMax3 = new int[allThree.Length];

		// Constant Bad
		blackHoleMax3 = new int[allThree.Length];
		impMax3 = new int[allThree.Length];
		explodeMax3 = new int[allThree.Length];
		badMax3 = new int[allThree.Length];
		// Last section of Awake; once this loop finishes, every array assigned in Awake is filled.
		for(int current = 0; current < allThree.Length; current++){
			string data = allThree[current];
			string[] curData = data.Split(","[0]); // Split out each level attribute
			
			// Evil
			badEvilActive3[current] = bool.Parse(curData[0]);
			badEvilPct3[current] = float.Parse(curData[1], CultureInfo.InvariantCulture);

			// No Move
			badNoMoveActive3[current] = bool.Parse(curData[2]);
			badNoMovePct3[current] = float.Parse(curData[3], CultureInfo.InvariantCulture);

			// Hard
			badHardActive3[current] = bool.Parse(curData[4]);
			badHardPct3[current] = float.Parse(curData[5], CultureInfo.InvariantCulture);

			// Explode1
			badExplode1Active3[current] = bool.Parse(curData[6]);
			badExplode1Pct3[current] = float.Parse(curData[7], CultureInfo.InvariantCulture);

			// Explode2
			badExplode2Active3[current] = bool.Parse(curData[8]);
			badExplode2Pct3[current] = float.Parse(curData[9], CultureInfo.InvariantCulture);

			// Imp
			badImpActive3[current] = bool.Parse(curData[10]);
			badImpPct3[current] = float.Parse(curData[11], CultureInfo.InvariantCulture);

			// Hole
			badHoleActive3[current] = bool.Parse(curData[12]);
			badHolePct3[current] = float.Parse(curData[13], CultureInfo.InvariantCulture);

			// Directional
			badDirectionalActive3[current] = bool.Parse(curData[14]);
			badDirectionalPct3[current] = float.Parse(curData[15], CultureInfo.InvariantCulture);

			// Line
			badLineActive3[current] = bool.Parse(curData[16]);
			badLinePct3[current] = float.Parse(curData[17], CultureInfo.InvariantCulture);

			// Square
			badSquareActive3[current] = bool.Parse(curData[18]);
			badSquarePct3[current] = float.Parse(curData[19], CultureInfo.InvariantCulture);

			// Explode
			badExplodeMin3[current] = float.Parse(curData[20], CultureInfo.InvariantCulture);
			badExplodeMax3[current] = float.Parse(curData[21], CultureInfo.InvariantCulture);

			// Hole
			badHoleStepDelay3[current] = float.Parse(curData[22], CultureInfo.InvariantCulture);
			badHoleStepAmount3[current] = int.Parse(curData[23]);

			// Imp
			badImpMoveWaitMin3[current] = float.Parse(curData[24], CultureInfo.InvariantCulture);
			badImpMoveWaitMax3[current] = float.Parse(curData[25], CultureInfo.InvariantCulture);
			badImpMoveAmountMin3[current] = int.Parse(curData[26]);
			badImpMoveAmountMax3[current] = int.Parse(curData[27]);
			badImpLifetime3[current] = int.Parse(curData[28]);

			// Bad One-Shot Counts
			moveAddMax3[current] = int.Parse(curData[29]);
			hardAddMax3[current] = int.Parse(curData[30]);
			explodeAddMax3[current] = int.Parse(curData[31]);
			badAddMax3[current] = int.Parse(curData[32]);

			// Constant Bad
			blackHoleMax3[current] = int.Parse(curData[33]);
			impMax3[current] = int.Parse(curData[34]);
			explodeMax3[current] = int.Parse(curData[35]);
			// Column 36 is the last one read in each bad parser, so a row with exactly 36 fields
			// fails here after that row's earlier arrays are already set.
			badMax3[current] = int.Parse(curData[36]);
		}

	}
	
	public void ReturnSceneVars(int sceneID){
	}

	public void Main(){}
}
