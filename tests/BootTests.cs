/*
 * Checks the boot objects built by BootScene: the save defaults of PlayerPrefsLoader, the level
 * tables of SceneManager and ChallengeManager, the generic "gameData" array of DataManager, the
 * quality pick of DeviceTypes and the effect switch of Optimization. Each object is built inactive
 * and its inspector values are set before it is activated, so Awake sees them. Engine.Step then
 * runs one frame. Calling PlayerPrefs.Save and then Engine.Reset plays a restart, so the keys read
 * afterwards come from the saved prefs and not from live objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs A2-A4 and A6: save defaults, level tables, the generic save array, device and quality.</summary>
public class BootTests : GameTest
{
	/// <summary>
	/// Upgrade key stems. EveryKey appends 1, 2 and 3 to each stem, so these 23 stems give 69 keys.
	/// </summary>
	static readonly string[] UpgradeKeys = {
		"LineBombEffect", "LineBombMana", "ColorSwitchEffect", "ColorSwitchMana", "BombBlockEffect",
		"BombBlockMana", "SpeedUpEffect", "SpeedUpMana", "RadiusBombEffect", "RadiusBombMana", "AddSpeed",
		"AddClock", "AddScore", "AddStop", "AddGem", "AddNuke", "AttBombs", "AttCooldown", "AttSpeed",
		"AttGem", "AttRadius", "AttMana", "StarPool" };

	/// <summary>
	/// The three challenge modes, in challenge type order. Each mode gets four score keys in
	/// EveryKey.
	/// </summary>
	static readonly string[] Modes = { "TimeAttack", "Survival", "CrunchTime" };

	/// <summary>
	/// Lists every PlayerPrefs key the loader must create, each with the "pp" prefix. For example,
	/// "AttBombs" gives ppAttBombs1 to ppAttBombs3, and "Easy" gives ppTrial1StarsEasy to
	/// ppTrial3StarsEasy.
	/// </summary>
	static string[] EveryKey()
	{
		// This gives 69 + 9 + 6 + 12 + 10 = 106 keys in all. The easy score arrays carry no
		// suffix, so the third list starts with an empty string and yields ppTrialScores and
		// ppHighScores.
		return UpgradeKeys.SelectMany(k => new[] { k + "1", k + "2", k + "3" })
			.Concat(new[] { "Easy", "Med", "Hard" }.SelectMany(d => new[] { "Trial1Stars" + d, "Trial2Stars" + d, "Trial3Stars" + d }))
			.Concat(new[] { "", "Med", "Hard" }.SelectMany(d => new[] { "TrialScores" + d, "HighScores" + d }))
			.Concat(Modes.SelectMany(m => new[] { m + "HighScore", m + "HighScoreLatest", m + "ScoreLatest", "List" + m + "HighScores" }))
			.Concat(new[] { "Trial0StarsEasy", "DefaultTimeAttackHighScore", "DefaultSurvivalHighScore", "DefaultCrunchHighScore",
				"LevelStatus", "LevelStatus2", "LevelStatus3", "StarZonesUnlocked", "DifficultyUnlockEasy", "DifficultyUnlockHard" })
			.Select(k => "pp" + k).ToArray();
	}

	[Fact]
	public void PrefsLoaderCreatesEveryKeyWithMediumAndHardProgressThatSurvivesARestart()
	{
		// Only building the loader writes the keys. Save followed by Reset drops everything held
		// in memory, so the asserts read what a new run would find.
		BootScene.PrefsLoader();
		PlayerPrefs.Save();
		Engine.Reset();

		Assert.All(EveryKey(), k => Assert.True(PlayerPrefs.HasKey(k), k));
		// levelStatus2 (medium) was built with slot 1 open (0) and every other slot -1, so slot 1
		// still reads 0 after the restart.
		Assert.Equal(0, PlayerPrefsX.GetIntArray("ppLevelStatus2")[1]);
		// Hard progress keeps slot 2 locked at -1. Only slot 1 was opened.
		Assert.Equal(-1, PlayerPrefsX.GetIntArray("ppLevelStatus3")[2]);
		// The score arrays are sized to the 73 level slots for every difficulty, not to the 72
		// scenes.
		Assert.Equal(73, PlayerPrefsX.GetIntArray("ppHighScoresHard").Length);
		Assert.Equal(73, PlayerPrefsX.GetIntArray("ppTrialScoresMed").Length);
		// Trial star counts default to 0. The -1 fallback would show up only if the key had not
		// been written.
		Assert.Equal(0, PlayerPrefs.GetInt("ppTrial3StarsHard", -1));
	}

	[Fact]
	public void PrefsLoaderLeavesExistingKeysAloneAndSeedsTheScoreListsFromTheDefaults()
	{
		// These values differ from the defaults the loader would write, so reading them back
		// afterwards shows whether the loader overwrites existing keys.
		PlayerPrefs.SetInt("ppAttBombs2", 4);
		PlayerPrefs.SetInt("ppTrial2StarsMed", 2);
		PlayerPrefs.SetInt("ppDifficultyUnlockHard", 1);
		// A four-entry array where the loader would build 73 slots. It comes back unchanged, so
		// the loader neither resizes nor resets a stored status array.
		PlayerPrefsX.SetIntArray("ppLevelStatus3", new[] { -1, 1, 1, 0 });
		// A one-entry survival list is likewise kept as stored, with no padding and no reseeding.
		PlayerPrefsX.SetIntArray("ppListSurvivalHighScores", new[] { 7 });

		PlayerPrefsLoader loader = BootScene.PrefsLoader();

		Assert.Equal(4, PlayerPrefs.GetInt("ppAttBombs2"));
		Assert.Equal(2, PlayerPrefs.GetInt("ppTrial2StarsMed"));
		Assert.Equal(1, PlayerPrefs.GetInt("ppDifficultyUnlockHard"));
		Assert.Equal(new[] { -1, 1, 1, 0 }, PlayerPrefsX.GetIntArray("ppLevelStatus3"));
		Assert.Equal(new[] { 7 }, PlayerPrefsX.GetIntArray("ppListSurvivalHighScores"));
		// With no stored time attack list, the list is seeded from defaultTimeAttackHighScores,
		// which is 1000 * (11 - i) for i = 1..10, giving 10000 down to 1000.
		Assert.Equal(loader.defaultTimeAttackHighScores, PlayerPrefsX.GetIntArray("ppListTimeAttackHighScores"));
		// The whole defaults array is also saved, under the singular key
		// ppDefaultTimeAttackHighScore.
		Assert.Equal(loader.defaultTimeAttackHighScores, PlayerPrefsX.GetIntArray("ppDefaultTimeAttackHighScore"));
	}

	[Fact]
	public void ManagersLoadTheirTablesAndKeepThemAcrossALevelLoad()
	{
		// Sets the engine's build list: index 0 is "Boot" and index 1 is "Level1", so loading
		// "Level1" later makes loadedLevel 1.
		Engine.SceneNames.AddRange(new[] { "Boot", "Level1" });
		GameObject managers = BootScene.Managers();
		SceneManager scenes = managers.GetComponent<SceneManager>();
		ChallengeManager challenges = managers.GetComponent<ChallengeManager>();

		// One scene per line of text/scenes gives 72 names, from Level1 to Level72. Row 18 is the
		// nineteenth level.
		Assert.Equal(72, scenes.allScenes.Length);
		Assert.Equal(new[] { "Level1", "Level72" }, new[] { scenes.allScenes[0], scenes.allScenes[71] });
		Assert.Equal(7, scenes.allRows[18]);
		Assert.True(scenes.left_side[18]);
		Assert.Equal(10000, scenes.pointsToNextLevel[18]);
		// powerUpUnlock is two-dimensional. Row 0 is the one read for sceneID 19, and it holds two
		// unlock ids.
		Assert.Equal(new[] { 1, 2 }, new[] { scenes.powerUpUnlock[0, 0], scenes.powerUpUnlock[0, 1] });
		Assert.Equal(new[] { 8, 8, 8 }, challenges.rows);
		// Awake fills the stage rows but leaves pointsToNextLevel null until one of the mode
		// tables is loaded.
		Assert.Null(challenges.pointsToNextLevel);

		// Each mode method loads its own table over the same fields: time attack sets the goals
		// 1000/1500/2000, and crunch sets 1500/2000/2500.
		challenges.TimeAttack();
		Assert.Equal(new[] { 1000, 1500, 2000 }, challenges.pointsToNextLevel);
		challenges.BombCollect();
		Assert.Equal(30f, challenges.bombAddTime[0]);
		challenges.BombCrunch();
		Assert.Equal(new[] { 1500, 2000, 2500 }, challenges.pointsToNextLevel);

		// The managers must outlive the load. The same SceneManager instance is still found by
		// tag, it has not been destroyed, and no error is logged.
		Application.LoadLevel("Level1");
		Engine.Step();
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(scenes);
		Assert.Same(scenes, GameObject.FindWithTag("SceneManager").GetComponent<SceneManager>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EveryTableHasARowPerLevelAndEachRowIsAPlayableLevel()
	{
		GameObject managers = BootScene.Managers();
		SceneManager s = managers.GetComponent<SceneManager>();
		ChallengeManager c = managers.GetComponent<ChallengeManager>();
		// The eighth line of the audio source table, split on commas, sets the upper bound for
		// musicTrack below.
		string[] music = ((TextAsset)Resources.Load("Audio/audioSources")).text.Split('\n')[7].Split(',');

		// Each table sizes its arrays by its own line count: all must hold the same 72 scenes, and
		// powerUpUnlock (read at sceneID - 19) the 54 story levels.
		Assert.All(typeof(SceneManager).GetFields().Where(f => f.FieldType.IsArray && f.Name != "textPaths" && f.Name != "activeTypes"),
			f => Assert.True(((Array)f.GetValue(s)).GetLength(0) == (f.Name == "powerUpUnlock" ? 54 : 72), f.Name));
		// Each row must be a playable level: grid sides from 4 to 10, at least two of the five
		// colours, at least one spawn side, positive timers and delays, and score goals that rise
		// both within a row and across rows.
		for (int i = 0; i < 72; i++)
		{
			Assert.InRange(s.allRows[i], 4, 10);
			Assert.InRange(s.allCols[i], 4, 10);
			Assert.True(new[] { s.redActive[i], s.blueActive[i], s.greenActive[i], s.whiteActive[i], s.brownActive[i] }.Count(a => a) >= 2);
			Assert.True(s.up_side[i] || s.right_side[i] || s.down_side[i] || s.left_side[i]);
			Assert.True(s.randomStart[i]);   // a false one needs a block layout, which only score crunch reads
			Assert.True(s.storyLevel[i] && s.delayCounter[i] > 0 && s.charSpeed[i] > 0);
			Assert.True(s.timer[i] > 0 && s.timer2[i] > 0 && s.timer3[i] > 0);
			Assert.True(s.pointsToNextLevel[i] < s.pointsToNextLevel2[i] && s.pointsToNextLevel2[i] < s.pointsToNextLevel3[i]);
			Assert.True(i == 0 || s.pointsToNextLevel[i] > s.pointsToNextLevel[i - 1]);
			// track + 1 must still be a valid index, so track can be at most Length - 2. For
			// example, 8 entries allow tracks 1 to 6, and 10 is the cap whatever the count.
			Assert.InRange(s.musicTrack[i], 1, Math.Min(10, music.Length - 2));   // Environment(track), Music(track + 1)
			Assert.True(s.freqMin[i] <= s.freqMid[i] && s.freqMid[i] <= s.freqMax[i] && s.freqMax[i] <= 10);
			Assert.True(s.badExplodeMin[i] <= s.badExplodeMax[i] && s.badImpMoveAmountMin[i] <= s.badImpMoveAmountMax[i]);
			// powerUpUnlock has only 54 rows, so rows 54 to 71 skip the unlock checks.
			if (i >= 54) continue;
			Assert.InRange(s.powerUpUnlock[i, 0], 1, 18);
			Assert.InRange(s.powerUpUnlock[i, 1], 1, 18);
		}
		// Stages: the Awake table and the three mode tables hold the same three stages.
		foreach (Action load in new Action[] { c.TimeAttack, c.BombCollect, c.BombCrunch })
		{
			// Each mode loads into the same arrays. Every stage needs red and blue both active and
			// a positive delay, and the rows and score goals must pair up one to one.
			load();
			Assert.Equal(c.rows.Length, c.pointsToNextLevel.Length);
			Assert.All(c.redActive.Zip(c.blueActive, (r, b) => r && b), Assert.True);
			Assert.All(c.delayCounter, d => Assert.True(d > 0));
		}
		// After the last load (crunch), three stages remain.
		Assert.Equal(3, c.rows.Length);
		Assert.All(c.randomStart, Assert.True);

		// The same tables saved with a line break at the end, read where the decimal separator is
		// a comma: every table holds the same rows and values.
		foreach (string path in BootScene.SceneTables.Concat(BootScene.ChallengeTables))
			Resources.Register(path, new TextAsset(((TextAsset)Resources.Load(path)).text + "\n", null));
		// de-DE uses a comma as its decimal separator. If any field came out different under it, a
		// value would have been parsed with the current culture. The trailing line break added
		// above must not add an extra row either.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// The finally block restores the culture even when an assert throws, so later tests run in
		// the usual culture.
		try
		{
			// A second pair of managers reads the re-registered tables. The first pair (s, c)
			// still holds the values read from the plain tables, for comparison.
			GameObject again = BootScene.Managers();
			SceneManager s2 = again.GetComponent<SceneManager>();
			ChallengeManager c2 = again.GetComponent<ChallengeManager>();
			Assert.Empty(Engine.Errors);
			Assert.All(typeof(SceneManager).GetFields().Where(f => f.FieldType.IsArray && f.Name != "textPaths" && f.Name != "activeTypes"),
				f => Assert.True(((Array)f.GetValue(s)).Cast<object>().SequenceEqual(((Array)f.GetValue(s2)).Cast<object>()), f.Name));
			// Loading all three tables in the same order leaves c2 on the crunch table, just as c
			// was left after the earlier loop.
			foreach (Action load in new Action[] { c2.TimeAttack, c2.BombCollect, c2.BombCrunch })
				load();
			Assert.All(typeof(ChallengeManager).GetFields().Where(f => f.FieldType.IsArray && f.Name != "textPaths"),
				f => Assert.True(((Array)f.GetValue(c)).Cast<object>().SequenceEqual(((Array)f.GetValue(c2)).Cast<object>()), f.Name));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	/// <summary>
	/// Builds a DataManager inactive so that gameDataArray and the wipe flag are set before Awake,
	/// then steps one frame.
	/// </summary>
	static DataManager Data(bool wipe, params string[] values)
	{
		GameObject go = new GameObject("DataManager");
		go.SetActive(false);
		DataManager data = go.AddComponent<DataManager>();
		data.gameDataArray = values;
		data.editorGameDataKill = wipe;
		go.SetActive(true);
		Engine.Step();
		return data;
	}

	[Fact]
	public void DataManagerWritesGameDataOnAFirstRunAndReadsItBackOnTheNext()
	{
		// First run: there is no gameData key yet, so the inspector values are written to the
		// save.
		Data(false, "coins", "12", "true");
		Assert.Equal(new[] { "coins", "12", "true" }, PlayerPrefsX.GetStringArray("gameData"));
		PlayerPrefs.Save();
		Engine.Reset();

		// On the next run, blank inspector values of a different length are replaced by the saved
		// three-entry array.
		DataManager next = Data(false, "", "", "", "");
		Assert.Equal(new[] { "coins", "12", "true" }, next.gameDataArray);
	}

	[Fact]
	public void DataManagerEditorResetWipesTheSaveAndWritesTheIndices()
	{
		// A stored save that editorGameDataKill must clear.
		PlayerPrefsX.SetStringArray("gameData", new[] { "old" });
		DataManager data = Data(true, "a", "b", "c");
		// After the wipe, both the save and the inspector array hold each entry's index as text:
		// "0", "1", "2" for three entries.
		Assert.Equal(new[] { "0", "1", "2" }, PlayerPrefsX.GetStringArray("gameData"));
		Assert.Equal(new[] { "0", "1", "2" }, data.gameDataArray);
	}

	[Fact]
	public void DeviceTypesScoresThisMachineIntoDeviceNumberAndQuality()
	{
		SceneManager scenes = BootScene.Managers().GetComponent<SceneManager>();
		GameObject go = new GameObject("DeviceTypes");
		go.SetActive(false);
		// The sceneManager reference must be set before Awake, since the result is written to
		// scenes.deviceNum.
		go.AddComponent<DeviceTypes>().sceneManager = scenes;
		go.SetActive(true);
		Engine.Step();

		int cpu = SystemInfo.processorCount, ram = SystemInfo.systemMemorySize;
		// Scores the host. CPU: fewer than 2 cores gives -2, more than 2 gives +2. RAM: under 1000
		// gives -1, over 2000 gives +1. Graphics memory over 500 gives +1. For example, 4 cores,
		// 8000 RAM and 2048 graphics memory give 2 + 1 + 1 = 4.
		int score = (cpu < 2 ? -2 : cpu > 2 ? 2 : 0) + (ram < 1000 ? -1 : ram > 2000 ? 1 : 0) + (SystemInfo.graphicsMemorySize > 500 ? 1 : 0);
		// A score above 1 maps to device 4 (Fantastic), below -1 to device 1 (Fastest), and
		// anything else to device 2 (Good). For example, 2 cores and 1500 RAM score 0 and give 2.
		int expected = score > 1 ? 4 : score < -1 ? 1 : 2;
		Assert.Equal(expected, scenes.deviceNum);
		Assert.Equal(expected == 4 ? QualityLevel.Fantastic : expected == 1 ? QualityLevel.Fastest : QualityLevel.Good, QualitySettings.currentLevel);
	}

	[Fact]
	public void OptimizationShowsTheFullFxUnlessTheGridIsOptimized()
	{
		// Runs once for each value of optimize, on a freshly reset engine each time.
		foreach (bool optimize in new[] { false, true })
		{
			Engine.Reset();
			GameObject gridObject = new GameObject("Grid");
			gridObject.SetActive(false);   // only its optimize flag is read here
			GridManager grid = gridObject.AddComponent<GridManager>();
			grid.optimize = optimize;
			GameObject fx = new GameObject("FX"), fxOptimized = new GameObject("FXOptimized"), boss = new GameObject("Boss");
			// fx and boss start hidden and fxOptimized starts shown, so each activeSelf checked
			// after the frame reflects what Optimization set rather than the starting state.
			fx.SetActive(false);
			boss.SetActive(false);
			GameObject go = new GameObject("Optimization");
			go.SetActive(false);
			Optimization optimization = go.AddComponent<Optimization>();
			optimization.grid = grid;
			optimization.fx = fx;
			optimization.fxOptimized = fxOptimized;
			optimization.boss = boss;
			go.SetActive(true);
			Engine.Step();

			Assert.Equal(!optimize, fx.activeSelf);
			Assert.Equal(optimize, fxOptimized.activeSelf);
			Assert.Equal(!optimize, boss.activeSelf);
		}
	}
}
