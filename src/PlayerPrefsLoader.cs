/*
 * Seeds PlayerPrefs with starting values on Awake so that later reads find every key. Each key is
 * written only when HasKey reports it missing, so a value saved on an earlier run is never
 * overwritten, and Inspector values on this component only take effect for keys not yet saved.
 * Single ints are seeded with 0 or with a field, and arrays go through PlayerPrefsX.SetIntArray
 * from the public array fields. Nothing is read back into the fields, and nothing here calls
 * PlayerPrefs.Save.
 */
using UnityEngine;
using System;



[System.Serializable]
public class PlayerPrefsLoader : MonoBehaviour {
	/// <summary>
	/// Seed value for ppTimeAttackHighScore, ppSurvivalHighScore, ppCrunchTimeHighScore and the
	/// difficulty unlock keys. It is public, so an Inspector value replaces the 0 for those keys.
	/// </summary>
	public int zero = 0;
	public int levelNum;

    /// <summary>
    /// Saved per difficulty: easy, medium and hard; levelNum is not written here.
    /// </summary>
    public int[] levelStatus;
	/// <summary>
	/// Seed arrays for ppLevelStatus2 and ppLevelStatus3. Their length and contents come from the
	/// Inspector, and a null array is saved as empty.
	/// </summary>
	public int[] levelStatus2;
	public int[] levelStatus3;
	/// <summary>
	/// Seed for ppStarZonesUnlocked, saved once like the level arrays.
	/// </summary>
	public int[] starZonesUnlocked;
	
	/// <summary>
	/// Each of these two arrays seeds three keys (plain, Med and Hard), so all three start with
	/// identical contents.
	/// </summary>
	public int[] trialScores;
	public int[] highScores;
    /// <summary>
    /// Ten keys use this value: four easy ones (0 to 3), three medium and three hard (1 to 3).
    /// </summary>
    public int trialStarsEmpty;

	/// <summary>
	/// Ten-slot arrays. If a list key is missing, Awake replaces the field with the matching
	/// default array; otherwise the field keeps these zeros or its Inspector values, since saved
	/// lists are never loaded here.
	/// </summary>
	public int[] listTimeAttackHighScores = new int[10];
	public int[] listSurvivalAttackHighScores = new int[10];
	public int[] listCrunchTimeAttackHighScores = new int[10];
	
	/// <summary>
	/// Each default is used twice: it is saved under its own ppDefault key and also supplies the
	/// first contents of the matching ppList key.
	/// </summary>
	public int[] defaultTimeAttackHighScores = new int[10];
	public int[] defaultSurvivalHighScores = new int[10];
	public int[] defaultCrunchHighScores = new int[10];

	/// <summary>
	/// Runs before Start on objects in the loaded scene, so scripts that read these keys from Start
	/// find them present. Each check-then-set pair is independent, so adding a key means one more
	/// line of the same shape.
	/// </summary>
	void Awake(){
        #region Save Init Q Star Abilities
		// On a first run with untouched fields, each of these saves ten zeros.
		if(!PlayerPrefs.HasKey("ppDefaultTimeAttackHighScore")) PlayerPrefsX.SetIntArray ("ppDefaultTimeAttackHighScore" , defaultTimeAttackHighScores);
		if(!PlayerPrefs.HasKey("ppDefaultSurvivalHighScore")) PlayerPrefsX.SetIntArray ("ppDefaultSurvivalHighScore" , defaultSurvivalHighScores);
		if(!PlayerPrefs.HasKey("ppDefaultCrunchHighScore")) PlayerPrefsX.SetIntArray ("ppDefaultCrunchHighScore" , defaultCrunchHighScores);
		
		// Ability keys come first: effect and mana for each of five abilities, then six Add and
		// six Att counters, all starting at 0. These 22 keys are 1-suffixed and repeat below with
		// suffixes 2 and 3.
		if(!PlayerPrefs.HasKey("ppLineBombEffect1")) PlayerPrefs.SetInt ("ppLineBombEffect1" , 0);
		if(!PlayerPrefs.HasKey("ppLineBombMana1")) PlayerPrefs.SetInt ("ppLineBombMana1" , 0);
		
		if(!PlayerPrefs.HasKey("ppColorSwitchEffect1")) PlayerPrefs.SetInt ("ppColorSwitchEffect1" , 0);
		if(!PlayerPrefs.HasKey("ppColorSwitchMana1")) PlayerPrefs.SetInt ("ppColorSwitchMana1" , 0);
		
		if(!PlayerPrefs.HasKey("ppBombBlockEffect1")) PlayerPrefs.SetInt ("ppBombBlockEffect1" , 0);
		if(!PlayerPrefs.HasKey("ppBombBlockMana1")) PlayerPrefs.SetInt ("ppBombBlockMana1" , 0);
		
		if(!PlayerPrefs.HasKey("ppSpeedUpEffect1")) PlayerPrefs.SetInt ("ppSpeedUpEffect1" , 0);
		if(!PlayerPrefs.HasKey("ppSpeedUpMana1")) PlayerPrefs.SetInt ("ppSpeedUpMana1" , 0);
		
		if(!PlayerPrefs.HasKey("ppRadiusBombEffect1")) PlayerPrefs.SetInt ("ppRadiusBombEffect1" , 0);
		if(!PlayerPrefs.HasKey("ppRadiusBombMana1")) PlayerPrefs.SetInt ("ppRadiusBombMana1" , 0);
		
		if(!PlayerPrefs.HasKey("ppAddSpeed1")) PlayerPrefs.SetInt ("ppAddSpeed1" , 0);
		if(!PlayerPrefs.HasKey("ppAddClock1")) PlayerPrefs.SetInt ("ppAddClock1" , 0);
		if(!PlayerPrefs.HasKey("ppAddScore1")) PlayerPrefs.SetInt ("ppAddScore1" , 0);
		if(!PlayerPrefs.HasKey("ppAddStop1")) PlayerPrefs.SetInt ("ppAddStop1" , 0);
		if(!PlayerPrefs.HasKey("ppAddGem1")) PlayerPrefs.SetInt ("ppAddGem1" , 0);
		if(!PlayerPrefs.HasKey("ppAddNuke1")) PlayerPrefs.SetInt ("ppAddNuke1" , 0);
		
		if(!PlayerPrefs.HasKey("ppAttBombs1")) PlayerPrefs.SetInt ("ppAttBombs1" , 0);
		if(!PlayerPrefs.HasKey("ppAttCooldown1")) PlayerPrefs.SetInt ("ppAttCooldown1" , 0);
		if(!PlayerPrefs.HasKey("ppAttSpeed1")) PlayerPrefs.SetInt ("ppAttSpeed1" , 0);
		if(!PlayerPrefs.HasKey("ppAttGem1")) PlayerPrefs.SetInt ("ppAttGem1" , 0);
		if(!PlayerPrefs.HasKey("ppAttRadius1")) PlayerPrefs.SetInt ("ppAttRadius1" , 0);
		if(!PlayerPrefs.HasKey("ppAttMana1")) PlayerPrefs.SetInt ("ppAttMana1" , 0);
		
		// The same 22 keys with suffix 2. A key missing from one suffix set is seeded without
		// touching the others.
		if(!PlayerPrefs.HasKey("ppLineBombEffect2")) PlayerPrefs.SetInt ("ppLineBombEffect2" , 0);
		if(!PlayerPrefs.HasKey("ppLineBombMana2")) PlayerPrefs.SetInt ("ppLineBombMana2" , 0);
		
		if(!PlayerPrefs.HasKey("ppColorSwitchEffect2")) PlayerPrefs.SetInt ("ppColorSwitchEffect2" , 0);
		if(!PlayerPrefs.HasKey("ppColorSwitchMana2")) PlayerPrefs.SetInt ("ppColorSwitchMana2" , 0);
		
		if(!PlayerPrefs.HasKey("ppBombBlockEffect2")) PlayerPrefs.SetInt ("ppBombBlockEffect2" , 0);
		if(!PlayerPrefs.HasKey("ppBombBlockMana2")) PlayerPrefs.SetInt ("ppBombBlockMana2" , 0);
		
		if(!PlayerPrefs.HasKey("ppSpeedUpEffect2")) PlayerPrefs.SetInt ("ppSpeedUpEffect2" , 0);
		if(!PlayerPrefs.HasKey("ppSpeedUpMana2")) PlayerPrefs.SetInt ("ppSpeedUpMana2" , 0);
		
		if(!PlayerPrefs.HasKey("ppRadiusBombEffect2")) PlayerPrefs.SetInt ("ppRadiusBombEffect2" , 0);
		if(!PlayerPrefs.HasKey("ppRadiusBombMana2")) PlayerPrefs.SetInt ("ppRadiusBombMana2" , 0);
		
		if(!PlayerPrefs.HasKey("ppAddSpeed2")) PlayerPrefs.SetInt ("ppAddSpeed2" , 0);
		if(!PlayerPrefs.HasKey("ppAddClock2")) PlayerPrefs.SetInt ("ppAddClock2" , 0);
		if(!PlayerPrefs.HasKey("ppAddScore2")) PlayerPrefs.SetInt ("ppAddScore2" , 0);
		if(!PlayerPrefs.HasKey("ppAddStop2")) PlayerPrefs.SetInt ("ppAddStop2" , 0);
		if(!PlayerPrefs.HasKey("ppAddGem2")) PlayerPrefs.SetInt ("ppAddGem2" , 0);
		if(!PlayerPrefs.HasKey("ppAddNuke2")) PlayerPrefs.SetInt ("ppAddNuke2" , 0);
		
		if(!PlayerPrefs.HasKey("ppAttBombs2")) PlayerPrefs.SetInt ("ppAttBombs2" , 0);
		if(!PlayerPrefs.HasKey("ppAttCooldown2")) PlayerPrefs.SetInt ("ppAttCooldown2" , 0);
		if(!PlayerPrefs.HasKey("ppAttSpeed2")) PlayerPrefs.SetInt ("ppAttSpeed2" , 0);
		if(!PlayerPrefs.HasKey("ppAttGem2")) PlayerPrefs.SetInt ("ppAttGem2" , 0);
		if(!PlayerPrefs.HasKey("ppAttRadius2")) PlayerPrefs.SetInt ("ppAttRadius2" , 0);
		if(!PlayerPrefs.HasKey("ppAttMana2")) PlayerPrefs.SetInt ("ppAttMana2" , 0);
		
		// The suffix 3 set, identical in shape to sets 1 and 2.
		if(!PlayerPrefs.HasKey("ppLineBombEffect3")) PlayerPrefs.SetInt ("ppLineBombEffect3" , 0);
		if(!PlayerPrefs.HasKey("ppLineBombMana3")) PlayerPrefs.SetInt ("ppLineBombMana3" , 0);
		
		if(!PlayerPrefs.HasKey("ppColorSwitchEffect3")) PlayerPrefs.SetInt ("ppColorSwitchEffect3" , 0);
		if(!PlayerPrefs.HasKey("ppColorSwitchMana3")) PlayerPrefs.SetInt ("ppColorSwitchMana3" , 0);
		
		if(!PlayerPrefs.HasKey("ppBombBlockEffect3")) PlayerPrefs.SetInt ("ppBombBlockEffect3" , 0);
		if(!PlayerPrefs.HasKey("ppBombBlockMana3")) PlayerPrefs.SetInt ("ppBombBlockMana3" , 0);
		
		if(!PlayerPrefs.HasKey("ppSpeedUpEffect3")) PlayerPrefs.SetInt ("ppSpeedUpEffect3" , 0);
		if(!PlayerPrefs.HasKey("ppSpeedUpMana3")) PlayerPrefs.SetInt ("ppSpeedUpMana3" , 0);
		
		if(!PlayerPrefs.HasKey("ppRadiusBombEffect3")) PlayerPrefs.SetInt ("ppRadiusBombEffect3" , 0);
		if(!PlayerPrefs.HasKey("ppRadiusBombMana3")) PlayerPrefs.SetInt ("ppRadiusBombMana3" , 0);
		
		if(!PlayerPrefs.HasKey("ppAddSpeed3")) PlayerPrefs.SetInt ("ppAddSpeed3" , 0);
		if(!PlayerPrefs.HasKey("ppAddClock3")) PlayerPrefs.SetInt ("ppAddClock3" , 0);
		if(!PlayerPrefs.HasKey("ppAddScore3")) PlayerPrefs.SetInt ("ppAddScore3" , 0);
		if(!PlayerPrefs.HasKey("ppAddStop3")) PlayerPrefs.SetInt ("ppAddStop3" , 0);
		if(!PlayerPrefs.HasKey("ppAddGem3")) PlayerPrefs.SetInt ("ppAddGem3" , 0);
		if(!PlayerPrefs.HasKey("ppAddNuke3")) PlayerPrefs.SetInt ("ppAddNuke3" , 0);
		
		if(!PlayerPrefs.HasKey("ppAttBombs3")) PlayerPrefs.SetInt ("ppAttBombs3" , 0);
		if(!PlayerPrefs.HasKey("ppAttCooldown3")) PlayerPrefs.SetInt ("ppAttCooldown3" , 0);
		if(!PlayerPrefs.HasKey("ppAttSpeed3")) PlayerPrefs.SetInt ("ppAttSpeed3" , 0);
		if(!PlayerPrefs.HasKey("ppAttGem3")) PlayerPrefs.SetInt ("ppAttGem3" , 0);
		if(!PlayerPrefs.HasKey("ppAttRadius3")) PlayerPrefs.SetInt ("ppAttRadius3" , 0);
		if(!PlayerPrefs.HasKey("ppAttMana3")) PlayerPrefs.SetInt ("ppAttMana3" , 0);
		
		// One star pool per suffix, each starting at 0.
		if(!PlayerPrefs.HasKey("ppStarPool1")) PlayerPrefs.SetInt ("ppStarPool1" , 0);
		if(!PlayerPrefs.HasKey("ppStarPool2")) PlayerPrefs.SetInt ("ppStarPool2" , 0);
		if(!PlayerPrefs.HasKey("ppStarPool3")) PlayerPrefs.SetInt ("ppStarPool3" , 0);
		
		// SetIntArray stores each array as one string under this same key, so HasKey sees it on
		// the next run. For example, the first run saves levelStatus as set in the Inspector;
		// later runs skip it, so Inspector edits no longer reach saved data until the key is
		// deleted.
		if(!PlayerPrefs.HasKey("ppLevelStatus")) PlayerPrefsX.SetIntArray ("ppLevelStatus" , levelStatus);
		if(!PlayerPrefs.HasKey("ppLevelStatus2")) PlayerPrefsX.SetIntArray ("ppLevelStatus2" , levelStatus2);
		if(!PlayerPrefs.HasKey("ppLevelStatus3")) PlayerPrefsX.SetIntArray ("ppLevelStatus3" , levelStatus3);
		if(!PlayerPrefs.HasKey("ppStarZonesUnlocked")) PlayerPrefsX.SetIntArray ("ppStarZonesUnlocked" , starZonesUnlocked);
		
		// Every trial star key starts from the same Inspector value.
		if(!PlayerPrefs.HasKey("ppTrial0StarsEasy")) PlayerPrefs.SetInt ("ppTrial0StarsEasy" , trialStarsEmpty);
		if(!PlayerPrefs.HasKey("ppTrial1StarsEasy")) PlayerPrefs.SetInt ("ppTrial1StarsEasy" , trialStarsEmpty);
		if(!PlayerPrefs.HasKey("ppTrial2StarsEasy")) PlayerPrefs.SetInt ("ppTrial2StarsEasy" , trialStarsEmpty);
		if(!PlayerPrefs.HasKey("ppTrial3StarsEasy")) PlayerPrefs.SetInt ("ppTrial3StarsEasy" , trialStarsEmpty);
		if(!PlayerPrefs.HasKey("ppTrial1StarsMed")) PlayerPrefs.SetInt ("ppTrial1StarsMed" , trialStarsEmpty);
		if(!PlayerPrefs.HasKey("ppTrial2StarsMed")) PlayerPrefs.SetInt ("ppTrial2StarsMed" , trialStarsEmpty);
		if(!PlayerPrefs.HasKey("ppTrial3StarsMed")) PlayerPrefs.SetInt ("ppTrial3StarsMed" , trialStarsEmpty);
		if(!PlayerPrefs.HasKey("ppTrial1StarsHard")) PlayerPrefs.SetInt ("ppTrial1StarsHard" , trialStarsEmpty);
		if(!PlayerPrefs.HasKey("ppTrial2StarsHard")) PlayerPrefs.SetInt ("ppTrial2StarsHard" , trialStarsEmpty);
		if(!PlayerPrefs.HasKey("ppTrial3StarsHard")) PlayerPrefs.SetInt ("ppTrial3StarsHard" , trialStarsEmpty);
		
		// Each key is checked alone, so if only ppHighScoresMed is deleted, just that one key is
		// reseeded from highScores.
		if(!PlayerPrefs.HasKey("ppTrialScores")) PlayerPrefsX.SetIntArray ("ppTrialScores" , trialScores);
		if(!PlayerPrefs.HasKey("ppHighScores")) PlayerPrefsX.SetIntArray ("ppHighScores" , highScores);
		if(!PlayerPrefs.HasKey("ppTrialScoresMed")) PlayerPrefsX.SetIntArray ("ppTrialScoresMed" , trialScores);
		if(!PlayerPrefs.HasKey("ppHighScoresMed")) PlayerPrefsX.SetIntArray ("ppHighScoresMed" , highScores);
		if(!PlayerPrefs.HasKey("ppTrialScoresHard")) PlayerPrefsX.SetIntArray ("ppTrialScoresHard" , trialScores);
		if(!PlayerPrefs.HasKey("ppHighScoresHard")) PlayerPrefsX.SetIntArray ("ppHighScoresHard" , highScores);
		
		if(!PlayerPrefs.HasKey("ppTimeAttackHighScore")) PlayerPrefs.SetInt ("ppTimeAttackHighScore" , zero);
		if(!PlayerPrefs.HasKey("ppSurvivalHighScore")) PlayerPrefs.SetInt ("ppSurvivalHighScore" , zero);
		if(!PlayerPrefs.HasKey("ppCrunchTimeHighScore")) PlayerPrefs.SetInt ("ppCrunchTimeHighScore" , zero);
		
		if(!PlayerPrefs.HasKey("ppDifficultyUnlockEasy")) PlayerPrefs.SetInt ("ppDifficultyUnlockEasy" , zero);
		// When the list key is missing, the field is pointed at the default array itself, not a
		// copy, so later changes through either field alter the same ten values.
		if(!PlayerPrefs.HasKey("ppListTimeAttackHighScores")) {
			listTimeAttackHighScores = defaultTimeAttackHighScores;
			PlayerPrefsX.SetIntArray ("ppListTimeAttackHighScores" , listTimeAttackHighScores);
		}
		// The saved key is ppListSurvivalHighScores, without Attack, while the field name includes
		// it.
		if(!PlayerPrefs.HasKey("ppListSurvivalHighScores")) {
			listSurvivalAttackHighScores = defaultSurvivalHighScores;
			PlayerPrefsX.SetIntArray ("ppListSurvivalHighScores" , listSurvivalAttackHighScores);
		}
		if(!PlayerPrefs.HasKey("ppListCrunchTimeHighScores")) {
			listCrunchTimeAttackHighScores = defaultCrunchHighScores;
			PlayerPrefsX.SetIntArray ("ppListCrunchTimeHighScores" , listCrunchTimeAttackHighScores);
		}	
		
		// These six Latest keys use a literal 0, so an Inspector value in zero does not reach
		// them.
		if(!PlayerPrefs.HasKey("ppTimeAttackHighScoreLatest")) PlayerPrefs.SetInt ("ppTimeAttackHighScoreLatest" , 0);
		if(!PlayerPrefs.HasKey("ppSurvivalHighScoreLatest")) PlayerPrefs.SetInt ("ppSurvivalHighScoreLatest" , 0);
		if(!PlayerPrefs.HasKey("ppCrunchTimeHighScoreLatest")) PlayerPrefs.SetInt ("ppCrunchTimeHighScoreLatest" , 0);
		
		if(!PlayerPrefs.HasKey("ppTimeAttackScoreLatest")) PlayerPrefs.SetInt ("ppTimeAttackScoreLatest" , 0);
		if(!PlayerPrefs.HasKey("ppSurvivalScoreLatest")) PlayerPrefs.SetInt ("ppSurvivalScoreLatest" , 0);
		if(!PlayerPrefs.HasKey("ppCrunchTimeScoreLatest")) PlayerPrefs.SetInt ("ppCrunchTimeScoreLatest" , 0);
		
		if(!PlayerPrefs.HasKey("ppDifficultyUnlockEasy")) PlayerPrefs.SetInt ("ppDifficultyUnlockEasy" , zero);
		// The hard unlock starts at zero like the easy one; no medium unlock key is seeded here.
		if(!PlayerPrefs.HasKey("ppDifficultyUnlockHard")) PlayerPrefs.SetInt ("ppDifficultyUnlockHard" , zero);
		#endregion
	}
}
