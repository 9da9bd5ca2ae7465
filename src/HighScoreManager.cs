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

	public void Text1() { ShowPanel(0, null); }
	public void Text2() { ShowPanel(1, "TimeAttack"); }
	public void Text3() { ShowPanel(2, "Survival"); }
	public void Text4() { ShowPanel(3, "CrunchTime"); }

	// Panel 0 is the start page; the others show their challenge's best, latest and ten best scores.
	void ShowPanel(int panel, string challenge)
	{
		if (activeTxt) activeTxt.SetActiveRecursively(false);
		activeTxt = panelTxt[panel];
		activeTxt.SetActiveRecursively(true);
		if (challenge == null) return;
		highScoreTxt[panel].Text = PlayerPrefs.GetInt("pp" + challenge + "HighScore").ToString();
		latestScoreTxt[panel].Text = PlayerPrefs.GetInt("pp" + challenge + "ScoreLatest").ToString();
		listTxt[panel].Text = string.Join("\n", System.Array.ConvertAll(PlayerPrefsX.GetIntArray("ppList" + challenge + "HighScores"), s => s.ToString()));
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
