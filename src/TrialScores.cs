/*
 * Loads the saved score and star count for one trial at one difficulty and shows them on the menu.
 * On the first enable it finds the menu object tagged "Menu" and points the button at it. On every
 * enable it re-reads the stored values, so the display matches whatever was last saved.
 */
using UnityEngine;

[System.Serializable]
public class TrialScores : MonoBehaviour
{
	
	/// <summary>
	/// Chooses which set of stored keys is read. Any value other than 1, 2 or 3 reads nothing, and
	/// the arrays keep their current contents.
	/// </summary>
	public int difficulty;	// 1 easy, 2 med 3 hard
	public int trialCount;
	public int score;
	public int stars;

	private MainMenu2 menu;
	public int[] trialScores; 
	public UIButton button;
	public SpriteText scoreTxt;
	public SpriteText starsTxt;
	public Renderer[] scoreGroup;
	public Renderer nameSingle;
	/// <summary>
	/// The stored keys fill only indexes 0 to 3, so this array needs at least four elements.
	/// </summary>
	public int[] starCount;

	public virtual void Awake ()
	{
	
	}

	public virtual void OnEnable ()
	{
		// The lookup is cached, so it runs only once per component.
		if (!menu)
		{
			menu = (MainMenu2) GameObject.FindWithTag("Menu").GetComponent(typeof(MainMenu2));
			button.scriptWithMethodToInvoke = menu;		
		}		
		switch (difficulty) 
		{		
		case 1:
		    // Each key is read only if it exists, so a missing key leaves the current element
		    // unchanged.
		    if (PlayerPrefs.HasKey("ppTrialScores"))
			    trialScores = PlayerPrefsX.GetIntArray("ppTrialScores");
		     
		    if (PlayerPrefs.HasKey("ppTrial0StarsEasy"))
				starCount[0] = PlayerPrefs.GetInt("ppTrial0StarsEasy");
			
			if (PlayerPrefs.HasKey("ppTrial1StarsEasy"))
				starCount[1] = PlayerPrefs.GetInt("ppTrial1StarsEasy");
			
			if (PlayerPrefs.HasKey("ppTrial2StarsEasy"))
				starCount[2] = PlayerPrefs.GetInt("ppTrial2StarsEasy");
			
			if (PlayerPrefs.HasKey("ppTrial3StarsEasy"))
				starCount[3] = PlayerPrefs.GetInt("ppTrial3StarsEasy");

		break;			       
		case 2:
		    if (PlayerPrefs.HasKey("ppTrialScoresMed"))
				trialScores = PlayerPrefsX.GetIntArray("ppTrialScoresMed");
			
			if (PlayerPrefs.HasKey("ppTrial0StarsMed"))
				starCount[0] = PlayerPrefs.GetInt("ppTrial0StarsMed");
			
		   	if (PlayerPrefs.HasKey("ppTrial1StarsMed"))
				starCount[1] = PlayerPrefs.GetInt("ppTrial1StarsMed");
			
			if (PlayerPrefs.HasKey("ppTrial2StarsMed"))
				starCount[2] = PlayerPrefs.GetInt("ppTrial2StarsMed");
			
			if (PlayerPrefs.HasKey("ppTrial3StarsMed"))
				starCount[3] = PlayerPrefs.GetInt("ppTrial3StarsMed");
			
		break;
		case 3:
			if (PlayerPrefs.HasKey("ppTrialScoresHard"))
				trialScores = PlayerPrefsX.GetIntArray("ppTrialScoresHard");
			
			if (PlayerPrefs.HasKey("ppTrial0StarsHard"))
				starCount[0] = PlayerPrefs.GetInt("ppTrial0StarsHard");
			
		   	if (PlayerPrefs.HasKey("ppTrial1StarsHard"))
				starCount[1] = PlayerPrefs.GetInt("ppTrial1StarsHard");
			
			if (PlayerPrefs.HasKey("ppTrial2StarsHard"))
				starCount[2] = PlayerPrefs.GetInt("ppTrial2StarsHard");
			
			if (PlayerPrefs.HasKey("ppTrial3StarsHard"))
				starCount[3] = PlayerPrefs.GetInt("ppTrial3StarsHard");
		break;
		}//end switch  
		        
        // trialCount indexes both arrays. For example, 2 reads trialScores[2] and starCount[2].
        score = trialScores[trialCount];
		stars = starCount[trialCount];
		// A score of 0 hides the score renderers and shows only the name.
		if (score == 0)
		{
			foreach( Renderer r in scoreGroup)
			  r.enabled = false;
			
			nameSingle.enabled = true;
		}
		else
		{
			foreach(Renderer r in scoreGroup)
			  r.enabled = true;
			
			nameSingle.enabled = false;		
		}
		
		// Concatenating with string.Empty turns the int into its text form.
		scoreTxt.Text = string.Empty + score;
		starsTxt.Text = string.Empty + stars;
	}

	public virtual void Main ()
	{
	
	}


}
