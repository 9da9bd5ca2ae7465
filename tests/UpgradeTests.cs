/*
 * Each test builds fresh upgrade screens with the star screen hidden, seeds PlayerPrefs and
 * unlocked zones, opens a character's stars through ShowLevelUp, then taps buttons, drops stars on
 * zones or switches on the score board. It checks the slots shown, the counts, texts, animations
 * and saved keys. Taps run a frame through Engine.Step and direct drops do not, so tests that need
 * next-frame work step after dropping. Most tests also require Engine.Errors to stay empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs D1-D3: the star screen, dragging stars between zones, and the panel slider.</summary>
public class UpgradeTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own screens.
	/// </summary>
	readonly UpgradeScreens s;

	public UpgradeTests()
	{
		// The prefs loader runs before the screens are built, so the managers start over the keys
		// it has set.
		BootScene.PrefsLoader();
		s = new UpgradeScreens();
		s.StarScreen.SetActiveRecursively(false);   // TouchControlHandler.Start
	}

	/// <summary>
	/// Zone 0 is the pool.
	/// </summary>
	StarZoneTrigger Zone(int z) { return s.stars.starZoneTrigger[z]; }

	/// <summary>
	/// Calls DropOn directly without stepping a frame, so anything deferred to the next frame is
	/// seen only after an Engine.Step.
	/// </summary>
	static void Drop(GameObject star, StarZoneTrigger zone) { star.GetComponent<UIButton>().DropOn(zone.gameObject); }

	/// <summary>
	/// An absent key reads as 0, the PlayerPrefs.GetInt default.
	/// </summary>
	static int[] Ints(params string[] keys) { return keys.Select(k => PlayerPrefs.GetInt(k)).ToArray(); }

	/// <summary>
	/// Speed 1 means the clip plays forward and -1 means it plays back.
	/// </summary>
	static bool Playing(Animation a, string clip, float speed) { return a.IsPlaying(clip) && a[clip].speed == speed; }

	// ---- D1 ----

	[Fact]
	public void StarScreenShowsUnlockedZonesAndTheCharactersStarsShowsUpgradeTextsAndSavesOnLeaving()
	{
		s.stars.UnlockStarZone(1);   // level ends unlock zones (TouchControlHandler.EndLevelStars)
		// Two unlocks of zone 1 show two grey slots at the check below, and one unlock of zone 4
		// shows one.
		s.stars.UnlockStarZone(1);
		s.stars.UnlockStarZone(4);
		// A pool of 3 fills three pool slots, and an effect of 1 loads one star into zone 1.
		PlayerPrefs.SetInt("ppStarPool1", 3);
		PlayerPrefs.SetInt("ppBombBlockEffect1", 1);

		s.ShowLevelUp(1);
		Assert.Same(s.stars.buttonOn[1], s.stars.buttonIcons[1].material);
		Assert.Same(s.stars.buttonOff[2], s.stars.buttonIcons[2].material);
		Assert.Equal(new[] { "11000", "10000", "00000" }, new[] { s.Shown(1, true), s.Shown(4, true), s.Shown(2, true) });
		Assert.Equal(new[] { "11100", "10000", "00000" }, new[] { s.Shown(0), s.Shown(1), s.Shown(4) });

		UpgradeScreens.Tap(s.stars, "AddStar4");
		// With one star in zone 4, the detail text shown is txt_4[1] and the abilities text is
		// hidden.
		UpgradeScreens.Tap(s.stars, "Button4");
		Assert.Equal("10000", s.Shown(4));
		Assert.Same(s.stars.txt_4[1], s.stars.activeTxt);
		Assert.False(s.stars.abilitiesTxt.activeSelf);

		UpgradeScreens.Tap(s.stars, "SetPlayerPrefs");
		Assert.False(s.stars.txt_4[1].activeSelf);
		// Unlocked values start at -1. Zone 1 reads 1 after two unlocks; zone 4 reads 1 after one
		// unlock plus the AddStar4 tap.
		Assert.Equal(new[] { 3, 1, 1 }, Ints("ppStarPool1", "ppBombBlockEffect1", "ppBombBlockMana1"));
		Assert.Equal(new[] { 0, 1, -1, -1, 1 }, PlayerPrefsX.GetIntArray("ppStarZonesUnlocked").Take(5));
		// levelComplete was never set, so the GUI camera gets GameoverReturn rather than
		// LoadNextLevel.
		Assert.Equal(new[] { "GameoverReturn" }, s.guiCam.got);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AZoneStopsAtItsSlotsWhileThePoolKeepsItsOverflowAsCountedExtraStars()
	{
		// Six adds stop at five, the slot count, in both the manager's count and the zone's.
		for (int i = 0; i < 6; i++) s.stars.AddStar(1);
		Assert.Equal(new[] { 5, 5 }, new[] { s.stars.starCount[1], Zone(1).starCount });

		PlayerPrefs.SetInt("ppStarPool2", 7);
		// A pool of 7 fills the five slots and keeps 2 as extra stars, shown by the extra label.
		s.ShowLevelUp(2);
		Assert.Equal("11111", s.Shown(0));
		Assert.Equal(2, s.stars.extraStars);
		Assert.True(s.stars.extra.activeSelf);
		Assert.Equal("2", s.stars.extraTxt.Text);
	}

	[Fact]
	public void EachCharacterLoadsAndSavesOnlyItsOwnUpgradesAndZeroesTheAbilitiesItLacks()
	{
		// The last key belongs to character 1 and checks that saving character 3 leaves it alone.
		foreach (var kv in new[] { ("ppColorSwitchEffect3", 2), ("ppRadiusBombMana3", 1), ("ppAttMana3", 3), ("ppLineBombEffect3", 4), ("ppLineBombEffect1", 1) })
			PlayerPrefs.SetInt(kv.Item1, kv.Item2);

		s.ShowLevelUp(3);
		// Zone 3 shows ColorSwitch's 2 and zone 5 shows RadiusBomb's 1 mana. Zone 18 shows the
		// attribute's 3, and shared zone 2 stays empty although LineBombEffect3 is 4.
		Assert.Equal(new[] { "11000", "00000", "10000", "11100" }, new[] { s.Shown(3), s.Shown(2), s.Shown(5), s.Shown(18) });

		// Setting levelComplete makes the save hand on LoadNextLevel.
		s.stars.levelComplete = true;
		s.stars.SetPlayerPrefs();
		// LineBombEffect3 and SpeedUpEffect3 are written as 0, and character 1's key keeps its 1.
		Assert.Equal(new[] { 2, 1, 3, 0, 0, 1 }, Ints("ppColorSwitchEffect3", "ppRadiusBombMana3", "ppAttMana3", "ppLineBombEffect3", "ppSpeedUpEffect3", "ppLineBombEffect1"));
		Assert.Equal(new[] { "LoadNextLevel" }, s.guiCam.got);
	}

	[Fact]
	public void DefaultScoreListsAndResetWriteOnlyTheKeysTheLoaderCreated()
	{
		// Awake refreshed the crunch defaults under the loader's key, not under a second name.
		Assert.Equal(s.stars.defaultCrunchHighScores, PlayerPrefsX.GetIntArray("ppDefaultCrunchHighScore"));
		// Only the loader's key exists, with no second crunch-time default key.
		Assert.False(PlayerPrefs.HasKey("ppDefaultCrunchTimeHighScore"));

		foreach (string k in new[] { "ppLineBombEffect2", "ppAttGem1", "ppStarPool3", "ppTimeAttackHighScore", "ppCrunchTimeScoreLatest", "ppDifficultyUnlockHard" })
			PlayerPrefs.SetInt(k, 5);
		PlayerPrefsX.SetIntArray("ppListCrunchTimeHighScores", new[] { 9 });
		PlayerPrefs.DeleteKey("ppAddNuke2");
		s.stars.lvlStatus2Empty = new[] { -1, 0, -1 };
		// Short, distinct arrays make the reset's copies easy to recognise in the checks below.
		s.stars.unlockedReset = new[] { 0, -1 };

		s.stars.ResetPlayerPrefs();
		// The effect key resets to 1 while every other key checked resets to 0.
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, Ints("ppLineBombEffect2", "ppAttGem1", "ppStarPool3", "ppTimeAttackHighScore", "ppCrunchTimeScoreLatest", "ppDifficultyUnlockHard"));
		Assert.Equal(s.stars.defaultCrunchHighScores, PlayerPrefsX.GetIntArray("ppListCrunchTimeHighScores"));
		Assert.Equal(new[] { -1, 0, -1 }, PlayerPrefsX.GetIntArray("ppLevelStatus2"));
		Assert.Equal(new[] { 0, -1 }, PlayerPrefsX.GetIntArray("ppStarZonesUnlocked"));
		// The deleted key stays absent, since the reset writes only keys that already exist.
		Assert.False(PlayerPrefs.HasKey("ppAddNuke2"));
	}

	// ---- D2 ----

	[Fact]
	public void APoolStarDraggedOntoAnUnlockedZoneLeavesThePoolAndLightsTheZone()
	{
		s.stars.UnlockStarZone(1);
		PlayerPrefs.SetInt("ppStarPool1", 3);
		s.ShowLevelUp(1);

		// Dropping the third pool star leaves two in the pool and one in zone 1, and both counters
		// agree.
		Drop(s.Star(0, 2), Zone(1));
		Assert.Equal(new[] { "11000", "10000" }, new[] { s.Shown(0), s.Shown(1) });
		Assert.Equal(new[] { 2, 2, 1, 1 }, new[] { Zone(0).starCount, s.stars.starCount[0], Zone(1).starCount, s.stars.starCount[1] });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ZonesRefuseLockedFullAndSameTagDropsAndAnythingButAStar()
	{
		s.stars.UnlockStarZone(1);   // unlocked at 0: room for one star
		PlayerPrefs.SetInt("ppStarPool1", 4);
		s.ShowLevelUp(1);

		Drop(s.Star(0, 3), Zone(2));   // locked
		Drop(s.Star(0, 3), Zone(1));
		Drop(s.Star(0, 2), Zone(1));   // full
		Drop(s.Star(0, 2), Zone(0));   // the pool's own tag
		s.stars.UnlockStarZone(3);
		// Each tap also steps a frame.
		for (int i = 0; i < 5; i++) UpgradeScreens.Tap(s.stars, "AddStar3");   // each star unlocks one more slot
		Drop(s.Star(0, 2), Zone(3));   // all five slots full
		Assert.Equal(new[] { "11100", "10000", "00000", "11111" }, new[] { s.Shown(0), s.Shown(1), s.Shown(2), s.Shown(3) });
		// The refused drops left counts 3 and 1, locked zone 2 at 0, and the full zone 3 at 5.
		Assert.Equal(new[] { 3, 1, 0, 5, 5 }, new[] { Zone(0).starCount, Zone(1).starCount, Zone(2).starCount, Zone(3).starCount, s.stars.starCount[3] });
		Assert.Empty(Engine.Errors);

		UIButton notAStar = new GameObject("button").AddComponent<UIButton>();
		// A plain UIButton carries no StarBrain, and its drop logs the single error checked below.
		// The refused drops above logged nothing.
		notAStar.DropOn(Zone(1).gameObject);
		Assert.Equal(new[] { "dropProcedure - Parameter requires a StarBrain." }, Engine.Errors);
	}

	[Fact]
	public void APoolSlotRefillsFromAnExtraStarOnTheNextFrameAndAZoneStarGoesBackToThePool()
	{
		s.stars.UnlockStarZone(1);
		PlayerPrefs.SetInt("ppStarPool1", 6);
		s.ShowLevelUp(1);
		// Six pool stars fill five slots and leave one extra.
		Assert.Equal(1, s.stars.extraStars);

		Drop(s.Star(0, 4), Zone(1));
		// The emptied slot stays empty until the next frame.
		Assert.Equal("11110", s.Shown(0));
		Engine.Step();
		Assert.Equal(new[] { "11111", "10000" }, new[] { s.Shown(0), s.Shown(1) });
		// The refill used the extra star, so none are left and the label is hidden.
		Assert.Equal(new[] { 0, 5 }, new[] { s.stars.extraStars, Zone(0).starCount });
		Assert.False(s.stars.extra.activeSelf);

		Drop(s.Star(1, 0), Zone(0));
		Assert.Equal(new[] { "11111", "00000" }, new[] { s.Shown(0), s.Shown(1) });
		// With all five pool slots full, the returned star becomes an extra, and the pool count
		// reaches 6.
		Assert.Equal(new[] { 6, 0, 1 }, new[] { Zone(0).starCount, Zone(1).starCount, s.stars.extraStars });
		Assert.Equal("1", s.stars.extraTxt.Text);
		Assert.True(s.stars.extra.activeSelf);
	}

	[Fact]
	public void KanesLoadedCountsPickTheButtonTextAndAPoolStarDraggedOutAndBackKeepsBothExtraStars()
	{
		s.stars.UnlockStarZone(1);
		// Zone 1 already gets one star from the saved effect, so a second unlock leaves room for
		// the dragged star.
		s.stars.UnlockStarZone(1);
		PlayerPrefs.SetInt("ppStarPool2", 7);
		PlayerPrefs.SetInt("ppBombBlockEffect2", 1);
		s.ShowLevelUp(2);
		UpgradeScreens.Tap(s.stars, "Button1");
		Assert.Same(s.stars.txt_1[1], s.stars.activeTxt);

		Drop(s.Star(0, 4), Zone(1));
		Engine.Step();
		// Slot 1 holds the dragged star, because slot 0 holds the loaded one.
		Drop(s.Star(1, 1), Zone(0));
		// One extra refilled the pool, and the returned star restores it, giving 2 extras and a
		// count of 7.
		Assert.Equal(new[] { 2, 7 }, new[] { s.stars.extraStars, s.stars.starCount[0] });
		Assert.True(s.stars.extra.activeSelf);
	}

	// ---- D3 ----

	[Fact]
	public void TheScoreBoardOpensOnThePlayedChallengeAndSlidesToAndFromTheCrunchPanel()
	{
		foreach (var kv in new[] { ("ppTimeAttackHighScore", 5000), ("ppTimeAttackScoreLatest", 1200), ("ppSurvivalHighScore", 800),
			("ppSurvivalScoreLatest", 300), ("ppCrunchTimeHighScore", 700), ("ppCrunchTimeScoreLatest", 70) })
			PlayerPrefs.SetInt(kv.Item1, kv.Item2);
		PlayerPrefsX.SetIntArray("ppListSurvivalHighScores", new[] { 800, 300 });
		PlayerPrefsX.SetIntArray("ppListCrunchTimeHighScores", new[] { 700 });
		HighScoreManager board = s.scores;
		Animation slides = s.scoreMover.animation, txt = s.scoreMover.txt.animation;
		// Challenge type 1 opens panel 1 with the mover at 400 * 1.
		s.menu.challengeType = 1;   // a time attack was played

		board.gameObject.SetActive(true);
		Assert.Equal(400, s.scoreMover.transform.position.x);
		Assert.Equal(new[] { false, true, false, false }, board.panelTxt.Select(p => p.activeSelf));
		Assert.Equal(new[] { "5000", "1200" }, new[] { board.highScoreTxt[1].Text, board.latestScoreTxt[1].Text });
		Assert.False(board.startButton.activeSelf);

		UpgradeScreens.Tap(s.scoreMover, "AttributesToAddons");
		Assert.Equal(new[] { false, false, true, false }, board.panelTxt.Select(p => p.activeSelf));
		Assert.Equal(new[] { "800", "300", "800\n300" }, new[] { board.highScoreTxt[2].Text, board.latestScoreTxt[2].Text, board.listTxt[2].Text });
		Assert.True(Playing(slides, "AttributesToAddons", 1) && txt.IsPlaying("txt_attributes_addons"));
		// Sliding plays gameplay sound 18 on one of the audio manager's sources.
		Assert.Contains(s.audio.GetComponents<AudioSource>(), a => a.isPlaying && a.clip.name == s.audio.gameplaySoundsS[18]);
		Assert.NotNull(s.scoreMover.GetComponent<iTween>());   // the board shakes

		UpgradeScreens.Tap(s.scoreMover, "ToTikiCrunch");
		Assert.True(board.panelTxt[3].activeSelf && Playing(slides, "ToTikiCrunch", 1));
		// The crunch panel lists the single stored score 700.
		Assert.Equal(new[] { "700", "70", "700" }, new[] { board.highScoreTxt[3].Text, board.latestScoreTxt[3].Text, board.listTxt[3].Text });

		UpgradeScreens.Tap(s.scoreMover, "FromTikiCrunch");
		Assert.True(board.panelTxt[2].activeSelf && !board.panelTxt[3].activeSelf);
		// Going back replays ToTikiCrunch at speed -1, with its time below 2.
		Assert.True(Playing(slides, "ToTikiCrunch", -1) && slides["ToTikiCrunch"].time < 2);
		Assert.True(txt.IsPlaying("txt_FromTikiCrunch"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheScoreBoardPutsEachChallengeOnItsPanelAndTheMenuOnTheStartPageWithItsButton()
	{
		// Switching the board off and on reopens it for each type. Counting down ends on type 0,
		// the start page with its button.
		for (int type = 3; type >= 0; type--)
		{
			s.scores.gameObject.SetActive(false);
			s.menu.challengeType = type;
			s.scores.gameObject.SetActive(true);
			Assert.Equal(400 * type, s.scoreMover.transform.position.x);
			Assert.Equal(Enumerable.Range(0, 4).Select(p => p == type), s.scores.panelTxt.Select(p => p.activeSelf));
			Assert.Equal(type == 0, s.scores.startButton.activeSelf);
		}

		UpgradeScreens.Tap(s.scoreMover, "AbilitiesToAttributes");
		// Going back replays AbilitiesToAttributes at -1 and shows panel 0 again.
		UpgradeScreens.Tap(s.scoreMover, "AttributesToAbilities");
		Assert.True(s.scores.panelTxt[0].activeSelf && !s.scores.panelTxt[1].activeSelf);
		Assert.True(Playing(s.scoreMover.animation, "AbilitiesToAttributes", -1));
	}

	[Fact]
	public void TheStarMoverOpensOnAbilitiesAndSlidesThroughStarManagersTextsKeepingThoseItPasses()
	{
		// Starting the mover at 800 shows that opening the screen puts it back at 0.
		s.starMover.transform.position = new Vector3(800, 0, 0);
		s.ShowLevelUp(1);
		s.stars.attributesTxt.SetActive(false);   // the panels ahead start hidden
		s.stars.addonsTxt.SetActive(false);
		Assert.Equal(0, s.starMover.transform.position.x);
		// Tapping Button7 shows a detail text and hides the abilities text.
		UpgradeScreens.Tap(s.stars, "Button7");
		Assert.False(s.stars.abilitiesTxt.activeSelf);

		UpgradeScreens.Tap(s.starMover, "AbilitiesToAttributes");
		// Sliding hides zone 7's detail text, index 0 with no stars, and shows abilities and
		// attributes together.
		Assert.False(s.stars.txt_7[0].activeSelf);
		Assert.True(s.stars.abilitiesTxt.activeSelf && s.stars.attributesTxt.activeSelf);
		Assert.True(Playing(s.starMover.animation, "AbilitiesToAttributes", 1));
		Assert.NotNull(s.starMover.GetComponent<iTween>());

		UpgradeScreens.Tap(s.starMover, "AttributesToAddons");
		UpgradeScreens.Tap(s.starMover, "AddonsToAttributes");
		// Going back from add-ons makes attributes the active text, keeps add-ons shown and plays
		// AttributesToAddons at -1.
		Assert.Same(s.stars.attributesTxt, s.stars.activeTxt);
		Assert.True(s.stars.addonsTxt.activeSelf);
		Assert.True(Playing(s.starMover.animation, "AttributesToAddons", -1));
		Assert.Empty(Engine.Errors);
	}
}
