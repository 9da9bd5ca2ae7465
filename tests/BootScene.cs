using System.Linq;
using UnityEngine;

/// <summary>
/// The boot objects as the game's first scenes hold them (no scene is shipped): the object tagged
/// "SceneManager" with its level tables, the save defaults, the generic save array and the audio
/// manager, each built inactive so its inspector values come before Awake.
/// </summary>
public static class BootScene
{
	/// <summary>SceneManager.textPaths, in the order its Awake reads them (under Resources/).</summary>
	public static readonly string[] SceneTables = {
		"text/scenes", "text/gems", "text/rowsCols", "text/bombs", "text/gemScore", "text/sides",
		"text/difficulty", "text/triggers", "text/pickups", "text/bad", "text/powerUps",
		"text/layer2", "text/layer3", "text/bad2", "text/bad3" };

	/// <summary>ChallengeManager.textPaths: its Awake table, then TimeAttack, BombCollect, BombCrunch.</summary>
	public static readonly string[] ChallengeTables = {
		"text/challenges", "text/timeAttack", "text/bombCollect", "text/bombCrunch" };

	/// <summary>The object tagged "SceneManager" with SceneManager and ChallengeManager.</summary>
	public static GameObject Managers()
	{
		GameObject go = new GameObject("SceneManager");
		go.SetActive(false);
		go.tag = "SceneManager";
		go.AddComponent<SceneManager>().textPaths = SceneTables;
		go.AddComponent<ChallengeManager>().textPaths = ChallengeTables;
		go.SetActive(true);
		return go;
	}

	/// <summary>PlayerPrefsLoader with its inspector arrays: 73 level slots (story levels from
	/// slot 1, tutorials from slot 55), the first tutorial open on easy and the first story
	/// level open on medium and hard; 19 star zones, zone 0 being the pool.</summary>
	public static PlayerPrefsLoader PrefsLoader()
	{
		GameObject go = new GameObject("PlayerPrefsLoader");
		go.SetActive(false);
		PlayerPrefsLoader loader = go.AddComponent<PlayerPrefsLoader>();
		loader.levelStatus = Slots(73, 55);
		loader.levelStatus2 = Slots(73, 1);
		loader.levelStatus3 = Slots(73, 1);
		loader.starZonesUnlocked = Slots(19, 0);
		loader.trialScores = new int[73];
		loader.highScores = new int[73];
		loader.defaultTimeAttackHighScores = Enumerable.Range(1, 10).Select(i => 1000 * (11 - i)).ToArray();
		go.SetActive(true);
		return loader;
	}

	static int[] Slots(int count, int open)
	{
		return Enumerable.Range(0, count).Select(i => i == open ? 0 : -1).ToArray();
	}

	/// <summary>The object tagged "Audio", as the splash scene holds it.</summary>
	public static AudioManager Audio() { return SplashScene.Audio(); }
}
