using System;

/// <summary>
/// A challenge level for the challenge jobs' tests: LevelScene's level as a challenge scene holds
/// it (GridManager.sceneID -1) after the menu chose a challenge (MainMenu2.challengeMode, its
/// challengeType, 1 time attack, 2 survival, 3 crunch time, and the mode's flag); the results
/// screen gets its initialHighScore floors, indexed by challenge type. Use: Load(type, setup)
/// where setup sets further inspector values before the level wakes.
/// </summary>
public static class ChallengeScene
{
	public static void Load(int challengeType, Action inspector = null)
	{
		LevelScene.Load(2, 1, 1, () =>
		{
			MainMenu2 menu = LevelScene.Menu;
			LevelScene.Grid.sceneID = -1;
			menu.challengeMode = true;
			menu.challengeType = challengeType;
			menu.timeAttack = challengeType == 1;
			menu.survival = challengeType == 2;
			menu.timeCrunch = challengeType == 3;
			LevelScene.Pause.challengeComplete.initialHighScore = new int[4];
			if (inspector != null) inspector();
		});
	}
}
