/*
 * Runs one collectible gem on the board: it bobs in place, slides to target cells, counts down to
 * vanishing and pays out rewards to the shared GridManager when grabbed. Awake finds the grid and
 * touch controller by tag and reads a pickup radius level for the current character. Start
 * launches DieOff1, which sets gemFlicker so Update starts Flicker, then destroys the gem. Update
 * pauses and resumes these coroutines by name whenever the grid is disabled or enabled. OnDestroy
 * spawns a particle and can end the level once no other gems and few cubes remain.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GemObject : MonoBehaviour
{
    /// <summary>
    /// Board cells are indexed [col, row] with col = x + 1 and row = z + 1 of the world position,
    /// so every cell lookup here depends on the gem sitting on whole-number coordinates.
    /// </summary>
    private GridManager grid;
    private TouchControlHandler touchController;
    /// <summary>
    /// Selects the small, medium or large rewards in Grabbed (1, 2 or 3); a value of 3 also narrows
    /// the accepted hit size at radius levels 1 and 2.
    /// </summary>
    public int size;
    /// <summary>
    /// Colors 1, 2 and 5 feed mana1, mana2 and mana3; any other color earns no mana but is still
    /// passed to the label and particles.
    /// </summary>
    public int color;
    public GameObject explosionParticle;
    public GameObject despawnParticle;
    public float speeder = 8f;
    public Vector3 endPoint;
    public bool slide;
    /// <summary>
    /// Kick direction 1 to 4, or 0 for none; while nonzero, each finished slide calls Kicked again,
    /// so the gem moves one cell at a time until it is blocked.
    /// </summary>
    public int kicking;
    /// <summary>
    /// Both chain multipliers are set by Chained; chainScore also scales survival time, not just
    /// score.
    /// </summary>
    public float chainMana = 1;
    public float chainScore = 1;
    /// <summary>
    /// When Grabbed finds this false, it sets it true and collects nothing, so a collection needs a
    /// call that finds it already true.
    /// </summary>
    public bool hitPickUp;
    public int hitSize;
    public bool sinking;
    /// <summary>
    /// Lerp factor for sinking; it drops by 2 per second, so the scale reaches zero after 0.5 s,
    /// and Lerp clamps below zero, so the gem stays invisible until Sink ends.
    /// </summary>
    public float growScale;
    private bool moveUp = true;
    private bool wasGrabbed;
    private bool gemFlicker;
    private bool on = true;
    /// <summary>
    /// Pickup radius level, 0 to 6, which caps the hitSize that Grabbed accepts.
    /// </summary>
    public int attributeLevel5;
    public float killDelay = 1f;
    public Renderer flicker;
    /// <summary>
    /// Divides the gap between flickers and grows each pass, so the gaps run 1 s, 0.5 s, 0.33 s and
    /// so on.
    /// </summary>
    public int flickerCount = 1;
    /// <summary>
    /// Seconds lived while unpaused; the DieOff coroutines subtract it, so a restart waits only for
    /// the remaining time.
    /// </summary>
    public float gemTimer;
    public bool pause;
    public bool wasFlicker;

    public void Awake()
    {
        // Both tagged objects must exist when the gem wakes, or these lookups throw.
        grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
        touchController = GameObject.FindWithTag("GUICamera").GetComponent<TouchControlHandler>();
        sinking = false;
        growScale = 1f;
        // Only tiki values 1 to 3 read a key; a missing key or any other value leaves
        // attributeLevel5 at its serialized value.
        int character = touchController.tiki;
        if (character == 1)
        {
            if (PlayerPrefs.HasKey("ppAttRadius1")) attributeLevel5 = PlayerPrefs.GetInt("ppAttRadius1");
        }
        else if (character == 2)
        {
            if (PlayerPrefs.HasKey("ppAttRadius2")) attributeLevel5 = PlayerPrefs.GetInt("ppAttRadius2");
        }
        else if (character == 3)
        {
            if (PlayerPrefs.HasKey("ppAttRadius3")) attributeLevel5 = PlayerPrefs.GetInt("ppAttRadius3");
        }
        // A storyDiffNum below 2 overrides any stored level with 0, the strictest radius.
        if (touchController.storyDiffNum < 2) attributeLevel5 = 0;
    }

    public void Start()
    {
        flickerCount = 1;
        moveUp = true;
        // Sinking later sets the scale absolutely from Vector3.one, which discards this 1.5x
        // enlargement.
        transform.localScale = transform.localScale * 1.5f;
        // Started by name so that Pause can stop it by the same name.
        StartCoroutine("DieOff1");
    }

    public void Update()
    {
        float step = Time.deltaTime * speeder;
        // The timer freezes while paused, keeping the DieOff waits in line with active time only.
        if (!pause) gemTimer += Time.deltaTime;
        if (sinking)
        {
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, growScale);
            growScale -= Time.deltaTime * 2;
        }
        if (slide)
        {
            transform.position = Vector3.MoveTowards(transform.position, endPoint, step);
            // Exact equality works because MoveTowards returns the target itself once it is within
            // one step.
            if (transform.position == endPoint)
            {
                slide = false;
                if (kicking != 0) Kicked(kicking);
            }
        }
        Vector3 position = transform.position;
        // The gem bobs between y 0 and y 0.1 at 0.002 per frame, with no deltaTime scaling.
        if (moveUp)
        {
            position.y = position.y + 0.002f;
            transform.position = position;
            if (!(transform.position.y < 0.1f)) moveUp = false;
        }
        else
        {
            position.y = position.y - 0.002f;
            transform.position = position;
            if (!(transform.position.y > 0)) moveUp = true;
        }
        // DieOff1 raises gemFlicker; handling it here starts Flicker once and records through
        // wasFlicker that the gem is in its final phase.
        if (gemFlicker)
        {
            StartCoroutine("Flicker");
            gemFlicker = false;
            wasFlicker = true;
        }
        if (grid)
        {
            // Neither branch runs while grid.starter is true; the pause checks keep the gem from
            // toggling its coroutines twice.
            if (!grid.enabled && !pause && !grid.starter) Pause();
            if (grid.enabled && pause && !grid.starter) UnPause();
        }
    }

    public IEnumerator Flicker()
    {
        // Hides the renderer for 0.1 s and then waits 1 / flickerCount seconds; with a null
        // renderer the coroutine ends at once.
        if (flicker)
        {
            flicker.enabled = false;
            yield return new WaitForSeconds(0.1f);
            flicker.enabled = true;
            yield return new WaitForSeconds(1f / flickerCount);
            flickerCount++;
            // Each pass starts a fresh coroutine instead of looping. It is started by name, so
            // Pause can stop it.
            StartCoroutine("Flicker");
        }
    }

    public IEnumerator DieOff1()
    {
        // Waits for the vanish time minus a 4 s flicker window, less time already lived. For
        // example, with gemVanish 10 and gemTimer 0, it waits 6 s, flickers for 4 s and dies at 10
        // s.
        yield return new WaitForSeconds(grid.gemVanish - 4f - gemTimer);
        gemFlicker = true;
        yield return new WaitForSeconds(4f);
        KillObject();
    }

    public IEnumerator DieOff2()
    {
        // Used after flickering has begun; with gemVanish 10 and a pause at gemTimer 8, it waits 2
        // s after resuming.
        yield return new WaitForSeconds(grid.gemVanish - gemTimer);
        KillObject();
    }

    public void Pause()
    {
        pause = true;
        // Stop names must match the string names used to start the coroutines, or the coroutines
        // keep running.
        if (wasFlicker)
        {
            StopCoroutine("DieOff1");
            StopCoroutine("DieOff2");
            StopCoroutine("Flicker");
        }
        else StopCoroutine("DieOff1");
    }

    public void UnPause()
    {
        pause = false;
        // Flicker restarts with the current flickerCount, so its speed-up carries on from where it
        // stopped.
        if (wasFlicker)
        {
            StartCoroutine("DieOff2");
            StartCoroutine("Flicker");
        }
        else StartCoroutine("DieOff1");
    }

    public void Kicked(int direction)
    {
        // The cell is taken from the current position, for example x 2, z 3 gives col 3, row 4;
        // moving up targets locations[col, (int)(z + 2)], which is row + 1.
        int col = (int)(transform.position.x + 1);
        int row = (int)(transform.position.z + 1);
        if (direction == 1)
        {
            // Direction 1 is row + 1, 2 is row - 1, 3 is col + 1 and 4 is col - 1; a blocked move
            // clears kicking and ends the chain.
            if (grid.grid[col, row + 1] != null || row >= grid.rows) kicking = 0;
            else
            {
                endPoint = grid.locations[col, (int)(transform.position.z + 2)];
                // The target cell is claimed and the old cell cleared before the slide starts, so
                // other pieces see the target as taken during the move.
                grid.grid[col, row + 1] = gameObject;
                grid.grid[col, row] = null;
                slide = true;
                kicking = 1;
            }
        }
        else if (direction == 2)
        {
            if (grid.grid[col, row - 1] != null || row <= 1) kicking = 0;
            else
            {
                endPoint = grid.locations[col, (int)transform.position.z];
                grid.grid[col, row - 1] = gameObject;
                grid.grid[col, row] = null;
                slide = true;
                kicking = 2;
            }
        }
        else if (direction == 3)
        {
            if (grid.grid[col + 1, row] != null || col >= grid.cols) kicking = 0;
            else
            {
                endPoint = grid.locations[(int)(transform.position.x + 2), row];
                grid.grid[col + 1, row] = gameObject;
                grid.grid[col, row] = null;
                slide = true;
                kicking = 3;
            }
        }
        else if (direction == 4)
        {
            if (grid.grid[col - 1, row] != null || col <= 1) kicking = 0;
            else
            {
                endPoint = grid.locations[(int)transform.position.x, row];
                grid.grid[col - 1, row] = gameObject;
                grid.grid[col, row] = null;
                slide = true;
                kicking = 4;
            }
        }
    }

    public void PlaneHit(int hit)
    {
        hitSize = hit;
    }

    private static float ManaBoost(string key)
    {
        // A missing key gives 1; levels 2 to 3 give 1.2, 4 to 5 give 1.4 and 6 or more give 1.5.
        float boost = 1;
        if (PlayerPrefs.HasKey(key))
        {
            int level = PlayerPrefs.GetInt(key);
            if (level >= 6) boost = 1.5f;
            else if (level >= 4) boost = 1.4f;
            else if (level >= 2) boost = 1.2f;
        }
        return boost;
    }

    private static float GemBoost(string key)
    {
        // A missing key or a level below 1 gives 1; levels 1 to 2 give 1.75, 3 to 4 give 1.5 and 5
        // or more give 1.25.
        float boost = 1;
        if (PlayerPrefs.HasKey(key))
        {
            int level = PlayerPrefs.GetInt(key);
            if (level >= 5) boost = 1.25f;
            else if (level >= 3) boost = 1.5f;
            else if (level >= 1) boost = 1.75f;
        }
        return boost;
    }

    public void Grabbed(int character)
    {
        // Level 0 accepts only hitSize 0. Level 1 accepts up to 2, and level 2 accepts up to 3,
        // each one less for size 3. Levels 3 to 5 accept up to the level, and level 6 always
        // accepts. Levels outside 0 to 6 leave the flag unchanged.
        switch (attributeLevel5)
        {
            case 0:
                if (hitSize > 0) hitPickUp = false;
                break;
            case 1:
                if (size == 3) { if (hitSize > 1) hitPickUp = false; }
                else if (hitSize > 2) hitPickUp = false;
                break;
            case 2:
                if (size == 3) { if (hitSize > 2) hitPickUp = false; }
                else if (hitSize > 3) hitPickUp = false;
                break;
            case 3:
                if (hitSize > 3) hitPickUp = false;
                break;
            case 4:
                if (hitSize > 4) hitPickUp = false;
                break;
            case 5:
                if (hitSize > 5) hitPickUp = false;
                break;
            case 6:
                hitPickUp = true;
                break;
        }
        if (hitPickUp)
        {
            float manaBoost1 = 1;
            float manaBoost2 = 1;
            float manaBoost3 = 1;
            float scoreBoost = 1;
            // Makes OnDestroy spawn the explosion particle instead of the despawn one.
            wasGrabbed = true;
            // Each character reads three mana keys and one gem key; any other character keeps all
            // boosts at 1.
            if (character == 1)
            {
                manaBoost1 = ManaBoost("ppLineBombMana1");
                manaBoost2 = ManaBoost("ppSpeedUpMana1");
                manaBoost3 = ManaBoost("ppBombBlockMana1");
                scoreBoost = GemBoost("ppAttGem1");
            }
            else if (character == 2)
            {
                manaBoost1 = ManaBoost("ppLineBombMana2");
                manaBoost2 = ManaBoost("ppColorSwitchMana2");
                manaBoost3 = ManaBoost("ppBombBlockMana2");
                scoreBoost = GemBoost("ppAttGem2");
            }
            else if (character == 3)
            {
                manaBoost1 = ManaBoost("ppRadiusBombMana3");
                manaBoost2 = ManaBoost("ppColorSwitchMana3");
                manaBoost3 = ManaBoost("ppBombBlockMana3");
                scoreBoost = GemBoost("ppAttGem3");
            }
            if (size == 1)
            {
                // Example: gemScoreSmall 100, chainScore 1.5 and scoreBoost 1.75 add 262.5, and
                // the int cast on the sum drops the fraction.
                grid.score = (int)(grid.score + grid.gemScoreSmall * chainScore * scoreBoost);
                grid.gemBonus = grid.gemBonus + 1;
                grid.GemLabel(1, gameObject.transform, color);
                grid.audioMgr.Gameplay(10, 10, 1f);
                if (grid.survival)
                {
                    // The timer keeps the fractional time, but timeBonus is truncated on each add.
                    grid.timer = grid.timer + grid.gemTimeSmall * chainScore;
                    grid.timeBonus = (int)(grid.timeBonus + grid.gemTimeSmall * chainScore);
                }
                if (grid.timeCrunch)
                {
                    touchController.SunJump(1);
                    grid.blastBonus = (int)(grid.blastBonus + grid.gemBombSmall);
                }
                // The mana pool and manaBonus get the same boosted amount, each truncated
                // separately.
                if (color == 1)
                {
                    grid.mana1 = (int)(grid.mana1 + grid.mana1RegenSmall * chainMana * manaBoost1);
                    grid.manaBonus = (int)(grid.manaBonus + grid.mana1RegenSmall * chainMana * manaBoost1);
                }
                else if (color == 2)
                {
                    grid.mana2 = (int)(grid.mana2 + grid.mana2RegenSmall * chainMana * manaBoost2);
                    grid.manaBonus = (int)(grid.manaBonus + grid.mana2RegenSmall * chainMana * manaBoost2);
                }
                else if (color == 5)
                {
                    grid.mana3 = (int)(grid.mana3 + grid.mana3RegenSmall * chainMana * manaBoost3);
                    grid.manaBonus = (int)(grid.manaBonus + grid.mana3RegenSmall * chainMana * manaBoost3);
                }
            }
            if (size == 2)
            {
                // Medium and large gems follow the same steps as small ones, with their own score,
                // time, bomb and regen values.
                grid.score = (int)(grid.score + grid.gemScoreMedium * chainScore * scoreBoost);
                grid.gemBonus = grid.gemBonus + 1;
                grid.GemLabel(2, gameObject.transform, color);
                grid.audioMgr.Gameplay(11, 11, 1f);
                if (grid.survival)
                {
                    grid.timer = grid.timer + grid.gemTimeMedium * chainScore;
                    grid.timeBonus = (int)(grid.timeBonus + grid.gemTimeMedium * chainScore);
                }
                if (grid.timeCrunch)
                {
                    touchController.SunJump(2);
                    grid.blastBonus = (int)(grid.blastBonus + grid.gemBombMedium);
                }
                if (color == 1)
                {
                    grid.mana1 = (int)(grid.mana1 + grid.mana1RegenMedium * chainMana * manaBoost1);
                    grid.manaBonus = (int)(grid.manaBonus + grid.mana1RegenMedium * chainMana * manaBoost1);
                }
                else if (color == 2)
                {
                    grid.mana2 = (int)(grid.mana2 + grid.mana2RegenMedium * chainMana * manaBoost2);
                    grid.manaBonus = (int)(grid.manaBonus + grid.mana2RegenMedium * chainMana * manaBoost2);
                }
                else if (color == 5)
                {
                    grid.mana3 = (int)(grid.mana3 + grid.mana3RegenMedium * chainMana * manaBoost3);
                    grid.manaBonus = (int)(grid.manaBonus + grid.mana3RegenMedium * chainMana * manaBoost3);
                }
            }
            if (size == 3)
            {
                grid.score = (int)(grid.score + grid.gemScoreLarge * chainScore * scoreBoost);
                grid.gemBonus = grid.gemBonus + 1;
                grid.GemLabel(3, gameObject.transform, color);
                grid.audioMgr.Gameplay(12, 14, 1f);
                if (grid.survival)
                {
                    grid.timer = grid.timer + grid.gemTimeLarge * chainScore;
                    grid.timeBonus = (int)(grid.timeBonus + grid.gemTimeLarge * chainScore);
                }
                if (grid.timeCrunch)
                {
                    touchController.SunJump(3);
                    grid.blastBonus = (int)(grid.blastBonus + grid.gemBombLarge);
                }
                if (color == 1)
                {
                    grid.mana1 = (int)(grid.mana1 + grid.mana1RegenLarge * chainMana * manaBoost1);
                    grid.manaBonus = (int)(grid.manaBonus + grid.mana1RegenLarge * chainMana * manaBoost1);
                }
                else if (color == 2)
                {
                    grid.mana2 = (int)(grid.mana2 + grid.mana2RegenLarge * chainMana * manaBoost2);
                    grid.manaBonus = (int)(grid.manaBonus + grid.mana2RegenLarge * chainMana * manaBoost2);
                }
                else if (color == 5)
                {
                    grid.mana3 = (int)(grid.mana3 + grid.mana3RegenLarge * chainMana * manaBoost3);
                    grid.manaBonus = (int)(grid.manaBonus + grid.mana3RegenLarge * chainMana * manaBoost3);
                }
            }
            if (grid.scoreCrunch) touchController.GemGrabbed();
            // Destroy happens at the end of the frame, and OnDestroy then plays the explosion
            // because wasGrabbed is set.
            Destroy(gameObject);
        }
        else hitPickUp = true;
    }

    public void SetMove(Vector3 spot)
    {
        endPoint = spot;
        // kicking is not reset, so a nonzero kicking resumes Kicked when this slide arrives.
        slide = true;
    }

    public void FastMove(Vector3 spot)
    {
        endPoint = spot;
        // An active slide ends on the next Update, because the position already equals endPoint.
        gameObject.transform.position = endPoint;
    }

    public IEnumerator Sink()
    {
        int col = (int)(gameObject.transform.position.x + 1);
        int row = (int)(gameObject.transform.position.z + 1);
        // The cell is freed at once so other pieces may move in; KillObject later clears the cell
        // only if the gem still owns it.
        grid.grid[col, row] = null;
        growScale = 1f;
        // sinking also suppresses the particle in OnDestroy.
        sinking = true;
        yield return new WaitForSeconds(1f);
        KillObject();
    }

    public void HoleExplode()
    {
        KillObject();
    }

    /// <summary>
    /// Frees the grid cell computed from the current position before destroying the gem, but only
    /// while that cell still holds the gem, so a piece that took the cell keeps it.
    /// </summary>
    public void KillObject()
    {
        int col = (int)(gameObject.transform.position.x + 1);
        int row = (int)(gameObject.transform.position.z + 1);
        if (grid.grid[col, row] == gameObject) grid.grid[col, row] = null;
        Destroy(gameObject);
    }

    public void OnDestroy()
    {
        // Uses the position at destruction time to place the particle in its cell.
        int col = (int)(gameObject.transform.position.x + 1);
        int row = (int)(gameObject.transform.position.z + 1);
        // A destroyed GridManager compares equal to null, so no effects or level checks run during
        // teardown or after the level has ended.
        if (grid != null && grid.enabled && !grid.levelFinished && !grid.gameOver)
        {
            if (!sinking)
            {
                GameObject particle;
                if (wasGrabbed)
                {
                    particle = (GameObject)Instantiate(explosionParticle, grid.locations[col, row], explosionParticle.transform.rotation);
                }
                else
                {
                    particle = (GameObject)Instantiate(despawnParticle, grid.locations[col, row], despawnParticle.transform.rotation);
                }
                particle.BroadcastMessage("ColorChange", color);
            }
            // Checks for the level end only when none of these spawn or side flags is set.
            if (!grid.trigSpawn && !grid.up_side && !grid.left_side && !grid.down_side && !grid.right_side)
            {
                // FindGameObjectsWithTag still includes this gem during OnDestroy, so a count of
                // one means no other gem remains.
                GameObject[] gems = GameObject.FindGameObjectsWithTag("Gem");
                if (gems.Length < 2)
                {
                    GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
                    // Fewer than three Cube objects, together with no other gem, ends the level.
                    if (cubes == null || cubes.Length < 3)
                    {
                        // A score below the target ends the game; otherwise victory runs with
                        // killDelay truncated, so 1.9 becomes 1.
                        if (grid.score < grid.pointsToNextLevel) grid.GameOver();
                        else grid.StartCoroutine(grid.VictoryKill((int)killDelay));
                    }
                }
            }
        }
    }

    public void Chained()
    {
        // Resets both multipliers first, so a level outside 1 to 6 leaves them at 1.
        chainMana = 1;
        chainScore = 1;
        int level = 1;
        // A missing key counts as level 1. Levels 1 to 2 give a score multiplier of 1.5. Level 3
        // gives 1.5 for both, levels 4 to 5 give 2 for both and level 6 gives 2.2 for both.
        if (PlayerPrefs.HasKey("ppAddGem" + touchController.tiki)) level = PlayerPrefs.GetInt("ppAddGem" + touchController.tiki);
        if (level == 1) chainScore = 1.5f;
        else if (level == 2) chainScore = 1.5f;
        else if (level == 3)
        {
            chainScore = 1.5f;
            chainMana = 1.5f;
        }
        else if (level == 4)
        {
            chainScore = 2;
            chainMana = 2;
        }
        else if (level == 5)
        {
            chainScore = 2;
            chainMana = 2;
        }
        else if (level == 6)
        {
            chainScore = 2.2f;
            chainMana = 2.2f;
        }
    }
}
