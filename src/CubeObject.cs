/*
 * Runs one block on the board held by GridManager: it claims and frees its cell in grid.grid as it
 * slides, is kicked, explodes, sinks or is pulled, and it handles its own growth, flashing, pause
 * state and add-on effects. Grid indices come from position by x = (int)(position.x + 1), so world
 * 0 is index 1, and indices 0 and cols + 1 or rows + 1 are border cells outside the playfield.
 * Several methods are reached by SendMessage from neighbouring blocks in this class, among them
 * Boom, Chain, SetMove, Pushed, HoleExplode and BadExplode. Update drives sliding, growing, the
 * exploder timer and the start of the imp and black-hole behaviours for colours 7, 8 and 9.
 * OnDestroy then settles the grid's counters, spawns particles and can end the level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CubeObject : MonoBehaviour
{
	/// <summary>
	/// Child model that carries the add-on models and plays the imp and Switch animations;
	/// NegativeHard and NegativeExploder reset its y rotation.
	/// </summary>
	public GameObject childBlock;

	public SpriteText countPlane;

	/// <summary>
	/// Block kind. Colours 1 to 5 are counted in grid chains and gem drops, 7 runs the exploder
	/// timer, 8 the imp walk and 9 the black hole. Colours 6, 8 and 9 cannot be kicked, and 6 to 9
	/// get no add-on roll and no flashing.
	/// </summary>
	public int color;

	public AnimationClip spawn;

	public AnimationClip explosion;

	/// <summary>
	/// upAnim to rightAnim are chosen by Moved, whose directions are 1 up, 2 left, 3 down, 4 right,
	/// a different numbering from Kicked's.
	/// </summary>
	public AnimationClip upAnim;

	public AnimationClip leftAnim;

	public AnimationClip downAnim;

	public AnimationClip rightAnim;

	/// <summary>
	/// Spawned at the block's cell in OnDestroy, and only when inside is set.
	/// </summary>
	public GameObject explosionParticle;

	/// <summary>
	/// Extra effect spawned along with it; each add-on setter replaces it with its own particle.
	/// </summary>
	public GameObject explosionParticleExtra;

	/// <summary>
	/// Gem prefabs that Gem places for the first drop point, the second, and every later one.
	/// </summary>
	public GameObject smallGem;

	public GameObject midGem;

	public GameObject bigGem;

	/// <summary>
	/// Add-on models parented under childBlock by the matching setter.
	/// </summary>
	public GameObject addonPositiveSpawn;

	public GameObject addonPositiveSpeed;

	public GameObject addonPositiveNuke;

	public GameObject addonPositiveGems;

	public GameObject addonPositiveTime;

	public GameObject addonPositiveScore;

	public GameObject addonNegativeNonmove;

	public GameObject addonNegativeHard;

	public GameObject addonNegativeExploder;

	/// <summary>
	/// Add-on flags. OnDestroy settles the counters of only the first flag set, in its own order.
	/// </summary>
	public bool isPositiveSpawn;

	public bool isPositiveSpeed;

	public bool isPositiveNuke;

	public bool isPositiveGems;

	public bool isPositiveTime;

	public bool isPositiveScore;

	public bool isNegativeNonmove;

	public bool isNegativeHard;

	public bool isNegativeExploder;

	/// <summary>
	/// Chain count at which the first gem drops.
	/// </summary>
	public int gemDrop;

	/// <summary>
	/// Chain counts between later gem drops; see Gem.
	/// </summary>
	public int gemDelay;

	/// <summary>
	/// Set when Explode, Nuked, HoleExplode or BadExplode removes the block from its cell;
	/// OnDestroy spawns particles only then.
	/// </summary>
	public bool inside;

	/// <summary>
	/// Slide speed in world units per second, passed to MoveTowards as per-frame steps.
	/// </summary>
	public float speeder;

	public Mesh[] modelTypes;

	public Mesh[] modelTypes2;

	/// <summary>
	/// Where the block slides to, or where it rests. A position equal to endPoint counts as at rest
	/// in Pushed.
	/// </summary>
	public Vector3 endPoint;

	/// <summary>
	/// While true, Update moves the block toward endPoint.
	/// </summary>
	public bool slide;

	/// <summary>
	/// Direction of a running kick, 1 to 4, or 0 for none; Update kicks again in this direction
	/// after each finished slide.
	/// </summary>
	public int kicking;

	public bool isThis;

	/// <summary>
	/// Set by Chain; Explode passes it on to the neighbours it sets off, and Gem marks a dropped
	/// gem with Chained.
	/// </summary>
	public bool gemChain;

	/// <summary>
	/// Number of Boom calls a hard block takes before its explosion plays.
	/// </summary>
	public int hardness;

	/// <summary>
	/// Band widths for AddOnSpawn, measured against a roll of 0 to 99; set by LevelSetup or
	/// CheatingRemove.
	/// </summary>
	public float freqSpawn;

	public float freqSpeed;

	public float freqNuke;

	public float freqGems;

	public float freqTime;

	public float freqScore;

	public float freqNonmove;

	public float freqHard;

	public float freqExploder;

	/// <summary>
	/// Saved add-on levels for spawn, speed, nuke, time, score and gems, in that order. LevelSetup
	/// reads them for frequencies, and AddOnExplode acts on values 1 to 6.
	/// </summary>
	public int addOn1;

	public int addOn2;

	public int addOn3;

	public int addOn4;

	public int addOn5;

	public int addOn6;

	/// <summary>
	/// Level that picks the score added for each removed block in Explode and Nuked.
	/// </summary>
	public int attributeLevel4;

	/// <summary>
	/// True once the block has been seen on the playfield. It enables the bad-block behaviours and
	/// ends outside-grid growth in Update.
	/// </summary>
	public bool withinGrid;

	/// <summary>
	/// Seconds left before a colour-7 or exploder block blows up.
	/// </summary>
	public float exploding;

	/// <summary>
	/// True once Update has started the black-hole repeat.
	/// </summary>
	public bool blackHoleStart;

	/// <summary>
	/// Ticks left before the black hole removes itself; FlashPause resumes the black hole only
	/// while this is above 0.
	/// </summary>
	public int blackHoleSteps;

	/// <summary>
	/// True once Update has started the imp's first turn.
	/// </summary>
	public bool impStart;

	/// <summary>
	/// Imp turns left; each Imp call spends one.
	/// </summary>
	public int impLife;

	public AnimationClip animImpIdle;

	public AnimationClip animImpMove;

	public AnimationClip animImpHop;

	public AnimationClip animImpEat;

	public AnimationClip animImpJump;

	/// <summary>
	/// Board found by tag in Awake. grid.grid holds the object in each cell and grid.locations the
	/// world position for each index.
	/// </summary>
	private GridManager grid;

	private TouchControlHandler touchController;

	private MainCharacterScript player;

	public Renderer blueInner;

	public Renderer blueOuter;

	public Material blueInnerMat1;

	public Material blueOuterMat1;

	public Material blueInnerMat2;

	public Material blueOuterMat2;

	/// <summary>
	/// Base, inner and outer models whose renderers Inside, JustSpawned and CubeFlash switch on and
	/// off.
	/// </summary>
	public GameObject cubeBase;

	public GameObject cubeInner;

	public GameObject cubeOuter;

	/// <summary>
	/// While true and the block is outside the grid, Update grows it from zero scale.
	/// </summary>
	public bool makeSmall;

	/// <summary>
	/// Set by Sink. While it is set, Update shrinks the block and Pushed leaves it alone.
	/// </summary>
	public bool sinking;

	/// <summary>
	/// Lerp factor from 0 to 1 used for growing and shrinking; it changes by 2 per second.
	/// </summary>
	public float growScale;

	/// <summary>
	/// Follows the grid being disabled. It stops the exploder timer, the black hole and new imp
	/// turns.
	/// </summary>
	public bool pause;

	/// <summary>
	/// Flash count stored by CubeFlash while paused, or -1 when none is stored.
	/// </summary>
	public int tempFlash;

	/// <summary>
	/// Particles that the add-on setters copy into explosionParticleExtra.
	/// </summary>
	public GameObject posSpawnParticle;

	public GameObject posSpeedParticle;

	public GameObject posNukeParticle;

	public GameObject posGemsParticle;

	public GameObject posTimeParticle;

	public GameObject posScoreParticle;

	public GameObject negMoveParticle;

	public GameObject negHardParticle;

	public GameObject negExpParticle;

	/// <summary>
	/// Field defaults: first gem at a chain of 3 and then every 3 more, slide speed 8, and three
	/// hits for a hard block. Serialized values from the scene or prefab replace these.
	/// </summary>
	public CubeObject()
	{
		gemDrop = 3;
		gemDelay = 3;
		speeder = 8f;
		hardness = 3;
	}

	/// <summary>
	/// Finds the grid, touch controller and player by tag, so those tagged objects must exist when
	/// a block is created. It then seeds the bad-block timers from the grid, loads add-on levels,
	/// and during the starter phase places the block on the board at once.
	/// </summary>
	public virtual void Awake()
	{
		grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
		touchController = GameObject.FindWithTag("GUICamera").GetComponent<TouchControlHandler>();
		player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		blackHoleSteps = grid.badHoleStepAmount;
		impLife = grid.badImpLifetime;
		// Random time before the exploder goes off; Update counts it down only while the board is
		// live and the block is unpaused.
		exploding = UnityEngine.Random.Range(grid.badExplodeMin, grid.badExplodeMax);
		// PlayerPrint picks which saved set of add-on levels LevelSetup loads. Any other value
		// leaves the serialized levels and frequencies as they are.
		if (player.PlayerPrint() == 1)
		{
			LevelSetup(1);
		}
		if (player.PlayerPrint() == 2)
		{
			LevelSetup(2);
		}
		if (player.PlayerPrint() == 3)
		{
			LevelSetup(3);
		}
		// This runs after LevelSetup, so its maximum frequencies replace the tiered ones.
		if (grid.cheatingRemove)
		{
			CheatingRemove();
		}
		// Blocks created during the starter phase are marked inside at once and get no add-on roll
		// in Start. Colours 7 to 9 are added to the grid's bad-block counters, which OnDestroy
		// later lowers.
		if (grid.starter)
		{
			Inside();
			switch (color)
			{
			case 7:
				grid.explodeNum = grid.explodeNum + 1;
				grid.badNum = grid.badNum + 1;
				break;
			case 8:
				grid.impNum = grid.impNum + 1;
				grid.badNum = grid.badNum + 1;
				break;
			case 9:
				grid.blackHoleNum = grid.blackHoleNum + 1;
				grid.badNum = grid.badNum + 1;
				break;
			}
		}
		// Storing the current position as endPoint marks the block as at rest, which is what
		// Pushed tests before removing a block that no longer owns its cell.
		endPoint = base.transform.position;
	}

	public virtual void Start()
	{
		// -1 means no flash is waiting to resume after a pause.
		tempFlash = -1;
		// Every 0.1 s Pushed rechecks that this block still owns its cell, and marks it inside
		// once it sits on the playfield.
		InvokeRepeating("Pushed", 0.1f, 0.1f);
		// A block created on a border cell starts invisible and grows in Update.
		CubeGrow();
		if (!grid.starter)
		{
			AddOnSpawn();
		}
	}

	public virtual void Update()
	{
		// A block outside the playfield grows from zero to full size over half a second, because
		// growScale rises by 2 per second.
		if (!withinGrid && makeSmall)
		{
			base.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, growScale);
			growScale += Time.deltaTime * 2;
			if (growScale >= 1f)
			{
				makeSmall = false;
			}
		}
		else if (!sinking && base.transform.localScale != Vector3.one)
		{
			// This branch runs whenever the grow branch does not, including while paused, so a
			// paused growing block shows at full size until it resumes.
			base.transform.localScale = Vector3.one;
		}
		// Sink sets growScale to 1 and it falls by 2 per second. The scale reaches zero after half
		// a second, and Lerp holds it there until Sink destroys the block at 1 s.
		if (sinking)
		{
			base.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, growScale);
			growScale -= Time.deltaTime * 2;
		}
		// Exploder countdown. At zero, BadExplode(2) clears this block and blasts up to two cells
		// out.
		if (withinGrid && (isNegativeExploder || color == 7))
		{
			if (exploding <= 0)
			{
				BadExplode(2);
			}
			if (!grid.starter && !pause)
			{
				exploding -= Time.deltaTime;
			}
		}
		// The imp coroutine is started only once here; later turns are chained by Imp itself or
		// restarted by FlashPause.
		if (withinGrid && color == 8 && !grid.starter && !impStart)
		{
			StartCoroutine(Imp());
			impStart = true;
		}
		// The black hole ticks every badHoleStepDelay seconds.
		if (withinGrid && color == 9)
		{
			if (!grid.starter && !blackHoleStart)
			{
				InvokeRepeating("BlackHole", grid.badHoleStepDelay, grid.badHoleStepDelay);
				blackHoleStart = true;
			}
			// Restarts the repeat if it is not running, for example after FlashPause cancelled it
			// on pause.
			if (!grid.starter && !pause)
			{
				if (!IsInvoking("BlackHole"))
				{
					InvokeRepeating("BlackHole", grid.badHoleStepDelay, grid.badHoleStepDelay);
				}
			}
		}
		// With the default speeder of 8, a move of one unit takes 0.125 s.
		float step = Time.deltaTime * speeder;
		if (slide)
		{
			base.transform.position = Vector3.MoveTowards(base.transform.position, endPoint, step);
			// MoveTowards lands exactly on endPoint, so this equality ends the slide. Pushed then
			// rechecks ownership, and a running kick carries on in the same direction.
			if (base.transform.position == endPoint)
			{
				Pushed();
				slide = false;
				if (kicking != 0)
				{
					Kicked(kicking);
				}
			}
		}
		if (grid == null)
		{
			KillObject();
		}
		else if (grid.enabled || pause || grid.starter)
		{
			// Outside the starter phase, pause follows the grid: a re-enabled grid makes
			// FlashPause toggle pause off here.
			if (grid.enabled && pause && !grid.starter)
			{
				FlashPause();
			}
		}
		else
		{
			// The grid is disabled while the block is running and not in the starter phase, so
			// FlashPause toggles pause on.
			FlashPause();
		}
	}

	/// <summary>
	/// Moves the block one cell in direction 1 (+z), 2 (-z), 3 (+x) or 4 (-x) when the next cell is
	/// empty and on the playfield. It claims the new cell and frees the old one at once, so other
	/// blocks see it there while it slides. kicking keeps the direction, so Update calls Kicked
	/// again after each slide until a blocked step sets kicking to 0. Any other direction returns
	/// with nothing changed.
	/// </summary>
	public virtual void Kicked(int direction)
	{
		// Blocks of colour 6, 8 or 9 and non-movable blocks ignore kicks.
		if (color != 6 && color != 8 && color != 9 && !isNegativeNonmove)
		{
			int x = (int)(base.transform.position.x + 1);
			int z = (int)(base.transform.position.z + 1);
			int newKick;
			switch (direction)
			{
			default:
				return;
			case 1:
				if (grid.grid[x, z + 1] != null || z >= grid.rows)
				{
					kicking = 0;
					return;
				}
				// (int)(position.z + 2) is index z + 1, the cell just claimed. For example,
				// position.z 3 gives z 4 and an endPoint at index 5.
				endPoint = grid.locations[x, (int)(base.transform.position.z + 2)];
				grid.grid[x, z + 1] = base.gameObject;
				grid.grid[x, z] = null;
				slide = true;
				newKick = 1;
				break;
			case 2:
				if (grid.grid[x, z - 1] != null || z <= 1)
				{
					kicking = 0;
					return;
				}
				endPoint = grid.locations[x, (int)base.transform.position.z];
				grid.grid[x, z - 1] = base.gameObject;
				grid.grid[x, z] = null;
				slide = true;
				newKick = 2;
				break;
			case 3:
				if (grid.grid[x + 1, z] != null || x >= grid.cols)
				{
					kicking = 0;
					return;
				}
				endPoint = grid.locations[(int)(base.transform.position.x + 2), z];
				grid.grid[x + 1, z] = base.gameObject;
				grid.grid[x, z] = null;
				slide = true;
				newKick = 3;
				break;
			case 4:
				if (grid.grid[x - 1, z] != null || x <= 1)
				{
					kicking = 0;
					return;
				}
				endPoint = grid.locations[(int)base.transform.position.x, z];
				grid.grid[x - 1, z] = base.gameObject;
				grid.grid[x, z] = null;
				slide = true;
				newKick = 4;
				break;
			}
			kicking = newKick;
		}
	}

	/// <summary>
	/// Fixes stale copies: a block at rest whose grid cell points to something else is no longer
	/// owned by the board and removes itself. A sinking block, whose cell Sink freed, is left to
	/// finish its shrink.
	/// </summary>
	public virtual void Pushed()
	{
		int x = (int)(gameObject.transform.position.x + 1);
		int z = (int)(gameObject.transform.position.z + 1);
		// Border cells and anything beyond return before the ownership test, so blocks waiting
		// outside the playfield are never removed here and are not marked inside.
		if (x > grid.cols || x <= 0 || z > grid.rows || z <= 0)
		{
			return;
		}
		if (base.transform.position == endPoint && !sinking && (grid.grid[x, z] == null || grid.grid[x, z] != gameObject))
		{
			KillObject();
		}
		// Only reached on the playfield, so withinGrid becomes true the first time the block is
		// seen inside the bounds.
		Inside();
	}

	/// <summary>
	/// Clears a block by a match and sets off its neighbours. It raises this colour's chain
	/// counters on the grid, starts the add-on effect and frees the cell. It then sends Boom to
	/// each orthogonal neighbour that is a Bomb, or a Cube or CubeUnmovable of the same colour, and
	/// passes Chain on when gem chaining is active. Gem may then drop a gem into the freed cell.
	/// Explode does not destroy the block itself.
	/// </summary>
	public virtual void Explode()
	{
		int x = (int)(gameObject.transform.position.x + 1);
		int z = (int)(gameObject.transform.position.z + 1);
		// Off the playfield, nothing happens.
		if (!(x > grid.cols) && x > 0 && !(z > grid.rows) && z > 0)
		{
			inside = true;
			// The neighbours are read before this cell is cleared.
			GameObject up = grid.grid[x, z + 1];
			GameObject down = grid.grid[x, z - 1];
			GameObject right = grid.grid[x + 1, z];
			GameObject left = grid.grid[x - 1, z];
			int matches = 0;
			// Started on the grid, so the add-on coroutine keeps running after this block is
			// destroyed.
			grid.StartCoroutine(AddOnExplode());
			// Score by attribute level: 2 or 3 adds 15, 4 or 5 adds 10, 6 and up adds 5, and below
			// 2 adds nothing.
			if (attributeLevel4 >= 6)
			{
				grid.score += 5;
			}
			else if (attributeLevel4 >= 4)
			{
				grid.score += 10;
			}
			else if (attributeLevel4 >= 2)
			{
				grid.score += 15;
			}
			switch (color)
			{
			case 1:
				// The colour's sound plays only for the first block of a chain. chainBonus keeps
				// the longest count seen for any colour.
				if (grid.redCount == 0)
				{
					grid.audioMgr.Gameplay(4, 4, 1f);
				}
				grid.redCount++;
				grid.rStatus++;
				grid.blockBonus++;
				if (grid.redCount > grid.chainBonus)
				{
					grid.chainBonus = grid.redCount;
				}
				break;
			case 2:
				if (grid.blueCount == 0)
				{
					grid.audioMgr.Gameplay(5, 5, 1f);
				}
				grid.blueCount++;
				grid.bStatus++;
				grid.blockBonus++;
				if (grid.blueCount > grid.chainBonus)
				{
					grid.chainBonus = grid.blueCount;
				}
				break;
			case 3:
				if (grid.greenCount == 0)
				{
					grid.audioMgr.Gameplay(6, 6, 1f);
				}
				grid.greenCount++;
				grid.gStatus++;
				grid.blockBonus++;
				if (grid.greenCount > grid.chainBonus)
				{
					grid.chainBonus = grid.greenCount;
				}
				break;
			case 4:
				if (grid.whiteCount == 0)
				{
					grid.audioMgr.Gameplay(6, 6, 1f);
				}
				grid.whiteCount++;
				grid.wStatus++;
				grid.blockBonus++;
				if (grid.whiteCount > grid.chainBonus)
				{
					grid.chainBonus = grid.whiteCount;
				}
				break;
			case 5:
				if (grid.brownCount == 0)
				{
					grid.audioMgr.Gameplay(6, 6, 1f);
				}
				grid.brownCount++;
				grid.brStatus++;
				grid.blockBonus++;
				if (grid.brownCount > grid.chainBonus)
				{
					grid.chainBonus = grid.brownCount;
				}
				break;
			}
			// Freed before the neighbours are set off, so anything they do next sees this cell as
			// empty.
			grid.grid[x, z] = null;
			// The position tests skip neighbours on border cells: position.z >= rows is index rows
			// + 1, and a position below 0 is index 0.
			if (up != null && !(up.transform.position.z >= grid.rows))
			{
				if (up.tag == "Bomb")
				{
					up.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
					matches++;
					if (isPositiveGems || gemChain)
					{
						up.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
					}
				}
				if ((up.tag == "Cube" || up.tag == "CubeUnmovable") && ((CubeObject)up.GetComponent(typeof(CubeObject))).color == color)
				{
					up.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
					matches++;
					if (isPositiveGems || gemChain)
					{
						up.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			if (right != null && !(right.transform.position.x >= grid.cols))
			{
				if (right.tag == "Bomb")
				{
					right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
					matches++;
					if (isPositiveGems || gemChain)
					{
						right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
					}
				}
				if ((right.tag == "Cube" || right.tag == "CubeUnmovable") && ((CubeObject)right.GetComponent(typeof(CubeObject))).color == color)
				{
					right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
					matches++;
					if (isPositiveGems || gemChain)
					{
						right.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			if (down != null)
			{
				if (!(down.transform.position.z < 0f))
				{
					if (down.tag == "Bomb")
					{
						down.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
						matches++;
						if (isPositiveGems || gemChain)
						{
							down.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
						}
					}
					if ((down.tag == "Cube" || down.tag == "CubeUnmovable") && ((CubeObject)down.GetComponent(typeof(CubeObject))).color == color)
					{
						down.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
						matches++;
						if (isPositiveGems || gemChain)
						{
							down.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
			if (left != null && !(left.transform.position.x < 0f))
			{
				if (left.tag == "Bomb")
				{
					left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
					matches++;
					if (isPositiveGems || gemChain)
					{
						left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
					}
				}
				if ((left.tag == "Cube" || left.tag == "CubeUnmovable") && ((CubeObject)left.GetComponent(typeof(CubeObject))).color == color)
				{
					left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
					matches++;
					if (isPositiveGems || gemChain)
					{
						left.SendMessage("Chain", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			// Gem reads the colour count just raised, so it sees this block's place in the chain.
			Gem(x, z);
			// A block that set off nothing ends its colour's run: the status goes back to 0 and
			// the time is stored.
			if (matches < 1)
			{
				switch (color)
				{
				case 1:
					grid.rStatus = 0;
					grid.rTime = Time.time;
					break;
				case 2:
					grid.bStatus = 0;
					grid.bTime = Time.time;
					break;
				case 3:
					grid.gStatus = 0;
					grid.gTime = Time.time;
					break;
				case 4:
					grid.wStatus = 0;
					grid.wTime = Time.time;
					break;
				case 5:
					grid.brStatus = 0;
					grid.brTime = Time.time;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Removal by a nuke. It counts toward the colour chain like an explosion but sets off no
	/// neighbours; remaining &lt; 1 ends the streak.
	/// </summary>
	public virtual void Nuked(int remaining)
	{
		int x = (int)(gameObject.transform.position.x + 1);
		int z = (int)(gameObject.transform.position.z + 1);
		inside = true;
		// A nuked nuke block skips its own add-on effect, so it does not start another grid.Nuke.
		if (!isPositiveNuke)
		{
			grid.StartCoroutine(AddOnExplode());
		}
		if (attributeLevel4 >= 6)
		{
			grid.score += 5;
		}
		else if (attributeLevel4 >= 4)
		{
			grid.score += 10;
		}
		else if (attributeLevel4 >= 2)
		{
			grid.score += 15;
		}
		switch (color)
		{
		case 1:
			grid.redCount++;
			grid.rStatus++;
			break;
		case 2:
			grid.blueCount++;
			grid.bStatus++;
			break;
		case 3:
			grid.greenCount++;
			grid.gStatus++;
			break;
		case 4:
			grid.whiteCount++;
			grid.wStatus++;
			break;
		case 5:
			grid.brownCount++;
			grid.brStatus++;
			break;
		}
		// Freed before Gem, so a gem can take the cell.
		grid.grid[x, z] = null;
		Gem(x, z);
		if (remaining < 1)
		{
			switch (color)
			{
			case 1:
				grid.rStatus = 0;
				grid.rTime = Time.time;
				break;
			case 2:
				grid.bStatus = 0;
				grid.bTime = Time.time;
				break;
			case 3:
				grid.gStatus = 0;
				grid.gTime = Time.time;
				break;
			case 4:
				grid.wStatus = 0;
				grid.wTime = Time.time;
				break;
			case 5:
				grid.brStatus = 0;
				grid.brTime = Time.time;
				break;
			}
		}
		KillObject();
	}

	/// <summary>
	/// Drops a gem into cell (x, z) when this colour's chain count hits a drop point gemDrop +
	/// gemDelay * step, for step 0 to 29. With the defaults 3 and 3, a count of 3 gives a small
	/// gem, 6 a mid gem, and 9, 12 and so on up to 90 a big gem. Other counts, and colours outside
	/// 1 to 5, drop nothing. The gem is written into the cell, which the callers have already
	/// cleared.
	/// </summary>
	public virtual void Gem(int x, int z)
	{
		int count = 0;
		bool hasCount = true;
		switch (color)
		{
		case 1:
			count = grid.redCount;
			break;
		case 2:
			count = grid.blueCount;
			break;
		case 3:
			count = grid.greenCount;
			break;
		case 4:
			count = grid.whiteCount;
			break;
		case 5:
			count = grid.brownCount;
			break;
		default:
			hasCount = false;
			break;
		}
		if (hasCount)
		{
			for (int step = 0; step <= 29; step++)
			{
				if (count == gemDrop + gemDelay * step)
				{
					// Step 0 is the first drop point, step 1 the second, and every later one gets
					// the big gem.
					GameObject prefab = step == 0 ? smallGem : (step == 1 ? midGem : bigGem);
					grid.grid[x, z] = (GameObject)Instantiate(prefab, grid.locations[x, z], prefab.transform.rotation);
				}
			}
		}
		// The cell is only non-null here if a gem was just placed; a chained block marks that gem
		// with Chained.
		if (gemChain && grid.grid[x, z] != null)
		{
			grid.grid[x, z].SendMessage("Chained");
		}
	}

	/// <summary>
	/// Starts the explosion animation. A hard block absorbs hits: each Boom lowers hardness, so
	/// with the default 3 the first two hits return early and the third plays.
	/// </summary>
	public virtual void Boom()
	{
		if (isNegativeHard)
		{
			hardness--;
			if (hardness != 0)
			{
				return;
			}
		}
		base.animation.Play(explosion.name);
	}

	/// <summary>
	/// Replaces this block with a bomb loaded from Resources under Objects/ plus grid.bombS, in the
	/// same cell. Type 2 sends ChangeType 1 and type 3 sends ChangeType 2 to the new bomb; any
	/// other type keeps it as loaded. The bomb takes the cell before this block is destroyed.
	/// </summary>
	public virtual void BombChange(int type)
	{
		int x = (int)(gameObject.transform.position.x + 1);
		int z = (int)(gameObject.transform.position.z + 1);
		GameObject prefab = (GameObject)Resources.Load("Objects/" + grid.bombS);
		grid.grid[x, z] = (GameObject)Instantiate(prefab, grid.locations[x, z], prefab.transform.rotation);
		if (type == 2)
		{
			grid.grid[x, z].SendMessage("ChangeType", 1);
		}
		if (type == 3)
		{
			grid.grid[x, z].SendMessage("ChangeType", 2);
		}
		KillObject();
	}

	/// <summary>
	/// Replaces the block with a fresh one of colour tempColor in the same cell. tempColor is
	/// 1-based: it indexes cubeS, or cubeLow when grid.optimize is set, at tempColor - 1. At most
	/// one add-on carries over, the first one set in the order of the chain below.
	/// </summary>
	public virtual void ColorChange(int tempColor)
	{
		// Colours 6 to 9 keep their kind and are not replaced.
		if (color < 6 || color > 9)
		{
			int x = (int)(gameObject.transform.position.x + 1);
			int z = (int)(gameObject.transform.position.z + 1);
			GameObject prefab = ((!grid.optimize) ? ((GameObject)Resources.Load("Objects/" + grid.cubeS[tempColor - 1])) : ((GameObject)Resources.Load("Objects/" + grid.cubeLow[tempColor - 1])));
			grid.grid[x, z] = (GameObject)Instantiate(prefab, grid.locations[x, z], prefab.transform.rotation);
			if (isPositiveSpawn)
			{
				grid.grid[x, z].SendMessage("PositiveSpawn");
			}
			else if (isPositiveSpeed)
			{
				grid.grid[x, z].SendMessage("PositiveSpeed");
			}
			else if (isPositiveNuke)
			{
				grid.grid[x, z].SendMessage("PositiveNuke");
			}
			else if (isPositiveGems)
			{
				grid.grid[x, z].SendMessage("PositiveGems");
			}
			else if (isPositiveTime)
			{
				grid.grid[x, z].SendMessage("PositiveTime");
			}
			else if (isPositiveScore)
			{
				grid.grid[x, z].SendMessage("PositiveScore");
			}
			else if (isNegativeNonmove)
			{
				grid.grid[x, z].SendMessage("NegativeNonmove");
			}
			else if (isNegativeHard)
			{
				grid.grid[x, z].SendMessage("NegativeHard");
			}
			else if (isNegativeExploder)
			{
				grid.grid[x, z].SendMessage("NegativeExploder");
			}
			KillObject();
		}
	}

	/// <summary>
	/// Each add-on setter raises its flag, makes its particle the extra explosion effect and
	/// parents a copy of its model under childBlock at unit local scale. The setters leave the
	/// grid's add-on counters alone; AddOnSpawn raises those itself.
	/// </summary>
	public virtual void PositiveSpawn()
	{
		isPositiveSpawn = true;
		explosionParticleExtra = posSpawnParticle;
		GameObject addon = (GameObject)Instantiate(addonPositiveSpawn, base.gameObject.transform.position, Quaternion.identity);
		addon.transform.parent = childBlock.transform;
		addon.transform.localScale = Vector3.one;
	}

	public virtual void PositiveSpeed()
	{
		isPositiveSpeed = true;
		explosionParticleExtra = posSpeedParticle;
		GameObject addon = (GameObject)Instantiate(addonPositiveSpeed, base.gameObject.transform.position, Quaternion.identity);
		addon.transform.parent = childBlock.transform;
		addon.transform.localScale = Vector3.one;
	}

	public virtual void PositiveNuke()
	{
		isPositiveNuke = true;
		explosionParticleExtra = posNukeParticle;
		GameObject addon = (GameObject)Instantiate(addonPositiveNuke, base.gameObject.transform.position, Quaternion.identity);
		addon.transform.parent = childBlock.transform;
		addon.transform.localScale = Vector3.one;
	}

	public virtual void PositiveGems()
	{
		isPositiveGems = true;
		explosionParticleExtra = posGemsParticle;
		GameObject addon = (GameObject)Instantiate(addonPositiveGems, base.gameObject.transform.position, Quaternion.identity);
		addon.transform.parent = childBlock.transform;
		addon.transform.localScale = Vector3.one;
	}

	public virtual void PositiveTime()
	{
		isPositiveTime = true;
		explosionParticleExtra = posTimeParticle;
		GameObject addon = (GameObject)Instantiate(addonPositiveTime, base.gameObject.transform.position, Quaternion.identity);
		addon.transform.parent = childBlock.transform;
		addon.transform.localScale = Vector3.one;
	}

	public virtual void PositiveScore()
	{
		isPositiveScore = true;
		explosionParticleExtra = posScoreParticle;
		GameObject addon = (GameObject)Instantiate(addonPositiveScore, base.gameObject.transform.position, Quaternion.identity);
		addon.transform.parent = childBlock.transform;
		addon.transform.localScale = Vector3.one;
	}

	public virtual void NegativeNonmove()
	{
		isNegativeNonmove = true;
		explosionParticleExtra = negMoveParticle;
		// The new tag keeps this block out of BadExplode blasts and out of the end-of-level count
		// of Cube objects. Explode still matches a CubeUnmovable neighbour of its own colour.
		base.gameObject.tag = "CubeUnmovable";
		GameObject addon = (GameObject)Instantiate(addonNegativeNonmove, base.gameObject.transform.position, Quaternion.identity);
		addon.transform.parent = childBlock.transform;
		addon.transform.localScale = Vector3.one;
	}

	public virtual void NegativeHard()
	{
		isNegativeHard = true;
		explosionParticleExtra = negHardParticle;
		GameObject addon = (GameObject)Instantiate(addonNegativeHard, base.gameObject.transform.position, Quaternion.identity);
		addon.transform.parent = childBlock.transform;
		Vector3 angles = childBlock.transform.eulerAngles;
		angles.y = 0f;
		childBlock.transform.eulerAngles = angles;
		addon.transform.localScale = Vector3.one;
		addon.SendMessage("SetCubeObject", base.gameObject);
	}

	public virtual void NegativeExploder()
	{
		isNegativeExploder = true;
		explosionParticleExtra = negExpParticle;
		GameObject addon = (GameObject)Instantiate(addonNegativeExploder, base.gameObject.transform.position, Quaternion.identity);
		addon.transform.parent = childBlock.transform;
		Vector3 angles = childBlock.transform.eulerAngles;
		angles.y = 0f;
		childBlock.transform.eulerAngles = angles;
		addon.transform.localScale = Vector3.one;
		addon.SendMessage("SetCubeObject", base.gameObject);
	}

	/// <summary>
	/// Plays the move animation for direction 1 up, 2 left, 3 down or 4 right; any other value
	/// plays nothing.
	/// </summary>
	public virtual void Moved(int direction)
	{
		switch (direction)
		{
		case 1:
			base.animation.Play(upAnim.name);
			break;
		case 2:
			base.animation.Play(leftAnim.name);
			break;
		case 3:
			base.animation.Play(downAnim.name);
			break;
		case 4:
			base.animation.Play(rightAnim.name);
			break;
		}
	}

	/// <summary>
	/// Starts a slide: Update moves the block toward spot and calls Pushed on arrival. Callers
	/// update grid.grid themselves.
	/// </summary>
	public virtual void SetMove(Vector3 spot)
	{
		endPoint = spot;
		slide = true;
	}

	/// <summary>
	/// Moves the block at once. Setting endPoint as well makes the block count as at rest for
	/// Pushed.
	/// </summary>
	public virtual void FastMove(Vector3 spot)
	{
		endPoint = spot;
		base.gameObject.transform.position = endPoint;
	}

	/// <summary>
	/// Removes the block with a shrink. The cell is freed at once so it can be reused, Update
	/// shrinks the model while sinking is set, and the block is destroyed a second later.
	/// </summary>
	public virtual IEnumerator Sink()
	{
		int x = (int)(base.gameObject.transform.position.x + 1);
		int z = (int)(base.gameObject.transform.position.z + 1);
		grid.grid[x, z] = null;
		growScale = 1f;
		sinking = true;
		yield return new WaitForSeconds(1f);
		KillObject();
	}

	/// <summary>
	/// Hides the inner and outer models; Inside shows them again for colours below 6.
	/// </summary>
	public virtual void JustSpawned()
	{
		cubeInner.renderer.enabled = false;
		cubeOuter.renderer.enabled = false;
	}

	/// <summary>
	/// Blinks the inner and outer models flashes + 1 times, restarting itself by name with one
	/// fewer each round, so StopCoroutine("CubeFlash") in Inside can end the sequence. The delays
	/// scale with grid.flashStart / 5. With flashStart 5, rounds where flashes is above 2 stay
	/// hidden for 1 s, the last three for 0.3 s, with 0.2 s shown between rounds.
	/// </summary>
	public virtual IEnumerator CubeFlash(int flashes)
	{
		if (color >= 6)
		{
			yield break;
		}
		// A paused block only stores the count; FlashPause replays it on resume if the block is
		// still outside the grid.
		if (pause)
		{
			tempFlash = flashes;
			yield break;
		}
		cubeInner.renderer.enabled = false;
		cubeOuter.renderer.enabled = false;
		if (flashes <= 2)
		{
			yield return new WaitForSeconds(0.3f * (grid.flashStart / 5));
		}
		else
		{
			yield return new WaitForSeconds(1f * (grid.flashStart / 5));
		}
		cubeInner.renderer.enabled = true;
		cubeOuter.renderer.enabled = true;
		if (flashes > 0)
		{
			yield return new WaitForSeconds(0.2f * (grid.flashStart / 5));
			StartCoroutine("CubeFlash", flashes - 1);
		}
	}

	/// <summary>
	/// Toggles pause. Pausing stops growth and a running black hole. Resuming restarts the black
	/// hole and the imp if they have steps or life left. For a block still outside the grid, it
	/// also resumes growing and replays any stored flash.
	/// </summary>
	public virtual void FlashPause()
	{
		if (!pause)
		{
			pause = true;
			makeSmall = false;
			if (color == 9 && blackHoleSteps > 0)
			{
				CancelInvoke("BlackHole");
			}
			return;
		}
		pause = false;
		if (color == 9 && blackHoleSteps > 0)
		{
			InvokeRepeating("BlackHole", grid.badHoleStepDelay, grid.badHoleStepDelay);
		}
		// Imp does not start its next turn while paused, so the chain of turns is restarted here.
		if (color == 8 && impLife > 0)
		{
			StartCoroutine(Imp());
		}
		if (!withinGrid)
		{
			makeSmall = true;
			if (tempFlash > -1)
			{
				StartCoroutine("CubeFlash", tempFlash);
			}
		}
	}

	/// <summary>
	/// A block created on a border cell (index 0, cols + 1 or rows + 1) starts at zero scale and is
	/// set to grow to full size in Update.
	/// </summary>
	public virtual void CubeGrow()
	{
		int x = (int)(base.gameObject.transform.position.x + 1);
		int z = (int)(base.gameObject.transform.position.z + 1);
		if (x == grid.cols + 1 || z == grid.rows + 1)
		{
			base.transform.localScale = Vector3.zero;
			makeSmall = true;
		}
		if (x == 0 || z == 0)
		{
			base.transform.localScale = Vector3.zero;
			makeSmall = true;
		}
	}

	public virtual void KillObject()
	{
		Destroy(base.gameObject);
	}

	/// <summary>
	/// Settles the grid when the block goes away. It plays a sound and lowers the grid counters for
	/// the first add-on flag set and for colours 7 to 9, and spawns particles if a removal method
	/// set inside. In normal play with no gem on the board, it ends the level once fewer than two
	/// Cube objects and a chain total below 2 remain: GameOver below pointsToNextLevel, Victory
	/// otherwise.
	/// </summary>
	public virtual void OnDestroy()
	{
		// Skipped when the grid is gone or disabled.
		if (grid != null && grid.enabled)
		{
			int x = (int)(base.gameObject.transform.position.x + 1);
			int z = (int)(base.gameObject.transform.position.z + 1);
			GameObject[] cubes = null;
			int chainTotal = 0;
			if (isPositiveSpawn)
			{
				grid.audioMgr.Misc(2, 2, 1f);
				grid.spawnNum--;
				grid.goodNum--;
			}
			else if (isPositiveSpeed)
			{
				grid.audioMgr.Misc(3, 3, 1f);
				grid.speedNum--;
				grid.goodNum--;
			}
			else if (isPositiveNuke)
			{
				grid.audioMgr.Misc(4, 4, 1f);
				grid.nukeNum--;
				grid.goodNum--;
			}
			else if (isPositiveTime)
			{
				grid.audioMgr.Misc(5, 5, 1f);
				grid.timeNum--;
				grid.goodNum--;
			}
			else if (isPositiveScore)
			{
				grid.audioMgr.Misc(6, 6, 1f);
				grid.scoreNum--;
				grid.goodNum--;
			}
			else if (isPositiveGems)
			{
				grid.audioMgr.Misc(7, 7, 1f);
				grid.gemNum--;
				grid.goodNum--;
			}
			else if (isNegativeNonmove)
			{
				grid.audioMgr.Misc(8, 8, 1f);
				grid.moveAdd--;
				grid.badAdd--;
			}
			else if (isNegativeHard)
			{
				grid.audioMgr.Misc(9, 9, 1f);
				grid.hardAdd--;
				grid.badAdd--;
			}
			else if (isNegativeExploder)
			{
				grid.audioMgr.Misc(10, 10, 1f);
				grid.explodeAdd--;
				grid.badAdd--;
			}
			if (color == 9)
			{
				grid.audioMgr.Misc(11, 11, 1f);
				grid.blackHoleNum--;
				grid.badNum--;
			}
			if (color == 8)
			{
				grid.audioMgr.Misc(12, 12, 1f);
				grid.impNum--;
				grid.badNum--;
			}
			if (color == 7)
			{
				grid.audioMgr.Misc(13, 13, 1f);
				grid.explodeNum--;
				grid.badNum--;
			}
			// Sum of all five colour chain counts; the end check below needs it to be under 2.
			chainTotal += grid.redCount + grid.blueCount + grid.brownCount + grid.greenCount + grid.whiteCount;
			// inside is set only by Explode, Nuked, HoleExplode and BadExplode. A stale copy
			// removed by Pushed, or a block removed by Sink, leaves no particles.
			if (inside)
			{
				Instantiate(explosionParticle, grid.locations[x, z], explosionParticle.transform.rotation);
				if (explosionParticleExtra != null)
				{
					// An exploder shows its extra blast only when its own timer ran out; removed
					// earlier by something else, it shows only the plain particle.
					if (isNegativeExploder || color == 7)
					{
						if (!(exploding > 0f))
						{
							Instantiate(explosionParticleExtra, grid.locations[x, z], explosionParticleExtra.transform.rotation);
						}
					}
					else
					{
						GameObject extra = (GameObject)Instantiate(explosionParticleExtra, grid.locations[x, z], explosionParticleExtra.transform.rotation);
						// The nuke effect object is told this block's colour.
						if (isPositiveNuke)
						{
							extra.BroadcastMessage("ColorChange", color);
						}
					}
				}
			}
			// The check runs only in normal play: the level is not finished or over, the starter
			// phase has ended, no spawn trigger or side flag is set, and no Gem is on the board.
			if (!grid.levelFinished && !grid.gameOver && !grid.starter && !grid.trigSpawn && !grid.up_side && !grid.left_side && !grid.down_side && !grid.right_side && GameObject.FindGameObjectWithTag("Gem") == null)
			{
				cubes = GameObject.FindGameObjectsWithTag("Cube");
				if (cubes.Length < 2 && chainTotal < 2)
				{
					if (grid.score < grid.pointsToNextLevel)
					{
						grid.GameOver();
					}
					else
					{
						grid.Victory();
					}
				}
			}
		}
	}

	/// <summary>
	/// Rolls once for positive add-ons, only on a block of a colour other than 6 to 9 with no
	/// negative add-on.
	/// </summary>
	public virtual void AddOnSpawn()
	{
		if (color != 6 && color != 7 && color != 8 && color != 9 && !isNegativeNonmove && !isNegativeHard && !isNegativeExploder)
		{
			// An integer from 0 to 99. Each add-on owns a band starting at 0, 10, 20, 30, 40 or 50
			// and fires when base < roll <= base + its frequency, as long as the grid's count for
			// it is below its maximum. For example, freqNuke 5 fires on 21 to 25, five chances in
			// 100. A frequency of 0 never fires, and the bands stay apart while every frequency is
			// at most 10.
			float roll = UnityEngine.Random.Range(0, 100);
			if (!(roll <= 0f) && !(roll > 0f + freqSpawn) && grid.spawnNum < grid.spawnMax)
			{
				PositiveSpawn();
				grid.spawnNum++;
			}
			if (!(roll <= 10f) && !(roll > 10f + freqSpeed) && grid.speedNum < grid.speedMax)
			{
				PositiveSpeed();
				grid.speedNum++;
			}
			if (!(roll <= 20f) && !(roll > 20f + freqNuke) && grid.nukeNum < grid.nukeMax)
			{
				PositiveNuke();
				grid.nukeNum++;
			}
			if (!(roll <= 30f) && !(roll > 30f + freqGems) && grid.gemNum < grid.gemMax)
			{
				PositiveGems();
				grid.gemNum++;
			}
			if (!(roll <= 40f) && !(roll > 40f + freqTime) && grid.timeNum < grid.timeMax)
			{
				PositiveTime();
				grid.timeNum++;
			}
			if (!(roll <= 50f) && !(roll > 50f + freqScore) && grid.scoreNum < grid.scoreMax)
			{
				PositiveScore();
				grid.scoreNum++;
			}
		}
	}

	/// <summary>
	/// Fires the effects of the block's positive add-ons, scaled by the saved level in addOn1 to
	/// addOn6; a level of 0 or above 6 does nothing. Levels 1 and 2 pass the same values, as do
	/// levels 4 and 5, and the values grow with the level. It is started on the grid, so the waits
	/// inside outlast this block.
	/// </summary>
	public virtual IEnumerator AddOnExplode()
	{
		if (isPositiveSpawn)
		{
			switch (addOn1)
			{
			case 1:
				grid.StartCoroutine(grid.SpawnDelay(0.5f, 5f));
				break;
			case 2:
				grid.StartCoroutine(grid.SpawnDelay(0.5f, 5f));
				break;
			case 3:
				grid.StartCoroutine(grid.SpawnDelay(0.5f, 8f));
				break;
			case 4:
				// Levels 4 to 6 start grid.TimeStop and wait out its length before calling
				// SpawnDelay.
				grid.StartCoroutine(grid.TimeStop(1f));
				yield return new WaitForSeconds(1f);
				grid.StartCoroutine(grid.SpawnDelay(0.5f, 8f));
				break;
			case 5:
				grid.StartCoroutine(grid.TimeStop(1f));
				yield return new WaitForSeconds(1f);
				grid.StartCoroutine(grid.SpawnDelay(0.5f, 8f));
				break;
			case 6:
				grid.StartCoroutine(grid.TimeStop(3f));
				player.StartCoroutine(player.SpeedBoost2(1.2f, 2f));
				yield return new WaitForSeconds(3f);
				grid.StartCoroutine(grid.SpawnDelay(0.5f, 10f));
				break;
			}
		}
		if (isPositiveSpeed)
		{
			switch (addOn2)
			{
			case 1:
				player.StartCoroutine(player.SpeedBoost2(1.4f, 8f));
				break;
			case 2:
				player.StartCoroutine(player.SpeedBoost2(1.4f, 8f));
				break;
			case 3:
				player.StartCoroutine(player.SpeedBoost2(1.4f, 12f));
				break;
			case 4:
				player.StartCoroutine(player.SpeedBoost2(1.8f, 12f));
				break;
			case 5:
				player.StartCoroutine(player.SpeedBoost2(1.8f, 12f));
				break;
			case 6:
				grid.StartCoroutine(grid.TimeStop(1f));
				player.StartCoroutine(player.SpeedBoost2(1.8f, 16f));
				break;
			}
		}
		if (isPositiveNuke)
		{
			switch (addOn3)
			{
			case 1:
				grid.Nuke(color, 8);
				break;
			case 2:
				grid.Nuke(color, 8);
				break;
			case 3:
				grid.Nuke(color, 12);
				break;
			case 4:
				grid.Nuke(color, 18);
				break;
			case 5:
				grid.Nuke(color, 18);
				break;
			case 6:
				grid.Nuke(color, 24);
				break;
			}
		}
		if (isPositiveTime)
		{
			switch (addOn4)
			{
			case 1:
				grid.AddTime(3f);
				break;
			case 2:
				grid.AddTime(3f);
				break;
			case 3:
				grid.AddTime(6f);
				break;
			case 4:
				grid.StartCoroutine(grid.TimeStop(3f));
				grid.AddTime(6f);
				break;
			case 5:
				grid.StartCoroutine(grid.TimeStop(3f));
				grid.AddTime(6f);
				break;
			case 6:
				grid.StartCoroutine(grid.TimeStop(3f));
				grid.AddTime(8f);
				break;
			}
		}
		if (isPositiveScore)
		{
			switch (addOn5)
			{
			case 1:
				grid.StartCoroutine(grid.PointsFrenzy(1.5f, 8f));
				break;
			case 2:
				grid.StartCoroutine(grid.PointsFrenzy(1.5f, 8f));
				break;
			case 3:
				grid.StartCoroutine(grid.PointsFrenzy(1.5f, 12f));
				break;
			case 4:
				grid.StartCoroutine(grid.PointsFrenzy(2f, 12f));
				break;
			case 5:
				grid.StartCoroutine(grid.PointsFrenzy(2f, 12f));
				break;
			case 6:
				grid.StartCoroutine(grid.PointsFrenzy(2f, 18f));
				break;
			}
		}
		// The gem add-on acts here only at level 6; its other effect is the Chain passing in
		// Explode.
		if (isPositiveGems && addOn6 == 6)
		{
			grid.StartCoroutine(grid.TimeStop(1f));
		}
	}

	/// <summary>
	/// Marks the block so that its explosion passes Chain on and a gem it drops is marked with
	/// Chained.
	/// </summary>
	public virtual void Chain()
	{
		gemChain = true;
	}

	/// <summary>
	/// Marks the block as on the playfield. This starts the bad-block behaviours in Update and ends
	/// outside-grid growth, and for colours below 6 it makes the models visible and stops any
	/// flash.
	/// </summary>
	public virtual void Inside()
	{
		withinGrid = true;
		if (color < 6)
		{
			cubeBase.renderer.enabled = true;
			cubeInner.renderer.enabled = true;
			cubeOuter.renderer.enabled = true;
			StopCoroutine("CubeFlash");
		}
	}

	/// <summary>
	/// One imp turn. It picks a direction with ImpTurn, spends one life, idles for 0.5 s, turns to
	/// face the direction, waits a random time, then takes moveNum steps through ImpMove. With life
	/// left and not paused, it starts the next turn; with none left, it plays the jump and removes
	/// itself with HoleExplode.
	/// </summary>
	public virtual IEnumerator Imp()
	{
		int moveNum = UnityEngine.Random.Range(grid.badImpMoveAmountMin, grid.badImpMoveAmountMax);
		int turned = ImpTurn();
		impLife--;
		childBlock.animation.CrossFade(animImpIdle.name);
		yield return new WaitForSeconds(0.5f);
		// Facing for ImpMove's directions: 0 is +z, 1 is -x, 2 is +x and 3 is -z.
		switch (turned)
		{
		case 0:
			transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			break;
		case 1:
			transform.rotation = Quaternion.Euler(0f, -90f, 0f);
			break;
		case 2:
			transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			break;
		case 3:
			transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			break;
		}
		yield return new WaitForSeconds(UnityEngine.Random.Range(grid.badImpMoveWaitMin, grid.badImpMoveWaitMax));
		// A step that ImpMove cancels returns at once without its 1 s wait, but it still uses up a
		// move.
		while (moveNum > 0)
		{
			yield return StartCoroutine(ImpMove(turned, moveNum));
			moveNum--;
		}
		if (impLife > 0)
		{
			if (!pause)
			{
				StartCoroutine(Imp());
			}
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
			childBlock.animation.CrossFade(animImpJump.name);
			HoleExplode();
		}
	}

	/// <summary>
	/// Chooses the imp's direction and steers it away from the edges. Near an edge, a roll below 80
	/// gives the direction away from that edge, and the two sideways directions get 10 in 100 each.
	/// Elsewhere all four are equally likely. x &lt; 2 and z &lt; 2 test only the first column and
	/// row, while x &gt; cols - 2 and z &gt; rows - 2 cover the last two. The tests run in that
	/// order, so a corner follows the first one that matches.
	/// </summary>
	public virtual int ImpTurn()
	{
		int value = 0;
		int x = (int)(base.gameObject.transform.position.x + 1);
		int z = (int)(base.gameObject.transform.position.z + 1);
		int roll = UnityEngine.Random.Range(0, 100);
		if (x < 2)
		{
			if (roll < 80)
			{
				value = 2;
			}
			else if (roll < 90)
			{
				value = 0;
			}
			else
			{
				value = 3;
			}
		}
		else if (z < 2)
		{
			if (roll < 80)
			{
				value = 0;
			}
			else if (roll < 90)
			{
				value = 1;
			}
			else
			{
				value = 2;
			}
		}
		else if (x > grid.cols - 2)
		{
			if (roll < 80)
			{
				value = 1;
			}
			else if (roll < 90)
			{
				value = 3;
			}
			else
			{
				value = 0;
			}
		}
		else if (z > grid.rows - 2)
		{
			if (roll < 80)
			{
				value = 3;
			}
			else if (roll < 90)
			{
				value = 2;
			}
			else
			{
				value = 1;
			}
		}
		else
		{
			value = UnityEngine.Random.Range(0, 4);
		}
		return value;
	}

	/// <summary>
	/// Tries one imp step in direction 0 (+z), 1 (-x), 2 (+x) or 3 (-z). It stops without moving if
	/// the target is the cell the player is heading for, or if the step would end on the Player or
	/// another CubeBad. A CubeBad in the way is hopped over when moves remain and there is room.
	/// Anything else in the target cell is eaten with HoleExplode. The imp then claims the new
	/// cell, slides there, frees the old cell and waits 1 s.
	/// </summary>
	public virtual IEnumerator ImpMove(int direction, int spaces)
	{
		int x = (int)(base.gameObject.transform.position.x + 1);
		int z = (int)(base.gameObject.transform.position.z + 1);
		int step = 1;
		GameObject nextSpot = null;
		Vector3 nextLoc = default(Vector3);
		switch (direction)
		{
		case 0:
			// Leaving the playfield skips the move but keeps the 1 s wait at the end.
			if (z >= grid.rows)
			{
				break;
			}
			nextSpot = grid.grid[x, z + step];
			nextLoc = grid.locations[x, z + step];
			if (nextLoc == player.endPoint)
			{
				yield break;
			}
			if (nextSpot != null)
			{
				if (nextSpot.CompareTag("CubeBad"))
				{
					if (spaces <= 1)
					{
						yield break;
					}
					// The hop happens only if the cell two ahead is still on the playfield.
					// Otherwise step stays 1, and the CubeBad check below stops the move.
					if (z + 1 < grid.rows)
					{
						step++;
						nextSpot = grid.grid[x, z + step];
						nextLoc = grid.locations[x, z + step];
						childBlock.animation.CrossFade(animImpHop.name);
					}
				}
				if (nextSpot != null && (nextSpot.CompareTag("Player") || nextSpot.CompareTag("CubeBad")))
				{
					yield break;
				}
				if (nextSpot != null)
				{
					if (!childBlock.animation.IsPlaying(animImpHop.name))
					{
						childBlock.animation.CrossFade(animImpEat.name);
					}
					// SendMessage runs HoleExplode at once, so the eaten block frees its cell
					// before the imp claims it.
					nextSpot.SendMessage("HoleExplode", SendMessageOptions.DontRequireReceiver);
					grid.audioMgr.Misc(1, 1, 1f);
				}
			}
			if (!childBlock.animation.IsPlaying(animImpHop.name) && !childBlock.animation.IsPlaying(animImpEat.name))
			{
				childBlock.animation.CrossFade(animImpMove.name);
			}
			// The new cell is claimed before the old one is freed; SetMove slides the imp there.
			grid.grid[x, z + step] = base.gameObject;
			SetMove(nextLoc);
			grid.grid[x, z] = null;
			break;
		// Cases 1 to 3 repeat case 0 along -x, +x and -z, with their own edge limits.
		case 1:
			if (x <= 1)
			{
				break;
			}
			nextSpot = grid.grid[x - step, z];
			nextLoc = grid.locations[x - step, z];
			if (nextLoc == player.endPoint)
			{
				yield break;
			}
			if (nextSpot != null)
			{
				if (nextSpot.CompareTag("CubeBad"))
				{
					if (spaces <= 1)
					{
						yield break;
					}
					if (x - 1 > 1)
					{
						step++;
						nextSpot = grid.grid[x - step, z];
						nextLoc = grid.locations[x - step, z];
						childBlock.animation.CrossFade(animImpHop.name);
					}
				}
				if (nextSpot != null && (nextSpot.CompareTag("Player") || nextSpot.CompareTag("CubeBad")))
				{
					yield break;
				}
				if (nextSpot != null)
				{
					if (!childBlock.animation.IsPlaying(animImpHop.name))
					{
						childBlock.animation.CrossFade(animImpEat.name);
					}
					nextSpot.SendMessage("HoleExplode", SendMessageOptions.DontRequireReceiver);
					grid.audioMgr.Misc(1, 1, 1f);
				}
			}
			if (!childBlock.animation.IsPlaying(animImpHop.name) && !childBlock.animation.IsPlaying(animImpEat.name))
			{
				childBlock.animation.CrossFade(animImpMove.name);
			}
			grid.grid[x - step, z] = base.gameObject;
			SetMove(nextLoc);
			grid.grid[x, z] = null;
			break;
		case 2:
			if (x >= grid.cols)
			{
				break;
			}
			nextSpot = grid.grid[x + step, z];
			nextLoc = grid.locations[x + step, z];
			if (nextLoc == player.endPoint)
			{
				yield break;
			}
			if (nextSpot != null)
			{
				if (nextSpot.CompareTag("CubeBad"))
				{
					if (spaces <= 1)
					{
						yield break;
					}
					if (x + 1 < grid.cols)
					{
						step++;
						nextSpot = grid.grid[x + step, z];
						nextLoc = grid.locations[x + step, z];
						childBlock.animation.CrossFade(animImpHop.name);
					}
				}
				if (nextSpot != null && (nextSpot.CompareTag("Player") || nextSpot.CompareTag("CubeBad")))
				{
					yield break;
				}
				if (nextSpot != null)
				{
					if (!childBlock.animation.IsPlaying(animImpHop.name))
					{
						childBlock.animation.CrossFade(animImpEat.name);
					}
					nextSpot.SendMessage("HoleExplode", SendMessageOptions.DontRequireReceiver);
					grid.audioMgr.Misc(1, 1, 1f);
				}
			}
			if (!childBlock.animation.IsPlaying(animImpHop.name) && !childBlock.animation.IsPlaying(animImpEat.name))
			{
				childBlock.animation.CrossFade(animImpMove.name);
			}
			grid.grid[x + step, z] = base.gameObject;
			SetMove(nextLoc);
			grid.grid[x, z] = null;
			break;
		case 3:
			if (z <= 1)
			{
				break;
			}
			nextSpot = grid.grid[x, z - step];
			nextLoc = grid.locations[x, z - step];
			if (nextLoc == player.endPoint)
			{
				yield break;
			}
			if (nextSpot != null)
			{
				if (nextSpot.CompareTag("CubeBad"))
				{
					if (spaces <= 1)
					{
						yield break;
					}
					if (z - 1 > 1)
					{
						step++;
						nextSpot = grid.grid[x, z - step];
						nextLoc = grid.locations[x, z - step];
						childBlock.animation.CrossFade(animImpHop.name);
					}
				}
				if (nextSpot != null && (nextSpot.CompareTag("Player") || nextSpot.CompareTag("CubeBad")))
				{
					yield break;
				}
				if (nextSpot != null)
				{
					if (!childBlock.animation.IsPlaying(animImpHop.name))
					{
						childBlock.animation.CrossFade(animImpEat.name);
					}
					nextSpot.SendMessage("HoleExplode", SendMessageOptions.DontRequireReceiver);
					grid.audioMgr.Misc(1, 1, 1f);
				}
			}
			if (!childBlock.animation.IsPlaying(animImpHop.name) && !childBlock.animation.IsPlaying(animImpEat.name))
			{
				childBlock.animation.CrossFade(animImpMove.name);
			}
			grid.grid[x, z - step] = base.gameObject;
			SetMove(nextLoc);
			grid.grid[x, z] = null;
			break;
		}
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// One black-hole tick. It removes the four orthogonal neighbours, then swirls the ring around
	/// it one cell counterclockwise (with +x to the right and +z up): each diagonal block moves
	/// into the orthogonal cell beside it, and blocks two cells out then move into the cells just
	/// emptied. Each pull happens only if its target is empty at that moment, so the order of the
	/// checks decides which block can follow which. The corners of the 5 by 5 square stay put.
	/// </summary>
	public virtual void BlackHole()
	{
		int x = (int)(base.gameObject.transform.position.x + 1);
		int z = (int)(base.gameObject.transform.position.z + 1);
		GameObject upLeft = grid.grid[x - 1, z + 1];
		GameObject up = grid.grid[x, z + 1];
		GameObject upRight = grid.grid[x + 1, z + 1];
		GameObject left = grid.grid[x - 1, z];
		GameObject right = grid.grid[x + 1, z];
		GameObject downLeft = grid.grid[x - 1, z - 1];
		GameObject down = grid.grid[x, z - 1];
		GameObject downRight = grid.grid[x + 1, z - 1];
		GameObject farUpLeft = null;
		GameObject farUp = null;
		GameObject farUpRight = null;
		GameObject farLeftUp = null;
		GameObject farLeft = null;
		GameObject farLeftDown = null;
		GameObject farRightUp = null;
		GameObject farRight = null;
		GameObject farRightDown = null;
		GameObject farDownLeft = null;
		GameObject farDown = null;
		GameObject farDownRight = null;
		blackHoleSteps--;
		// Far cells are read only where they stay within the border; for example, z < rows keeps z
		// + 2 at most rows + 1.
		if (z < grid.rows)
		{
			farUpLeft = grid.grid[x - 1, z + 2];
			farUp = grid.grid[x, z + 2];
			farUpRight = grid.grid[x + 1, z + 2];
		}
		if (x > 1)
		{
			farLeftUp = grid.grid[x - 2, z + 1];
			farLeft = grid.grid[x - 2, z];
			farLeftDown = grid.grid[x - 2, z - 1];
		}
		if (x < grid.cols)
		{
			farRightUp = grid.grid[x + 2, z + 1];
			farRight = grid.grid[x + 2, z];
			farRightDown = grid.grid[x + 2, z - 1];
		}
		if (z > 1)
		{
			farDownLeft = grid.grid[x - 1, z - 2];
			farDown = grid.grid[x, z - 2];
			farDownRight = grid.grid[x + 1, z - 2];
		}
		// HoleExplode frees each neighbour's cell right away, which is what lets the pulls below
		// fill those cells.
		if (up != null && !(up.transform.position.z >= grid.rows))
		{
			up.SendMessage("HoleExplode", SendMessageOptions.DontRequireReceiver);
		}
		if (left != null && !(left.transform.position.x < 0f))
		{
			left.SendMessage("HoleExplode", SendMessageOptions.DontRequireReceiver);
		}
		if (down != null && !(down.transform.position.z < 0f))
		{
			down.SendMessage("HoleExplode", SendMessageOptions.DontRequireReceiver);
		}
		if (right != null && !(right.transform.position.x >= grid.cols))
		{
			right.SendMessage("HoleExplode", SendMessageOptions.DontRequireReceiver);
		}
		// Inner ring: each diagonal moves into an orthogonal cell, for example upper right (x+1,
		// z+1) into up (x, z+1).
		if (upRight != null && !(upRight.transform.position.z >= grid.rows) && !(upRight.transform.position.x >= grid.cols) && grid.grid[x, z + 1] == null)
		{
			PullCube(upRight, x + 1, z + 1, x, z + 1);
		}
		if (upLeft != null && !(upLeft.transform.position.z >= grid.rows) && !(upLeft.transform.position.x < 0f) && grid.grid[x - 1, z] == null)
		{
			PullCube(upLeft, x - 1, z + 1, x - 1, z);
		}
		if (downLeft != null && !(downLeft.transform.position.x < 0f) && !(downLeft.transform.position.z < 0f) && grid.grid[x, z - 1] == null)
		{
			PullCube(downLeft, x - 1, z - 1, x, z - 1);
		}
		if (downRight != null && !(downRight.transform.position.x >= grid.cols) && !(downRight.transform.position.z < 0f) && grid.grid[x + 1, z] == null)
		{
			PullCube(downRight, x + 1, z - 1, x + 1, z);
		}
		// First outer pass: blocks two out fill the diagonal cells emptied above, for example
		// (x+2, z+1) into (x+1, z+1).
		if (farRightUp != null && !(farRightUp.transform.position.z >= grid.rows) && !(farRightUp.transform.position.x >= grid.cols) && grid.grid[x + 1, z + 1] == null)
		{
			PullCube(farRightUp, x + 2, z + 1, x + 1, z + 1);
		}
		if (farUpLeft != null && !(farUpLeft.transform.position.z >= grid.rows) && !(farUpLeft.transform.position.x < 0f) && grid.grid[x - 1, z + 1] == null)
		{
			PullCube(farUpLeft, x - 1, z + 2, x - 1, z + 1);
		}
		if (farLeftDown != null && !(farLeftDown.transform.position.x < 0f) && !(farLeftDown.transform.position.z < 0f) && grid.grid[x - 1, z - 1] == null)
		{
			PullCube(farLeftDown, x - 2, z - 1, x - 1, z - 1);
		}
		if (farDownRight != null && !(farDownRight.transform.position.x >= grid.cols) && !(farDownRight.transform.position.z < 0f) && grid.grid[x + 1, z - 1] == null)
		{
			PullCube(farDownRight, x + 1, z - 2, x + 1, z - 1);
		}
		// Second outer pass: the middle cells two out shift along the ring into the cells the
		// first pass emptied, for example (x+2, z) into (x+2, z+1).
		if (farRight != null && !(farRight.transform.position.x >= grid.cols) && !(farRight.transform.position.z + 1f >= grid.rows) && grid.grid[x + 2, z + 1] == null)
		{
			PullCube(farRight, x + 2, z, x + 2, z + 1);
		}
		if (farUp != null && !(farUp.transform.position.z >= grid.rows) && !(farUp.transform.position.x - 1f < 0f) && grid.grid[x - 1, z + 2] == null)
		{
			PullCube(farUp, x, z + 2, x - 1, z + 2);
		}
		if (farLeft != null && !(farLeft.transform.position.x < 0f) && !(farLeft.transform.position.z - 1f < 0f) && grid.grid[x - 2, z - 1] == null)
		{
			PullCube(farLeft, x - 2, z, x - 2, z - 1);
		}
		if (farDown != null && !(farDown.transform.position.z < 0f) && !(farDown.transform.position.x + 1f >= grid.cols) && grid.grid[x + 1, z - 2] == null)
		{
			PullCube(farDown, x, z - 2, x + 1, z - 2);
		}
		// Third outer pass: for example (x+2, z-1) into (x+2, z), which the second pass emptied.
		if (farRightDown != null && !(farRightDown.transform.position.x >= grid.cols) && !(farRightDown.transform.position.z < 0f) && grid.grid[x + 2, z] == null)
		{
			PullCube(farRightDown, x + 2, z - 1, x + 2, z);
		}
		if (farUpRight != null && !(farUpRight.transform.position.z >= grid.rows) && !(farUpRight.transform.position.x >= grid.cols) && grid.grid[x, z + 2] == null)
		{
			PullCube(farUpRight, x + 1, z + 2, x, z + 2);
		}
		if (farLeftUp != null && !(farLeftUp.transform.position.z >= grid.rows) && !(farLeftUp.transform.position.x < 0f) && grid.grid[x - 2, z] == null)
		{
			PullCube(farLeftUp, x - 2, z + 1, x - 2, z);
		}
		if (farDownLeft != null && !(farDownLeft.transform.position.x < 0f) && !(farDownLeft.transform.position.z < 0f) && grid.grid[x, z - 2] == null)
		{
			PullCube(farDownLeft, x - 1, z - 2, x, z - 2);
		}
		// blackHoleSteps fell by one this tick. At zero, every repeat on this block is cancelled
		// before the hole removes itself.
		if (blackHoleSteps <= 0)
		{
			CancelInvoke();
			HoleExplode();
		}
	}

	/// <summary>
	/// Moves target from one cell to another in grid.grid, claiming the destination before freeing
	/// the source. The player is placed at once, while other objects slide there through SetMove.
	/// Pushed is then sent so the target rechecks its cell; a sliding block is not yet at its
	/// endPoint, so it is not removed.
	/// </summary>
	private void PullCube(GameObject target, int fromX, int fromZ, int toX, int toZ)
	{
		grid.grid[toX, toZ] = target;
		if (target.CompareTag("Player"))
		{
			target.transform.position = grid.locations[toX, toZ];
		}
		else
		{
			target.SendMessage("SetMove", grid.locations[toX, toZ]);
		}
		grid.grid[fromX, fromZ] = null;
		target.SendMessage("Pushed");
	}

	/// <summary>
	/// Removes the block in place: it marks the block so that OnDestroy spawns its particles, frees
	/// the cell and destroys the block. It adds no score and no chain counts.
	/// </summary>
	public virtual void HoleExplode()
	{
		int x = (int)(base.gameObject.transform.position.x + 1);
		int z = (int)(base.gameObject.transform.position.z + 1);
		inside = true;
		grid.grid[x, z] = null;
		KillObject();
	}

	/// <summary>
	/// Blast from a timed exploder. reach is what is left of the blast: a direct neighbour gets
	/// reach - 1, and across an empty cell the block two away gets reach - 2.
	/// </summary>
	public virtual void BadExplode(int reach)
	{
		int x = (int)(base.gameObject.transform.position.x + 1);
		int z = (int)(base.gameObject.transform.position.z + 1);
		// Off the playfield, nothing happens.
		if (x > grid.cols || x <= 0 || z > grid.rows || z <= 0)
		{
			return;
		}
		inside = true;
		GameObject up = grid.grid[x, z + 1];
		GameObject down = grid.grid[x, z - 1];
		GameObject right = grid.grid[x + 1, z];
		GameObject left = grid.grid[x - 1, z];
		// Cleared before the neighbours are messaged. The blast runs through SendMessage at once,
		// so it finds this cell empty and cannot come back to this block.
		grid.grid[x, z] = null;
		// With reach 2 the blast reaches two cells out; any reach of 0 or less destroys only this
		// block.
		if (reach > 0)
		{
			if (up != null && z - 1 < grid.rows)
			{
				// Only Bomb and Cube tags take the blast; an occupied neighbour of any other tag
				// shields the cell beyond it.
				if (up.tag == "Bomb" || up.tag == "Cube")
				{
					up.SendMessage("BadExplode", reach - 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (up == null && z < grid.rows)
			{
				// Example: the timer's BadExplode(2) hands 0 to a block across an empty cell, so
				// that block destroys only itself.
				up = grid.grid[x, z + 2];
				if (up != null && !(up.transform.position.z >= grid.rows) && (up.tag == "Bomb" || up.tag == "Cube"))
				{
					up.SendMessage("BadExplode", reach - 2, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (right != null && x - 1 < grid.cols)
			{
				if (right.tag == "Bomb" || right.tag == "Cube")
				{
					right.SendMessage("BadExplode", reach - 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (right == null && x < grid.cols)
			{
				right = grid.grid[x + 2, z];
				if (right != null && !(right.transform.position.x >= grid.cols) && (right.tag == "Bomb" || right.tag == "Cube"))
				{
					right.SendMessage("BadExplode", reach - 2, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (down != null && z - 1 >= 0)
			{
				if (down.tag == "Bomb" || down.tag == "Cube")
				{
					down.SendMessage("BadExplode", reach - 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (down == null && z - 2 >= 0)
			{
				down = grid.grid[x, z - 2];
				if (down != null && !(down.transform.position.z < 0f) && (down.tag == "Bomb" || down.tag == "Cube"))
				{
					down.SendMessage("BadExplode", reach - 2, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (left != null && x - 1 >= 0)
			{
				if (left.tag == "Bomb" || left.tag == "Cube")
				{
					left.SendMessage("BadExplode", reach - 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (left == null && x - 2 >= 0)
			{
				left = grid.grid[x - 2, z];
				if (left != null && !(left.transform.position.x < 0f) && (left.tag == "Bomb" || left.tag == "Cube"))
				{
					left.SendMessage("BadExplode", reach - 2, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		KillObject();
	}

	/// <summary>
	/// Loads the add-on levels for character 1, 2 or 3 from PlayerPrefs and turns them into spawn
	/// frequencies. Each level maps to a tier: 5 and up gives freqMax, 2 to 4 freqMid and 1
	/// freqMin, while at 0 the frequency is left as it was. addOn1 to addOn6 feed spawn, speed,
	/// nuke, time, score and gems, matching AddOnExplode.
	/// </summary>
	public virtual void LevelSetup(int character)
	{
		// When storyDiffNum is 1, all levels and attributeLevel4 are set to zero instead of being
		// loaded.
		if (touchController.storyDiffNum != 1)
		{
			switch (character)
			{
			case 1:
				// Absent keys keep the current value.
				if (PlayerPrefs.HasKey("ppAddStop1"))
				{
					addOn1 = PlayerPrefs.GetInt("ppAddStop1");
				}
				if (PlayerPrefs.HasKey("ppAddSpeed1"))
				{
					addOn2 = PlayerPrefs.GetInt("ppAddSpeed1");
				}
				if (PlayerPrefs.HasKey("ppAddNuke1"))
				{
					addOn3 = PlayerPrefs.GetInt("ppAddNuke1");
				}
				if (PlayerPrefs.HasKey("ppAddClock1"))
				{
					addOn4 = PlayerPrefs.GetInt("ppAddClock1");
				}
				if (PlayerPrefs.HasKey("ppAddScore1"))
				{
					addOn5 = PlayerPrefs.GetInt("ppAddScore1");
				}
				if (PlayerPrefs.HasKey("ppAddGem1"))
				{
					addOn6 = PlayerPrefs.GetInt("ppAddGem1");
				}
				if (PlayerPrefs.HasKey("ppAttGem1"))
				{
					attributeLevel4 = PlayerPrefs.GetInt("ppAttGem1");
				}
				break;
			case 2:
				if (PlayerPrefs.HasKey("ppAddStop2"))
				{
					addOn1 = PlayerPrefs.GetInt("ppAddStop2");
				}
				if (PlayerPrefs.HasKey("ppAddSpeed2"))
				{
					addOn2 = PlayerPrefs.GetInt("ppAddSpeed2");
				}
				if (PlayerPrefs.HasKey("ppAddNuke2"))
				{
					addOn3 = PlayerPrefs.GetInt("ppAddNuke2");
				}
				if (PlayerPrefs.HasKey("ppAddClock2"))
				{
					addOn4 = PlayerPrefs.GetInt("ppAddClock2");
				}
				if (PlayerPrefs.HasKey("ppAddScore2"))
				{
					addOn5 = PlayerPrefs.GetInt("ppAddScore2");
				}
				if (PlayerPrefs.HasKey("ppAddGem2"))
				{
					addOn6 = PlayerPrefs.GetInt("ppAddGem2");
				}
				if (PlayerPrefs.HasKey("ppAttGem2"))
				{
					attributeLevel4 = PlayerPrefs.GetInt("ppAttGem2");
				}
				break;
			case 3:
				if (PlayerPrefs.HasKey("ppAddStop3"))
				{
					addOn1 = PlayerPrefs.GetInt("ppAddStop3");
				}
				if (PlayerPrefs.HasKey("ppAddSpeed3"))
				{
					addOn2 = PlayerPrefs.GetInt("ppAddSpeed3");
				}
				if (PlayerPrefs.HasKey("ppAddNuke3"))
				{
					addOn3 = PlayerPrefs.GetInt("ppAddNuke3");
				}
				if (PlayerPrefs.HasKey("ppAddClock3"))
				{
					addOn4 = PlayerPrefs.GetInt("ppAddClock3");
				}
				if (PlayerPrefs.HasKey("ppAddScore3"))
				{
					addOn5 = PlayerPrefs.GetInt("ppAddScore3");
				}
				if (PlayerPrefs.HasKey("ppAddGem3"))
				{
					addOn6 = PlayerPrefs.GetInt("ppAddGem3");
				}
				if (PlayerPrefs.HasKey("ppAttGem3"))
				{
					attributeLevel4 = PlayerPrefs.GetInt("ppAttGem3");
				}
				break;
			}
		}
		else
		{
			addOn1 = 0;
			addOn2 = 0;
			addOn3 = 0;
			addOn4 = 0;
			addOn5 = 0;
			addOn6 = 0;
			attributeLevel4 = 0;
		}
		if (addOn1 >= 5)
		{
			freqSpawn = grid.freqMax;
		}
		else if (addOn1 >= 2)
		{
			freqSpawn = grid.freqMid;
		}
		else if (addOn1 >= 1)
		{
			freqSpawn = grid.freqMin;
		}
		if (addOn2 >= 5)
		{
			freqSpeed = grid.freqMax;
		}
		else if (addOn2 >= 2)
		{
			freqSpeed = grid.freqMid;
		}
		else if (addOn2 >= 1)
		{
			freqSpeed = grid.freqMin;
		}
		if (addOn3 >= 5)
		{
			freqNuke = grid.freqMax;
		}
		else if (addOn3 >= 2)
		{
			freqNuke = grid.freqMid;
		}
		else if (addOn3 >= 1)
		{
			freqNuke = grid.freqMin;
		}
		if (addOn4 >= 5)
		{
			freqTime = grid.freqMax;
		}
		else if (addOn4 >= 2)
		{
			freqTime = grid.freqMid;
		}
		else if (addOn4 >= 1)
		{
			freqTime = grid.freqMin;
		}
		if (addOn5 >= 5)
		{
			freqScore = grid.freqMax;
		}
		else if (addOn5 >= 2)
		{
			freqScore = grid.freqMid;
		}
		else if (addOn5 >= 1)
		{
			freqScore = grid.freqMin;
		}
		if (addOn6 >= 5)
		{
			freqGems = grid.freqMax;
		}
		else if (addOn6 >= 2)
		{
			freqGems = grid.freqMid;
		}
		else if (addOn6 >= 1)
		{
			freqGems = grid.freqMin;
		}
	}

	/// <summary>
	/// Sets every positive add-on frequency to grid.freqMax. Awake calls it after LevelSetup, so it
	/// overrides the tiers; the levels in addOn1 to addOn6 stay as they are.
	/// </summary>
	public virtual void CheatingRemove()
	{
		freqSpawn = grid.freqMax;
		freqSpeed = grid.freqMax;
		freqNuke = grid.freqMax;
		freqTime = grid.freqMax;
		freqScore = grid.freqMax;
		freqGems = grid.freqMax;
	}

	/// <summary>
	/// Plays "Switch n" on childBlock for directions 1 to 4; other values, or no childBlock, do
	/// nothing.
	/// </summary>
	public virtual void Switch(int direction)
	{
		if (childBlock != null)
		{
			switch (direction)
			{
			case 1:
				childBlock.animation.Play("Switch 1");
				break;
			case 2:
				childBlock.animation.Play("Switch 2");
				break;
			case 3:
				childBlock.animation.Play("Switch 3");
				break;
			case 4:
				childBlock.animation.Play("Switch 4");
				break;
			}
		}
	}

	public virtual void BossSpawn(Transform spot)
	{
	}

	public virtual void Main()
	{
	}
}
