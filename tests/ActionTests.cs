/*
 * Drives the game's action rules end to end. Each test loads a story level through Board or
 * BossLevel, puts blocks, gems and bombs on grid cells with ActionScene.Put (its last two
 * arguments are the grid x and z), and feeds simulated stick, button, touch and mouse input. It
 * then advances Engine time and asserts on Grid.grid, world positions, animations, scores, mana
 * and audio. Grid cell (x, z) sits at world position (x - 1, 0, z - 1), so the hero at cell 3,3
 * stands at (2, 0, 2). Upgrades are written to PlayerPrefs before the level is loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs C4-C13: the player's moves, grabs, kicks, sun bombs and powers, and how the board
/// reacts (chains, bomb blocks, gems, hazards, the boss), on a story level that LevelScene builds
/// and ActionScene clears for each test.</summary>
public class ActionTests : GameTest
{
	/// <summary>
	/// These are getters rather than cached fields, so after a second Board or LevelScene.Load in
	/// the same test they return the new level's grid and hero.
	/// </summary>
	static GridManager Grid { get { return LevelScene.Grid; } }
	static MainCharacterScript Player { get { return LevelScene.Player; } }

	/// <summary>Loads a level with a quiet board (ActionScene.Quiet, then setup), starts the round
	/// and clears the board; the hero stands at cell 3,3 facing -z.</summary>
	static void Board(int level, int difficulty = 1, int character = 1, System.Action setup = null)
	{
		// The setup callback runs after ActionScene.Quiet inside the same load callback, so a
		// test's Row settings and field changes are applied on top of the quiet board.
		LevelScene.Load(level, difficulty, character, () => { ActionScene.Quiet(); if (setup != null) setup(); });
		LevelScene.Play();
		ActionScene.Clear();
	}

	/// <summary>
	/// Holds an axis for the given time, then centres it. The tests use holds of 0.04 to 0.05 s to
	/// face a direction before a block is put ahead; in the kick test, a 0.05 s +x hold leaves
	/// turnedTo at 3.
	/// </summary>
	static void Stick(string axis, float value, float seconds)
	{
		Input.SetAxis(axis, value);
		Engine.Run(seconds);
		Input.SetAxis(axis, 0);
	}

	/// <summary>
	/// The button is down for exactly one Engine step, so an action bound to the press fires on
	/// that frame.
	/// </summary>
	static void Press(string button)
	{
		Input.PressButton(button);
		Engine.Step();
		Input.ReleaseButton(button);
	}

	/// <summary>
	/// Scans every AudioSource on the object tagged "Audio" for one that is playing a clip of that
	/// name; sources without a clip are skipped rather than dereferenced.
	/// </summary>
	static bool Playing(string clip)
	{
		return GameObject.FindWithTag("Audio").GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);
	}

	[Fact]
	public void TheStickWalksTheHeroAndAMovableBlockAheadSwapsIntoItsCell()
	{
		Board(7);
		// The block at cell 4,3 is straight ahead on +x. The swap puts it into the hero's cell 3,3
		// (world 2,0,2) at once, before the hero has reached 4,3.
		CubeObject block = ActionScene.Put(1, 4, 3);
		Input.SetAxis("Left Stick Horizontal", 1);
		// RunUntil returns whether the condition held within the time limit, which is why it is
		// wrapped in Assert.True.
		Assert.True(Engine.RunUntil(() => Grid.grid[3, 3] == block.gameObject, 0.5f));
		Input.SetAxis("Left Stick Horizontal", 0);
		Assert.Equal(new Vector3(2, 0, 2), block.transform.position);
		Assert.True(block.childBlock.animation.IsPlaying("Switch 1"));
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(3, 0, 2), 1f));
		Assert.Same(Player.gameObject, Grid.grid[4, 3]);
		// After the swap, a +z step from 4,3 ends at 4,4 and leaves 4,3 null, so the hero's old
		// cell is released rather than kept.
		Stick("Left Stick Vertical", 1, 0.3f);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(3, 0, 3), 1f));
		Assert.Same(Player.gameObject, Grid.grid[4, 4]);
		Assert.Null(Grid.grid[4, 3]);
		Assert.Empty(Engine.Errors);
	}

	static Touch Finger(TouchPhase phase, Vector2 at, Vector2 delta = default(Vector2))
	{
		return new Touch { phase = phase, position = at, deltaPosition = delta };
	}

	static void Touches(params Touch[] touches)
	{
		// Each call replaces the whole touch list and runs one frame, so a Began and its Ended
		// need two calls.
		Input.SetTouches(touches);
		Engine.Step();
	}

	[Fact]
	public void ATapTurnsTheHeroASwipeWalksItOverAGemAndABombAndABlockedStepPlaysTheDenial()
	{
		Board(7, 1, 1, () => Grid.rechargeActive = false);
		// The gem at 2,3 and the bomb at 1,3 lie in a row on the hero's -x side. The block at 1,4
		// stands where a +z step from 1,3 would go.
		GameObject gem = ActionScene.Put("Gem1_1", 2, 3), bomb = ActionScene.Put("Bomb", 1, 3);
		ActionScene.Put(6, 1, 4);
		Vector3 at = Camera.main.WorldToScreenPoint(Player.transform.position);
		// left is 100 pixels left of the hero on screen and is used for a tap; far is a screen
		// corner away from him and is used as a swipe origin.
		Vector2 left = new Vector2(at.x - 100, at.y), far = new Vector2(40, 40);
		Touches(Finger(TouchPhase.Began, left));
		Touches(Finger(TouchPhase.Ended, left));
		// The tap only turns him: turnedTo becomes 4 with an identity rotation, and his position
		// stays at (2,0,2).
		Assert.Equal(4, Player.turnedTo);
		Assert.Equal(Quaternion.Euler(0, 0, 0), Player.transform.rotation);
		Assert.Equal(new Vector3(2, 0, 2), Player.transform.position);

		// A swipe with a -30 pixel x delta walks him -x through 2,3 and then 1,3. The gem scores
		// 300 and shows "+ 300", the bomb raises bombCount to 1, and he stops at (0,0,2), which is
		// cell 1,3.
		Touches(Finger(TouchPhase.Began, far));
		Touches(Finger(TouchPhase.Moved, far, new Vector2(-30, 0)));
		Assert.True(Engine.RunUntil(() => gem == null, 1f));
		Assert.Equal(300, Grid.score);
		Assert.Equal("+ 300", ((GemScore)Object.FindObjectOfType(typeof(GemScore))).label.Text);
		Assert.True(Engine.RunUntil(() => bomb == null, 1f));
		Assert.Equal(1, Grid.bombCount);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(0, 0, 2), 1f));
		Touches(Finger(TouchPhase.Ended, far));
		// With one bomb held, sun ray 0 is shown.
		Assert.True(LevelScene.Touch.sunBombRayStay[0].gameObject.activeSelf);

		// The block at 1,4 blocks the +z step, so "ku15" plays and he keeps cell 1,3.
		Input.SetAxis("Left Stick Vertical", 1);
		Assert.True(Engine.RunUntil(() => Playing("ku15"), 2f));
		Input.SetAxis("Left Stick Vertical", 0);
		Assert.Equal(new Vector3(0, 0, 2), Player.transform.position);
		Assert.Same(Player.gameObject, Grid.grid[1, 3]);

		// A bomb checks its cell every 0.1 s; whichever frame of that check the pickup meets, the
		// hero keeps the bomb's cell. Each picked-up bomb is spent on a block ahead.
		for (int i = 0; i < 6; i++)
		{
			ActionScene.Put("Bomb", 2, 3);
			// Waits of 0.02, 0.04 and so on up to 0.12 s place each new bomb at a different point
			// of its 0.1 s cycle. The +x step then lands on 2,3 with bombCount 2: the one carried
			// plus the one just taken.
			Engine.Run(0.02f * (i + 1));
			Input.SetAxis("Left Stick Horizontal", 1);
			Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(1, 0, 2), 1f));
			Input.SetAxis("Left Stick Horizontal", 0);
			Assert.Same(Player.gameObject, Grid.grid[2, 3]);
			Assert.Equal(2, Grid.bombCount);
			// He faces +x at 2,3, so the block at 3,3 is ahead. Button0 spends one bomb on it,
			// bringing the count back to 1 before he returns to 1,3 for the next pass.
			CubeObject ahead = ActionScene.Put(1, 3, 3);
			Press("Button0");
			Assert.True(Engine.RunUntil(() => ahead == null, 1f));
			Assert.Equal(1, Grid.bombCount);
			Input.SetAxis("Left Stick Horizontal", -1);
			Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(0, 0, 2), 1f));
			Input.SetAxis("Left Stick Horizontal", 0);
			Assert.Same(Player.gameObject, Grid.grid[1, 3]);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EveryTapTurnsTheHeroNotOnlyTheFirst()
	{
		Board(7);
		Vector3 at = Camera.main.WorldToScreenPoint(Player.transform.position);
		// The first tap is 100 pixels left of the hero and the second is 100 pixels above him. If
		// only the first tap counted, he would stay at turnedTo 4 with rotation 0, as in the tap
		// test.
		foreach (Vector2 tap in new[] { new Vector2(at.x - 100, at.y), new Vector2(at.x, at.y + 100) })
		{
			Touches(Finger(TouchPhase.Began, tap));
			Touches(Finger(TouchPhase.Ended, tap));
			// The 0.6 s between taps keeps them apart; in the double-tap test, two back-to-back
			// taps are read as a kick instead.
			Engine.Run(0.6f);
		}
		Assert.Equal(1, Player.turnedTo);
		Assert.Equal(Quaternion.Euler(0, 90, 0), Player.transform.rotation);
	}

	[Fact]
	public void HoldingFire2GrabsTheBlockAheadPullsItAlongAndPushesTheLineAhead()
	{
		Board(7);
		// The block at 3,2 sits right ahead, since he starts facing -z.
		CubeObject a = ActionScene.Put(1, 3, 2);
		Input.PressButton("Fire2");
		Engine.Step();
		Assert.True(LevelScene.Buttons.grabbed);
		// With the grab held, a +z step to 3,4 (2,0,3) pulls the block into 3,3, the cell he left.
		Stick("Left Stick Vertical", 1, 0.3f);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(2, 0, 3), 1f));
		// The extra 0.1 s lets the pulled block finish its move before its cell and position are
		// read.
		Engine.Run(0.1f);
		Assert.Same(a.gameObject, Grid.grid[3, 3]);
		Assert.Equal(new Vector3(2, 0, 2), a.transform.position);
		// With b put at 3,2, the -z step back to 3,3 pushes the whole line one cell: a moves to
		// 3,2, and b moves to 3,1 at (2,0,0).
		CubeObject b = ActionScene.Put(2, 3, 2);
		Stick("Left Stick Vertical", -1, 0.3f);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(2, 0, 2), 1f));
		Engine.Run(0.1f);
		Assert.Equal(new[] { b.gameObject, a.gameObject, Player.gameObject }, new[] { Grid.grid[3, 1], Grid.grid[3, 2], Grid.grid[3, 3] });
		Assert.Equal(new Vector3(2, 0, 0), b.transform.position);
		Input.ReleaseButton("Fire2");
		Engine.Step();
		Assert.False(LevelScene.Buttons.grabbed || Player.grabActive);

		// Holding a block at +z, a step toward +x walks into the gem beside the hero.
		Stick("Left Stick Vertical", 1, 0.04f);
		// After the short +z hold, c at 3,4 is the block he grabs, and the gem at 4,3 lies beside
		// him on +x.
		CubeObject c = ActionScene.Put(3, 3, 4);
		GameObject gem = ActionScene.Put("Gem1_1", 4, 3);
		Input.PressButton("Fire2");
		Stick("Left Stick Horizontal", 1, 0.3f);
		Assert.True(Engine.RunUntil(() => gem == null, 1f));
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(3, 0, 2), 1f));
		// He ends at 4,3, c stays at 3,4 at (2,0,3), and 3,3 is null, so a sideways step leaves
		// the held block where it was.
		Assert.Equal(new[] { Player.gameObject, c.gameObject, null }, new[] { Grid.grid[4, 3], Grid.grid[3, 4], Grid.grid[3, 3] });
		Assert.Equal(new Vector3(2, 0, 3), c.transform.position);
		Input.ReleaseButton("Fire2");
		Engine.Step();
		Assert.Empty(Engine.Errors);

		// On a board wider than tall, a pull along +x near the far side moves the hero and the block.
		Board(7, 1, 1, () => LevelScene.Row("allCols", 8));
		Input.SetAxis("Left Stick Horizontal", 1);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(6, 0, 2), 3f));
		Input.SetAxis("Left Stick Horizontal", 0);
		Engine.Run(0.1f);
		Stick("Left Stick Horizontal", -1, 0.04f);
		// After the short -x hold, a at 6,3 is ahead. The +x pull moves him to 8,3 (7,0,2) and a
		// to 7,3 (6,0,2).
		a = ActionScene.Put(1, 6, 3);
		Input.PressButton("Fire2");
		Stick("Left Stick Horizontal", 1, 0.3f);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(7, 0, 2), 1f));
		Engine.Run(0.1f);
		Assert.Equal(new[] { a.gameObject, Player.gameObject }, new[] { Grid.grid[7, 3], Grid.grid[8, 3] });
		Assert.Equal(new Vector3(6, 0, 2), a.transform.position);
		Input.ReleaseButton("Fire2");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APushThatLandsAHairShortOfItsCellLeavesTheCellBehindEmpty()
	{
		Board(7);
		// The short +x hold faces him toward the block put at 4,3, which he then grabs with Fire2
		// for the whole loop.
		Stick("Left Stick Horizontal", 1, 0.04f);
		ActionScene.Put(1, 4, 3);
		Input.PressButton("Fire2");
		// A +x push lands a hair short for a frame and SpotCheck runs every fifth frame; a push and
		// pull take 66 frames, so one of five pushes meets it.
		for (int i = 0; i < 5; i++)
		{
			Stick("Left Stick Horizontal", 1, 0.04f);
			Engine.Run(0.6f);
			// Each pass pushes the block on from 4,3 and checks that he holds 4,3 while his old
			// cell 3,3 is null; the -x stick then pulls back before the next pass.
			Assert.Same(Player.gameObject, Grid.grid[4, 3]);
			Assert.Null(Grid.grid[3, 3]);
			Stick("Left Stick Horizontal", -1, 0.04f);
			Engine.Run(0.64f);
		}
	}

	/// <summary>Makes the HUD's action button (buttonObjects[1]) tappable, as the HUD scene holds it:
	/// named by its index, tagged "SceneNumButtons", with a collider in front of the HUD camera.</summary>
	static void ClickGrabButton()
	{
		GameObject button = LevelScene.Buttons.buttonObjects[1];
		// The name check limits the setup to the first click, so repeated clicks do not add a
		// second BoxCollider.
		if (button.name != "1")
		{
			button.name = "1";
			button.tag = "SceneNumButtons";
			button.transform.position = LevelScene.Buttons.GUICam.transform.position + Vector3.forward * 5;
			button.AddComponent<BoxCollider>();
		}
		// Fire1 is pressed and released over two separate steps with the mouse at screen centre,
		// so the press and the release each get their own frame.
		Input.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2), 0, true);
		Input.PressButton("Fire1");
		Engine.Step();
		Input.ReleaseButton("Fire1");
		Engine.Step();
	}

	[Fact]
	public void TheLeftTriggerAndTheGrabButtonGrabTooAndTheFirstLevelsHaveNoGrab()
	{
		Board(7);
		CubeObject a = ActionScene.Put(1, 3, 2);
		// The left trigger held at 1 grabs the same way Fire2 does: the +z step pulls a from 3,2
		// into 3,3.
		Input.SetAxis("Left Trigger", 1);
		Engine.Step();
		Stick("Left Stick Vertical", 1, 0.3f);
		Assert.True(Engine.RunUntil(() => Grid.grid[3, 3] == a.gameObject, 1f));
		// Releasing the trigger and waiting 0.5 s leaves no grab active.
		Input.SetAxis("Left Trigger", 0);
		Engine.Run(0.5f);
		Assert.False(LevelScene.Buttons.grabbed);

		// The first click turns the grab on and the second turns it off; between them, a +z step
		// pulls a on to 3,4.
		ClickGrabButton();
		Assert.True(Player.grabActive && LevelScene.Buttons.grabbed);
		Stick("Left Stick Vertical", 1, 0.3f);
		Assert.True(Engine.RunUntil(() => Grid.grid[3, 4] == a.gameObject, 1f));
		Engine.Run(0.6f);
		ClickGrabButton();
		Assert.False(Player.grabActive || LevelScene.Buttons.grabbed);

		// On level 6, Fire2 does nothing: he walks to 3,4 while a stays at 3,2.
		Board(6);
		a = ActionScene.Put(1, 3, 2);
		Input.PressButton("Fire2");
		Stick("Left Stick Vertical", 1, 0.3f);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(2, 0, 3), 1f));
		Assert.Same(a.gameObject, Grid.grid[3, 2]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Fire3KicksTheBlockAheadAndItSlidesUntilBlocked()
	{
		Board(7);
		// Two -x steps bring him from 3,3 to 1,3 at (0,0,2); the short +x hold then turns him to
		// turnedTo 3.
		Stick("Left Stick Horizontal", -1, 0.3f);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(1, 0, 2), 1f));
		Stick("Left Stick Horizontal", -1, 0.3f);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(0, 0, 2), 1f));
		Engine.Step();
		Stick("Left Stick Horizontal", 1, 0.05f);
		Assert.Equal(3, Player.turnedTo);
		// a at 2,3 is ahead of him, and the block at 5,3 is what stops its slide.
		CubeObject a = ActionScene.Put(1, 2, 3);
		ActionScene.Put(2, 5, 3);
		Press("Fire3");
		Assert.True(Player.animation.IsPlaying("animKick") && Playing("ku03"));
		// The kick slides a from 2,3 to 4,3 (3,0,2), the cell before the block at 5,3. After 0.3 s
		// more it is still there, its old cell is freed and kicking is back to 0.
		Assert.True(Engine.RunUntil(() => a.transform.position == new Vector3(3, 0, 2), 1f));
		Engine.Run(0.3f);
		Assert.Equal(new Vector3(3, 0, 2), a.transform.position);
		Assert.Same(a.gameObject, Grid.grid[4, 3]);
		Assert.Null(Grid.grid[2, 3]);
		Assert.Equal(0, a.kicking);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ADoubleTapOrADoubleClickOnTheGrabButtonKicksAndHazardsStayPut()
	{
		Board(7);
		CubeObject a = ActionScene.Put(1, 3, 2);
		Vector2 far = new Vector2(40, 40);
		// A single tap far from the hero leaves the block at 3,2.
		Touches(Finger(TouchPhase.Began, far));
		Touches(Finger(TouchPhase.Ended, far));
		Assert.Same(a.gameObject, Grid.grid[3, 2]);
		// A second tap right after the first kicks it, and it slides from 3,2 to 3,1 at (2,0,0).
		Touches(Finger(TouchPhase.Began, far));
		Touches(Finger(TouchPhase.Ended, far));
		Assert.True(Engine.RunUntil(() => a.transform.position == new Vector3(2, 0, 0), 1f));
		Assert.Same(a.gameObject, Grid.grid[3, 1]);

		// The 0.6 s pause keeps the coming clicks apart from the taps.
		Engine.Run(0.6f);
		// The hazard put at 3,2 is ahead. A double click on the grab button plays the kick and
		// leaves the grab off, but after 0.5 s the hazard is still at 3,2 at (2,0,1).
		CubeObject evil = ActionScene.Put(6, 3, 2);
		ClickGrabButton();
		ClickGrabButton();
		Assert.True(Player.animation.IsPlaying("animKick"));
		Assert.False(Player.grabActive || LevelScene.Buttons.grabbed);
		Engine.Run(0.5f);
		Assert.Same(evil.gameObject, Grid.grid[3, 2]);
		Assert.Equal(new Vector3(2, 0, 1), evil.transform.position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheSunButtonBombsTheBlockAheadAndSpendsACountedBomb()
	{
		// Row bombCount 2 starts the round with two bombs, and with recharging off there is no
		// charge to fall back on.
		Board(7, 1, 1, () => { Grid.rechargeActive = false; LevelScene.Row("bombCount", 2); });
		TouchControlHandler hud = LevelScene.Touch;
		// With two bombs, ray 1 is shown and ray 2 is not; spending one bomb hides ray 1.
		Assert.True(hud.sunBombRayStay[1].gameObject.activeSelf && !hud.sunBombRayStay[2].gameObject.activeSelf);
		CubeObject a = ActionScene.Put(1, 3, 2);
		Press("Button0");
		Assert.Equal(1, Grid.bombCount);
		Assert.False(hud.sunBombRayStay[1].gameObject.activeSelf);
		// On the same press the block plays "explosion" and the hero's blast effect plays
		// "Char_Blast"; once the block is gone within 0.5 s, its cell 3,2 is null.
		Assert.True(a.animation.IsPlaying("explosion") && Player.blastEffect.animation.IsPlaying("Char_Blast"));
		Assert.True(Engine.RunUntil(() => a == null, 0.5f));
		Assert.Null(Grid.grid[3, 2]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RechargingRaysChargeTheSunEachBombSpendsOneAndTheNextLevelRechargesToo()
	{
		Board(7);
		TouchControlHandler hud = LevelScene.Touch;
		// On a fresh level with recharge on, the first charge is ready and ray 1 is playing its
		// grow clip.
		Assert.True(hud.charged[0] && !hud.charged[1] && hud.sunBombRayStay[1].animation.IsPlaying("RayGrow2"));
		CubeObject a = ActionScene.Put(1, 3, 2);
		Press("Button0");
		Assert.True(a.animation.IsPlaying("explosion"));
		Assert.False(hud.charged[0] || hud.sunBombRayStay[1].gameObject.activeSelf);
		Assert.True(Engine.RunUntil(() => a == null, 0.5f));
		// A press right after the first one leaves b untouched, since charged[0] is still false.
		// Once the charge returns within 1.5 s, the next press bombs b.
		CubeObject b = ActionScene.Put(1, 3, 2);
		Press("Button0");
		Assert.False(b.animation.isPlaying);
		Assert.True(Engine.RunUntil(() => hud.charged[0], 1.5f));
		Press("Button0");
		Assert.True(b.animation.IsPlaying("explosion"));

		// When level 8 is loaded directly, without Board's Clear, the sun starts charged again.
		LevelScene.Load(8);
		LevelScene.Play();
		Assert.True(hud.charged[0]);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>The player object plays the chosen hero; the other two heroes are other objects.</summary>
	static void Hero(int tiki)
	{
		// Every hero that is not chosen shares the one "OtherHero" object; for example, tiki 2
		// gives kane the player and gives ku and lono OtherHero.
		GameObject p = Player.gameObject, other = new GameObject("OtherHero");
		Player.ku = tiki == 1 ? p : other;
		Player.kane = tiki == 2 ? p : other;
		Player.lono = tiki == 3 ? p : other;
	}

	[Fact]
	public void AChargedPowerButtonFiresTheHerosAbilityAndPaysItsMana()
	{
		PlayerPrefs.SetInt("ppLineBombEffect1", 1);
		PlayerPrefs.SetInt("ppAttMana1", 1);
		Board(19, 2, 1, () => Hero(1));
		CubeObject a = ActionScene.Put(1, 3, 2), b = ActionScene.Put(2, 3, 1);
		// mana1 is raised to 100, and the button reports charged within 1.1 s.
		Grid.mana1 = 100;
		Assert.True(Engine.RunUntil(() => LevelScene.Buttons.mana1Charged, 1.1f));
		Press("Button2");
		// The ability hits a at 3,2 and b behind it at 3,1 in one press, and mana1 ends at 0 or 1.
		Assert.True(a.animation.IsPlaying("explosion") && b.animation.IsPlaying("explosion"));
		Assert.InRange(Grid.mana1, 0, 1);
		Assert.False(LevelScene.Buttons.mana1Charged);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GemsRefillTheirColoursBarWithTheHerosUpgradeAndKanesColorSwitchRecoloursAroundHim()
	{
		PlayerPrefs.SetInt("ppColorSwitchEffect2", 1);
		PlayerPrefs.SetInt("ppColorSwitchMana2", 2);
		PlayerPrefs.SetInt("ppAttMana2", 1);
		Board(19, 2, 2, () => Hero(2));
		Grid.mana2 = 60;
		ActionScene.Put("Gem2_3", 3, 2);
		// The block at 3,1 stops him on the gem's cell 3,2, so he lands at (2,0,1) after taking
		// the gem.
		ActionScene.Put(6, 3, 1);
		Stick("Left Stick Vertical", -1, 0.3f);
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(2, 0, 1), Player.transform.position);
		// The expected mana is 60 plus 1.2 times mana2RegenLarge, truncated to an int; a regen of
		// 25, for example, gives 90. The range allows one more to cover rounding.
		int filled = (int)(60 + Grid.mana2RegenLarge * 1.2f);
		Assert.InRange(Grid.mana2, filled, filled + 1);
		Grid.mana2 = 95;
		Assert.True(Engine.RunUntil(() => LevelScene.Buttons.mana2Charged, 1.1f));
		// The short -x hold faces him toward the block of kind 3 put at 2,2, while side is put at
		// 4,2 behind him.
		Stick("Left Stick Horizontal", -1, 0.05f);
		ActionScene.Put(3, 2, 2);
		CubeObject side = ActionScene.Put(1, 4, 2);
		Press("Button3");
		Engine.Step();
		// The switch replaces side with a block whose color is 3, the same number as the kind of
		// the block he faces, and it takes mana2 from 95 down to 10 or 11.
		Assert.True(side == null);
		Assert.Equal(3, Grid.grid[4, 2].GetComponent<CubeObject>().color);
		Assert.InRange(Grid.mana2, 10, 11);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void KusSpeedBoostSpeedsHimUpAndAStrongBlockBombTurnsTheBlockAheadIntoABomb()
	{
		PlayerPrefs.SetInt("ppSpeedUpEffect1", 1);
		PlayerPrefs.SetInt("ppBombBlockEffect1", 5);
		Board(19, 2, 1, () => Hero(1));
		// Button3 spends all of mana2 on the speed boost, and Button1 later spends all of mana3 on
		// the bomb block.
		Grid.mana2 = Grid.mana3 = 100;
		LevelScene.Touch.GemGrabbed();
		Press("Button3");
		Assert.True(Player.boost1 && Player.emitterSpeed[0].activeSelf);
		Assert.Equal(0, Grid.mana2);
		Stick("Left Stick Vertical", 1, 0.2f);
		// Boosted, a 0.2 s hold carries him to 3,4 within 0.35 s.
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(2, 0, 3), 0.35f));

		// Facing +z at 3,4, the block at 3,5 is ahead. Button1 replaces it with a "Bomb"-tagged
		// object whose kickExplode is set.
		CubeObject a = ActionScene.Put(1, 3, 5);
		Engine.Step();
		Press("Button1");
		Engine.Step();
		Assert.True(a == null);
		Assert.True(Grid.grid[3, 5].CompareTag("Bomb"));
		Assert.True(Grid.grid[3, 5].GetComponent<BombObject>().kickExplode);
		Assert.Equal(0, Grid.mana3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LonosBigBombBlastsTheBlocksAroundHim()
	{
		PlayerPrefs.SetInt("ppRadiusBombEffect3", 1);
		Board(19, 2, 3, () => Hero(3));
		// around holds the four cells next to 3,3 along x and z. corner at 4,4 is diagonal to him
		// and must not explode; mana1 goes from 100 to 0.
		CubeObject[] around = { ActionScene.Put(1, 3, 4), ActionScene.Put(2, 3, 2), ActionScene.Put(1, 2, 3), ActionScene.Put(2, 4, 3) };
		CubeObject corner = ActionScene.Put(1, 4, 4);
		Grid.mana1 = 100;
		LevelScene.Touch.GemGrabbed();
		Press("Button2");
		Assert.All(around, c => Assert.True(c.animation.IsPlaying("explosion")));
		Assert.False(corner.animation.isPlaying);
		Assert.Equal(0, Grid.mana1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABombedBlockExplodesInItsClipAndTheChainReachesItsColourAndDropsAGem()
	{
		Board(7);
		// The three kind-1 blocks at 3,2, 2,2 and 2,1 touch one another. blue at 4,2 touches 3,2
		// but is a different kind, so the chain does not reach it.
		CubeObject[] red = { ActionScene.Put(1, 3, 2), ActionScene.Put(1, 2, 2), ActionScene.Put(1, 2, 1) };
		CubeObject blue = ActionScene.Put(2, 4, 2);
		Press("Button0");
		Assert.True(red[0].animation.IsPlaying("explosion"));
		// While its clip plays, the bombed block still holds 3,2; the cell is freed only when the
		// block is destroyed.
		Assert.Same(red[0].gameObject, Grid.grid[3, 2]);
		Assert.True(Engine.RunUntil(() => red.All(c => c == null), 1f));
		Assert.Same(blue.gameObject, Grid.grid[4, 2]);
		Assert.Null(Grid.grid[3, 2]);
		Assert.Null(Grid.grid[2, 2]);
		// The gem left at 2,1, the last block of the chain, has color 1 and size 1, and both
		// bonuses come to 3 for this three-block chain.
		GemObject gem = Grid.grid[2, 1].GetComponent<GemObject>();
		Assert.Equal(new[] { 1, 1 }, new[] { gem.color, gem.size });
		Assert.Equal(new[] { 3, 3 }, new[] { Grid.chainBonus, Grid.blockBonus });
		Assert.True(Playing("gameplay04"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AddOnsFireWhenTheirBlockExplodesAndTheUpgradesScoreEachBlockAndChainTheGems()
	{
		foreach (string[] k in new[] { new[] { "ppAddNuke1", "1" }, new[] { "ppAddClock1", "3" }, new[] { "ppAttGem1", "2" }, new[] { "ppAddGem1", "4" }, new[] { "ppAddStop1", "6" } })
			PlayerPrefs.SetInt(k[0], int.Parse(k[1]));
		Board(7, 2, 1, () => LevelScene.Row("timer", 6f));
		Grid.freqMin = Grid.freqMid = Grid.freqMax = 0;
		// The nuke at 3,2 and the far blocks at 1,5 and 5,5 are all kind 1. Bombing the nuke also
		// removes the far blocks, and the score comes to 60.
		CubeObject nuke = ActionScene.Put(1, 3, 2);
		nuke.PositiveNuke();
		CubeObject[] far = { ActionScene.Put(1, 1, 5), ActionScene.Put(1, 5, 5) };
		Press("Button0");
		Assert.True(Engine.RunUntil(() => nuke == null, 0.5f));
		Assert.All(far, c => Assert.True(c == null));
		Assert.Equal(60, Grid.score);

		CubeObject clock = ActionScene.Put(2, 4, 4);
		clock.PositiveTime();
		// Booming the clock block raises Grid.timer by exactly 6.
		float timer = Grid.timer;
		clock.Boom();
		Assert.True(Engine.RunUntil(() => clock == null, 0.5f));
		Assert.Equal(timer + 6, Grid.timer);

		// The gem add-on sits at 1,1 at the end of a line of kind-3 blocks reaching 1,3; its chain
		// leaves a gem at 1,3 with chainScore 2.
		CubeObject gems = ActionScene.Put(3, 1, 1);
		gems.PositiveGems();
		ActionScene.Put(3, 1, 2);
		ActionScene.Put(3, 1, 3);
		gems.Boom();
		Assert.True(Engine.RunUntil(() => Grid.grid[1, 3] != null && Grid.grid[1, 3].CompareTag("Gem"), 1f));
		Assert.Equal(2f, Grid.grid[1, 3].GetComponent<GemObject>().chainScore);

		// A level-6 spawn add-on caught by a nuke stops time for three seconds, then delays the spawning.
		CubeObject stop = ActionScene.Put(2, 5, 1), nuke2 = ActionScene.Put(2, 1, 5);
		stop.PositiveSpawn();
		nuke2.PositiveNuke();
		nuke2.Boom();
		Assert.True(Engine.RunUntil(() => stop == null, 0.5f));
		Assert.True(Grid.stopTime);
		Assert.True(Engine.RunUntil(() => Grid.spawnTime, 3.5f));

		// Two time stops with two seconds left: the clock cannot run out during the freeze, and
		// after it the round has the seconds it had before.
		Assert.True(Engine.RunUntil(() => Grid.roundedRestSeconds <= 2, 15f));
		// left is the two seconds or fewer that remain when the stops go off.
		int left = Grid.roundedRestSeconds;
		CubeObject[] stops = { ActionScene.Put(4, 5, 1), ActionScene.Put(5, 5, 3) };
		foreach (CubeObject timeStop in stops) { timeStop.PositiveSpawn(); timeStop.Boom(); }
		// Five seconds pass with at most two left on the clock and no game over. Once stopTime
		// clears, the rest seconds are still left or left - 1.
		Engine.Run(5f);
		Assert.False(Grid.gameOver);
		Assert.True(Engine.RunUntil(() => !Grid.stopTime, 2f));
		Assert.InRange(Grid.roundedRestSeconds, left - 1, left);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABombBlockBlastsItsNeighboursButSparesHazardsAndThePlayer()
	{
		Board(7);
		BombObject bomb = ActionScene.Put("Bomb", 3, 2).GetComponent<BombObject>();
		// hit holds the bomb's neighbours at 4,2 and 3,1. evil at 2,2 and the hero at 3,3 are also
		// neighbours, and corner at 2,1 is diagonal; none of these three is touched.
		CubeObject[] hit = { ActionScene.Put(1, 4, 2), ActionScene.Put(3, 3, 1) };
		CubeObject evil = ActionScene.Put(6, 2, 2), corner = ActionScene.Put(1, 2, 1);
		Press("Button0");
		Assert.True(bomb.animation.IsPlaying("explosion"));
		Engine.Run(0.12f);
		// Within 0.12 s the bomb's cell 3,2 is already null, unlike a bombed block, which keeps
		// its cell through its clip.
		Assert.Null(Grid.grid[3, 2]);
		Assert.All(hit, c => Assert.True(c.animation.IsPlaying("explosion")));
		Assert.False(evil.animation.isPlaying || corner.animation.isPlaying);
		Assert.True(Engine.RunUntil(() => bomb == null && hit.All(c => c == null), 0.5f));
		Assert.Same(Player.gameObject, Grid.grid[3, 3]);

		// A wide earth bomb spares the hero on its diagonal and still blasts the earth beyond.
		BombObject wide = ActionScene.Put("Bomb", 4, 2).GetComponent<BombObject>();
		// ChangeType is called with 2 and then 4 on the bomb at 4,2. soil at 5,1 is on one
		// diagonal of it and the hero at 3,3 on another; soil explodes while the hero keeps his
		// cell.
		wide.ChangeType(2);
		wide.ChangeType(4);
		CubeObject soil = ActionScene.Put(5, 5, 1);
		wide.Boom();
		Engine.Run(0.12f);
		Assert.True(soil.animation.IsPlaying("explosion"));
		Assert.Same(Player.gameObject, Grid.grid[3, 3]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASinkingBombGemOrBlockShrinksForASecondAndLeavesItsFreedCellToWhoeverTakesIt()
	{
		Board(7);
		BombObject bomb = ActionScene.Put("Bomb", 4, 3).GetComponent<BombObject>();
		GemObject gem = ActionScene.Put("Gem1_1", 3, 2).GetComponent<GemObject>();
		CubeObject block = ActionScene.Put(1, 1, 1);
		Engine.Step();
		bomb.SendMessage("Sink");
		gem.SendMessage("Sink");
		block.SendMessage("Sink");
		// Sink frees all three cells at once, while the objects themselves are still alive.
		Assert.True(Grid.grid[4, 3] == null && Grid.grid[3, 2] == null && Grid.grid[1, 1] == null);
		// He walks -z into 3,2, the sinking gem's freed cell, and reaches (2,0,1).
		Stick("Left Stick Vertical", -1, 0.3f);
		Assert.True(Engine.RunUntil(() => Player.transform.position == new Vector3(2, 0, 1), 1f));
		Engine.Run(0.1f);
		// The bomb and the block still exist at zero scale; all three objects are gone within 0.6
		// s more, and he keeps 3,2.
		Assert.True(bomb != null && bomb.transform.localScale == Vector3.zero);
		Assert.True(block != null && block.transform.localScale == Vector3.zero);
		Assert.True(Engine.RunUntil(() => bomb == null && gem == null && block == null, 0.6f));
		Assert.Same(Player.gameObject, Grid.grid[3, 2]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AKickedBlastBombExplodesWhereItStopsAndAnEarthBombHitsOnlyEarth()
	{
		Board(7);
		BombObject blast = ActionScene.Put("Bomb", 3, 2).GetComponent<BombObject>();
		blast.ChangeType(2);
		CubeObject side = ActionScene.Put(1, 2, 1), corner = ActionScene.Put(2, 4, 2);
		// Fire3 kicks the blast bomb from 3,2, and it explodes where it stops, at (2,0,0), which
		// is cell 3,1.
		Press("Fire3");
		Assert.True(Engine.RunUntil(() => blast.animation.IsPlaying("explosion"), 0.5f));
		Assert.Equal(new Vector3(2, 0, 0), blast.transform.position);
		Engine.Run(0.12f);
		// side at 2,1 is next to 3,1 and corner at 4,2 is diagonal to it; both are caught.
		Assert.True(side.animation.IsPlaying("explosion") && corner.animation.IsPlaying("explosion"));

		Engine.Run(0.5f);
		BombObject earth = ActionScene.Put("Bomb", 3, 2).GetComponent<BombObject>();
		earth.ChangeType(4);
		// soil at 2,2 and fire at 4,2 flank the earth bomb at 3,2, and only soil explodes.
		CubeObject soil = ActionScene.Put(5, 2, 2), fire = ActionScene.Put(1, 4, 2);
		// The gem beside it is spared and does not cut the blast short.
		ActionScene.Put("Gem1_1", 3, 1);
		earth.Boom();
		Engine.Run(0.12f);
		Assert.True(soil.animation.IsPlaying("explosion"));
		Assert.False(fire.animation.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AGemFlickersThroughItsLastFourSecondsAndVanishes()
	{
		// gemVanish 4.5 gives the gem a 4.5 s life.
		Board(7, 1, 1, () => LevelScene.Row("gemVanish", 4.5f));
		GemObject gem = ActionScene.Put("Gem1_2", 2, 2).GetComponent<GemObject>();
		Engine.Run(0.4f);
		// The flicker is on by 0.4 s, goes off within 0.3 s and comes back within 0.15 s. The gem
		// is gone within 4.1 s more, at most 4.95 s after it was put, leaving 2,2 null and a
		// despawnParticle clone behind.
		Assert.True(gem.flicker.enabled);
		Assert.True(Engine.RunUntil(() => !gem.flicker.enabled, 0.3f));
		Assert.True(Engine.RunUntil(() => gem.flicker.enabled, 0.15f));
		Assert.True(Engine.RunUntil(() => gem == null, 4.1f));
		Assert.Null(Grid.grid[2, 2]);
		Assert.True(GameObject.Find("despawnParticle(Clone)") != null);
		Assert.Empty(Engine.Errors);
	}

	static void Plane(int size, Vector3 offset)
	{
		GameObject plane = new GameObject("Plane" + size);
		// The plane is built inactive, so PlaneGrabber's Awake and OnEnable run only at
		// SetActive(true), after planeSize and the trigger collider are set.
		plane.SetActive(false);
		plane.layer = 9;
		// Parented to the hero at an offset, the plane moves with him; it uses layer 9 and a
		// half-unit trigger box.
		plane.transform.parent = Player.transform;
		plane.transform.position = Player.transform.position + offset;
		BoxCollider box = plane.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = Vector3.one * 0.5f;
		plane.AddComponent<PlaneGrabber>().planeSize = size;
		plane.SetActive(true);
	}

	[Fact]
	public void TheHerosPlanesPickUpGemsWithinItsRadiusAndASurvivalGemAddsTimeWithItsLabel()
	{
		PlayerPrefs.SetInt("ppAttRadius1", 2);
		Board(7, 2, 1, () => { Grid.survival = true; Grid.bombAddTime = 100; });
		// The size-2 plane sits two cells +z, on 3,5, and the size-4 plane sits two cells +x, on
		// 5,3; each has a gem put on its cell.
		Plane(2, new Vector3(0, 0, 2));
		Plane(4, new Vector3(2, 0, 0));
		float timer = Grid.timer;
		GameObject near = ActionScene.Put("Gem1_1", 3, 5), far = ActionScene.Put("Gem1_1", 5, 3);
		Engine.Run(0.1f);
		// With ppAttRadius1 at 2, the size-2 plane's gem is taken within 0.1 s and the size-4
		// plane's gem is not.
		Assert.True(near == null);
		Assert.True(far != null);
		Assert.Equal(300, Grid.score);
		// In survival the gem also adds gemTimeSmall to the timer, and the label shows both "+
		// 300" and that time.
		Assert.Equal(timer + Grid.gemTimeSmall, Grid.timer);
		GemScore label = Object.FindObjectOfType(typeof(GemScore)) as GemScore;
		Assert.Equal(new[] { "+ 300", "+ " + Grid.gemTimeSmall }, new[] { label.label.Text, label.manaLabel.Text });
		Assert.True(label.manaLabel.renderer.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnExplodersFuseCountsDownOnItsLabelThenItBlastsUpToTwoCellsOut()
	{
		// Setting both fuse bounds to 1.5 s makes the fuse length fixed instead of random.
		Board(7, 1, 1, () => LevelScene.Row("badExplodeMin", 1.5f, "badExplodeMax", 1.5f));
		CubeObject exploder = ActionScene.Put(7, 1, 5);
		// hit lies one or two cells from 1,5 along its row or column (2,5, 3,5 and 1,3). spared
		// lies three cells away (4,5 and 1,2).
		CubeObject[] hit = { ActionScene.Put(1, 2, 5), ActionScene.Put(2, 3, 5), ActionScene.Put(3, 1, 3) };
		CubeObject[] spared = { ActionScene.Put(1, 4, 5), ActionScene.Put(2, 1, 2) };
		Engine.Run(0.2f);
		SpriteText fuse = exploder.GetComponentInChildren<CountDown_cube>().GetComponent<SpriteText>();
		// The label reads "2" at 0.2 s and "1" at 0.7 s.
		Assert.Equal("2", fuse.Text);
		Engine.Run(0.5f);
		Assert.Equal("1", fuse.Text);
		Assert.True(Engine.RunUntil(() => exploder == null, 1f));
		Engine.Step();
		Assert.All(hit, c => Assert.True(c == null));
		Assert.All(spared, c => Assert.True(c != null));
		// The hero at 3,3, two cells off on both axes, keeps his cell.
		Assert.Same(Player.gameObject, Grid.grid[3, 3]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AHardBlockTakesThreeHitsOnItsLabelAndAnExploderAddOnBlowsWhenItsFuseEnds()
	{
		Board(7, 1, 1, () => LevelScene.Row("badExplodeMin", 1.5f, "badExplodeMax", 1.5f));
		CubeObject hard = ActionScene.Put(1, 1, 1);
		// NegativeHard gives the block at 1,1 a hit label starting at "3", and NegativeExploder
		// gives fused a fuse label of "2".
		hard.NegativeHard();
		CubeObject fused = ActionScene.Put(2, 5, 5), near = ActionScene.Put(3, 5, 4);
		fused.NegativeExploder();
		Engine.Step();
		CountDown_addOnHard hits = hard.GetComponentInChildren<CountDown_addOnHard>();
		CountDown_addOnExploder fuse = fused.childBlock.GetComponentInChildren<CountDown_addOnExploder>();
		Assert.Equal(new[] { "3", "2" }, new[] { hits.spriteText.Text, fuse.spriteText.Text });
		// Two hits drop the label to "1" without an explosion; only the third hit plays
		// "explosion".
		hard.Boom();
		hard.Boom();
		Engine.Step();
		Assert.Equal("1", hits.spriteText.Text);
		Assert.False(hard.animation.isPlaying);
		hard.Boom();
		Assert.True(hard.animation.IsPlaying("explosion"));
		// near at 5,4, next to fused at 5,5, is gone one step after fused.
		Assert.True(Engine.RunUntil(() => fused == null, 2f));
		Engine.Step();
		Assert.True(near == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LanesPushExplodersAlongButHolesAndNonMovingBlocksHoldTheirColumn()
	{
		// Sixty-second fuses and hole delays keep the hazards from acting on their own during the
		// test.
		Board(7, 1, 1, () => LevelScene.Row("badExplodeMin", 60f, "badExplodeMax", 60f, "badHoleStepDelay", 60f));
		CubeObject exploder = ActionScene.Put(7, 1, 5), hole = ActionScene.Put(9, 2, 5), still = ActionScene.Put(1, 4, 5), plain = ActionScene.Put(2, 5, 5);
		still.NegativeNonmove();
		// After two AddRowT calls, exploder and plain are one cell lower at z 4, while the hole
		// and the non-moving block stay at z 5. New blocks fill 1,5 and 5,5, and 2,4 below the
		// hole stays empty.
		Grid.SendMessage("AddRowT");
		Grid.SendMessage("AddRowT");
		Assert.Equal(new[] { exploder.gameObject, hole.gameObject, still.gameObject, plain.gameObject }, new[] { Grid.grid[1, 4], Grid.grid[2, 5], Grid.grid[4, 5], Grid.grid[5, 4] });
		Assert.True(Grid.grid[1, 5] != null && Grid.grid[5, 5] != null);
		Assert.Null(Grid.grid[2, 4]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnImpEatsTheBlockInItsWayAndABlackHoleEatsItsNeighboursAndPullsTheRingIn()
	{
		// A fixed seed makes the imp's random moves repeat from run to run.
		Random.seed = 3;
		Board(7, 1, 1, () => LevelScene.Row("badImpMoveAmountMin", 1, "badImpLifetime", 1, "badHoleStepAmount", 1,
			"badImpMoveAmountMax", 2, "badHoleStepDelay", 0.5f, "badImpMoveWaitMin", 0f, "badImpMoveWaitMax", 0f));
		// The imp at 1,1 has prey on both of its neighbouring cells. The hole at 5,1 sits beside
		// eaten at 4,1, and pulled is above eaten at 4,2.
		CubeObject imp = ActionScene.Put(8, 1, 1);
		CubeObject[] prey = { ActionScene.Put(1, 2, 1), ActionScene.Put(1, 1, 2) };
		CubeObject hole = ActionScene.Put(9, 5, 1), eaten = ActionScene.Put(2, 4, 1), pulled = ActionScene.Put(3, 4, 2);
		Assert.True(Engine.RunUntil(() => prey.Any(c => c == null), 1f));
		Assert.True(imp.childBlock.animation.IsPlaying("animImpEat"));
		// The imp sits in whichever prey cell it ate.
		Assert.Contains(imp.gameObject, new[] { Grid.grid[2, 1], Grid.grid[1, 2] });
		Assert.True(eaten == null && hole == null);
		// With eaten and the hole gone, pulled has dropped into 4,1, and it is still at (3,0,0)
		// after the imp's lifetime ends.
		Assert.Same(pulled.gameObject, Grid.grid[4, 1]);
		Assert.True(Engine.RunUntil(() => imp == null, 2f));
		Assert.Equal(new Vector3(3, 0, 0), pulled.transform.position);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// The field is static so that BossLevel's setup lambda can set it; each BossLevel call
	/// replaces it.
	/// </summary>
	static BossController Boss;

	/// <summary>A level with its boss (tag "Boss"), hazards on every spawn and no drops.</summary>
	static void BossLevel()
	{
		LevelScene.Load(3, 1, 1, () =>
		{
			ActionScene.Quiet();
			LevelScene.Row("trigSpawn", false, "badImpActive", true, "badImpPct", 100f);
			GameObject b = new GameObject("Boss");
			// The boss object stays inactive while it is tagged and filled, so BossController
			// starts with its clip settings already in place.
			b.SetActive(false);
			b.tag = "Boss";
			Boss = LevelScene.Fill(b.AddComponent<BossController>(), "animIdle", 1, "animAttack", 1, "animWin", 1, "animLose", 1);
			b.SetActive(true);
		});
		// Unlike Board, this does not call ActionScene.Clear after Play.
		LevelScene.Play();
	}

	[Fact]
	public void TheBossIdlesAttacksWhenAHazardSpawnsWinsATimeOutAndLosesToAWin()
	{
		BossLevel();
		Assert.True(Boss.animation.IsPlaying("animIdle0"));
		// Waits until the idle clip has played at least half a second.
		Assert.True(Engine.RunUntil(() => Boss.animation["animIdle0"].time >= 0.5f, 1.1f));
		// With imps at 100 %, adding a row starts the attack, and two of the five new cells in row
		// 6 come out with color 8.
		Grid.SendMessage("AddRowT");
		Assert.True(Boss.animation.IsPlaying("animAttack0"));
		Engine.Run(0.7f);   // the idle clip that the attack cut short ends meanwhile: the attack plays on
		Assert.True(Boss.animation.IsPlaying("animAttack0"));
		Assert.Equal(2, Enumerable.Range(1, 5).Count(x => Grid.grid[x, 6].GetComponent<CubeObject>().color == 8));
		// Grid.timer acts as the round's end time: setting it to now ends the round on the next
		// step with the win clip, and idle returns within 1.1 s.
		Grid.timer = Time.time;
		Engine.Step();
		Assert.True(Grid.gameOver && Boss.animation.IsPlaying("animWin0"));
		Assert.True(Engine.RunUntil(() => Boss.animation.IsPlaying("animIdle0"), 1.1f));

		BossLevel();
		// With score 2000 set, ActionScene.Clear is followed by levelFinished and the lose clip.
		Grid.score = 2000;
		ActionScene.Clear();
		Assert.True(Grid.levelFinished && Boss.animation.IsPlaying("animLose0"));
		Assert.Empty(Engine.Errors);
	}
}
