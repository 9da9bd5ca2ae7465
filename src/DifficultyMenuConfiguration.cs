/*
 * Reads the saved medium and hard unlock states from PlayerPrefs each time the object is enabled.
 * It then sets the hard button's label and enabled flag, the two hard text objects and the bamboo
 * marker to match the hard state.
 */
using UnityEngine;
public class DifficultyMenuConfiguration : MonoBehaviour
{	
	//Difficulty mode settings constants
	const int DIFFICULTY_MODE_LOCKED = 0;
	const int DIFFICULTY_MODE_UNLOCKED = 1;

	public UIButton uiHardButton;
	public GameObject hardTxtOn;
	public GameObject hardTxtOff;
	public GameObject bambooX;

	//cached difficulty values
	public int mediumModeUnlocked;
	public int hardModeUnlocked;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	void OnEnable ()
	{
		// Both return -1 when the key is absent. A -1 hard value matches neither branch below, so
		// the button and objects keep whatever state they already had.
		mediumModeUnlocked = GetMediumModeLock();
		hardModeUnlocked = GetHardModeLock();
		//Change hard options label to Disabled
		if (hardModeUnlocked == DIFFICULTY_MODE_LOCKED)
		{
			bambooX.SetActiveRecursively(true);
			uiHardButton.SetStateLabel(0, "Disabled");
			uiHardButton.enabled = false;
			hardTxtOn.SetActiveRecursively(false);
			hardTxtOff.SetActiveRecursively(true);
		}
		//Restore text to Hard
		else if (hardModeUnlocked == DIFFICULTY_MODE_UNLOCKED)
		{
			bambooX.SetActiveRecursively(false);
			uiHardButton.SetStateLabel(0, "Hard");
			uiHardButton.enabled = true;
			hardTxtOn.SetActiveRecursively(true);
			hardTxtOff.SetActiveRecursively(false);
		}
	}

	int GetMediumModeLock()
	{
		if(PlayerPrefs.HasKey("ppDifficultyUnlockEasy"))
		{
			int savedMediumStatus = PlayerPrefs.GetInt("ppDifficultyUnlockEasy");
			// Only a stored 0 or 1 is passed through; any other number falls through to -1.
			if(savedMediumStatus == DIFFICULTY_MODE_LOCKED)
			{
				return DIFFICULTY_MODE_LOCKED;
			}
			if(savedMediumStatus == DIFFICULTY_MODE_UNLOCKED)
			{
				return DIFFICULTY_MODE_UNLOCKED;
			}
		}
		//return an error
		return -1;
		
	}

	int GetHardModeLock()
	{
		if(PlayerPrefs.HasKey("ppDifficultyUnlockHard"))
		{
			// Unlike the medium check, this value is returned unfiltered, so a stored 2 reaches
			// OnEnable and leaves the UI untouched.
			return PlayerPrefs.GetInt("ppDifficultyUnlockHard");
		}
		//return an error
		return -1;
		
	}
}
