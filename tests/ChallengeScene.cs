using System;
using UnityEngine;

/// <summary>
/// A challenge level for the challenge jobs' tests: the menu's buttons choose a difficulty (1-3)
/// and a challenge type (1 time attack, 2 survival, 3 crunch time) and Play Now loads LevelScene's
/// challenge scene (GridManager.sceneID -1); the results screen gets its initialHighScore floors,
/// indexed by challenge type. Use: Load(type, setup) where setup sets further inspector values
/// before the level wakes.
/// </summary>
public static class ChallengeScene
{
	public static void Load(int challengeType, Action inspector = null, int difficulty = 1)
	{
		LevelScene.Choose(difficulty, 1, () =>
		{
			LevelScene.Pause.challengeComplete.initialHighScore = new int[4];
			if (inspector != null) inspector();
		});
		MenuScene.Press(LevelScene.Menu, new[] { "TimeAttack", "Survival", "CrunchTime" }[challengeType - 1]);
		MenuScene.Press(LevelScene.Menu, "PlayNow");
		Engine.Step();
	}
}
