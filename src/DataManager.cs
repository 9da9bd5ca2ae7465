/*
 * Keeps a 13-entry string array of game data alive across scene loads and stores it with
 * PlayerPrefsX under the gameData key. On first run it writes the current values; otherwise it
 * loads the saved ones.
 */
using UnityEngine;

[System.Serializable]
public class DataManager : MonoBehaviour
{
	public string[] currentGameData = new string[13];
	public bool		editorGameDataKill;

	public bool 	iOS = true;
	public int		deviceType;

	//Game Data
	public string[]	gameDataArray = new string[13];
	public string[]	gameDataInt	= new string[13];
	public string[]	gameDataBool = new string[13];

	public void Awake ()
	{
		DontDestroyOnLoad (transform.gameObject);

		// Deleting the key in Awake makes Start treat the run as fresh and save the index strings
		// as the new data.
		if (editorGameDataKill == true)
		{
			PlayerPrefs.DeleteKey ("gameData");

			for (int i = 0; i < gameDataArray.Length; i++)
			{
				gameDataArray [i] = i.ToString ();
			}
		}
	}

	public void Start ()
	{

		if (!PlayerPrefs.HasKey ("gameData"))
		{
			PlayerPrefsX.SetStringArray ("gameData", gameDataArray);
		}
		else
		{
			gameDataArray = PlayerPrefsX.GetStringArray ("gameData");
		}

	}
	
}
