using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// What the level's prefabs and HUD hold for the player's actions and the board's reactions, as
/// the game's assets would (LevelScene calls these while it builds them): each cube colour drops
/// gems of its colour (tag "Gem", sizes 1-3); a block's explosion clip runs Explode, a bomb's
/// Explode and at its end KillObject; block models carry the switch and imp clips; particles
/// that get recoloured carry an FXController; the exploder shows its fuse (CountDown_cube) and
/// the add-on countdowns their labels; each sun ray plays its grow clip when shown, which ends in
/// the Sun event, relayed up to the HUD by a SoundPlayer. Quiet, Clear and Put set up a test board.
/// </summary>
public static class ActionScene
{
	static readonly string[] ModelClips = { "Switch 1", "Switch 2", "Switch 3", "Switch 4" };

	/// <summary>Gives a cube prefab its three gem prefabs (before LevelScene fills the rest).</summary>
	public static CubeObject Gems(CubeObject cube, int color)
	{
		cube.smallGem = Gem(color, 1);
		cube.midGem = Gem(color, 2);
		cube.bigGem = Gem(color, 3);
		return cube;
	}

	static GameObject Gem(int color, int size)
	{
		return Engine.Prefab("Objects/Gem" + color + "_" + size, go =>
		{
			go.tag = "Gem";
			go.AddComponent<BoxCollider>();
			GemObject gem = LevelScene.Fill(go.AddComponent<GemObject>());
			gem.color = color;
			gem.size = size;
			gem.hitPickUp = true;
			Fx(gem.explosionParticle);
			Fx(gem.despawnParticle);
		});
	}

	public static void Cube(CubeObject cube)
	{
		Event(cube.explosion, 0.2f, "Explode", 0.1f);
		Animation model = cube.childBlock.animation;
		foreach (string clip in ModelClips) model.AddClip(new AnimationClip(clip, 0.2f));
		foreach (AnimationClip clip in new[] { cube.animImpIdle, cube.animImpMove, cube.animImpHop, cube.animImpEat, cube.animImpJump }) model.AddClip(clip);
		Fx(cube.posNukeParticle);
		cube.addonNegativeHard.GetComponent<CountDown_addOnHard>().spriteText = cube.addonNegativeHard.AddComponent<SpriteText>();
		cube.addonNegativeExploder.GetComponent<CountDown_addOnExploder>().spriteText = cube.addonNegativeExploder.AddComponent<SpriteText>();
		if (cube.color != 7) return;
		GameObject fuse = new GameObject("Fuse");
		fuse.transform.parent = cube.childBlock.transform;
		fuse.AddComponent<SpriteText>();
		fuse.AddComponent<CountDown_cube>();
	}

	public static void Bomb(BombObject bomb)
	{
		Event(bomb.explosion, 0.3f, "Explode", 0.1f);
		bomb.explosion.AddEvent(new AnimationEvent { functionName = "KillObject", time = 0.3f });
		foreach (string clip in ModelClips) bomb.childBlock.animation.AddClip(new AnimationClip(clip, 0.2f));
		Fx(bomb.explosionParticle);
	}

	/// <summary>A ray's grow clip plays when the ray is shown and ends in the Sun event, which its
	/// SoundPlayer relays up to the HUD.</summary>
	public static void Ray(PackedSprite ray)
	{
		ray.gameObject.AddComponent<SoundPlayer>();
		ray.animation.playAutomatically = true;
		AnimationClip grow = ray.animation.clip;
		grow.AddEvent(new AnimationEvent { functionName = "SoundOn", stringParameter = "Sun", time = grow.length });
	}

	static void Event(AnimationClip clip, float length, string function, float time)
	{
		clip.length = length;
		clip.AddEvent(new AnimationEvent { functionName = function, time = time });
	}

	static void Fx(GameObject particle)
	{
		LevelScene.Link(particle.AddComponent<FXController>());
	}

	/// <summary>The level's row for a test board: 5 by 5, no lanes, drops far off (so a cleared
	/// board does not end the round), a hero walking two cells a second, no bombs held and bombs
	/// that recharge in a second.</summary>
	public static void Quiet()
	{
		LevelScene.Row("allRows", 5, "allCols", 5, "up_side", false, "right_side", false, "down_side", false, "left_side", false,
			"trigSpawn", true, "trigTime", 100f, "charSpeed", 2f, "bombCount", 0, "bombRecharge", 3f);
	}

	/// <summary>Removes every block, bomb and gem from the board.</summary>
	public static void Clear()
	{
		GridManager grid = LevelScene.Grid;
		foreach (GameObject o in grid.grid)
			if (o != null && !o.CompareTag("Player")) Object.Destroy(o);
		for (int x = 0; x < grid.grid.GetLength(0); x++)
			for (int y = 0; y < grid.grid.GetLength(1); y++)
				if (grid.grid[x, y] != null && !grid.grid[x, y].CompareTag("Player")) grid.grid[x, y] = null;
		Engine.Step();
	}

	/// <summary>Places a prefab (by its Resources name) in a grid cell, as a drop would.</summary>
	public static GameObject Put(string prefab, int x, int y)
	{
		GridManager grid = LevelScene.Grid;
		GameObject p = (GameObject)Resources.Load("Objects/" + prefab);
		return grid.grid[x, y] = (GameObject)Object.Instantiate(p, grid.locations[x, y], p.transform.rotation);
	}

	/// <summary>Places a cube of a colour (1-9) in a grid cell.</summary>
	public static CubeObject Put(int color, int x, int y)
	{
		return Put(LevelScene.CubeNames[color - 1], x, y).GetComponent<CubeObject>();
	}
}
