/*
 * Parses comma-separated level tables from Unity text resources into public parallel arrays, where
 * index i in each array set is level i. Awake runs first, keeps the object across scene loads and
 * fills fifteen base arrays from textPaths[0]. Other code then calls TimeAttack, BombCollect or
 * BombCrunch, which read textPaths[1], [2] or [3] into one shared set of forty-three arrays. The
 * three mode loaders parse the same column layout into the same fields, so only the table from the
 * most recent call is held. A bad line throws and stops the load partway; nothing here catches it.
 */
using System;
using System.Globalization;
/// <summary>
/// Holds per-level settings as parallel arrays: index i in every array describes the same level,
/// taken from line i of a text resource where each line is one level with comma-separated fields in
/// a fixed column order.
/// </summary>
public class ChallengeManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Resource paths by mode: index 0 is read in Awake, 1 by TimeAttack, 2 by BombCollect, 3 by
    /// BombCrunch, so the array needs at least four entries before those methods run.
    /// </summary>
    public string[] textPaths;

    /// <summary>
    /// Base column 0, parsed as an integer. Awake replaces whatever the inspector put in these
    /// serialized base arrays, so level data must be changed in the text file, not here.
    /// </summary>
    public int[] rows;

    /// <summary>
    /// Base column 1, integer.
    /// </summary>
    public int[] cols;

    /// <summary>
    /// Base column 2, float read with the invariant culture.
    /// </summary>
    public float[] timer;

    /// <summary>
    /// Base column 3; columns 3 to 6 are the four flags and must each read true or false.
    /// </summary>
    public bool[] timerActive;

    /// <summary>
    /// Base column 4, flag.
    /// </summary>
    public bool[] countDownAllowed;

    /// <summary>
    /// Base column 5, flag.
    /// </summary>
    public bool[] rechargeActive;

    /// <summary>
    /// Base column 6, flag.
    /// </summary>
    public bool[] randomStart;

    /// <summary>
    /// Base column 7, integer; columns 7, 8 and 9 fill the small, medium and large arrays in that
    /// order.
    /// </summary>
    public int[] gemScoreSmall;

    public int[] gemScoreMedium;

    public int[] gemScoreLarge;

    /// <summary>
    /// Base column 10, integer.
    /// </summary>
    public int[] bombCount;

    /// <summary>
    /// Base column 11, integer, read independently of bombCount with no comparison between them.
    /// </summary>
    public int[] maxBombs;

    /// <summary>
    /// Base column 12, integer; mediumStart and hardStart come from columns 13 and 14, the last
    /// field a base line needs.
    /// </summary>
    public int[] easyStart;

    public int[] mediumStart;

    public int[] hardStart;

    /// <summary>
    /// This array and every field declared after it are shared by TimeAttack, BombCollect and
    /// BombCrunch; whichever of them ran last decides their contents.
    /// </summary>
    public int[] pointsToNextLevel;

    /// <summary>
    /// Mode column 1, float.
    /// </summary>
    public float[] timeGain;

    /// <summary>
    /// Mode column 2, float.
    /// </summary>
    public float[] charSpeed;

    /// <summary>
    /// Mode column 3; columns 3 to 5 are the red, blue and brown flags.
    /// </summary>
    public bool[] redActive;

    public bool[] blueActive;

    public bool[] brownActive;

    /// <summary>
    /// Mode column 6, read as a float, so fractional values are kept.
    /// </summary>
    public float[] delayCounter;

    /// <summary>
    /// Mode column 7; columns 7 to 10 are read in the order up, right, down, left.
    /// </summary>
    public bool[] up_side;

    public bool[] right_side;

    public bool[] down_side;

    public bool[] left_side;

    /// <summary>
    /// Mode column 11, flag.
    /// </summary>
    public bool[] trigSpawn;

    /// <summary>
    /// Mode column 12, integer.
    /// </summary>
    public int[] trigNum;

    /// <summary>
    /// Mode column 13, float.
    /// </summary>
    public float[] trigTime;

    /// <summary>
    /// Mode column 14, stored as an integer; a value such as "2.0" in this column throws.
    /// </summary>
    public int[] trigColor;

    /// <summary>
    /// Mode column 15, flag.
    /// </summary>
    public bool[] killBlock;

    /// <summary>
    /// Mode column 16, flag.
    /// </summary>
    public bool[] findBlockSpot;

    /// <summary>
    /// Mode column 17, float.
    /// </summary>
    public float[] countDownTime;

    public float[] bombAddTime;

    /// <summary>
    /// Mode column 19, float with no range check, so the file alone decides its scale.
    /// </summary>
    public float[] bombPercentage;

    public float[] bombRecharge;

    /// <summary>
    /// Mode columns 21 to 23 feed the three gemTime arrays, and 24 to 26 the three gemBomb arrays.
    /// </summary>
    public float[] gemTimeSmall;

    public float[] gemTimeMedium;

    public float[] gemTimeLarge;

    public float[] gemBombSmall;

    public float[] gemBombMedium;

    public float[] gemBombLarge;

    /// <summary>
    /// Mode column 27, float.
    /// </summary>
    public float[] gemVanish;

    /// <summary>
    /// Mode columns 28 to 33 feed the six bad...Pct arrays in declaration order; the loader does
    /// not check their sum or range.
    /// </summary>
    public float[] badNoMovePct;

    public float[] badHardPct;

    public float[] badExplode1Pct;

    public float[] badImpPct;

    public float[] badExplode2Pct;

    public float[] badHolePct;

    /// <summary>
    /// Mode column 34; it and badExplodeMax from column 35 are stored as given, with no ordering
    /// check between them.
    /// </summary>
    public float[] badExplodeMin;

    public float[] badExplodeMax;

    /// <summary>
    /// Mode column 36, float, while the paired step amount in column 37 is an integer.
    /// </summary>
    public float[] badHoleStepDelay;

    public int[] badHoleStepAmount;

    /// <summary>
    /// Mode columns 38 and 39, floats; the move amounts in 40 and 41 are integers.
    /// </summary>
    public float[] badImpMoveWaitMin;

    public float[] badImpMoveWaitMax;

    public int[] badImpMoveAmountMin;

    public int[] badImpMoveAmountMax;

    /// <summary>
    /// Mode column 42, the last field a mode line needs; parsed as an integer, so "3.5" throws.
    /// </summary>
    public int[] badImpLifetime;

    /// <summary>
    /// Reads the base challenge file (textPaths[0]) once, when the object first wakes. Each line
    /// must hold at least 15 fields, in the order parsed below.
    /// </summary>
    public void Awake()
    {
        // Keeps this object alive across scene loads so the parsed arrays stay available to later
        // scenes.
        UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
        // Resources.Load takes a path under a Resources folder without the file extension. If the
        // asset is missing or not a TextAsset, the cast gives null and the next line throws.
        UnityEngine.TextAsset loadText = UnityEngine.Resources.Load(this.textPaths[0]) as UnityEngine.TextAsset;
        // Splitting on '\n' alone leaves any '\r' at the end of each line; the text's trailing
        // line break is trimmed first, so it yields no final empty line.
        string[] lines = loadText.text.TrimEnd().Split(new char[] { '\n' });
        // Every array is sized to the line count, so level i in all of them comes from the same
        // line.
        this.rows = new int[lines.Length];
        this.cols = new int[lines.Length];
        this.timer = new float[lines.Length];
        this.timerActive = new bool[lines.Length];
        this.countDownAllowed = new bool[lines.Length];
        this.rechargeActive = new bool[lines.Length];
        this.randomStart = new bool[lines.Length];
        this.gemScoreSmall = new int[lines.Length];
        this.gemScoreMedium = new int[lines.Length];
        this.gemScoreLarge = new int[lines.Length];
        this.bombCount = new int[lines.Length];
        this.maxBombs = new int[lines.Length];
        this.easyStart = new int[lines.Length];
        this.mediumStart = new int[lines.Length];
        this.hardStart = new int[lines.Length];

        // Any line that is short of fields or badly formatted throws here. The exception leaves
        // the remaining arrays partly filled.
        for (int i = 0; i < lines.Length; i += 1)
        {
            // Split keeps spaces around a field, but the integer, float and Boolean parsers allow
            // leading and trailing whitespace, so "12, 8" still parses. An empty or
            // whitespace-only resource trims to "", which splits into one empty line and throws at
            // column 0.
            string[] values = lines[i].Split(new char[] { ',' });
            // Columns, in order: 0 rows, 1 cols, 2 timer, 3-6 four true/false flags, 7-9
            // small/medium/large gem scores, 10 bomb count, 11 max bombs, 12-14 easy/medium/hard
            // start.
            this.rows[i] = Int32.Parse(values[0]);
            // Int32.Parse accepts an optional sign and surrounding whitespace but no decimal
            // point, so "8.0" throws here even though column 2 would accept it.
            this.cols[i] = Int32.Parse(values[1]);
            // Decimals are read with a '.' whatever the device's culture; a value written "1,5"
            // would already have been split into two columns.
            this.timer[i] = Single.Parse(values[2], CultureInfo.InvariantCulture);
            // Boolean.Parse accepts only "true" or "false" (case-insensitive, surrounding
            // whitespace trimmed); "1", "0" or an empty field throws.
            this.timerActive[i] = Boolean.Parse(values[3]);
            this.countDownAllowed[i] = Boolean.Parse(values[4]);
            this.rechargeActive[i] = Boolean.Parse(values[5]);
            this.randomStart[i] = Boolean.Parse(values[6]);
            this.gemScoreSmall[i] = Int32.Parse(values[7]);
            this.gemScoreMedium[i] = Int32.Parse(values[8]);
            this.gemScoreLarge[i] = Int32.Parse(values[9]);
            // Fields beyond column 14, including an empty one left by a trailing comma, are never
            // read.
            this.bombCount[i] = Int32.Parse(values[10]);
            this.maxBombs[i] = Int32.Parse(values[11]);
            this.easyStart[i] = Int32.Parse(values[12]);
            this.mediumStart[i] = Int32.Parse(values[13]);
            // With Windows line endings the '\r' stays on this last field; Int32.Parse's default
            // style treats '\r' as trailing whitespace, so "5\r" still reads as 5.
            this.hardStart[i] = Int32.Parse(values[14]);
        }
    }

    /// <summary>
    /// Loads the Time Attack level table from textPaths[1]. Each call reallocates and overwrites
    /// all shared mode arrays, so reading them afterwards gives this mode's values. Each line needs
    /// 43 fields.
    /// </summary>
    public void TimeAttack()
    {
        // Throws if the resource is missing, because the cast result is used without a null check.
        UnityEngine.TextAsset loadText = UnityEngine.Resources.Load(this.textPaths[1]) as UnityEngine.TextAsset;
        // Trimming means "a\nb\n" gives two lines, not three, but a blank line between two levels
        // stays and fails at column 0. A missing asset throws at .text before any array below is
        // reassigned.
        string[] lines = loadText.text.TrimEnd().Split(new char[] { '\n' });
        // Each field gets a new array. Code that kept a reference to the previous array still sees
        // the old mode's values, while reads through this field see the new ones.
        this.pointsToNextLevel = new int[lines.Length];
        this.timeGain = new float[lines.Length];
        this.charSpeed = new float[lines.Length];
        this.redActive = new bool[lines.Length];
        this.blueActive = new bool[lines.Length];
        this.brownActive = new bool[lines.Length];
        this.delayCounter = new float[lines.Length];
        this.up_side = new bool[lines.Length];
        this.right_side = new bool[lines.Length];
        this.down_side = new bool[lines.Length];
        this.left_side = new bool[lines.Length];
        this.trigSpawn = new bool[lines.Length];
        this.trigNum = new int[lines.Length];
        this.trigTime = new float[lines.Length];
        this.trigColor = new int[lines.Length];
        this.killBlock = new bool[lines.Length];
        this.findBlockSpot = new bool[lines.Length];
        this.countDownTime = new float[lines.Length];
        this.bombAddTime = new float[lines.Length];
        this.bombPercentage = new float[lines.Length];
        this.bombRecharge = new float[lines.Length];
        this.gemTimeSmall = new float[lines.Length];
        this.gemTimeMedium = new float[lines.Length];
        this.gemTimeLarge = new float[lines.Length];
        this.gemBombSmall = new float[lines.Length];
        this.gemBombMedium = new float[lines.Length];
        this.gemBombLarge = new float[lines.Length];
        this.gemVanish = new float[lines.Length];
        this.badNoMovePct = new float[lines.Length];
        this.badHardPct = new float[lines.Length];
        this.badExplode1Pct = new float[lines.Length];
        this.badImpPct = new float[lines.Length];
        this.badExplode2Pct = new float[lines.Length];
        this.badHolePct = new float[lines.Length];
        this.badExplodeMin = new float[lines.Length];
        this.badExplodeMax = new float[lines.Length];
        this.badHoleStepDelay = new float[lines.Length];
        this.badHoleStepAmount = new int[lines.Length];
        this.badImpMoveWaitMin = new float[lines.Length];
        this.badImpMoveWaitMax = new float[lines.Length];
        this.badImpMoveAmountMin = new int[lines.Length];
        this.badImpMoveAmountMax = new int[lines.Length];
        // The previous mode's arrays are no longer reachable through these fields, so a parse
        // failure below cannot bring them back.
        this.badImpLifetime = new int[lines.Length];


        // A line with fewer than 43 fields throws IndexOutOfRangeException. Extra fields are
        // ignored.
        for (int i = 0; i < lines.Length; i += 1)
        {
            // Split does not honour quotes, so a quoted field containing a comma shifts every
            // later column by one and usually makes a later parse throw.
            string[] values = lines[i].Split(new char[] { ',' });
            // Column map: 0 points to next level, 1 time gain, 2 char speed, 3-5 red/blue/brown
            // flags, 6 delay, 7-10 up/right/down/left, 11-14 trig spawn/num/time/color, 15-16 kill
            // block/find spot, 17-20 countdown and bomb timings, 21-27 gem values, 28-33 enemy
            // percentages, 34-42 explode, hole and imp tuning.
            this.pointsToNextLevel[i] = Int32.Parse(values[0]);
            // The default float style also accepts a sign and exponent forms, so "1e-3" reads as
            // 0.001 on any device.
            this.timeGain[i] = Single.Parse(values[1], CultureInfo.InvariantCulture);
            this.charSpeed[i] = Single.Parse(values[2], CultureInfo.InvariantCulture);
            // Flag columns in this table follow the same rule as the base table: only the words
            // true or false, in any case.
            this.redActive[i] = Boolean.Parse(values[3]);
            this.blueActive[i] = Boolean.Parse(values[4]);
            this.brownActive[i] = Boolean.Parse(values[5]);
            this.delayCounter[i] = Single.Parse(values[6], CultureInfo.InvariantCulture);
            this.up_side[i] = Boolean.Parse(values[7]);
            this.right_side[i] = Boolean.Parse(values[8]);
            this.down_side[i] = Boolean.Parse(values[9]);
            this.left_side[i] = Boolean.Parse(values[10]);
            this.trigSpawn[i] = Boolean.Parse(values[11]);
            // A line whose column 12 reads "3.0" fails here, though columns 13 and 6 around it
            // take decimals.
            this.trigNum[i] = Int32.Parse(values[12]);
            this.trigTime[i] = Single.Parse(values[13], CultureInfo.InvariantCulture);
            this.trigColor[i] = Int32.Parse(values[14]);
            this.killBlock[i] = Boolean.Parse(values[15]);
            this.findBlockSpot[i] = Boolean.Parse(values[16]);
            this.countDownTime[i] = Single.Parse(values[17], CultureInfo.InvariantCulture);
            this.bombAddTime[i] = Single.Parse(values[18], CultureInfo.InvariantCulture);
            this.bombPercentage[i] = Single.Parse(values[19], CultureInfo.InvariantCulture);
            this.bombRecharge[i] = Single.Parse(values[20], CultureInfo.InvariantCulture);
            this.gemTimeSmall[i] = Single.Parse(values[21], CultureInfo.InvariantCulture);
            this.gemTimeMedium[i] = Single.Parse(values[22], CultureInfo.InvariantCulture);
            this.gemTimeLarge[i] = Single.Parse(values[23], CultureInfo.InvariantCulture);
            this.gemBombSmall[i] = Single.Parse(values[24], CultureInfo.InvariantCulture);
            this.gemBombMedium[i] = Single.Parse(values[25], CultureInfo.InvariantCulture);
            this.gemBombLarge[i] = Single.Parse(values[26], CultureInfo.InvariantCulture);
            this.gemVanish[i] = Single.Parse(values[27], CultureInfo.InvariantCulture);
            this.badNoMovePct[i] = Single.Parse(values[28], CultureInfo.InvariantCulture);
            this.badHardPct[i] = Single.Parse(values[29], CultureInfo.InvariantCulture);
            this.badExplode1Pct[i] = Single.Parse(values[30], CultureInfo.InvariantCulture);
            this.badImpPct[i] = Single.Parse(values[31], CultureInfo.InvariantCulture);
            this.badExplode2Pct[i] = Single.Parse(values[32], CultureInfo.InvariantCulture);
            this.badHolePct[i] = Single.Parse(values[33], CultureInfo.InvariantCulture);
            this.badExplodeMin[i] = Single.Parse(values[34], CultureInfo.InvariantCulture);
            this.badExplodeMax[i] = Single.Parse(values[35], CultureInfo.InvariantCulture);
            this.badHoleStepDelay[i] = Single.Parse(values[36], CultureInfo.InvariantCulture);
            // The one integer among the surrounding float columns 34 to 39.
            this.badHoleStepAmount[i] = Int32.Parse(values[37]);
            this.badImpMoveWaitMin[i] = Single.Parse(values[38], CultureInfo.InvariantCulture);
            this.badImpMoveWaitMax[i] = Single.Parse(values[39], CultureInfo.InvariantCulture);
            this.badImpMoveAmountMin[i] = Int32.Parse(values[40]);
            this.badImpMoveAmountMax[i] = Int32.Parse(values[41]);
            // Any '\r' left from Windows line endings ends up in this last field and is allowed as
            // trailing whitespace, so "10\r" reads as 10.
            this.badImpLifetime[i] = Int32.Parse(values[42]);
        }
    }

    /// <summary>
    /// Same 43-column layout and the same target arrays as TimeAttack, read from textPaths[2].
    /// Calling it replaces whatever the other modes loaded.
    /// </summary>
    public void BombCollect()
    {
        // If textPaths[2] names no TextAsset, the next line throws before any array is reassigned,
        // so the previously loaded mode's arrays survive that failure.
        UnityEngine.TextAsset loadText = UnityEngine.Resources.Load(this.textPaths[2]) as UnityEngine.TextAsset;
        // This file's line count sets the new array lengths. For example, if the previous mode's
        // table had 20 lines and this one has 12, level index 15 was valid before the call and now
        // throws.
        string[] lines = loadText.text.TrimEnd().Split(new char[] { '\n' });
        // From here to the loop, the same forty-three fields as TimeAttack are reallocated to this
        // table's size.
        this.pointsToNextLevel = new int[lines.Length];
        this.timeGain = new float[lines.Length];
        this.charSpeed = new float[lines.Length];
        this.redActive = new bool[lines.Length];
        this.blueActive = new bool[lines.Length];
        this.brownActive = new bool[lines.Length];
        this.delayCounter = new float[lines.Length];
        this.up_side = new bool[lines.Length];
        this.right_side = new bool[lines.Length];
        this.down_side = new bool[lines.Length];
        this.left_side = new bool[lines.Length];
        this.trigSpawn = new bool[lines.Length];
        this.trigNum = new int[lines.Length];
        this.trigTime = new float[lines.Length];
        this.trigColor = new int[lines.Length];
        this.killBlock = new bool[lines.Length];
        this.findBlockSpot = new bool[lines.Length];
        this.countDownTime = new float[lines.Length];
        this.bombAddTime = new float[lines.Length];
        this.bombPercentage = new float[lines.Length];
        this.bombRecharge = new float[lines.Length];
        this.gemTimeSmall = new float[lines.Length];
        this.gemTimeMedium = new float[lines.Length];
        this.gemTimeLarge = new float[lines.Length];
        this.gemBombSmall = new float[lines.Length];
        this.gemBombMedium = new float[lines.Length];
        this.gemBombLarge = new float[lines.Length];
        this.gemVanish = new float[lines.Length];
        this.badNoMovePct = new float[lines.Length];
        this.badHardPct = new float[lines.Length];
        this.badExplode1Pct = new float[lines.Length];
        this.badImpPct = new float[lines.Length];
        this.badExplode2Pct = new float[lines.Length];
        this.badHolePct = new float[lines.Length];
        this.badExplodeMin = new float[lines.Length];
        this.badExplodeMax = new float[lines.Length];
        this.badHoleStepDelay = new float[lines.Length];
        this.badHoleStepAmount = new int[lines.Length];
        this.badImpMoveWaitMin = new float[lines.Length];
        this.badImpMoveWaitMax = new float[lines.Length];
        this.badImpMoveAmountMin = new int[lines.Length];
        this.badImpMoveAmountMax = new int[lines.Length];
        this.badImpLifetime = new int[lines.Length];


        // Same column order as TimeAttack. Because the three loaders share the fields, a column
        // added or moved in one mode's file has to be matched in all three parse loops.
        for (int i = 0; i < lines.Length; i += 1)
        {
            string[] values = lines[i].Split(new char[] { ',' });
            // For a line beginning "500,1.5,2.0,true,false,true,0.25", level i gets 500 points to
            // next level, time gain 1.5, char speed 2.0, red and brown on, blue off, and delay
            // 0.25.
            this.pointsToNextLevel[i] = Int32.Parse(values[0]);
            this.timeGain[i] = Single.Parse(values[1], CultureInfo.InvariantCulture);
            this.charSpeed[i] = Single.Parse(values[2], CultureInfo.InvariantCulture);
            this.redActive[i] = Boolean.Parse(values[3]);
            this.blueActive[i] = Boolean.Parse(values[4]);
            this.brownActive[i] = Boolean.Parse(values[5]);
            this.delayCounter[i] = Single.Parse(values[6], CultureInfo.InvariantCulture);
            this.up_side[i] = Boolean.Parse(values[7]);
            this.right_side[i] = Boolean.Parse(values[8]);
            this.down_side[i] = Boolean.Parse(values[9]);
            this.left_side[i] = Boolean.Parse(values[10]);
            this.trigSpawn[i] = Boolean.Parse(values[11]);
            this.trigNum[i] = Int32.Parse(values[12]);
            // Float column between two integer ones; "2" and "2.0" both parse here, but only "2"
            // parses in columns 12 and 14.
            this.trigTime[i] = Single.Parse(values[13], CultureInfo.InvariantCulture);
            this.trigColor[i] = Int32.Parse(values[14]);
            this.killBlock[i] = Boolean.Parse(values[15]);
            this.findBlockSpot[i] = Boolean.Parse(values[16]);
            this.countDownTime[i] = Single.Parse(values[17], CultureInfo.InvariantCulture);
            this.bombAddTime[i] = Single.Parse(values[18], CultureInfo.InvariantCulture);
            this.bombPercentage[i] = Single.Parse(values[19], CultureInfo.InvariantCulture);
            this.bombRecharge[i] = Single.Parse(values[20], CultureInfo.InvariantCulture);
            this.gemTimeSmall[i] = Single.Parse(values[21], CultureInfo.InvariantCulture);
            this.gemTimeMedium[i] = Single.Parse(values[22], CultureInfo.InvariantCulture);
            this.gemTimeLarge[i] = Single.Parse(values[23], CultureInfo.InvariantCulture);
            this.gemBombSmall[i] = Single.Parse(values[24], CultureInfo.InvariantCulture);
            this.gemBombMedium[i] = Single.Parse(values[25], CultureInfo.InvariantCulture);
            this.gemBombLarge[i] = Single.Parse(values[26], CultureInfo.InvariantCulture);
            this.gemVanish[i] = Single.Parse(values[27], CultureInfo.InvariantCulture);
            this.badNoMovePct[i] = Single.Parse(values[28], CultureInfo.InvariantCulture);
            this.badHardPct[i] = Single.Parse(values[29], CultureInfo.InvariantCulture);
            this.badExplode1Pct[i] = Single.Parse(values[30], CultureInfo.InvariantCulture);
            // Percent columns are stored raw; a value of 150 or -5 passes without complaint.
            this.badImpPct[i] = Single.Parse(values[31], CultureInfo.InvariantCulture);
            this.badExplode2Pct[i] = Single.Parse(values[32], CultureInfo.InvariantCulture);
            this.badHolePct[i] = Single.Parse(values[33], CultureInfo.InvariantCulture);
            this.badExplodeMin[i] = Single.Parse(values[34], CultureInfo.InvariantCulture);
            this.badExplodeMax[i] = Single.Parse(values[35], CultureInfo.InvariantCulture);
            this.badHoleStepDelay[i] = Single.Parse(values[36], CultureInfo.InvariantCulture);
            this.badHoleStepAmount[i] = Int32.Parse(values[37]);
            this.badImpMoveWaitMin[i] = Single.Parse(values[38], CultureInfo.InvariantCulture);
            this.badImpMoveWaitMax[i] = Single.Parse(values[39], CultureInfo.InvariantCulture);
            this.badImpMoveAmountMin[i] = Int32.Parse(values[40]);
            this.badImpMoveAmountMax[i] = Int32.Parse(values[41]);
            // As in TimeAttack, a trailing '\r' on this last field is allowed as whitespace by
            // Int32.Parse.
            this.badImpLifetime[i] = Int32.Parse(values[42]);
        }
    }

    /// <summary>
    /// Same 43-column layout again, read from textPaths[3]. The last of the three mode loaders to
    /// run decides the values in the shared arrays.
    /// </summary>
    public void BombCrunch()
    {
        // If textPaths has fewer than four entries, this indexing throws IndexOutOfRangeException
        // before anything is loaded or reallocated.
        UnityEngine.TextAsset loadText = UnityEngine.Resources.Load(this.textPaths[3]) as UnityEngine.TextAsset;
        // Trailing line breaks are trimmed; a blank line between levels is not and makes the loop
        // throw at column 0.
        string[] lines = loadText.text.TrimEnd().Split(new char[] { '\n' });
        // After this block the shared arrays hold only this table's data; the other modes' tables
        // come back only by calling their loaders again.
        this.pointsToNextLevel = new int[lines.Length];
        this.timeGain = new float[lines.Length];
        this.charSpeed = new float[lines.Length];
        this.redActive = new bool[lines.Length];
        this.blueActive = new bool[lines.Length];
        this.brownActive = new bool[lines.Length];
        this.delayCounter = new float[lines.Length];
        this.up_side = new bool[lines.Length];
        this.right_side = new bool[lines.Length];
        this.down_side = new bool[lines.Length];
        this.left_side = new bool[lines.Length];
        this.trigSpawn = new bool[lines.Length];
        this.trigNum = new int[lines.Length];
        this.trigTime = new float[lines.Length];
        this.trigColor = new int[lines.Length];
        this.killBlock = new bool[lines.Length];
        this.findBlockSpot = new bool[lines.Length];
        this.countDownTime = new float[lines.Length];
        this.bombAddTime = new float[lines.Length];
        this.bombPercentage = new float[lines.Length];
        this.bombRecharge = new float[lines.Length];
        this.gemTimeSmall = new float[lines.Length];
        this.gemTimeMedium = new float[lines.Length];
        this.gemTimeLarge = new float[lines.Length];
        this.gemBombSmall = new float[lines.Length];
        this.gemBombMedium = new float[lines.Length];
        this.gemBombLarge = new float[lines.Length];
        this.gemVanish = new float[lines.Length];
        this.badNoMovePct = new float[lines.Length];
        this.badHardPct = new float[lines.Length];
        this.badExplode1Pct = new float[lines.Length];
        this.badImpPct = new float[lines.Length];
        this.badExplode2Pct = new float[lines.Length];
        this.badHolePct = new float[lines.Length];
        this.badExplodeMin = new float[lines.Length];
        this.badExplodeMax = new float[lines.Length];
        this.badHoleStepDelay = new float[lines.Length];
        this.badHoleStepAmount = new int[lines.Length];
        this.badImpMoveWaitMin = new float[lines.Length];
        this.badImpMoveWaitMax = new float[lines.Length];
        this.badImpMoveAmountMin = new int[lines.Length];
        this.badImpMoveAmountMax = new int[lines.Length];
        this.badImpLifetime = new int[lines.Length];

        // The loop bound is this file's line count, matching the lengths of the arrays just
        // allocated, so every index written exists.
        for (int i = 0; i < lines.Length; i += 1)
        {
            string[] values = lines[i].Split(new char[] { ',' });
            // Int32.Parse accepts a leading minus sign, so negative values load without any check
            // here.
            this.pointsToNextLevel[i] = Int32.Parse(values[0]);
            this.timeGain[i] = Single.Parse(values[1], CultureInfo.InvariantCulture);
            this.charSpeed[i] = Single.Parse(values[2], CultureInfo.InvariantCulture);
            this.redActive[i] = Boolean.Parse(values[3]);
            this.blueActive[i] = Boolean.Parse(values[4]);
            this.brownActive[i] = Boolean.Parse(values[5]);
            this.delayCounter[i] = Single.Parse(values[6], CultureInfo.InvariantCulture);
            this.up_side[i] = Boolean.Parse(values[7]);
            this.right_side[i] = Boolean.Parse(values[8]);
            this.down_side[i] = Boolean.Parse(values[9]);
            this.left_side[i] = Boolean.Parse(values[10]);
            this.trigSpawn[i] = Boolean.Parse(values[11]);
            this.trigNum[i] = Int32.Parse(values[12]);
            this.trigTime[i] = Single.Parse(values[13], CultureInfo.InvariantCulture);
            this.trigColor[i] = Int32.Parse(values[14]);
            this.killBlock[i] = Boolean.Parse(values[15]);
            this.findBlockSpot[i] = Boolean.Parse(values[16]);
            this.countDownTime[i] = Single.Parse(values[17], CultureInfo.InvariantCulture);
            this.bombAddTime[i] = Single.Parse(values[18], CultureInfo.InvariantCulture);
            // Float with no range check, taken exactly as written in column 19.
            this.bombPercentage[i] = Single.Parse(values[19], CultureInfo.InvariantCulture);
            this.bombRecharge[i] = Single.Parse(values[20], CultureInfo.InvariantCulture);
            this.gemTimeSmall[i] = Single.Parse(values[21], CultureInfo.InvariantCulture);
            this.gemTimeMedium[i] = Single.Parse(values[22], CultureInfo.InvariantCulture);
            this.gemTimeLarge[i] = Single.Parse(values[23], CultureInfo.InvariantCulture);
            this.gemBombSmall[i] = Single.Parse(values[24], CultureInfo.InvariantCulture);
            this.gemBombMedium[i] = Single.Parse(values[25], CultureInfo.InvariantCulture);
            this.gemBombLarge[i] = Single.Parse(values[26], CultureInfo.InvariantCulture);
            this.gemVanish[i] = Single.Parse(values[27], CultureInfo.InvariantCulture);
            this.badNoMovePct[i] = Single.Parse(values[28], CultureInfo.InvariantCulture);
            this.badHardPct[i] = Single.Parse(values[29], CultureInfo.InvariantCulture);
            this.badExplode1Pct[i] = Single.Parse(values[30], CultureInfo.InvariantCulture);
            this.badImpPct[i] = Single.Parse(values[31], CultureInfo.InvariantCulture);
            this.badExplode2Pct[i] = Single.Parse(values[32], CultureInfo.InvariantCulture);
            this.badHolePct[i] = Single.Parse(values[33], CultureInfo.InvariantCulture);
            // Columns 34 and 35 are read in the same order as in the other two loaders, minimum
            // first.
            this.badExplodeMin[i] = Single.Parse(values[34], CultureInfo.InvariantCulture);
            this.badExplodeMax[i] = Single.Parse(values[35], CultureInfo.InvariantCulture);
            this.badHoleStepDelay[i] = Single.Parse(values[36], CultureInfo.InvariantCulture);
            this.badHoleStepAmount[i] = Int32.Parse(values[37]);
            this.badImpMoveWaitMin[i] = Single.Parse(values[38], CultureInfo.InvariantCulture);
            this.badImpMoveWaitMax[i] = Single.Parse(values[39], CultureInfo.InvariantCulture);
            this.badImpMoveAmountMin[i] = Int32.Parse(values[40]);
            this.badImpMoveAmountMax[i] = Int32.Parse(values[41]);
            // Last required field; anything after column 42 on the line is ignored, and a trailing
            // '\r' here is allowed as whitespace.
            this.badImpLifetime[i] = Int32.Parse(values[42]);
        }
    }
}
