using UnityEngine;

/// <summary>
/// The challenge high-score screen, moved between its panels by ScreenMover: panel 0 is the start page,
/// panels 1 to 3 show the best, the latest and the ten best scores of time attack, survival and crunch time
/// (challengeType 1 to 3). Each TextN shows the text of panel N-1; each slide shows the panel it goes to.
/// </summary>
public class HighScoreManager : MonoBehaviour
{
	public GameObject[] panelTxt;
	// Indexed by challenge type, 1 to 3; entry 0 is unused.
	public SpriteText[] highScoreTxt;
	public SpriteText[] latestScoreTxt;
	public SpriteText[] listTxt;
	public GameObject startButton;

	private GameObject activeTxt;

	public void Text1()
	{
		if (activeTxt) activeTxt.SetActiveRecursively(false);
		activeTxt = panelTxt[0];
		activeTxt.SetActiveRecursively(true);
	}

	public void Text2()
	{
		if (activeTxt) activeTxt.SetActiveRecursively(false);
		activeTxt = panelTxt[1];
		activeTxt.SetActiveRecursively(true);
		highScoreTxt[1].Text = PlayerPrefs.GetInt("ppTimeAttackHighScore").ToString();
		latestScoreTxt[1].Text = PlayerPrefs.GetInt("ppTimeAttackScoreLatest").ToString();
		listTxt[1].Text = string.Join("\n", System.Array.ConvertAll(PlayerPrefsX.GetIntArray("ppListTimeAttackHighScores"), s => s.ToString()));
	}

	public void Text3()
	{
		if (activeTxt) activeTxt.SetActiveRecursively(false);
		activeTxt = panelTxt[2];
		activeTxt.SetActiveRecursively(true);
		highScoreTxt[2].Text = PlayerPrefs.GetInt("ppSurvivalHighScore").ToString();
		latestScoreTxt[2].Text = PlayerPrefs.GetInt("ppSurvivalScoreLatest").ToString();
		listTxt[2].Text = string.Join("\n", System.Array.ConvertAll(PlayerPrefsX.GetIntArray("ppListSurvivalHighScores"), s => s.ToString()));
	}

	public void Text4()
	{
		if (activeTxt) activeTxt.SetActiveRecursively(false);
		activeTxt = panelTxt[3];
		activeTxt.SetActiveRecursively(true);
		highScoreTxt[3].Text = PlayerPrefs.GetInt("ppCrunchTimeHighScore").ToString();
		latestScoreTxt[3].Text = PlayerPrefs.GetInt("ppCrunchTimeScoreLatest").ToString();
		listTxt[3].Text = string.Join("\n", System.Array.ConvertAll(PlayerPrefsX.GetIntArray("ppListCrunchTimeHighScores"), s => s.ToString()));
	}

	/// <summary>
	/// Opened from the menu (no challenge played), the start page offers its start button.
	/// </summary>
	public void StartButtonOn()
	{
		startButton.SetActiveRecursively(true);
	}

	/// <summary>
	/// Opened after a challenge, the screen shows that challenge's scores and no start button.
	/// </summary>
	public void InGame()
	{
		startButton.SetActiveRecursively(false);
	}

	public void AbilitiesToAttributes() { Text2(); }
	public void AttributesToAbilities() { Text1(); }
	public void AttributesToAddons() { Text3(); }
	public void AddonsToAttributes() { Text2(); }
	public void ToTikiCrunch() { Text4(); }
	public void FromTikiCrunch() { Text3(); }
}
