using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs C1-C3 and C14-C18: a story level from its grid to its end (LevelScene builds it).</summary>
public class LevelTests : GameTest
{
	static GridManager Grid { get { return LevelScene.Grid; } }
	static TouchControlHandler Touch { get { return LevelScene.Touch; } }

	static GameObject[] Cubes() { return GameObject.FindGameObjectsWithTag("Cube"); }

	static void Win()
	{
		Grid.score = Grid.pointsToNextLevel;
		Assert.True(Engine.RunUntil(() => Touch.endLevelScreen.activeSelf, 5f));
	}

	[Fact]
	public void GridBuildsTheLevelFromItsRowAndTheMenuAndLoadsTheUpgrades()
	{
		PlayerPrefs.SetInt("ppAttCooldown1", 3);
		PlayerPrefs.SetInt("ppAttSpeed1", 2);
		PlayerPrefs.SetInt("ppAttMana1", 4);
		Random.seed = 13;
		LevelScene.Load(13, 2);

		Assert.Equal(new object[] { true, 3, 3, "Level14", 8f }, new object[] { Grid.storyLevel, Grid.musicTrack, Grid.levelMesh, Grid.nextLevel, Grid.freqMax });
		Assert.Equal(new[] { 7, 7 }, new[] { Grid.grid.GetLength(0), Grid.grid.GetLength(1) });
		Assert.Equal(1000, Grid.pointsToNextLevel);
		GameObject[] cubes = Cubes();
		Assert.NotEmpty(cubes);
		Assert.All(cubes, c => Assert.Same(c, Grid.grid[(int)c.transform.position.x + 1, (int)c.transform.position.z + 1]));
		Assert.Subset(new[] { "Cube1(Clone)", "Cube2(Clone)", "Cube3(Clone)", "Cube4(Clone)" }.ToHashSet(), cubes.Select(c => c.name).ToHashSet());
		Assert.Contains(cubes, c => c.name == "Cube4(Clone)");
		Assert.Same(LevelScene.Player.gameObject, Grid.grid[3, 3]);
		Assert.Equal(new[] { 3, 2, 4 }, new[] { Grid.attributeLevel2, Grid.attributeLevel3, Grid.attributeLevel6 });
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ScoreCrunchGridPlacesTheShippedLayoutAndEasyIgnoresTheUpgrades()
	{
		PlayerPrefs.SetInt("ppAttMana1", 4);
		LevelScene.Load(2, 1, 1, () =>
		{
			Grid.scoreCrunch = true;
			Grid.sceneID = 0;
			Grid.randomStart = false;
			Grid.rows = Grid.cols = 5;
			Grid.storyLevel = true;
			Grid.goodSpeedActive = true;
			Grid.blockTextPath = "text/blocks/level_1";
		});

		string[] rows = Enumerable.Range(1, 5).Reverse().Select(y => string.Join(",", Enumerable.Range(1, 5).Select(x =>
			Grid.grid[x, y] == null ? "0" : Grid.grid[x, y].CompareTag("Player") ? "P" : Grid.grid[x, y].GetComponent<CubeObject>().color.ToString()))).ToArray();
		Assert.Equal(new[] { "1,2,1,2,1", "2,0,0,0,2", "1,0,P,0,2", "2,0,0,0,2", "1,2,1,2,1" }, rows);
		Assert.True(Grid.grid[1, 3].GetComponent<CubeObject>().isPositiveSpeed);
		Assert.False(Grid.grid[5, 3].GetComponent<CubeObject>().isPositiveSpawn);
		Assert.Null(Grid.menu);
		Assert.Equal(0, Grid.attributeLevel6);
	}

	[Fact]
	public void TappingTheObjectiveScreenAwayStartsTheClockAndTheSpawning()
	{
		LevelScene.Load(2);
		Engine.Run(4f);
		GameObject objectives = Touch.objectiveScreens[2];
		Assert.True(objectives.activeSelf);
		Assert.Equal("1000", Touch.obMenuScore.Text);
		Assert.False(Grid.enabled || LevelScene.Player.enabled || Grid.IsInvoking());
		int frozen = Grid.roundedRestSeconds;
		Engine.Run(2f);
		Assert.Equal(frozen, Grid.roundedRestSeconds);

		Input.PressButton("Fire1");
		Engine.Step();
		Input.ReleaseButton("Fire1");
		Engine.Run(0.2f);
		Assert.True(objectives.animation.IsPlaying("ObjectivesScreenOut"));
		Assert.True(Engine.RunUntil(() => Grid.IsInvoking("AddRowT"), 5f));
		Assert.True(Grid.enabled && LevelScene.Player.enabled && !Grid.starter && Grid.IsInvoking("TriggerBlocks"));
		Engine.Run(3f);
		Assert.InRange(Grid.roundedRestSeconds, frozen - 4, frozen - 2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LanesPushRowsInRandomDropsLandAfterWarningsAndSpawnedBlocksRollAddOns()
	{
		foreach (string k in new[] { "Stop", "Speed", "Nuke", "Clock", "Score", "Gem" }) PlayerPrefs.SetInt("ppAdd" + k + "1", 5);
		Random.seed = 6;
		LevelScene.Load(2, 2, 1, () => { LevelScene.Menu.survival = true; LevelScene.Menu.trigColor = 1; });
		Assert.True(Engine.RunUntil(() => GameObject.Find("Warning6(Clone)") != null, 2f));
		Assert.True(Engine.RunUntil(() => GameObject.FindWithTag("Bomb") != null, 2f));
		Assert.Null(GameObject.Find("Warning6(Clone)"));
		Assert.All(Cubes(), c => Assert.False(c.GetComponent<CubeObject>().isPositiveSpeed || c.GetComponent<CubeObject>().isPositiveSpawn));
		LevelScene.Play();
		foreach (GameObject c in Cubes()) { Object.Destroy(c); Grid.grid[(int)c.transform.position.x + 1, (int)c.transform.position.z + 1] = null; }

		Assert.True(Engine.RunUntil(() => Grid.grid[1, 6] != null, 5f));
		GameObject[] lane = Enumerable.Range(1, 5).Select(x => Grid.grid[x, 6]).ToArray();
		Assert.All(lane, b => Assert.NotNull(b));
		Assert.True(Engine.RunUntil(() => !lane[0].GetComponent<CubeObject>().cubeInner.renderer.enabled, 3f));
		Assert.True(Engine.RunUntil(() => Grid.grid[1, 5] == lane[0], 4f));
		Assert.Equal(lane.Skip(2), Enumerable.Range(3, 3).Select(x => Grid.grid[x, 5]));
		Assert.NotSame(lane[0], Grid.grid[1, 6]);
		Engine.Run(1f);
		Assert.Equal(new Vector3(0, 0, 4), lane[0].transform.position);
		Assert.Contains(Cubes(), c => c.GetComponent<CubeObject>().isPositiveSpawn || c.GetComponent<CubeObject>().isPositiveSpeed
			|| c.GetComponent<CubeObject>().isPositiveNuke || c.GetComponent<CubeObject>().isPositiveTime || c.GetComponent<CubeObject>().isPositiveScore);

		Assert.True(Engine.RunUntil(() => GameObject.Find("Warning1(Clone)") != null, 8f));
		Vector3[] drops = GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "Warning1(Clone)").Select(t => t.position).ToArray();
		Engine.Run(1.6f);
		Assert.Null(GameObject.Find("Warning1(Clone)"));
		Assert.All(drops.Where(d => d != LevelScene.Player.transform.position), d => Assert.Equal(1, Grid.grid[(int)d.x + 1, (int)d.z + 1].GetComponent<CubeObject>().color));
		Assert.Empty(Engine.Errors);
	}
}
