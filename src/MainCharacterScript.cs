/*
 * Controls one playable hero on a tile grid. It turns touch taps, gamepad sticks, triggers and an
 * on-screen joystick into turns and one-cell steps, and keeps the GridManager's occupancy array in
 * step with every object the hero walks through, pushes, pulls, collects or bombs. Update is the
 * hub: each frame it reads input, and only when the hero sits exactly on a cell does it flag a
 * step, which MoveSpace resolves for free movement or PlayerPush resolves for a grabbed block
 * before the hero slides to endPoint. Other objects learn about changes through SendMessage calls
 * such as Pushed, SetMove, Switch, Boom and Kicked, and PushUpdate spreads Pushed to the cells
 * around a move. Bombs, kicks and five mana-priced abilities act on cells near the hero, using
 * ability levels and tiers that OnLevelWasLoaded loads by the hero number Tiki assigns.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainCharacterScript : MonoBehaviour {
    private Vector3 moveVector;
    /// <summary>
    /// Scene GridManager, found by tag in Awake. grid.grid holds the object in each cell, indexed
    /// by world x and z plus one, and grid.locations holds each cell's world position. This class
    /// reads and rewrites both on every step, push, pull, pickup and ability. It also reads rows,
    /// cols, bomb counts, mana pools and scene settings from the grid.
    /// </summary>
    private GridManager grid;
    private Animation anim;
    private CharacterController controller;
    /// <summary>
    /// Audio manager, found by tag. Voice lines go through CharacterKu, CharacterKane or
    /// CharacterLono according to playerNum, and effects and music go through Gameplay and
    /// MusicLead.
    /// </summary>
    private AudioManager audioMgr;
    //Others
    public GameObject ku;
    /// <summary>
    /// ku, kane and lono are the hero objects this instance compares itself with. Those checks gate
    /// the abilities: BombInLine is refused on the lono object, ColorSwitch is refused on the ku
    /// object, SpeedBoost runs only on ku, and BigBomb runs only on lono. Tiki and the Ku, Kane and
    /// Lono swap methods also choose between these objects.
    /// </summary>
    public GameObject kane;
    public GameObject lono;
    /// <summary>
    /// Hero number 1 to 3, assigned by Tiki. While it is 0, every voice switch matches no case and
    /// plays nothing, and the saved-key switch in OnLevelWasLoaded matches no case either.
    /// </summary>
    private int playerNum = 0;
    //Movement variables
    public Vector3 startPoint;
    /// <summary>
    /// Time.time when the latest step was flagged in the settled pass of Update.
    /// </summary>
    public float startTime;
    public float duration = 0.5f;
    /// <summary>
    /// World position the current step heads for. Update slides toward it and treats position ==
    /// endPoint as landed. Every refusal pins it to the current position, which makes the landing
    /// check pass in the same frame with no movement.
    /// </summary>
    public Vector3 endPoint;
    /// <summary>
    /// Input gate. It becomes true on landing or through the Moved message, and false when a step
    /// is flagged, so stick input is not read again until the step finishes.
    /// </summary>
    public bool canMove = false;
    /// <summary>
    /// True from the frame a step is flagged until the next frame the hero is found on a whole
    /// cell. Step resolution and sliding happen only while it is set, and PlayDenial checks it
    /// before playing.
    /// </summary>
    public bool isMoving = false;
    private float speeder;
    private float constSpeeder;
    /// <summary>
    /// Set in the settled pass when the stick qualifies as a step toward direction. It triggers the
    /// step in the same frame and is cleared on the next settled frame that reads input.
    /// </summary>
    public bool hasInput = false;
    /// <summary>
    /// Cleared when a step is resolved and set again on landing. The landing check uses its false
    /// state to see that a step has just ended.
    /// </summary>
    public bool moveAgain = true;
    /// <summary>
    /// Requested step direction in the codes 1 = +z, 2 = -z, 3 = +x, 4 = -x, with 0 for none. The
    /// step code resets it to 0 once it is consumed.
    /// </summary>
    public int direction = 0;
    /// <summary>
    /// Side of the grabbed block, in the same codes. The grab check in Update writes it and the
    /// outer switch of PlayerPush reads it. 0 records a refused grab; push is then left false, so
    /// the step goes to MoveSpace.
    /// </summary>
    public int facing = 0;
    /// <summary>
    /// Kick reads turnedTo, while the grab check, Bomb and the abilities read transform.rotation.
    /// Any code that rotates the hero therefore also sets this value, to keep the two in step.
    /// </summary>
    public int turnedTo = 0;
    /// <summary>
    /// Reach of pulls and blocked pushes in PlayerPush. A pull moves the hero plus pushLevel cells
    /// of the chain, so the default 1 drags only the grabbed block. A blocked push shifts the
    /// pushLevel cells nearest the hero. Nothing in this class changes it.
    /// </summary>
    public int pushLevel = 1;
    /// <summary>
    /// True while a grab holds for this step. It is cleared on every settled frame that reads input
    /// and set again only by the grab check, so a grab must still be held at the start of each
    /// step. When true, the step goes to PlayerPush.
    /// </summary>
    public bool push = false;
    /// <summary>
    /// Lets the hero slide toward endPoint. Update sets it after MoveSpace, PlayerPush sets it only
    /// where it moves the hero's own grid entry or collects a gem, and SetMove sets it directly.
    /// </summary>
    public bool canPush = false;
    /// <summary>
    /// Set by Fire2On and cleared by Fire2Off. While it is true, the grab check runs even with no
    /// grab button or trigger held.
    /// </summary>
    public bool grabActive = false;
    public bool counter = false;
    //Touch control test
    public int touchTurn = 0;
    public bool grabbed = false;
    /// <summary>
    /// Latch for the left trigger's negative travel. TouchBomb is sent once when the trigger passes
    /// below -0.5 and once more when it comes back.
    /// </summary>
    public bool bombUse = false;
    //Object variables
    private GameObject pushObject;
    private GameObject holdObject;
    private GameObject tempHoldObject;
    //Bomb variables
    public bool boom = false;
    public float bombTimer = 2;
    /// <summary>
    /// Recharge mode, copied from grid.rechargeActive in Start. When true, Fire1 bombs without
    /// needing or spending grid.bombCount, and MoveSpace never picks bombs up, so walking into one
    /// swaps it like a block.
    /// </summary>
    public bool bombTimerActive = false;
    /// <summary>
    /// Time.time of the latest bomb fired in recharge mode.
    /// </summary>
    private float bombUseTime = 0;
    //Backup variables
    private float turned = 0;
    //Controls
    private TouchControl joystick;
    /// <summary>
    /// Touch handler, found by type. It receives TouchBomb from the trigger, GemGrabbed after every
    /// paid ability, ChangePlayer on a hero swap and forwarded TriggerHit calls. It also supplies
    /// storyDiffNum to OnLevelWasLoaded.
    /// </summary>
    private TouchControlHandler touchControl;
    //Player Bomb Count
    public int playerBombCount = 0;
    //Walk cycle
    public AnimationClip animWalk,
        animIdle,
        animBlockLift,
        animGrab,
        animPush,
        animPull,
        animKick,
        animBomb,
        animBombAOE,
        animBlockTake,
        animBlockPlace,
        animWin1,
        animWin2,
        animLoss1,
        animLoss2;
    /// <summary>
    /// Start time of the latest touch that missed the joystick buttons. A release less than
    /// turnTime after it counts as a tap, and once 0.5 s pass without a new touch the tap count
    /// resets. Example: taps starting at 0.0 s and 0.3 s, each released quickly, make a kick; a
    /// second tap starting at 0.7 s begins a new count.
    /// </summary>
    private float kickTime;
    private float leftTime;
    private float upTime;
    private float rightTime;
    private float downTime;
    private float mustTurnTime;
    private bool touchStart = false;
    private int touchTotal = 0;
    //Feel
    public float turnTime = 0.2f;
    //Abilities
    //Boosts
    public bool boost1, boost2;
    public float boostWait1, boostWait2;
    //Bomb In Line
    public int abilityLevel1 = 0;
    public int abilityMana1 = 0;
    //Color switch
    public int abilityLevel2 = 0;
    public int abilityMana2 = 0;
    //Make bomb in block
    public int abilityLevel3 = 0;
    public int abilityMana3 = 0;
    //Speed Boost
    public int abilityLevel4 = 0;
    public int abilityMana4 = 0;
    //Big bomb
    public int abilityLevel5 = 0;
    public int abilityMana5 = 0;
    //Particles
    //Readying bomb
    public GameObject emitterReadyBomb;
    public GameObject emitterBomb;
    //Normal line emit
    public GameObject[] emitterLine;
    //AOE emit
    public GameObject[] emitterAOE;
    //Speed emit
    public GameObject[] emitterSpeed;
    //Color emit
    public GameObject[] emitterColor;
    //Bomb block
    public GameObject emitterBlockBomb;
    //Explosion
    public GameObject blastEffect;
    //Sound fix
    private bool sounded = false;
    private float soundTime;

    /// <summary>
    /// Caches scene singletons by tag, so objects tagged "Grid", "Joystick" and "Audio" must exist
    /// before this runs. It then claims the starting cell, destroying whatever object was placed
    /// there.
    /// </summary>
    public virtual void Awake()
    {
        grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
        anim = this.gameObject.GetComponentInChildren<Animation>();
        joystick = GameObject.FindWithTag("Joystick").GetComponent<TouchControl>();
        audioMgr = GameObject.FindWithTag("Audio").GetComponent<AudioManager>();
        touchControl = (TouchControlHandler)FindObjectOfType(typeof(TouchControlHandler));
        RotatePlayer();
        // The +1 offset maps world coordinates to grid indices. For example, a hero at world (3,
        // 0, 5) occupies grid.grid[4, 6].
        Destroy(grid.grid[(int)(gameObject.transform.position.x + 1), (int)(gameObject.transform.position.z + 1)]);
        grid.grid[(int)(gameObject.transform.position.x + 1), (int)(gameObject.transform.position.z + 1)] = gameObject;
    }

    // Use this for initialization
    public virtual void Start()
    {
        // speeder is the live speed that boosts multiply and divide. constSpeeder keeps the
        // unboosted value.
        speeder = grid.charSpeed;
        bombTimerActive = grid.rechargeActive;
        constSpeeder = speeder;
        controller = GetComponent(typeof(CharacterController)) as CharacterController;
        startPoint = transform.position;
        endPoint = transform.position;
        // The rotation is set explicitly before the checks below, so the chain always leaves
        // turnedTo at 2 here.
        transform.rotation = Quaternion.Euler(0, -90, 0);
        // Re-asserts the hero's cell every 0.1 s, in case a push or pull has overwritten it.
        InvokeRepeating("SpotCheck", 0.1f, 0.1f);
        Quaternion rota = transform.rotation;
        // turnedTo uses the same codes as direction: 1 = +z (yaw 90), 2 = -z (yaw -90), 3 = +x
        // (yaw 180), 4 = -x (yaw 0).
        if (rota == Quaternion.Euler(0, 0, 0))
            turnedTo = 4;
        else if (rota == Quaternion.Euler(0, -90, 0))
            turnedTo = 2;
        else if (rota == Quaternion.Euler(0, 180, 0))
            turnedTo = 3;
        else if (rota == Quaternion.Euler(0, 90, 0))
            turnedTo = 1;
    }

    /// <summary>
    /// Loads ability levels and mana tiers for the active hero from PlayerPrefs. Keys end in the
    /// hero number 1–3. A missing key leaves the current value untouched, and when playerNum is 0
    /// nothing is loaded.
    /// </summary>
    public virtual void OnLevelWasLoaded()
    {
        touchControl = (TouchControlHandler)FindObjectOfType(typeof(TouchControlHandler));
        // When storyDiffNum is 1, saved progress is ignored and a fixed loadout is used instead.
        if (touchControl.storyDiffNum != 1)
        {
            switch (playerNum)
            {
                case 1:
                    if (PlayerPrefs.HasKey("ppLineBombEffect1"))
                        abilityLevel1 = PlayerPrefs.GetInt("ppLineBombEffect1");
                    if (PlayerPrefs.HasKey("ppLineBombMana1"))
                        abilityMana1 = PlayerPrefs.GetInt("ppLineBombMana1");
                    if (PlayerPrefs.HasKey("ppColorSwitchEffect1"))
                        abilityLevel2 = PlayerPrefs.GetInt("ppColorSwitchEffect1");
                    if (PlayerPrefs.HasKey("ppColorSwitchMana1"))
                        abilityMana2 = PlayerPrefs.GetInt("ppColorSwitchMana1");
                    if (PlayerPrefs.HasKey("ppBombBlockEffect1"))
                        abilityLevel3 = PlayerPrefs.GetInt("ppBombBlockEffect1");
                    if (PlayerPrefs.HasKey("ppBombBlockMana1"))
                        abilityMana3 = PlayerPrefs.GetInt("ppBombBlockMana1");
                    if (PlayerPrefs.HasKey("ppSpeedUpEffect1"))
                        abilityLevel4 = PlayerPrefs.GetInt("ppSpeedUpEffect1");
                    if (PlayerPrefs.HasKey("ppSpeedUpMana1"))
                        abilityMana4 = PlayerPrefs.GetInt("ppSpeedUpMana1");
                    if (PlayerPrefs.HasKey("ppRadiusBombEffect1"))
                        abilityLevel5 = PlayerPrefs.GetInt("ppRadiusBombEffect1");
                    if (PlayerPrefs.HasKey("ppRadiusBombMana1"))
                        abilityMana5 = PlayerPrefs.GetInt("ppRadiusBombMana1");
                    break;
                case 2:
                    if (PlayerPrefs.HasKey("ppLineBombEffect2"))
                        abilityLevel1 = PlayerPrefs.GetInt("ppLineBombEffect2");
                    if (PlayerPrefs.HasKey("ppLineBombMana2"))
                        abilityMana1 = PlayerPrefs.GetInt("ppLineBombMana2");
                    if (PlayerPrefs.HasKey("ppColorSwitchEffect2"))
                        abilityLevel2 = PlayerPrefs.GetInt("ppColorSwitchEffect2");
                    if (PlayerPrefs.HasKey("ppColorSwitchMana2"))
                        abilityMana2 = PlayerPrefs.GetInt("ppColorSwitchMana2");
                    if (PlayerPrefs.HasKey("ppBombBlockEffect2"))
                        abilityLevel3 = PlayerPrefs.GetInt("ppBombBlockEffect2");
                    if (PlayerPrefs.HasKey("ppBombBlockMana2"))
                        abilityMana3 = PlayerPrefs.GetInt("ppBombBlockMana2");
                    if (PlayerPrefs.HasKey("ppSpeedUpEffect2"))
                        abilityLevel4 = PlayerPrefs.GetInt("ppSpeedUpEffect2");
                    if (PlayerPrefs.HasKey("ppSpeedUpMana2"))
                        abilityMana4 = PlayerPrefs.GetInt("ppSpeedUpMana2");
                    if (PlayerPrefs.HasKey("ppRadiusBombEffect2"))
                        abilityLevel5 = PlayerPrefs.GetInt("ppRadiusBombEffect2");
                    if (PlayerPrefs.HasKey("ppRadiusBombMana2"))
                        abilityMana5 = PlayerPrefs.GetInt("ppRadiusBombMana2");
                    break;
                case 3:
                    if (PlayerPrefs.HasKey("ppLineBombEffect3"))
                        abilityLevel1 = PlayerPrefs.GetInt("ppLineBombEffect3");
                    if (PlayerPrefs.HasKey("ppLineBombMana3"))
                        abilityMana1 = PlayerPrefs.GetInt("ppLineBombMana3");
                    if (PlayerPrefs.HasKey("ppColorSwitchEffect3"))
                        abilityLevel2 = PlayerPrefs.GetInt("ppColorSwitchEffect3");
                    if (PlayerPrefs.HasKey("ppColorSwitchMana3"))
                        abilityMana2 = PlayerPrefs.GetInt("ppColorSwitchMana3");
                    if (PlayerPrefs.HasKey("ppBombBlockEffect3"))
                        abilityLevel3 = PlayerPrefs.GetInt("ppBombBlockEffect3");
                    if (PlayerPrefs.HasKey("ppBombBlockMana3"))
                        abilityMana3 = PlayerPrefs.GetInt("ppBombBlockMana3");
                    if (PlayerPrefs.HasKey("ppSpeedUpEffect3"))
                        abilityLevel4 = PlayerPrefs.GetInt("ppSpeedUpEffect3");
                    if (PlayerPrefs.HasKey("ppSpeedUpMana3"))
                        abilityMana4 = PlayerPrefs.GetInt("ppSpeedUpMana3");
                    if (PlayerPrefs.HasKey("ppRadiusBombEffect3"))
                        abilityLevel5 = PlayerPrefs.GetInt("ppRadiusBombEffect3");
                    if (PlayerPrefs.HasKey("ppRadiusBombMana3"))
                        abilityMana5 = PlayerPrefs.GetInt("ppRadiusBombMana3");
                    break;
            }
        }
        else
        {
            // Fixed loadout: each mana tier is 0, which is the most expensive cost (100) in the
            // ability switches.
            abilityLevel1 = 1;
            abilityMana1 = 0;
            abilityLevel2 = 2;
            abilityMana2 = 0;
            abilityLevel3 = 5;
            abilityMana3 = 0;
            abilityLevel4 = 1;
            abilityMana4 = 0;
            abilityLevel5 = 1;
            abilityMana5 = 0;
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
        //TOUCH CONTROLS
        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
        //Bomb count check
        if (playerBombCount != grid.bombCount)
            playerBombCount = grid.bombCount;
        //Array cast
        Touch[] myTouches = Input.touches;
        //Speeder get
        float moveStep = Time.deltaTime * speeder;
        //Turning also tell to move
        bool turnRequested = false;

        // boom is reset every frame, so Fire1 only sees the result of the Bomb() call made in the
        // same frame.
        boom = false;
        //Kick fix
        if (Time.time - kickTime <= 0.5f)
        { }
        else
            touchTotal = 0;
        //Sound reset
        if (sounded)
            if (Time.time - soundTime > 1.5f)
            {
                sounded = false;
            }
        //Touch screen check
        foreach (Touch tobj in myTouches)
        {
            //Tap timer start
            if (tobj.phase == TouchPhase.Began && !joystick.buttons.buttonHit)
            {
                // Records when each tap starts. The release handling below only accepts quick
                // taps, those shorter than turnTime.
                kickTime = Time.time;
                //Control to screen navigation
                if (tobj.position.x > screenPos.x - 200 && tobj.position.y > screenPos.y - 100 && tobj.position.x < screenPos.x && tobj.position.y < screenPos.y + 100)               
                    leftTime = Time.time;
                if (tobj.position.x > screenPos.x - 100 && tobj.position.y > screenPos.y - 200 && tobj.position.x < screenPos.x + 100 && tobj.position.y < screenPos.y)
                    downTime = Time.time;
                if (tobj.position.x > screenPos.x && tobj.position.y > screenPos.y - 100 && tobj.position.x < screenPos.x + 200 && tobj.position.y < screenPos.y + 100)
                    rightTime = Time.time;
                if (tobj.position.x > screenPos.x - 100 && tobj.position.y > screenPos.y && tobj.position.x < screenPos.x + 100 && tobj.position.y < screenPos.y + 200)
                    upTime = Time.time;

            }
            //Touch control
            if (tobj.phase == TouchPhase.Ended || tobj.phase == TouchPhase.Canceled)
            {
                joystick.ResetJoystick();
                //Based on screen navigation.
                if (tobj.position.x > screenPos.x - 200 && tobj.position.y > screenPos.y - 100 && tobj.position.x < screenPos.x - 50 && tobj.position.y < screenPos.y + 100 && Time.time - leftTime < turnTime)
                {
                    // touchTurn uses the direction codes: 4 = -x, 2 = -z, 3 = +x, 1 = +z. A turn
                    // is only flagged when it changes the current facing.
                    touchTurn = 4;
                    if (turnedTo != touchTurn)
                        turnRequested = true;
                }
                if (tobj.position.x > screenPos.x - 100 && tobj.position.y > screenPos.y - 200 && tobj.position.x < screenPos.x + 100 && tobj.position.y < screenPos.y - 20 && Time.time - downTime < turnTime)
                {
                    touchTurn = 2;
                    if (turnedTo != touchTurn)
                        turnRequested = true;
                }
                if (tobj.position.x > screenPos.x + 50 && tobj.position.y > screenPos.y - 100 && tobj.position.x < screenPos.x + 200 && tobj.position.y < screenPos.y + 100 && Time.time - rightTime < turnTime)
                {
                    touchTurn = 3;
                    if (turnedTo != touchTurn)
                        turnRequested = true;
                }
                if (tobj.position.x > screenPos.x - 100 && tobj.position.y > screenPos.y + 50 && tobj.position.x < screenPos.x + 100 && tobj.position.y < screenPos.y + 200 && Time.time - upTime < turnTime)
                {
                    touchTurn = 1;
                    if (turnedTo != touchTurn)
                        turnRequested = true;
                }
                //Kick timing
                if (!joystick.buttons.buttonHit)
                {
                    // A release within turnTime of its press counts as a tap. The second
                    // qualifying tap triggers the kick.
                    if ((Time.time - kickTime < turnTime) && touchTotal <= 1)
                    {
                        if (!sounded)
                        {
                            switch (playerNum)
                            {
                                case 1: audioMgr.CharacterKu(16, 19, .9f); break;
                                case 2: audioMgr.CharacterKane(16, 19, .9f); break;
                                case 3: audioMgr.CharacterLono(16, 19, .9f); break;
                            }
                            soundTime = Time.time;
                            sounded = true;
                        }
                        touchTotal++;
                    }
                    // Before kicking, the grab is released, so a double tap never kicks while
                    // holding a block.
                    if (touchTotal > 1)
                    {
                        Fire2Off();
                        joystick.buttons.SendMessage("TurnOffGrab", true);
                        Kick();
                        touchTotal = 0;
                        mustTurnTime = Time.time;
                    }
                }
            }
        }
        //Bomb Use
        //Left trigger making bomb.
        if (!bombUse && Input.GetAxis("Left Trigger") < -.5f)
        {
            touchControl.SendMessage("TouchBomb");
            bombUse = true;
        }
        if (bombUse && Input.GetAxis("Left Trigger") > -.5f)
        {
            touchControl.SendMessage("TouchBomb");
            bombUse = false;
        }
        //Grabbing
        if (Input.GetButtonDown("Fire2"))
            joystick.buttons.SendMessage("TurnOnGrab");
        if (Input.GetButtonUp("Fire2"))
        {
            joystick.buttons.SendMessage("TurnOffGrab",false);
            Fire2Off();
        }
        // Positive trigger travel acts as a held grab. grabbed latches the state so each
        // transition sends only one message.
        if (!grabbed && Input.GetAxis("Left Trigger") > .5f)
        {
            grabbed = true;
            joystick.buttons.SendMessage("TurnOnGrab");
        }

        if (grabbed && Input.GetAxis("Left Trigger") <= .5f)
        {
            grabbed = false;
            joystick.buttons.SendMessage("TurnOffGrab",false);
        }
        if (Input.GetButtonDown("Fire3"))
            Kick();

        // All input and grid bookkeeping runs only when the hero sits exactly on a whole-unit
        // cell, that is, between moves. Exact float comparison relies on MoveTowards landing
        // precisely on endPoint.
        if (transform.position.x % 1 == 0 && transform.position.z % 1 == 0)
        {
            int x = (int)(gameObject.transform.position.x + 1);
            int y = (int)(gameObject.transform.position.z + 1);
            startPoint = gameObject.transform.position;
            // Stick and on-screen joystick values are summed per axis. The larger magnitude
            // decides whether this frame reads as horizontal or vertical input.
            float verTally = Mathf.Abs(Input.GetAxis("Left Stick Vertical") + joystick.position.y);
            float horTally = Mathf.Abs(Input.GetAxis("Left Stick Horizontal") + joystick.position.x);

            if (grid.grid[x, y] != gameObject)
                grid.grid[x, y] = gameObject;

            isMoving = false;
            if (canMove == true)
            {
                hasInput = false;
                push = false;
                canPush = false;
                // Grabbing is only available when sceneID is above 6 or equal to -1.
                if (grid.sceneID > 6 || grid.sceneID == -1)
                    if ((Input.GetButton("Fire2") || Input.GetAxis("Left Trigger") > 0.5f) && push == false || grabActive == true)
                    {
                        Quaternion rota = transform.rotation;
                        if (rota == Quaternion.Euler(0, 0, 0))
                        {
                            // Bounds are checked through the stored world coordinates of the
                            // neighbouring cell, not through the index.
                            if (grid.locations[x - 1, y].x >= 0)
                            {
                                pushObject = grid.grid[x - 1, y];
                                // A grab fails (facing 0) against an unmovable cube or a bad cube
                                // whose colour is not 7. Empty cells and any other object can be
                                // grabbed.
                                if (pushObject != null && pushObject.tag == "CubeUnmovable")
                                    facing = 0;
                                else if (pushObject != null && pushObject.tag == "CubeBad" && ColorCheck(pushObject) != 7)
                                    facing = 0;
                                else
                                {
                                    facing = 4;
                                    push = true;
                                    animation.CrossFade(animGrab.name);
                                }
                            }
                            else
                                facing = 0;
                        }
                        else if (rota == Quaternion.Euler(0, 90, 0))
                        {
                            if (grid.locations[x, y + 1].z < grid.rows)
                            {
                                pushObject = grid.grid[x, y + 1];
                                if (pushObject != null && pushObject.tag == "CubeUnmovable")
                                    facing = 0;
                                else if (pushObject != null && pushObject.tag == "CubeBad" && ColorCheck(pushObject) != 7)
                                    facing = 0;
                                else
                                {
                                    facing = 1;
                                    push = true;
                                    animation.CrossFade(animGrab.name);
                                }
                            }
                            else
                                facing = 0;
                        }
                        else if (rota == Quaternion.Euler(0, -90, 0))
                        {
                            if (grid.locations[x, y - 1].z >= 0)
                            {
                                pushObject = grid.grid[x, y - 1];
                                if (pushObject != null && pushObject.tag == "CubeUnmovable")
                                    facing = 0;
                                else if (pushObject != null && pushObject.tag == "CubeBad" && ColorCheck(pushObject) != 7)
                                    facing = 0;
                                else
                                {
                                    facing = 2;
                                    push = true;
                                    animation.CrossFade(animGrab.name);
                                }
                            }
                            else
                                facing = 0;
                        }
                        else if (rota == Quaternion.Euler(0, 180, 0))
                        {
                            if (grid.locations[x + 1, y].x < grid.cols)
                            {
                                pushObject = grid.grid[x + 1, y];
                                if (pushObject != null && pushObject.tag == "CubeUnmovable")
                                    facing = 0;
                                else if (pushObject != null && pushObject.tag == "CubeBad" && ColorCheck(pushObject) != 7)
                                    facing = 0;
                                else
                                {
                                    facing = 3;
                                    push = true;
                                    animation.CrossFade(animGrab.name);
                                }
                            }
                            else
                                facing = 0;
                        }
                    }

                //Turning fix
                if (turnRequested && !joystick.turnKill)
                {
                    turnRequested = false;
                    switch (touchTurn)
                    {
                        case 4:transform.rotation = Quaternion.Euler(0, 0, 0);turnedTo = 4;break;
                        case 2:transform.rotation = Quaternion.Euler(0, -90, 0);turnedTo = 2;break;
                        case 3:transform.rotation = Quaternion.Euler(0, 180, 0);turnedTo = 3;break;
                        case 1:transform.rotation = Quaternion.Euler(0, 90, 0);turnedTo = 1;break;
                    }
                }
                //PC CONTROLS
                if (horTally > verTally)
                {
                    if (Input.GetAxis("Left Stick Horizontal") > 0.01f || joystick.position.x > 0.01f)
                    {
                        if (push == false)
                        {
                            transform.rotation = Quaternion.Euler(0, 180, 0);
                            if (turned == 0)
                                if (turnedTo != 3)
                                    turned = Time.time;
                                else
                                    turned = -1f;
                            turnedTo = 3;
                        }
                    }
                    if (Input.GetAxis("Left Stick Horizontal") < -0.01f || joystick.position.x < -0.01f)
                    {
                        if (push == false)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 0);
                            if (turned == 0)
                                if (turnedTo != 4)
                                    turned = Time.time;
                                else
                                    turned = -1f;
                            turnedTo = 4;
                        }
                    }
                }
                else
                {
                    if (Input.GetAxis("Left Stick Vertical") > 0.01f || joystick.position.y > 0.01f)
                    {
                        if (push == false)
                        {
                            transform.rotation = Quaternion.Euler(0, 90, 0);
                            if (turned == 0)
                                if (turnedTo != 1)
                                    turned = Time.time;
                                else
                                    turned = -1f;
                            turnedTo = 1;

                        }
                    }
                    if (Input.GetAxis("Left Stick Vertical") < -0.01f || joystick.position.y < -0.01f)
                    {
                        if (push == false)
                        {
                            transform.rotation = Quaternion.Euler(0, -90, 0);
                            if (turned == 0)
                                if (turnedTo != 2)
                                    turned = Time.time;
                                else
                                    turned = -1f;
                            turnedTo = 2;

                        }
                    }
                }
                //Turn not aligned.
                if (horTally > verTally)
                {
                    if (Input.GetAxis("Left Stick Horizontal") > 0.1f || joystick.position.x > 0.1f)
                    {
                        if (turnedTo == 3 || push == true)
                            if (Time.time - turned > .15f)
                            {
                                hasInput = true;
                                direction = 3;
                            }
                            else
                                if (push == true || turned == -1)
                                {
                                    hasInput = true;
                                    direction = 3;
                                }
                    }
                    if (Input.GetAxis("Left Stick Horizontal") < -0.1f || joystick.position.x < -0.1f)
                    {
                        if (turnedTo == 4 || push == true)
                            if (Time.time - turned > .15f)
                            {
                                hasInput = true;
                                direction = 4;
                            }
                            else
                                if (push == true || turned == -1)
                                {
                                    hasInput = true;
                                    direction = 4;
                                }

                    }
                }
                else
                {
                    if (Input.GetAxis("Left Stick Vertical") > 0.1f || joystick.position.y > 0.1f)
                    {
                        if (turnedTo == 1 || push == true)
                            if (Time.time - turned > .15f)
                            {
                                hasInput = true;
                                direction = 1;
                            }
                            else
                                if (push == true || turned == -1)
                                {
                                    hasInput = true;
                                    direction = 1;
                                }
                    }
                    if (Input.GetAxis("Left Stick Vertical") < -0.1f || joystick.position.y < -0.1f)
                    {
                        if (turnedTo == 2 || push == true)
                            if (Time.time - turned > .15f)
                            {
                                hasInput = true;
                                direction = 2;
                            }
                            else
                                if (push == true || turned == -1)
                                {
                                    hasInput = true;
                                    direction = 2;
                                }
                    }
                }
                // Releasing every axis resets the turn timer, so the next press pays the 0.15 s
                // turn delay again.
                if (Input.GetAxis("Left Stick Horizontal") == 0 && Input.GetAxis("Left Stick Vertical") == 0 && joystick.position.x == 0 && joystick.position.y == 0)
                    turned = 0;

                //Moving Start
                if (hasInput == true)
                {
                    startTime = Time.time;
                    canMove = false;
                    isMoving = true;
                }
            }

            //Priority fix
            if (hasInput == true && isMoving == false)
            {
                endPoint = transform.position;
                hasInput = false;
                push = false;
                canPush = false;
            }
        }
        // moveAgain ensures the move or push logic resolves only once per step, even though the
        // step animates over several frames.
        if (isMoving == true)
        {
            //Movement fix
            if (moveAgain == true)
            {
                moveAgain = false;
                touchStart = false;
                //Move space delegation
                if (push == false)
                {
                    MoveSpace();
                    direction = 0;
                    canPush = true;
                }
                else
                    PlayerPush();

            }
            //Movement
            if (canPush)
                transform.position = Vector3.MoveTowards(transform.position, endPoint, moveStep);
        }
        // On arrival the hero is ready for the next step. Idle is forced unless a grab is still
        // held.
        if (transform.position == endPoint)
        {
            if (moveAgain == false)
                animation.CrossFade(animIdle.name);
            moveAgain = true;
            canMove = true;
            if (push == false)
                if (Input.GetButton("Fire2") == false)
                    if (animation.IsPlaying(animGrab.name) || animation.isPlaying == false)
                        animation.CrossFade(animIdle.name);
        }
    }

    //Delegation functions

    public virtual void MoveSpace()
    {
        int x = (int)(this.gameObject.transform.position.x + 1);
        int y = (int)(this.gameObject.transform.position.z + 1);
        GameObject replace = null;
        GameObject othObj = null;
        animation.CrossFade(animWalk.name);
        switch(direction)
        {
            case 1:
                // Index bound: the row index must stay below grid.rows before looking at y + 1.
                if (y < grid.rows)
                {
                    // Clears a stale self-reference in the target cell first, so the hero is never
                    // treated as its own obstacle.
                    if (grid.grid[x, y + 1] == this.gameObject)
                        grid.grid[x, y + 1] = null;

                    endPoint = grid.locations[x, y + 1];
                    replace = this.gameObject;
                    othObj = grid.grid[x, y + 1];
                    transform.rotation = Quaternion.Euler(0, 90, 0);

                    turnedTo = 1;
                    canPush = false;

                    // Same guard as above, for when the target cell still holds this hero.
                    if (othObj == replace)
                        othObj = null;

                    // Any other occupant is swapped into the hero's old cell, which lets the hero
                    // walk through movable blocks. Unmovable cubes, and bad cubes not of colour 7,
                    // deny the step instead.
                    if (othObj != null)
                    {
                        if (othObj.tag == "CubeUnmovable")
                        {
                            // Denial: the sound plays after a 1 s delay, and only if the hero is
                            // still stuck in place and moving. endPoint is reset so the hero stays
                            // put.
                            StartCoroutine(PlayDenial(true));
                            endPoint = transform.position;
                            return;
                        }
                        else if (othObj.tag == "CubeBad")
                        {
                            if (ColorCheck(othObj) != 7)
                            {
                                StartCoroutine(PlayDenial(true));
                                endPoint = transform.position;
                                return;
                            }
                        }
                        else if (othObj.tag == "Gem")
                        {
                            // Gem: notified and collected, and the hero takes its cell. canPush
                            // stays false in this branch.
                            othObj.SendMessage("PlaneHit", (object)0);
                            othObj.SendMessage("Grabbed", playerNum);
                            grid.grid[x, y] = null;
                            grid.grid[x, y + 1] = replace;
                            return;
                        }
                        else if (grid.bombCount < grid.maxBombs && bombTimerActive == false && othObj.tag == "Bomb")
                        {
                            othObj.SendMessage("Grabbed");
                            Destroy(othObj);
                            grid.bombCount++;
                            grid.grid[x, y] = null;
                            grid.grid[x, y + 1] = replace;
                            return;
                        }

                        // The swapped object is snapped instantly to the hero's old cell. Switch
                        // carries the direction code it was displaced from.
                        grid.grid[x, y] = othObj;
                        grid.grid[x, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                        grid.grid[x, y].SendMessage("SetMove", grid.locations[x, y]);
                        grid.grid[x, y].transform.position = grid.locations[x, y];
                        grid.grid[x, y].SendMessage("Switch", 2);
                        // Neighbours of both cells get "Pushed" so they can react to the change.
                        PushUpdate(transform.position, grid.locations[x, y]);

                        audioMgr.Gameplay(15, 16, 1);
                    }
                    else
                        grid.grid[x, y] = null;
                    grid.grid[x, y + 1] = replace;
                    // direction is cleared once the move is consumed, so a stale direction cannot
                    // repeat next step.
                    direction = 0;
                }
                break;
            case 2:
                // Lower bound uses index 1, because index 0 is outside the playfield given the +1
                // offset.
                if (y > 1)
                {
                    if (grid.grid[x, y - 1] == this.gameObject)
                        grid.grid[x, y - 1] = null;

                    endPoint = grid.locations[x, y - 1];
                    replace = this.gameObject;
                    othObj = grid.grid[x, y - 1];
                    transform.rotation = Quaternion.Euler(0, -90, 0);

                    turnedTo = 2;
                    canPush = false;

                    if (othObj == replace)
                        othObj = null;

                    if (othObj != null)
                    {
                        if (othObj.tag == "CubeUnmovable")
                        {
                            StartCoroutine(PlayDenial(true));
                            endPoint = transform.position;
                            return;
                        }
                        else if (othObj.tag == "CubeBad")
                        {
                            if (ColorCheck(othObj) != 7)
                            {
                                StartCoroutine(PlayDenial(true));
                                endPoint = transform.position;
                                return;
                            }
                        }
                        else if (othObj.tag == "Gem")
                        {
                            othObj.SendMessage("PlaneHit", (object)0);
                            othObj.SendMessage("Grabbed", playerNum);
                            grid.grid[x, y] = null;
                            grid.grid[x, y - 1] = replace;
                            return;
                        }
                        else if (grid.bombCount < grid.maxBombs && bombTimerActive == false && othObj.tag == "Bomb")
                        {
                            othObj.SendMessage("Grabbed");
                            Destroy(othObj);
                            grid.bombCount++;
                            grid.grid[x, y] = null;
                            grid.grid[x, y - 1] = replace;
                            return;
                        }

                        grid.grid[x, y] = othObj;
                        grid.grid[x, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                        grid.grid[x, y].SendMessage("SetMove", grid.locations[x, y]);
                        grid.grid[x, y].transform.position = grid.locations[x, y];
                        grid.grid[x, y].SendMessage("Switch", 3);
                        PushUpdate(transform.position, grid.locations[x, y]);

                        audioMgr.Gameplay(15, 16, 1);
                    }
                    else
                        grid.grid[x, y] = null;
                    grid.grid[x, y - 1] = replace;
                    direction = 0;
                }
                break;
            case 3:
                // Column bound: index x must stay below grid.cols before x + 1.
                if (x < grid.cols)
                {
                    if (grid.grid[x + 1, y] == this.gameObject)
                        grid.grid[x + 1, y] = null;

                    endPoint = grid.locations[x + 1, y];
                    replace = this.gameObject;
                    othObj = grid.grid[x + 1, y];
                    transform.rotation = Quaternion.Euler(0, 180, 0);

                    turnedTo = 3;
                    canPush = false;

                    if (othObj == replace)
                        othObj = null;

                    if (othObj != null)
                    {
                        if (othObj.tag == "CubeUnmovable")
                        {
                            StartCoroutine(PlayDenial(true));
                            endPoint = transform.position;
                            return;
                        }
                        else if (othObj.tag == "CubeBad")
                        {
                            if (ColorCheck(othObj) != 7)
                            {
                                StartCoroutine(PlayDenial(true));
                                endPoint = transform.position;
                                return;
                            }
                        }
                        else if (othObj.tag == "Gem")
                        {
                            othObj.SendMessage("PlaneHit", (object)0);
                            othObj.SendMessage("Grabbed", playerNum);
                            grid.grid[x, y] = null;
                            grid.grid[x + 1, y] = replace;
                            return;
                        }
                        else if (grid.bombCount < grid.maxBombs && bombTimerActive == false && othObj.tag == "Bomb")
                        {
                            othObj.SendMessage("Grabbed");
                            Destroy(othObj);
                            grid.bombCount++;
                            grid.grid[x, y] = null;
                            grid.grid[x + 1, y] = replace;
                            return;
                        }

                        grid.grid[x, y] = othObj;
                        grid.grid[x, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                        grid.grid[x, y].SendMessage("SetMove", grid.locations[x, y]);
                        grid.grid[x, y].transform.position = grid.locations[x, y];
                        // Switch is given 1 here, compared with 2 for +z, 3 for -z and 4 for -x.
                        grid.grid[x, y].SendMessage("Switch", 1);
                        PushUpdate(transform.position, grid.locations[x, y]);

                        audioMgr.Gameplay(15, 16, 1);
                    }
                    else
                        grid.grid[x, y] = null;
                    grid.grid[x + 1, y] = replace;
                    direction = 0;
                }
                break;
            case 4:
                // Index 1 is the first playable column.
                if (x > 1)
                {
                    if (grid.grid[x - 1, y] == this.gameObject)
                        grid.grid[x - 1, y] = null;

                    endPoint = grid.locations[x - 1, y];
                    replace = this.gameObject;
                    othObj = grid.grid[x - 1, y];
                    transform.rotation = Quaternion.Euler(0, 0, 0);

                    turnedTo = 4;
                    canPush = false;

                    if (othObj == replace)
                        othObj = null;

                    if (othObj != null)
                    {
                        if (othObj.tag == "CubeUnmovable")
                        {
                            StartCoroutine(PlayDenial(true));
                            endPoint = transform.position;
                            return;
                        }
                        else if (othObj.tag == "CubeBad")
                        {
                            if (ColorCheck(othObj) != 7)
                            {
                                StartCoroutine(PlayDenial(true));
                                endPoint = transform.position;
                                return;
                            }
                        }
                        else if (othObj.tag == "Gem")
                        {
                            othObj.SendMessage("PlaneHit", (object)0);
                            othObj.SendMessage("Grabbed", playerNum);
                            grid.grid[x, y] = null;
                            grid.grid[x - 1, y] = replace;
                            return;
                        }
                        else if (grid.bombCount < grid.maxBombs && bombTimerActive == false && othObj.tag == "Bomb")
                        {
                            othObj.SendMessage("Grabbed");
                            Destroy(othObj);
                            grid.bombCount++;
                            grid.grid[x, y] = null;
                            grid.grid[x - 1, y] = replace;
                            return;
                        }

                        grid.grid[x, y] = othObj;
                        grid.grid[x, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                        grid.grid[x, y].SendMessage("SetMove", grid.locations[x, y]);
                        grid.grid[x, y].transform.position = grid.locations[x, y];
                        grid.grid[x, y].SendMessage("Switch", 4);
                        PushUpdate(transform.position, grid.locations[x, y]);

                        audioMgr.Gameplay(15, 16, 1);
                    }
                    else
                        grid.grid[x, y] = null;
                    grid.grid[x - 1, y] = replace;
                    direction = 0;
                }
                break;
        }
    }

    /// <summary>
    /// Message receiver. It cancels any pending step by pinning endPoint to the current position.
    /// </summary>
    public virtual void Pushed()
    {
        endPoint = transform.position;
    }

    /// <summary>
    /// Message receiver that re-enables input.
    /// </summary>
    public virtual void Moved()
    {
        canMove = true;
    }

    /// <summary>
    /// Places a bomb on the adjacent cell in front of the hero. Only Cube, Bomb or CubeUnmovable
    /// targets are accepted, and boom records whether one was hit.
    /// </summary>
    public virtual void Bomb()
    {
        int x = (int)(this.gameObject.transform.position.x + 1);
        int y = (int)(this.gameObject.transform.position.z + 1);
        // All four neighbours are read, so the hero must not be on the outer index row or column.
        GameObject front = grid.grid[x, y + 1];
        GameObject left = grid.grid[x - 1, y];
        GameObject right = grid.grid[x + 1, y];
        GameObject back = grid.grid[x, y - 1];
        Quaternion rota = this.gameObject.transform.rotation;
        if (rota == Quaternion.Euler(0, 0, 0))
        {
            if (left != null)
                if (left.transform.position.x > -1)
                    if (left.tag == "Cube" || left.tag == "Bomb" || left.tag == "CubeUnmovable")
                    {
                        left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boom = true;
                    }

        }
        else if (rota == Quaternion.Euler(0, 90, 0))
        {
            if (front != null)
                if (front.transform.position.z < grid.rows)
                    if (front.tag == "Cube" || front.tag == "Bomb" || front.tag == "CubeUnmovable")
                    {
                        front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boom = true;
                    }
        }
        else if (rota == Quaternion.Euler(0, -90, 0))
        {
            if (back != null)
                if (back.transform.position.z > -1)
                    if (back.tag == "Cube" || back.tag == "Bomb" || back.tag == "CubeUnmovable")
                    {
                        back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boom = true;
                    }
        }
        else if (rota == Quaternion.Euler(0, 180, 0))
            if (right != null)
                if (right.transform.position.x < grid.cols)
                    if (right.tag == "Cube" || right.tag == "Bomb" || right.tag == "CubeUnmovable")
                    {
                        right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boom = true;
                    }

        // The animation and sound play only when something was actually bombed.
        if (boom == true)
        {
            animation.CrossFade(animBomb.name);
            audioMgr.Gameplay(1, 3, 1);
        }
    }

    /// <summary>
    /// Plays the kick and voice line, then sends "Kicked" with the facing code to whatever occupies
    /// the cell in front. Nothing happens on an empty cell.
    /// </summary>
    public virtual void Kick()
    {
        int x = (int)(gameObject.transform.position.x + 1);
        int y = (int)(gameObject.transform.position.z + 1);
        animation.CrossFade(animKick.name, 0);
        switch(playerNum)
        {
            case 1:audioMgr.CharacterKu(3, 3,.9f);break;
            case 2:audioMgr.CharacterKane(3, 3, .9f); break;
            case 3:audioMgr.CharacterLono(3, 3, .9f); break;
        }
        switch (turnedTo)
        {
            // The cases follow turnedTo codes, so the kick uses the recorded facing rather than
            // the transform rotation.
            case 1: if (grid.grid[x, y + 1] != null) grid.grid[x, y + 1].SendMessage("Kicked", 1); break;
            case 2: if (grid.grid[x, y - 1] != null) grid.grid[x, y - 1].SendMessage("Kicked", 2); break;
            case 3: if (grid.grid[x + 1, y] != null) grid.grid[x + 1, y].SendMessage("Kicked", 3); break;
            case 4: if (grid.grid[x - 1, y] != null) grid.grid[x - 1, y].SendMessage("Kicked", 4); break;
        }
    }

    /// <summary>
    /// Resolves a step while a block is grabbed. facing is the side the grabbed block is on, and
    /// direction is the requested move. Moving toward the block pushes the whole line ahead of it.
    /// Moving away pulls the block along behind. Sideways moves shift the block's row or column
    /// sideways. Each case returns early with endPoint at the current position when a blocker is
    /// found.
    /// </summary>
    public virtual void PlayerPush()
    {
        //...x axis go forward.
        int x = (int)(transform.position.x + 1);
        int y = (int)(transform.position.z + 1);
        int finY = 0;
        int copyY = 0;
        int backY = 0;
        int posY = 0;
        int tempY = 0;
        GameObject replace = null;
        GameObject othObj = null;
        bool lineBlocked = false;
        // Outer switch: the side the grab is on (1 = +z, 2 = -z, 3 = +x, 4 = -x).
        switch (facing)
        {
            case 1:
                switch (direction)
                {
                    // Push along +z: the hero steps into the block's cell, and the block, plus
                    // everything behind it up to the first gap, shifts one row.
                    case 1:
                        // endPoint index z + 2 is the world cell one row ahead. For example, at z
                        // = 4 it is grid index 6, which is world z 5.
                        endPoint = grid.locations[x, (int)transform.position.z + 2];
                        finY = (int)transform.position.z + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1:audioMgr.CharacterKu(1, 1,.9f); break;
                            case 2:audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3:audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[x, finY + 1];
                        if (othObj == gameObject)
                            othObj = null;
                        // A gem directly behind the grabbed block is collected instead of pushed.
                        if (othObj != null && othObj.tag == "Gem")
                        {
                            canPush = true;
                            othObj.SendMessage("PlaneHit", (object)0);
                            othObj.SendMessage("Grabbed", playerNum);
                            grid.grid[x, finY] = null;
                            othObj = gameObject;
                            direction = 0;
                        }
                        else
                        {


                            // Scans forward for the first empty cell. An unmovable cube or a bad
                            // cube not of colour 7 ends the scan with lineBlocked set.
                            for (; finY <= grid.rows; finY++)
                            {
                                othObj = grid.grid[x, finY];
                                if (othObj == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                else if (othObj.tag == "CubeUnmovable")
                                {
                                    lineBlocked = true;
                                    break;
                                }
                                else if (othObj.tag == "CubeBad")
                                    if (ColorCheck(othObj) != 7)
                                    {
                                        lineBlocked = true;
                                        break;
                                    }
                            }

                            // Shifts each occupant one cell toward the gap, starting from the far
                            // end, so no object is overwritten. The shift ends when the hero's own
                            // cell is moved.
                            for (; copyY >= transform.position.z + 1; copyY--)
                            {
                                if (lineBlocked)
                                    break;

                                if (copyY < grid.rows && grid.grid[x, copyY + 1] == null)
                                {

                                    othObj = grid.grid[x, copyY];

                                    if (othObj != null)
                                    {
                                        if (grid.grid[x, copyY].tag == "Player")
                                        {
                                            canPush = true;
                                            grid.grid[x, copyY + 1] = grid.grid[x, copyY];
                                            grid.grid[x, copyY] = null;
                                            direction = 0;
                                            break;
                                        }
                                        else
                                        {
                                            grid.grid[x, copyY + 1] = grid.grid[x, copyY];
                                            grid.grid[x, copyY + 1].SendMessage("SetMove", grid.locations[x, copyY + 1]);
                                            grid.grid[x, copyY] = null;
                                            grid.grid[x, copyY + 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[x, copyY + 1]);
                                        }
                                    }
                                }
                            }
                            // Running off the board with no gap is treated like hitting a blocker.
                            if (finY > grid.rows)
                                lineBlocked = true;

                            // Fallback for a blocked line: shift only the pushLevel cells nearest
                            // the hero, working from the far end inward. For example, pushLevel 1
                            // at index 3 starts with posY = 4.
                            if (lineBlocked)
                            {
                                posY = (int)(transform.position.z + 1 + pushLevel);
                                // No room to shift the limited span without going past the edge,
                                // so the step is refused.
                                if (posY >= grid.rows)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                                while (posY >= transform.position.z + 1)
                                {
                                    othObj = grid.grid[x, posY + 1];
                                    if (othObj != null)
                                    {
                                        if (othObj.tag == "CubeUnmovable")
                                        {
                                            endPoint = transform.position;
                                            break;
                                        }
                                        else if (othObj.tag == "CubeBad")
                                            if (ColorCheck(othObj) != 7)
                                            {
                                                endPoint = transform.position;
                                                break;
                                            }
                                    }
                                    if (posY < grid.rows && grid.grid[x, posY] != null)
                                    {

                                        if (grid.grid[x, posY].tag == "Player")
                                        {
                                            canPush = true;
                                            grid.grid[x, posY + 1] = grid.grid[x, posY];
                                            grid.grid[x, posY] = replace;
                                            replace = null;
                                            // FastMove is sent to the hero's vacated cell, with
                                            // the hero's current location as the argument.
                                            grid.grid[x, posY].SendMessage("FastMove", grid.locations[x, y]);
                                            direction = 0;
                                            break;
                                        }
                                        else
                                        {
                                            // replace holds the object that was in the first
                                            // overwritten cell. Switch tells it a block is being
                                            // pushed into it.
                                            if (replace == null)
                                                replace = grid.grid[x, posY + 1];
                                            replace.SendMessage("Switch", 2);
                                            grid.grid[x, posY + 1] = grid.grid[x, posY];
                                            grid.grid[x, posY + 1].SendMessage("SetMove", grid.locations[x, posY + 1]);
                                            grid.grid[x, posY] = null;
                                            grid.grid[x, posY + 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[x, posY + 1]);
                                        }
                                    }
                                    posY--;
                                }
                            }
                        }
                        break;
                    // Pull along -z while the block is at +z: the hero backs up one row, and the
                    // block, plus up to pushLevel cells behind it, follows.
                    case 2:
                        endPoint = grid.locations[x, (int)transform.position.z];
                        finY = (int)transform.position.z + 1;
                        // backY limits how far back the dragged chain reaches. For example, at
                        // index 4 with pushLevel 2 it stops at index 6.
                        backY = (int)transform.position.z + 1 + pushLevel;
                        posY = (int)transform.position.z + 1;
                        animation.CrossFade(animPull.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(2, 2, .9f); break;
                            case 2: audioMgr.CharacterKane(2, 2, .9f); break;
                            case 3: audioMgr.CharacterLono(2, 2, .9f); break;
                        }
                        //Start of the array
                        if (finY <= 1 || finY >= grid.rows)
                        {
                            push = false;
                            endPoint = transform.position;
                            break;
                        }
                        // copyY becomes the last occupied cell before a gap, or grid.rows when the
                        // line is full. It is then clamped to backY.
                        for (; finY <= grid.rows + 1; finY++)
                        {
                            if (finY < grid.rows + 1 && grid.grid[x, finY + 1] == null)
                            {
                                copyY = finY;
                                break;
                            }
                            copyY = grid.rows;
                        }
                        if (copyY > backY)
                            copyY = backY;
                        for (; posY <= copyY; posY++)
                        {
                            if (posY <= grid.rows + 1)
                            {
                                // Stops the pull if something immovable is attached directly
                                // behind the hero's cell.
                                if (grid.grid[x, posY + 1] != null && grid.grid[x, posY].tag == "Player")
                                {
                                    othObj = grid.grid[x, posY + 1];
                                    if (othObj.tag == "CubeUnmovable")
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                                    else if (othObj.tag == "CubeBad")
                                        if (ColorCheck(othObj) != 7)
                                        {
                                            endPoint = transform.position;
                                            return;
                                        }
                                }
                                if (grid.grid[x, posY - 1] == gameObject)
                                    grid.grid[x, posY - 1] = null;
                                // The cell the hero backs into may hold a gem, which is collected.
                                // Movable contents are kept in replace and placed again at the end
                                // of the chain.
                                if (grid.grid[x, posY - 1] != null)
                                {
                                    replace = grid.grid[x, posY - 1];
                                    if (replace.tag == "Gem")
                                    {
                                        canPush = true;
                                        replace.SendMessage("PlaneHit", (object)0);
                                        replace.SendMessage("Grabbed", playerNum);
                                        replace = null;
                                        direction = 0;
                                    }
                                    else if (replace.tag == "CubeUnmovable")
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                                    else if (replace.tag == "CubeBad")
                                        if (ColorCheck(replace) != 7)
                                        {
                                            endPoint = transform.position;
                                            return;
                                        }
                                }
                                // Each chain member moves one cell toward -z. When the hero's own
                                // entry is reached, the hero is written into its destination.
                                if (grid.grid[x, posY] != null)
                                    if (!grid.grid[x, posY].CompareTag("Player"))
                                    {
                                        grid.grid[x, posY - 1] = grid.grid[x, posY];
                                        grid.grid[x, posY - 1].SendMessage("SetMove", grid.locations[x, posY - 1]);
                                        grid.grid[x, posY] = null;
                                        grid.grid[x, posY - 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                        PushUpdate(transform.position, grid.locations[x, posY - 1]);
                                    }
                                    else
                                    {
                                        canPush = true;
                                        grid.grid[x, posY - 1] = gameObject;
                                        grid.grid[x, posY] = null;
                                        direction = 0;
                                    }
                                // The displaced occupant of the hero's destination is dropped into
                                // the cell the chain vacated. Switch 3 reports the pull direction.
                                if (posY >= copyY && replace != null)
                                {
                                    grid.grid[x, posY] = replace;
                                    replace = null;
                                    grid.grid[x, posY].SendMessage("SetMove", grid.locations[x, posY]);
                                    grid.grid[x, posY].transform.position = grid.locations[x, posY];
                                    grid.grid[x, posY].SendMessage("Switch", 3);
                                }
                            }
                        }
                        direction = 0;
                        endPoint = grid.locations[x, (int)transform.position.z];
                        if (finY < 1)
                            endPoint = transform.position;
                        break;
                    // Sideways step (+x) while holding a block at +z: the block's neighbours in
                    // that row shift in +x, and the hero moves to the block's cell.
                    case 3:
                        endPoint = grid.locations[x, (int)transform.position.z + 2];
                        // From here y is the block's row index (z + 2), and finY walks along x.
                        y = (int)transform.position.z + 2;
                        finY = (int)transform.position.x + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[x, (int)transform.position.z + 2];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }
                        // A gem in the hero's own row, one column ahead, is collected and the hero
                        // moves into it.
                        if (grid.grid[finY + 1, y - 1] != null && grid.grid[finY + 1, y - 1].tag == "Gem")
                        {
                            canPush = true;
                            grid.grid[finY + 1, y - 1].SendMessage("PlaneHit", (object)0);
                            grid.grid[finY + 1, y - 1].SendMessage("Grabbed", playerNum);
                            Destroy(grid.grid[finY + 1, y - 1]);
                            grid.grid[finY, y - 1] = null;
                            grid.grid[finY + 1, y - 1] = gameObject;
                            endPoint = grid.locations[finY + 1, y - 1];
                            transform.rotation = Quaternion.Euler(0, 180, 0);
                            turnedTo = 3;
                            direction = 0;
                        }
                        else if (grid.grid[finY, y] == null)
                        {
                            transform.rotation = Quaternion.Euler(0, 180, 0);
                            turnedTo = 3;
                            endPoint = transform.position;
                            break;
                        }
                        else
                        {
                            // Finds the first gap in the block's row. Blockers cancel the whole
                            // step.
                            for (; finY <= grid.cols; finY++)
                            {
                                othObj = grid.grid[finY, y];
                                if (othObj == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                else if (othObj.tag == "CubeUnmovable")
                                {
                                    endPoint = transform.position;
                                    return;
                                }
                                else if (othObj.tag == "CubeBad")
                                    if (ColorCheck(othObj) != 7)
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                            }
                            if (finY > grid.cols)
                                endPoint = transform.position;
                            else
                                for (; copyY >= transform.position.x + 1; copyY--)
                                {
                                    if (copyY < grid.cols && grid.grid[copyY + 1, y] == null)
                                    {
                                        othObj = grid.grid[copyY, y];

                                        if (othObj != null)
                                        {
                                            grid.grid[copyY + 1, y] = grid.grid[copyY, y];
                                            grid.grid[copyY + 1, y].SendMessage("SetMove", grid.locations[copyY + 1, y]);
                                            grid.grid[copyY, y] = null;
                                            grid.grid[copyY + 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[copyY + 1, y]);
                                        }

                                        if (grid.grid[copyY, y - 1] != null)
                                            if (grid.grid[copyY, y - 1].CompareTag("Player"))
                                            {
                                                canPush = true;
                                                grid.grid[x, (int)transform.position.z + 2] = gameObject;
                                                endPoint = grid.locations[x, (int)transform.position.z + 2];
                                                grid.grid[x, (int)transform.position.z + 1] = null;
                                                direction = 0;
                                                transform.rotation = Quaternion.Euler(0, 180, 0);
                                                turnedTo = 3;
                                                break;
                                            }
                                    }
                                }
                            if (finY > grid.cols)
                                endPoint = transform.position;
                        }
                        break;
                    // Sideways step (-x) while holding a block at +z. It mirrors case 3 and scans
                    // toward column 1.
                    case 4:
                        endPoint = grid.locations[x, (int)transform.position.z + 2];
                        y = (int)transform.position.z + 2;
                        finY = (int)transform.position.x + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[x, (int)transform.position.z + 2];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }
                        if (grid.grid[finY, y] == null)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 0);
                            turnedTo = 4;
                            endPoint = transform.position;
                            break;
                        }
                        else
                        {
                            // Gap search toward lower column indices. Column 1 is the first
                            // playable one.
                            for (; finY >= 1; finY--)
                            {
                                othObj = grid.grid[finY, y];
                                if (othObj == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                else if (othObj.tag == "CubeUnmovable")
                                {
                                    endPoint = transform.position;
                                    return;
                                }
                                else if (othObj.tag == "CubeBad")
                                    if (ColorCheck(othObj) != 7)
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                            }
                            if (finY < 1)
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else
                                for (; copyY <= transform.position.x + 1; copyY++)
                                {
                                    if (copyY > 1 && grid.grid[copyY - 1, y] == null)
                                    {
                                        othObj = grid.grid[copyY, y];
                                        if (othObj != null)
                                        {
                                            if (othObj.tag == "CubeUnmovable")
                                            {
                                                endPoint = transform.position;
                                                return;
                                            }
                                            else if (othObj.tag == "CubeBad")
                                                if (ColorCheck(othObj) != 7)
                                                {
                                                    endPoint = transform.position;
                                                    return;
                                                }


                                            grid.grid[copyY - 1, y] = grid.grid[copyY, y];
                                            grid.grid[copyY - 1, y].SendMessage("SetMove", grid.locations[copyY - 1, y]);
                                            grid.grid[copyY, y] = null;
                                            grid.grid[copyY - 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[copyY - 1, y]);
                                        }

                                        if (grid.grid[copyY, y - 1] != null)
                                            if (grid.grid[copyY, y - 1].CompareTag("Player"))
                                            {
                                                canPush = true;
                                                grid.grid[x, (int)transform.position.z + 2] = gameObject;
                                                endPoint = grid.locations[x, (int)transform.position.z + 2];
                                                grid.grid[x, (int)transform.position.z + 1] = null;
                                                direction = 0;
                                                transform.rotation = Quaternion.Euler(0, 0, 0);
                                                turnedTo = 4;
                                                break;
                                            }
                                    }
                                }
                        }
                        break;
                }
                break;
            // Grab on the -z side.
            case 2:
                switch (direction)
                {
                    // Pull along +z: the block at -z follows the hero, limited by pushLevel as in
                    // the +z pull.
                    case 1:
                        endPoint = grid.locations[x, (int)transform.position.z + 2];
                        finY = (int)transform.position.z + 1;
                        // tempY is the lowest index the dragged chain may reach. For example,
                        // index 5 with pushLevel 2 gives 3.
                        tempY = (int)transform.position.z + 1 - pushLevel;
                        posY = (int)transform.position.z + 1;
                        animation.CrossFade(animPull.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(2, 2, .9f); break;
                            case 2: audioMgr.CharacterKane(2, 2, .9f); break;
                            case 3: audioMgr.CharacterLono(2, 2, .9f); break;
                        }
                        //Start of the array
                        if (finY <= 1 || finY >= grid.rows)
                        {
                            push = false;
                            endPoint = transform.position;
                            break;
                        }
                        // Searches toward -z for the last occupied cell before a gap. It defaults
                        // to 1 when the column is full.
                        for (; finY >= 1; finY--)
                        {
                            if (finY > 0 && grid.grid[x, finY - 1] == null)
                            {
                                copyY = finY;
                                break;
                            }
                            copyY = 1;
                        }
                        //Ability issue
                        if (copyY < tempY)
                            copyY = tempY;
                        for (; posY >= copyY; posY--)
                        {
                            if (posY >= 1)
                            {
                                if (grid.grid[x, posY - 1] != null && grid.grid[x, posY].tag == "Player")
                                {
                                    othObj = grid.grid[x, posY - 1];
                                    if (othObj.tag == "CubeUnmovable")
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                                    else if (othObj.tag == "CubeBad")
                                        if (ColorCheck(othObj) != 7)
                                        {
                                            endPoint = transform.position;
                                            return;
                                        }
                                }
                                if (grid.grid[x, posY + 1] == gameObject)
                                    grid.grid[x, posY + 1] = null;
                                if (grid.grid[x, posY + 1] != null)
                                {
                                    replace = grid.grid[x, posY + 1];
                                    if (replace.tag == "Gem")
                                    {
                                        canPush = true;
                                        replace.SendMessage("PlaneHit", (object)0);
                                        replace.SendMessage("Grabbed", playerNum);
                                        replace = null;
                                        direction = 0;
                                    }
                                    else if (replace.tag == "CubeUnmovable")
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                                    else if (replace.tag == "CubeBad")
                                        if (ColorCheck(replace) != 7)
                                        {
                                            endPoint = transform.position;
                                            return;
                                        }
                                }
                                if (grid.grid[x, posY] != null)
                                    if (!grid.grid[x, posY].CompareTag("Player"))
                                    {
                                        grid.grid[x, posY + 1] = grid.grid[x, posY];
                                        grid.grid[x, posY + 1].SendMessage("SetMove", grid.locations[x, posY + 1]);
                                        grid.grid[x, posY] = null;
                                        grid.grid[x, posY + 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                        PushUpdate(transform.position, grid.locations[x, posY + 1]);
                                    }
                                    else
                                    {
                                        canPush = true;
                                        grid.grid[x, posY + 1] = gameObject;
                                        grid.grid[x, posY] = null;
                                        direction = 0;
                                    }
                                if (posY <= copyY && replace != null)
                                {
                                    grid.grid[x, posY] = replace;
                                    replace = null;
                                    grid.grid[x, posY].SendMessage("SetMove", grid.locations[x, posY]);
                                    grid.grid[x, posY].transform.position = grid.locations[x, posY];
                                    grid.grid[x, posY].SendMessage("Switch", 2);
                                }
                            }
                        }
                        direction = 0;
                        endPoint = grid.locations[x, (int)transform.position.z + 2];
                        if (finY > grid.rows)
                            endPoint = transform.position;
                        break;
                    // Push along -z: this mirrors the +z push, scanning down to index 1.
                    case 2:
                        endPoint = grid.locations[x, (int)transform.position.z];
                        finY = (int)transform.position.z + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[x, finY - 1];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                canPush = true;
                                othObj.SendMessage("PlaneHit", (object)0);
                                othObj.SendMessage("Grabbed", playerNum);
                                grid.grid[x, finY] = null;
                                othObj = gameObject;
                                direction = 0;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }

                        for (; finY >= 1; finY--)
                        {
                            othObj = grid.grid[x, finY];
                            if (othObj == null)
                            {
                                copyY = finY;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                lineBlocked = true;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    lineBlocked = true;
                                    break;
                                }
                        }

                        // Shifts occupants one cell toward -z, starting from the gap end.
                        for (; copyY <= transform.position.z + 1; copyY++)
                        {
                            if (lineBlocked)
                                break;

                            if (copyY > 1 && grid.grid[x, copyY - 1] == null)
                            {

                                if (grid.grid[x, copyY] != null)
                                {
                                    if (grid.grid[x, copyY].tag == "Player")
                                    {
                                        canPush = true;
                                        grid.grid[x, copyY - 1] = grid.grid[x, copyY];
                                        grid.grid[x, copyY] = null;
                                        direction = 0;
                                        break;
                                    }
                                    else
                                    {
                                        grid.grid[x, copyY - 1] = grid.grid[x, copyY];
                                        grid.grid[x, copyY - 1].SendMessage("SetMove", grid.locations[x, copyY - 1]);
                                        grid.grid[x, copyY] = null;
                                        grid.grid[x, copyY - 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                        PushUpdate(transform.position, grid.locations[x, copyY - 1]);
                                    }
                                }
                            }
                        }

                        if (finY < 1)
                            lineBlocked = true;

                        // Fallback for a blocked line: shift only the pushLevel nearest cells.
                        if (lineBlocked)
                        {
                            posY = (int)(transform.position.z + 1 - pushLevel);
                            if (posY <= 1)
                            {
                                endPoint = transform.position;
                                break;
                            }
                            while (posY <= transform.position.z + 1)
                            {
                                othObj = grid.grid[x, posY - 1];
                                if (othObj != null)
                                {
                                    if (othObj.tag == "CubeUnmovable")
                                    {
                                        endPoint = transform.position;
                                        break;
                                    }
                                    else if (othObj.tag == "CubeBad")
                                        if (ColorCheck(othObj) != 7)
                                        {
                                            endPoint = transform.position;
                                            break;
                                        }
                                }
                                if (posY > 1 && grid.grid[x, posY] != null)
                                {

                                    if (grid.grid[x, posY].tag == "Player")
                                    {
                                        canPush = true;
                                        grid.grid[x, posY - 1] = grid.grid[x, posY];
                                        grid.grid[x, posY] = replace;
                                        replace = null;
                                        grid.grid[x, posY].SendMessage("FastMove", grid.locations[x, y]);
                                        direction = 0;
                                        break;
                                    }
                                    else
                                    {
                                        if (replace == null)
                                            replace = grid.grid[x, posY - 1];
                                        replace.SendMessage("Switch", 3);
                                        grid.grid[x, posY - 1] = grid.grid[x, posY];
                                        grid.grid[x, posY - 1].SendMessage("SetMove", grid.locations[x, posY - 1]);
                                        grid.grid[x, posY] = null;
                                        grid.grid[x, posY - 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                        PushUpdate(transform.position, grid.locations[x, posY - 1]);
                                    }
                                }
                                posY++;
                            }
                        }
                        break;
                    // Sideways step (+x) with the block at -z. The block's row is index z.
                    case 3:
                        endPoint = grid.locations[x, (int)transform.position.z];
                        y = (int)transform.position.z;
                        finY = (int)transform.position.x + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[x, (int)transform.position.z];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }
                        if (grid.grid[finY, y] == null)
                        {
                            transform.rotation = Quaternion.Euler(0, 180, 0);
                            turnedTo = 3;
                            endPoint = transform.position;
                        }
                        else
                        {
                            for (; finY <= grid.cols; finY++)
                            {
                                othObj = grid.grid[finY, y];
                                if (othObj == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                else if (othObj.tag == "CubeUnmovable")
                                {
                                    endPoint = transform.position;
                                    return;
                                }
                                else if (othObj.tag == "CubeBad")
                                    if (ColorCheck(othObj) != 7)
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                            }
                            if (finY > grid.cols)
                                endPoint = transform.position;
                            else
                                for (; copyY >= transform.position.x + 1; copyY--)
                                {
                                    if (copyY < grid.cols && grid.grid[copyY + 1, y] == null)
                                    {
                                        othObj = grid.grid[copyY, y];

                                        if (othObj != null)
                                        {
                                            if (othObj.tag == "CubeUnmovable")
                                            {
                                                endPoint = transform.position;
                                                return;
                                            }
                                            else if (othObj.tag == "CubeBad")
                                                if (ColorCheck(othObj) != 7)
                                                {
                                                    endPoint = transform.position;
                                                    return;
                                                }
                                            grid.grid[copyY + 1, y] = grid.grid[copyY, y];
                                            grid.grid[copyY + 1, y].SendMessage("SetMove", grid.locations[copyY + 1, y]);
                                            grid.grid[copyY, y] = null;
                                            grid.grid[copyY + 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[copyY + 1, y]);
                                        }

                                        if (grid.grid[copyY, y + 1] != null)
                                            if (grid.grid[copyY, y + 1].CompareTag("Player"))
                                            {
                                                canPush = true;
                                                grid.grid[x, (int)transform.position.z] = gameObject;
                                                endPoint = grid.locations[x, (int)transform.position.z];
                                                grid.grid[x, (int)transform.position.z + 1] = null;
                                                direction = 0;
                                                transform.rotation = Quaternion.Euler(0, 180, 0);
                                                turnedTo = 3;
                                                break;
                                            }
                                    }
                                }
                            if (finY < 1)
                                endPoint = transform.position;
                        }
                        break;
                    // Sideways step (-x) with the block at -z.
                    case 4:
                        endPoint = grid.locations[x, (int)transform.position.z];
                        y = (int)transform.position.z;
                        finY = (int)transform.position.x + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[x, (int)transform.position.z];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }
                        if (grid.grid[finY, y] == null)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 0);
                            turnedTo = 4;
                            endPoint = transform.position;
                        }
                        else
                        {
                            for (; finY >= 1; finY--)
                            {
                                othObj = grid.grid[finY, y];
                                if (othObj == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                else if (othObj.tag == "CubeUnmovable")
                                {
                                    endPoint = transform.position;
                                    return;
                                }
                                else if (othObj.tag == "CubeBad")
                                    if (ColorCheck(othObj) != 7)
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                            }
                            if (finY < 1)
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else
                                for (; copyY <= transform.position.x + 1; copyY++)
                                {
                                    if (copyY > 1 && grid.grid[copyY - 1, y] == null)
                                    {
                                        othObj = grid.grid[copyY, y];
                                        if (othObj != null)
                                        {
                                            if (othObj.tag == "CubeUnmovable")
                                            {
                                                endPoint = transform.position;
                                                return;
                                            }
                                            else if (othObj.tag == "CubeBad")
                                                if (ColorCheck(othObj) != 7)
                                                {
                                                    endPoint = transform.position;
                                                    return;
                                                }
                                            grid.grid[copyY - 1, y] = grid.grid[copyY, y];
                                            grid.grid[copyY - 1, y].SendMessage("SetMove", grid.locations[copyY - 1, y]);
                                            grid.grid[copyY, y] = null;
                                            grid.grid[copyY - 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[copyY - 1, y]);
                                        }

                                        if (grid.grid[copyY, y + 1] != null)
                                            if (grid.grid[copyY, y + 1].CompareTag("Player"))
                                            {
                                                canPush = true;
                                                grid.grid[x, (int)transform.position.z] = gameObject;
                                                endPoint = grid.locations[x, (int)transform.position.z];
                                                grid.grid[x, (int)transform.position.z + 1] = null;
                                                direction = 0;
                                                transform.rotation = Quaternion.Euler(0, 0, 0);
                                                turnedTo = 4;
                                                break;
                                            }
                                    }
                                }
                            if (finY > grid.cols)
                                endPoint = transform.position;
                        }
                        break;
                }
                break;
            // Grab on the +x side.
            case 3:
                //...x axis go right.
                switch (direction)
                {
                    // Sideways step (+z) with the block at +x. Here x is reassigned to the block's
                    // column (x + 2), and the scan runs along z.
                    case 1:
                        endPoint = grid.locations[(int)transform.position.x + 2, y];
                        x = (int)transform.position.x + 2;
                        finY = (int)transform.position.z + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[(int)transform.position.x + 2, y];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }

                        if (grid.grid[x, finY] == null)
                        {
                            transform.rotation = Quaternion.Euler(0, 90, 0);
                            turnedTo = 1;
                            endPoint = transform.position;
                        }
                        else
                        {
                            for (; finY <= grid.rows; finY++)
                            {
                                othObj = grid.grid[x, finY];
                                if (othObj == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                else if (othObj.tag == "CubeUnmovable")
                                {
                                    endPoint = transform.position;
                                    return;
                                }
                                else if (othObj.tag == "CubeBad")
                                    if (ColorCheck(othObj) != 7)
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                            }
                            if (finY > grid.rows)
                                endPoint = transform.position;
                            else
                                for (; copyY >= transform.position.z + 1; copyY--)
                                {
                                    if (copyY < grid.rows && grid.grid[x, copyY + 1] == null)
                                    {
                                        othObj = grid.grid[x, copyY];

                                        if (othObj != null)
                                        {
                                            if (othObj.tag == "CubeUnmovable")
                                            {
                                                endPoint = transform.position;
                                                return;
                                            }
                                            else if (othObj.tag == "CubeBad")
                                                if (ColorCheck(othObj) != 7)
                                                {
                                                    endPoint = transform.position;
                                                    return;
                                                }
                                            grid.grid[x, copyY + 1] = grid.grid[x, copyY];
                                            grid.grid[x, copyY + 1].SendMessage("SetMove", grid.locations[x, copyY + 1]);
                                            grid.grid[x, copyY] = null;
                                            grid.grid[x, copyY + 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[x, copyY + 1]);
                                        }

                                        // When the sweep reaches the row next to the hero, the
                                        // hero takes the block's cell.
                                        if (grid.grid[x - 1, copyY] != null)
                                            if (grid.grid[x - 1, copyY].CompareTag("Player"))
                                            {
                                                canPush = true;
                                                grid.grid[(int)transform.position.x + 2, y] = gameObject;
                                                endPoint = grid.locations[(int)transform.position.x + 2, y];
                                                grid.grid[(int)transform.position.x + 1, y] = null;
                                                direction = 0;
                                                transform.rotation = Quaternion.Euler(0, 90, 0);
                                                turnedTo = 1;
                                                break;
                                            }
                                    }
                                }
                            if (finY > grid.rows)
                                endPoint = transform.position;
                        }
                        break;
                    // Sideways step (-z) with the block at +x.
                    case 2:
                        endPoint = grid.locations[(int)transform.position.x + 2, y];
                        x = (int)transform.position.x + 2;
                        finY = (int)transform.position.z + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[(int)transform.position.x + 2, y];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }

                        if (grid.grid[x, finY] == null)
                        {
                            transform.rotation = Quaternion.Euler(0, -90, 0);
                            turnedTo = 2;
                            endPoint = transform.position;
                        }
                        else
                        {
                            for (; finY >= 1; finY--)
                            {
                                othObj = grid.grid[x, finY];
                                if (othObj == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                else if (othObj.tag == "CubeUnmovable")
                                {
                                    endPoint = transform.position;
                                    return;
                                }
                                else if (othObj.tag == "CubeBad")
                                    if (ColorCheck(othObj) != 7)
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                            }
                            if (finY < 1)
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else
                                for (; copyY <= transform.position.z + 1; copyY++)
                                {
                                    if (copyY > 1 && grid.grid[x, copyY - 1] == null)
                                    {
                                        othObj = grid.grid[x, copyY];
                                        if (othObj != null)
                                        {
                                            if (othObj.tag == "CubeUnmovable")
                                            {
                                                endPoint = transform.position;
                                                return;
                                            }
                                            else if (othObj.tag == "CubeBad")
                                                if (ColorCheck(othObj) != 7)
                                                {
                                                    endPoint = transform.position;
                                                    return;
                                                }

                                            grid.grid[x, copyY - 1] = grid.grid[x, copyY];
                                            grid.grid[x, copyY - 1].SendMessage("SetMove", grid.locations[x, copyY - 1]);
                                            grid.grid[x, copyY] = null;
                                            grid.grid[x, copyY - 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[x, copyY - 1]);
                                        }

                                        if (grid.grid[x - 1, copyY] != null)
                                            if (grid.grid[x - 1, copyY].CompareTag("Player"))
                                            {
                                                canPush = true;
                                                grid.grid[(int)transform.position.x + 2, y] = gameObject;
                                                endPoint = grid.locations[(int)transform.position.x + 2, y];
                                                grid.grid[(int)transform.position.x + 1, y] = null;
                                                direction = 0;
                                                transform.rotation = Quaternion.Euler(0, -90, 0);
                                                turnedTo = 2;
                                                break;
                                            }
                                    }
                                }
                            if (finY < 1)
                                endPoint = transform.position;
                        }
                        break;
                    // Push along +x: finY walks across the columns. This mirrors the +z push.
                    case 3:
                        endPoint = grid.locations[(int)transform.position.x + 2, y];
                        finY = (int)transform.position.x + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        // A gem directly beyond the hero's cell is collected instead of pushed.
                        othObj = grid.grid[finY + 1, y];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                canPush = true;
                                othObj.SendMessage("PlaneHit", (object)0);
                                othObj.SendMessage("Grabbed", playerNum);
                                grid.grid[finY, y] = null;
                                othObj = gameObject;
                                direction = 0;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }

                        for (; finY <= grid.cols; finY++)
                        {
                            othObj = grid.grid[finY, y];
                            if (othObj == null)
                            {
                                copyY = finY;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                lineBlocked = true;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    lineBlocked = true;
                                    break;
                                }
                        }

                        for (; copyY >= transform.position.x + 1; copyY--)
                        {
                            if (lineBlocked)
                                break;

                            if (copyY < grid.cols && grid.grid[copyY + 1, y] == null)
                            {

                                if (grid.grid[copyY, y] != null)
                                {
                                    if (grid.grid[copyY, y].tag == "Player")
                                    {
                                        canPush = true;
                                        grid.grid[copyY + 1, y] = grid.grid[copyY, y];
                                        grid.grid[copyY, y] = null;
                                        direction = 0;
                                        break;
                                    }
                                    else
                                    {
                                        grid.grid[copyY + 1, y] = grid.grid[copyY, y];
                                        grid.grid[copyY + 1, y].SendMessage("SetMove", grid.locations[copyY + 1, y]);
                                        grid.grid[copyY, y] = null;
                                        grid.grid[copyY + 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                        PushUpdate(transform.position, grid.locations[copyY + 1, y]);
                                    }
                                }
                            }
                        }

                        if (finY > grid.cols)
                            lineBlocked = true;

                        // Fallback for a blocked line: shift only pushLevel cells, starting from
                        // the far end.
                        if (lineBlocked)
                        {
                            posY = (int)(transform.position.x + 1 + pushLevel);
                            if (posY >= grid.cols)
                            {
                                endPoint = transform.position;
                                break;
                            }
                            while (posY >= transform.position.x + 1)
                            {
                                othObj = grid.grid[posY + 1, y];
                                if (othObj != null)
                                {
                                    if (othObj.tag == "CubeUnmovable")
                                    {
                                        endPoint = transform.position;
                                        break;
                                    }
                                    else if (othObj.tag == "CubeBad")
                                        if (ColorCheck(othObj) != 7)
                                        {
                                            endPoint = transform.position;
                                            break;
                                        }
                                }
                                if (posY < grid.cols && grid.grid[posY, y] != null)
                                {

                                    if (grid.grid[posY, y].tag == "Player")
                                    {
                                        canPush = true;
                                        grid.grid[posY + 1, y] = grid.grid[posY, y];
                                        grid.grid[posY, y] = replace;
                                        replace = null;
                                        grid.grid[posY, y].SendMessage("FastMove", grid.locations[x, y]);
                                        direction = 0;
                                        break;
                                    }
                                    else
                                    {
                                        if (replace == null)
                                            replace = grid.grid[posY + 1, y];
                                        replace.SendMessage("Switch", 1);
                                        grid.grid[posY + 1, y] = grid.grid[posY, y];
                                        grid.grid[posY + 1, y].SendMessage("SetMove", grid.locations[posY + 1, y]);
                                        grid.grid[posY, y] = null;
                                        grid.grid[posY + 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                        PushUpdate(transform.position, grid.locations[posY + 1, y]);
                                    }
                                }
                                posY--;
                            }
                        }
                        break;
                    // Pull along -x with the block at +x. This mirrors the -z pull, but across
                    // columns.
                    case 4:
                        endPoint = grid.locations[(int)transform.position.x, y];
                        finY = (int)transform.position.x + 1;
                        backY = (int)transform.position.x + 1 + pushLevel;
                        posY = (int)transform.position.x + 1;
                        animation.CrossFade(animPull.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(2, 2, .9f); break;
                            case 2: audioMgr.CharacterKane(2, 2, .9f); break;
                            case 3: audioMgr.CharacterLono(2, 2, .9f); break;
                        }
                        //Start of the array
                        if (finY <= 1 || finY >= grid.cols)
                        {
                            push = false;
                            endPoint = transform.position;
                            break;
                        }
                        for (; finY <= grid.cols + 1; finY++)
                        {
                            if (finY < grid.cols + 1 && grid.grid[finY + 1, y] == null)
                            {
                                copyY = finY;
                                break;
                            }
                            copyY = grid.cols;
                        }
                        if (copyY > backY)
                            copyY = backY;
                        for (; posY <= copyY; posY++)
                        {
                            if (posY <= grid.cols + 1)
                            {
                                if (grid.grid[posY + 1, y] != null && grid.grid[posY, y].tag == "Player")
                                {
                                    othObj = grid.grid[posY + 1, y];
                                    if (othObj.tag == "CubeUnmovable")
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                                    else if (othObj.tag == "CubeBad")
                                        if (ColorCheck(othObj) != 7)
                                        {
                                            endPoint = transform.position;
                                            return;
                                        }
                                }
                                if (grid.grid[posY - 1, y] == gameObject)
                                    grid.grid[posY - 1, y] = null;
                                if (grid.grid[posY - 1, y] != null)
                                {
                                    replace = grid.grid[posY - 1, y];
                                    if (replace.tag == "Gem")
                                    {
                                        canPush = true;
                                        replace.SendMessage("PlaneHit", (object)0);
                                        replace.SendMessage("Grabbed", playerNum);
                                        replace = null;
                                        direction = 0;
                                    }
                                    else if (replace.tag == "CubeUnmovable")
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                                    else if (replace.tag == "CubeBad")
                                        if (ColorCheck(replace) != 7)
                                        {
                                            endPoint = transform.position;
                                            return;
                                        }
                                }
                                if (grid.grid[posY, y] != null)
                                    if (!grid.grid[posY, y].CompareTag("Player"))
                                    {
                                        grid.grid[posY - 1, y] = grid.grid[posY, y];
                                        grid.grid[posY - 1, y].SendMessage("SetMove", grid.locations[posY - 1, y]);
                                        grid.grid[posY, y] = null;
                                        grid.grid[posY - 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                        PushUpdate(transform.position, grid.locations[posY - 1, y]);
                                    }
                                    else
                                    {
                                        canPush = true;
                                        grid.grid[posY - 1, y] = gameObject;
                                        grid.grid[posY, y] = null;
                                        direction = 0;
                                    }
                                if (posY >= copyY && replace != null)
                                {
                                    grid.grid[posY, y] = replace;
                                    replace = null;
                                    grid.grid[posY, y].SendMessage("SetMove", grid.locations[posY, y]);
                                    grid.grid[posY, y].transform.position = grid.locations[posY, y];
                                    grid.grid[posY, y].SendMessage("Switch", 4);
                                }
                            }
                        }
                        direction = 0;
                        endPoint = grid.locations[(int)transform.position.x, y];
                        if (finY < 1)
                            endPoint = transform.position;
                        break;
                }
                break;
            // Grab on the -x side.
            case 4:
                switch (direction)
                {
                    // Sideways step (+z) with the block at -x. x is reassigned to the block's
                    // column.
                    case 1:
                        endPoint = grid.locations[(int)transform.position.x, y];
                        x = (int)transform.position.x;
                        finY = (int)transform.position.z + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[(int)transform.position.x, y];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }

                        if (grid.grid[x, finY] == null)
                        {
                            transform.rotation = Quaternion.Euler(0, 90, 0);
                            turnedTo = 1;
                            endPoint = transform.position;
                        }
                        else
                        {
                            for (; finY <= grid.rows; finY++)
                            {
                                othObj = grid.grid[x, finY];
                                if (othObj == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                else if (othObj.tag == "CubeUnmovable")
                                {
                                    endPoint = transform.position;
                                    return;
                                }
                                else if (othObj.tag == "CubeBad")
                                    if (ColorCheck(othObj) != 7)
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                            }
                            if (finY > grid.rows)
                                endPoint = transform.position;
                            else
                                for (; copyY >= transform.position.z + 1; copyY--)
                                {
                                    if (copyY < grid.rows && grid.grid[x, copyY + 1] == null)
                                    {
                                        othObj = grid.grid[x, copyY];
                                        if (othObj != null)
                                        {
                                            if (othObj.tag == "CubeUnmovable")
                                            {
                                                endPoint = transform.position;
                                                return;
                                            }
                                            else if (othObj.tag == "CubeBad")
                                                if (ColorCheck(othObj) != 7)
                                                {
                                                    endPoint = transform.position;
                                                    return;
                                                }
                                            grid.grid[x, copyY + 1] = grid.grid[x, copyY];
                                            grid.grid[x, copyY + 1].SendMessage("SetMove", grid.locations[x, copyY + 1]);
                                            grid.grid[x, copyY] = null;
                                            grid.grid[x, copyY + 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[x, copyY + 1]);
                                        }

                                        if (grid.grid[x + 1, copyY] != null)
                                            if (grid.grid[x + 1, copyY].CompareTag("Player"))
                                            {
                                                canPush = true;
                                                grid.grid[(int)transform.position.x, y] = gameObject;
                                                endPoint = grid.locations[(int)transform.position.x, y];
                                                grid.grid[(int)transform.position.x + 1, y] = null;
                                                direction = 0;
                                                transform.rotation = Quaternion.Euler(0, 90, 0);
                                                turnedTo = 1;
                                                break;
                                            }
                                    }
                                }
                            if (finY > grid.rows)
                                endPoint = transform.position;
                        }
                        break;
                    // Sideways step (-z) with the block at -x.
                    case 2:
                        endPoint = grid.locations[(int)transform.position.x, y];
                        x = (int)transform.position.x;
                        finY = (int)(gameObject.transform.position.z + 1);
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, 0.9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, 0.9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, 0.9f); break;
                        }
                        othObj = grid.grid[(int)transform.position.x, y];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }

                        if (grid.grid[x, finY] == null)
                        {
                            transform.rotation = Quaternion.Euler(0, -90, 0);
                            turnedTo = 2;
                            endPoint = transform.position;
                        }
                        else
                        {
                            for (; finY >= 1; finY--)
                            {
                                othObj = grid.grid[x, finY];
                                if (othObj == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                else if (othObj.tag == "CubeUnmovable")
                                {
                                    endPoint = transform.position;
                                    return;
                                }
                                else if (othObj.tag == "CubeBad")
                                    if (ColorCheck(othObj) != 7)
                                    {
                                        endPoint = transform.position;
                                        return;
                                    }
                            }
                            if (finY < 1)
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else
                                for (; copyY <= transform.position.z + 1; copyY++)
                                {
                                    if (copyY > 1 && grid.grid[x, copyY - 1] == null)
                                    {

                                        othObj = grid.grid[x, copyY];
                                        if (othObj != null)
                                        {
                                            grid.grid[x, copyY - 1] = grid.grid[x, copyY];
                                            grid.grid[x, copyY - 1].SendMessage("SetMove", grid.locations[x, copyY - 1]);
                                            grid.grid[x, copyY] = null;
                                            grid.grid[x, copyY - 1].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[x, copyY - 1]);
                                        }

                                        if (grid.grid[x + 1, copyY] != null)
                                            if (grid.grid[x + 1, copyY].CompareTag("Player"))
                                            {
                                                canPush = true;
                                                grid.grid[(int)transform.position.x, y] = gameObject;
                                                endPoint = grid.locations[(int)transform.position.x, y];
                                                grid.grid[(int)transform.position.x + 1, y] = null;
                                                direction = 0;
                                                transform.rotation = Quaternion.Euler(0, -90, 0);
                                                turnedTo = 2;
                                                break;
                                            }
                                    }
                                }
                            if (finY < 1)
                                endPoint = transform.position;
                        }
                        break;
                    // Pull along +x with the block at -x. The chain reaches at most pushLevel
                    // columns back (tempY).
                    case 3:
                        endPoint = grid.locations[(int)transform.position.x + 2, y];
                        finY = (int)transform.position.x + 1;
                        tempY = (int)transform.position.x + 1 - pushLevel;
                        posY = (int)transform.position.x + 1;
                        animation.CrossFade(animPull.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(2, 2, .9f); break;
                            case 2: audioMgr.CharacterKane(2, 2, .9f); break;
                            case 3: audioMgr.CharacterLono(2, 2, .9f); break;
                        }
                        //Start of the array
                        if (finY <= 1 || finY >= grid.cols)
                        {
                            push = false;
                            endPoint = transform.position;
                        }
                        else
                        {
                            for (; finY >= 1; finY--)
                            {
                                if (finY > 0 && grid.grid[finY - 1, y] == null)
                                {
                                    copyY = finY;
                                    break;
                                }
                                copyY = 1;
                            }
                            if (copyY < tempY)
                                copyY = tempY;
                            for (; posY >= copyY; posY--)
                            {
                                if (posY >= 1)
                                {
                                    if (grid.grid[posY - 1, y] != null && grid.grid[posY, y].tag == "Player")
                                    {
                                        othObj = grid.grid[posY - 1, y];
                                        if (othObj.tag == "CubeUnmovable")
                                        {
                                            endPoint = transform.position;
                                            return;
                                        }
                                        else if (othObj.tag == "CubeBad")
                                            if (ColorCheck(othObj) != 7)
                                            {
                                                endPoint = transform.position;
                                                return;
                                            }
                                    }
                                    if (grid.grid[posY + 1, y] == gameObject)
                                        grid.grid[posY + 1, y] = null;
                                    if (grid.grid[posY + 1, y] != null)
                                    {
                                        replace = grid.grid[posY + 1, y];
                                        if (replace.tag == "Gem")
                                        {
                                            canPush = true;
                                            replace.SendMessage("PlaneHit", (object)0);
                                            replace.SendMessage("Grabbed", playerNum);
                                            replace = null;
                                            direction = 0;
                                        }
                                        else if (replace.tag == "CubeUnmovable")
                                        {
                                            endPoint = transform.position;
                                            return;
                                        }
                                        else if (replace.tag == "CubeBad")
                                            if (ColorCheck(replace) != 7)
                                            {
                                                endPoint = transform.position;
                                                return;
                                            }
                                    }
                                    if (grid.grid[posY, y] != null)
                                        if (!grid.grid[posY, y].CompareTag("Player"))
                                        {
                                            grid.grid[posY + 1, y] = grid.grid[posY, y];
                                            grid.grid[posY + 1, y].SendMessage("SetMove", grid.locations[posY + 1, y]);
                                            grid.grid[posY, y] = null;
                                            grid.grid[posY + 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                            PushUpdate(transform.position, grid.locations[posY + 1, y]);
                                        }
                                        else
                                        {
                                            canPush = true;
                                            grid.grid[posY + 1, y] = gameObject;
                                            grid.grid[posY, y] = null;
                                            direction = 0;
                                        }
                                    if (posY <= copyY && replace != null)
                                    {
                                        grid.grid[posY, y] = replace;
                                        replace = null;
                                        grid.grid[posY, y].SendMessage("SetMove", grid.locations[posY, y]);
                                        grid.grid[posY, y].transform.position = grid.locations[posY, y];
                                        grid.grid[posY, y].SendMessage("Switch", 1);
                                    }
                                }
                            }
                            direction = 0;
                            endPoint = grid.locations[(int)transform.position.x + 2, y];
                            if (finY > grid.cols)
                                endPoint = transform.position;
                        }
                        break;
                    // Push along -x. It mirrors the -z push, but across columns.
                    case 4:
                        endPoint = grid.locations[(int)transform.position.x, y];
                        finY = (int)transform.position.x + 1;
                        animation.CrossFade(animPush.name);
                        switch (playerNum)
                        {
                            case 1: audioMgr.CharacterKu(1, 1, .9f); break;
                            case 2: audioMgr.CharacterKane(1, 1, .9f); break;
                            case 3: audioMgr.CharacterLono(1, 1, .9f); break;
                        }
                        othObj = grid.grid[finY - 1, y];
                        if (othObj == gameObject)
                            othObj = null;
                        if (othObj != null)
                        {
                            if (othObj.tag == "Gem")
                            {
                                canPush = true;
                                othObj.SendMessage("PlaneHit", (object)0);
                                othObj.SendMessage("Grabbed", playerNum);
                                grid.grid[finY, y] = null;
                                othObj = gameObject;
                                direction = 0;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                endPoint = transform.position;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    endPoint = transform.position;
                                    break;
                                }
                        }

                        for (; finY >= 1; finY--)
                        {
                            othObj = grid.grid[finY, y];
                            if (othObj == null)
                            {
                                // Unlike the other pushes, copyY starts one column past the gap.
                                copyY = finY + 1;
                                break;
                            }
                            else if (othObj.tag == "CubeUnmovable")
                            {
                                lineBlocked = true;
                                break;
                            }
                            else if (othObj.tag == "CubeBad")
                                if (ColorCheck(othObj) != 7)
                                {
                                    lineBlocked = true;
                                    break;
                                }
                        }

                        for (; copyY <= transform.position.x + 1; copyY++)
                        {
                            if (lineBlocked)
                                break;

                            if (copyY > 1 && grid.grid[copyY - 1, y] == null)
                            {

                                if (grid.grid[copyY, y] != null)
                                {
                                    if (grid.grid[copyY, y].tag == "Player")
                                    {
                                        canPush = true;
                                        grid.grid[copyY - 1, y] = grid.grid[copyY, y];
                                        grid.grid[copyY, y] = null;
                                        direction = 0;
                                        break;
                                    }
                                    else
                                    {
                                        grid.grid[copyY - 1, y] = grid.grid[copyY, y];
                                        grid.grid[copyY - 1, y].SendMessage("SetMove", grid.locations[copyY - 1, y]);
                                        grid.grid[copyY, y] = null;
                                        grid.grid[copyY - 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                        PushUpdate(transform.position, grid.locations[copyY - 1, y]);
                                    }
                                }
                            }
                        }

                        if (finY < 1)
                            lineBlocked = true;

                        // Fallback for a blocked line: shift only pushLevel cells.
                        if (lineBlocked)
                        {
                            posY = (int)(transform.position.x + 1 - pushLevel);
                            if (posY <= 1)
                            {
                                endPoint = transform.position;
                                break;
                            }
                            while (posY <= transform.position.x + 1)
                            {
                                othObj = grid.grid[posY - 1, y];
                                if (othObj != null)
                                {
                                    if (othObj.tag == "CubeUnmovable")
                                    {
                                        endPoint = transform.position;
                                        break;
                                    }
                                    else if (othObj.tag == "CubeBad")
                                        if (ColorCheck(othObj) != 7)
                                        {
                                            endPoint = transform.position;
                                            break;
                                        }
                                }
                                if (posY > 1 && grid.grid[posY, y] != null)
                                {

                                    if (grid.grid[posY, y].tag == "Player")
                                    {
                                        canPush = true;
                                        grid.grid[posY - 1, y] = grid.grid[posY, y];
                                        grid.grid[posY, y] = replace;
                                        replace = null;
                                        grid.grid[posY, y].SendMessage("FastMove", grid.locations[x, y]);
                                        direction = 0;
                                        break;
                                    }
                                    else
                                    {
                                        if (replace == null)
                                            replace = grid.grid[posY - 1, y];
                                        replace.SendMessage("Switch", 4);
                                        grid.grid[posY - 1, y] = grid.grid[posY, y];
                                        grid.grid[posY - 1, y].SendMessage("SetMove", grid.locations[posY - 1, y]);
                                        grid.grid[posY, y] = null;
                                        grid.grid[posY - 1, y].SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
                                        PushUpdate(transform.position, grid.locations[posY - 1, y]);
                                    }
                                }
                                posY++;
                            }
                        }
                        break;

                }
                break;
        }
    }

    /// <summary>
    /// Sends "Pushed" to the four neighbours of both cells passed in. The cells are given in world
    /// coordinates and converted with +1. Callers pass the hero's position and the cell a block
    /// moved into.
    /// </summary>
    public virtual void PushUpdate(Vector3 spotN, Vector3 spotO)
    {
        //New positions
        int x = (int)(spotN.x + 1);
        int y = (int)(spotN.z + 1);
        GameObject front = grid.grid[x, y + 1];
        GameObject back = grid.grid[x, y - 1];
        GameObject right = grid.grid[x + 1, y];
        GameObject left = grid.grid[x - 1, y];
        //Past positions
        int oX = (int)(spotO.x + 1);
        int oY = (int)(spotO.z + 1);
        GameObject fFront = grid.grid[oX, oY + 1];
        GameObject fBack = grid.grid[oX, oY - 1];
        GameObject fRight = grid.grid[oX + 1, oY];
        GameObject fLeft = grid.grid[oX - 1, oY];
        if (front != null)
            front.SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
        if (fFront != null)
            fFront.SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
        if (back != null)
            back.SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
        if (fBack != null)
            fBack.SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
        if (right != null)
            right.SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
        if (fRight != null)
            fRight.SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
        if (left != null)
            left.SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
        if (fLeft != null)
            fLeft.SendMessage("Pushed", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The bomb button acts only while standing still. With charges and no recharge timer, a charge
    /// is spent only if Bomb() hit something. In recharge mode, bombs are free and the time of use
    /// is stored.
    /// </summary>
    public virtual void Fire1()
    {
        if (transform.position == endPoint)
        {
            if (grid.bombCount > 0 && bombTimerActive == false)
            {
                joystick.ResetJoystick();
                Fire2Off();
                Bomb();
                if (boom == true)
                    grid.bombCount--;
                // The grid's countdown flag is cleared on every bomb attempt that had a charge
                // available, even a miss.
                grid.countDown = false;
            }
            if (bombTimerActive == true)
            {
                joystick.ResetJoystick();
                Fire2Off();
                Bomb();
                bombUseTime = Time.time;
            }
        }
    }

    public virtual void Fire2On()
    {
        grabActive = true;
    }

    public virtual void Fire2Off()
    {
        grabActive = false;
    }

    /// <summary>
    /// Message receiver: sets a new target and allows motion toward it at once. Used when something
    /// else moves the hero.
    /// </summary>
    public virtual void SetMove(Vector3 spot)
    {
        endPoint = spot;
        canPush = true;
    }

    /// <summary>
    /// Loss pose: faces -z, stops joystick input, then plays the voice line 0.3 s after the music
    /// cue.
    /// </summary>
    public virtual IEnumerator Lose()
    {
        transform.rotation = Quaternion.Euler(0, -90, 0);
        turnedTo = 2;
        animation.CrossFade(animLoss1.name);
        joystick.ResetJoystick();
        audioMgr.StartCoroutine(audioMgr.MusicLead(4, 5, .3f));
        yield return new WaitForSeconds(.3f);
        switch(playerNum)
        {
            case 1: audioMgr.CharacterKu(10, 11,.9f); break;
            case 2: audioMgr.CharacterKane(10, 11, .9f); break;
            case 3: audioMgr.CharacterLono(10,11, .9f); break;
        }
    }

    /// <summary>
    /// Victory pose. It follows the same sequence as Lose, with the win clips.
    /// </summary>
    public virtual IEnumerator Victory()
    {
        transform.rotation = Quaternion.Euler(0, -90, 0);
        turnedTo = 2;
        animation.CrossFade(animWin1.name);
        joystick.ResetJoystick();
        audioMgr.StartCoroutine(audioMgr.MusicLead(3, 5, .3f));
        yield return new WaitForSeconds(.3f);
        switch (playerNum)
        {
            case 1: audioMgr.CharacterKu(8, 9, .9f); break;
            case 2: audioMgr.CharacterKane(8, 9, .9f); break;
            case 3: audioMgr.CharacterLono(8, 9, .9f); break;
        }
    }

    /// <summary>
    /// Swaps to the ku hero at this position: the other object is enabled, this one is disabled,
    /// and the touch handler retargets. Does nothing when this already is ku.
    /// </summary>
    public virtual void Ku()
    {
        if (this.gameObject != ku)
        {
            Vector3 temp = transform.position;
            ku.SetActiveRecursively(true);
            this.gameObject.SetActiveRecursively(false);
            ku.transform.position = temp;
            touchControl.ChangePlayer(ku);
        }
    }

    public virtual void Kane()
    {
        if (this.gameObject != kane)
        {
            Vector3 temp = transform.position;
            kane.SetActiveRecursively(true);
            this.gameObject.SetActiveRecursively(false);
            kane.transform.position = temp;
            touchControl.ChangePlayer(kane);
        }
    }

    public virtual void Lono()
    {
        if (this.gameObject != lono)
        {
            Vector3 temp = transform.position;
            lono.SetActiveRecursively(true);
            this.gameObject.SetActiveRecursively(false);
            lono.transform.position = temp;
            touchControl.ChangePlayer(lono);
        }
    }

    /// <summary>
    /// Message receiver that sets the hero number. Instances that are not the chosen hero
    /// deactivate themselves. The script is then disabled, which stops Update until something
    /// enables it again.
    /// </summary>
    public virtual void Tiki(int tiki)
    {
        playerNum = tiki;
        switch(playerNum)
        {
            case 1:
                if(this.gameObject != ku)
                    this.gameObject.SetActiveRecursively(false);
                break;
            case 2:
                if (this.gameObject != kane)
                    this.gameObject.SetActiveRecursively(false);
                break;
            case 3: 
                if(this.gameObject != lono)
                    this.gameObject.SetActiveRecursively(false);
                break;
            default:
                break;
        }
        animation.CrossFade(animIdle.name);
        enabled = false;
    }

    //Abilities
    //Bomb in Line
    public virtual void BombInLine()
    {
        if (this.gameObject != lono)
        {
            switch (abilityMana1)
            {
                case 0: if (grid.mana1 >= 100)if (BombInLineGuts()){grid.mana1 -= 100; touchControl.GemGrabbed();} break;
                case 1: if (grid.mana1 >= 85)if (BombInLineGuts()){grid.mana1 -= 85; touchControl.GemGrabbed();} break;
                case 2: if (grid.mana1 >= 85)if (BombInLineGuts()){grid.mana1 -= 85; touchControl.GemGrabbed();} break;
                case 3: if (grid.mana1 >= 70)if (BombInLineGuts()){grid.mana1 -= 70; touchControl.GemGrabbed();} break;
                case 4: if (grid.mana1 >= 70)if (BombInLineGuts()){grid.mana1 -= 70; touchControl.GemGrabbed();} break;
                case 5: if (grid.mana1 >= 55)if (BombInLineGuts()){grid.mana1 -= 55; touchControl.GemGrabbed();} break;
                case 6: if (grid.mana1 >= 50)if (BombInLineGuts()){grid.mana1 -= 50; touchControl.GemGrabbed();} break;
                default: break;
            }
        }
    }

    /// <summary>
    /// Sends "Boom" along the facing line. Levels 1–3 reach 3, 4 and 5 cells ahead; level 4 adds
    /// one cell behind; level 5 adds a sixth cell ahead; level 6 adds a second cell behind. Cells
    /// tagged CubeBad are skipped.
    /// </summary>
    public virtual bool BombInLineGuts()
    {
        int x = (int)(this.gameObject.transform.position.x + 1);
        int y = (int)(this.gameObject.transform.position.z + 1);
        GameObject front = grid.grid[x, y + 1];
        GameObject left = grid.grid[x - 1, y];
        GameObject right = grid.grid[x + 1, y];
        GameObject back = grid.grid[x, y - 1];
        bool boomIn = false;
        Quaternion rota = this.gameObject.transform.rotation;
        if (rota == Quaternion.Euler(0, 0, 0))
        {
            if (abilityLevel1 >= 1)
            {
                // Each guard checks the index bound before reading the next cell. Each step both
                // fires at the current cell and fetches the one beyond it.
                if (x > 1)
                {
                    if (left != null)
                        if (!left.CompareTag("CubeBad"))
                        {
                            left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    left = grid.grid[x - 2, y];
                }
                if (x > 2)
                {
                    if (left != null)
                        if (!left.CompareTag("CubeBad"))
                        {
                            left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    left = grid.grid[x - 3, y];

                }
                if (x > 3)
                {

                    if (left != null)
                        if (!left.CompareTag("CubeBad"))
                        {
                            left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    left = grid.grid[x - 4, y];
                }
            }
            if (abilityLevel1 >= 2)
            {
                if (x > 4)
                {

                    if (left != null)
                        if (!left.CompareTag("CubeBad"))
                        {
                            left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    left = grid.grid[x - 5, y];
                }
            }
            if (abilityLevel1 >= 3)
            {
                if (x > 5)
                {

                    if (left != null)
                        if (!left.CompareTag("CubeBad"))
                        {
                            left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    left = grid.grid[x - 6, y];
                }
            }
            if (abilityLevel1 >= 4)
            {
                // The bounds here are fixed numbers (10, 9 and so on) rather than grid.cols or
                // grid.rows, which ties this ability to a 10-cell board.
                if (x < 10)
                {

                    if (right != null)
                        if (!right.CompareTag("CubeBad"))
                        {
                            right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    right = grid.grid[x + 2, y];
                }
            }
            if (abilityLevel1 >= 5)
            {
                if (x > 6)
                {

                    if (left != null)
                        if (!left.CompareTag("CubeBad"))
                        {
                            left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
                }
            }
            if (abilityLevel1 >= 6)
            {
                if (x < 9)
                {

                    if (right != null)
                        if (!right.CompareTag("CubeBad"))
                        {
                            right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
                }
            }
        }
        else if (rota == Quaternion.Euler(0, 90, 0))
        {
            if (abilityLevel1 >= 1)
            {
                if (y < 10)
                {

                    if (front != null)
                        if (!front.CompareTag("CubeBad"))
                        {
                            front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    front = grid.grid[x, y + 2];

                }
                if (y < 9)
                {

                    if (front != null)
                        if (!front.CompareTag("CubeBad"))
                        {
                            front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    front = grid.grid[x, y + 3];

                }
                if (y < 8)
                {

                    if (front != null)
                        if (!front.CompareTag("CubeBad"))
                        {
                            front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    front = grid.grid[x, y + 4];
                }
            }
            if (abilityLevel1 >= 2)
            {
                if (y < 7)
                {

                    if (front != null)
                        if (!front.CompareTag("CubeBad"))
                        {
                            front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    front = grid.grid[x, y + 5];
                }
            }
            if (abilityLevel1 >= 3)
            {
                if (y < 6)
                {

                    if (front != null)
                        if (!front.CompareTag("CubeBad"))
                        {
                            front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    front = grid.grid[x, y + 6];
                }
            }
            if (abilityLevel1 >= 4)
            {
                if (y > 1)
                {

                    if (back != null)
                        if (!back.CompareTag("CubeBad"))
                        {
                            back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    back = grid.grid[x, y - 2];
                }
            }
            if (abilityLevel1 >= 5)
            {
                if (y < 5)
                {

                    if (front != null)
                        if (!front.CompareTag("CubeBad"))
                        {
                            front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
                }
            }
            if (abilityLevel1 >= 6)
            {
                if (y > 2)
                {

                    if (back != null)
                        if (!back.CompareTag("CubeBad"))
                        {
                            back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
                }
            }
        }
        else if (rota == Quaternion.Euler(0, -90, 0))
        {
            if (abilityLevel1 >= 1)
            {
                if (y > 1)
                {

                    if (back != null)
                        if (!back.CompareTag("CubeBad"))
                        {
                            back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    back = grid.grid[x, y - 2];
                }
                if (y > 2)
                {

                    if (back != null)
                        if (!back.CompareTag("CubeBad"))
                        {
                            back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    back = grid.grid[x, y - 3];
                }
                if (y > 3)
                {

                    if (back != null)
                        if (!back.CompareTag("CubeBad"))
                        {
                            back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    back = grid.grid[x, y - 4];
                }
            }
            if (abilityLevel1 >= 2)
            {
                if (y > 4)
                {

                    if (back != null)
                        if (!back.CompareTag("CubeBad"))
                        {
                            back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    back = grid.grid[x, y - 5];

                }
            }
            if (abilityLevel1 >= 3)
            {
                if (y > 5)
                {

                    if (back != null)
                        if (!back.CompareTag("CubeBad"))
                        {
                            back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    back = grid.grid[x, y - 6];
                }
            }
            if (abilityLevel1 >= 4)
            {
                if (y < 10)
                {

                    if (front != null)
                        if (!front.CompareTag("CubeBad"))
                        {
                            front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    front = grid.grid[x, y + 2];
                }
            }
            if (abilityLevel1 >= 5)
            {
                if (y > 6)
                {

                    if (back != null)
                        if (!back.CompareTag("CubeBad"))
                        {
                            back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
                }
            }
            if (abilityLevel1 >= 6)
            {
                if (y < 9)
                {

                    if (front != null)
                        if (!front.CompareTag("CubeBad"))
                        {
                            front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
                }
            }
        }
        else if (rota == Quaternion.Euler(0, 180, 0))
        {
            if (abilityLevel1 >= 1)
            {
                if (x < 10)
                {

                    if (right != null)
                        if (!right.CompareTag("CubeBad"))
                        {
                            right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    right = grid.grid[x + 2, y];
                }
                if (x < 9)
                {

                    if (right != null)
                        if (!right.CompareTag("CubeBad"))
                        {
                            right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    right = grid.grid[x + 3, y];

                }
                if (x < 8)
                {

                    if (right != null)
                        if (!right.CompareTag("CubeBad"))
                        {
                            right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    right = grid.grid[x + 4, y];
                }
            }
            if (abilityLevel1 >= 2)
            {
                if (x < 7)
                {

                    if (right != null)
                        if (!right.CompareTag("CubeBad"))
                        {
                            right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    right = grid.grid[x + 5, y];
                }
            }
            if (abilityLevel1 >= 3)
            {
                if (x < 6)
                {

                    if (right != null)
                        if (!right.CompareTag("CubeBad"))
                        {
                            right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    right = grid.grid[x + 6, y];

                }
            }
            if (abilityLevel1 >= 4)
            {
                if (x > 1)
                {

                    if (left != null)
                        if (!left.CompareTag("CubeBad"))
                        {
                            left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

                    left = grid.grid[x - 2, y];
                }
            }
            if (abilityLevel1 >= 5)
            {
                if (x < 5)
                {

                    if (right != null)
                        if (!right.CompareTag("CubeBad"))
                        {
                            right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
                }
            }
            if (abilityLevel1 >= 6)
            {
                if (x > 2)
                {

                    if (left != null)
                        if (!left.CompareTag("CubeBad"))
                        {
                            left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
                }
            }
        }
        // The emitter index is abilityLevel1 - 1, so emitterLine needs six entries.
        if (boomIn == true)
        {
            animation.CrossFade(animBombAOE.name);
            audioMgr.Gameplay(9, 9, 1);
            switch (abilityLevel1)
            {
                case 1: emitterLine[0].SendMessage("StartEmit");break;
                case 2: emitterLine[1].SendMessage("StartEmit"); break;
                case 3: emitterLine[2].SendMessage("StartEmit");break;
                case 4: emitterLine[3].SendMessage("StartEmit");break;
                case 5: emitterLine[4].SendMessage("StartEmit");break;
                case 6: emitterLine[5].SendMessage("StartEmit");break;
                default: break;
            }
        }
        return boomIn;
    }

    //Color Switch
    public virtual void ColorSwitch()
    {
        if (this.gameObject != ku)
        {
            switch (abilityMana2)
            {
                case 0: if (grid.mana2 >= 100)if (ColorSwitchGuts()){grid.mana2 -= 100; touchControl.GemGrabbed();} break;
                case 1: if (grid.mana2 >= 85)if (ColorSwitchGuts()){ grid.mana2 -= 85; touchControl.GemGrabbed(); } break;
                case 2: if (grid.mana2 >= 85)if (ColorSwitchGuts()){ grid.mana2 -= 85; touchControl.GemGrabbed(); } break;
                case 3: if (grid.mana2 >= 70)if (ColorSwitchGuts()){ grid.mana2 -= 70; touchControl.GemGrabbed(); } break;
                case 4: if (grid.mana2 >= 70)if (ColorSwitchGuts()){ grid.mana2 -= 70; touchControl.GemGrabbed(); } break;
                case 5: if (grid.mana2 >= 55)if (ColorSwitchGuts()){ grid.mana2 -= 55; touchControl.GemGrabbed(); }break;
                case 6: if (grid.mana2 >= 50)if (ColorSwitchGuts()) { grid.mana2 -= 50;touchControl.GemGrabbed(); }break;
                default: break;
            }
        }
    }

    /// <summary>
    /// Takes the colour of the Cube or CubeUnmovable in front of the hero and sends "ColorChange"
    /// to cells around the hero. The range grows with level: level 1 the two cells in each straight
    /// direction, level 2 the diagonals, level 3 cells two diagonal steps away, level 4 three cells
    /// straight out, level 5 three diagonal steps away, level 6 the knight-move offsets.
    /// </summary>
    public virtual bool ColorSwitchGuts()
    {
        int x = (int)(this.gameObject.transform.position.x + 1);
        int y = (int)(this.gameObject.transform.position.z + 1);
        GameObject front = grid.grid[x, y + 1];
        GameObject left = grid.grid[x - 1, y];
        GameObject right = grid.grid[x + 1, y];
        GameObject back = grid.grid[x, y - 1];
        int selectedColor = 0;
        bool colorTaken = false;
        Quaternion rota = this.gameObject.transform.rotation;

        if (rota == Quaternion.Euler(0, 0, 0))
        {
            if (left != null)
                if (!(left.transform.position.x <= -1))
                    if (left.CompareTag("Cube") || left.CompareTag("CubeUnmovable"))
                    {
                        selectedColor = ColorCheck(left);
                        colorTaken = true;
                    }

        }
        else if (rota == Quaternion.Euler(0, 90, 0))
        {
            if (front != null)
                if (!(front.transform.position.z >= grid.rows ))
                    if (front.CompareTag("Cube") || front.CompareTag("CubeUnmovable"))
                    {
                        selectedColor = ColorCheck(front);
                        colorTaken = true;
                    }

        }
        else if (rota == Quaternion.Euler(0, -90, 0))
        {
            if (back != null)
                if (!(back.transform.position.z <= -1))
                    if (back.CompareTag("Cube") || back.CompareTag("CubeUnmovable"))
                    {
                        selectedColor = ColorCheck(back);
                        colorTaken = true;
                    }
        }
        else if (rota == Quaternion.Euler(0, 180, 0))
            if (right != null)
                if (!(right.transform.position.x >= grid.cols))
                    if (right.CompareTag("Cube") || right.CompareTag("CubeUnmovable"))
                    {
                        selectedColor = ColorCheck(right);
                        colorTaken = true;
                    }

        // A colour of 0 counts as no colour, so nothing is changed. Mana is still charged if
        // colorTaken was set.
        if (selectedColor > 0)
        {
            if (abilityLevel2 >= 1)
            {
                if (left != null)
                    if (!(left.transform.position.x <= -1))
                    {
                        left.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);
                        left = grid.grid[x - 2, y];
                        if (left != null)
                            if (!(left.transform.position.x <= -1))
                                left.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);
                    }
                if (front != null)
                    if (!(front.transform.position.z >= grid.rows))
                    {
                        front.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);
                        front = grid.grid[x, y + 2];
                        if (front != null)
                            if (!(front.transform.position.z >= grid.rows))
                                front.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);
                    }
                if (back != null)
                    if (!(back.transform.position.z <= -1))
                    {
                        back.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);
                        back = grid.grid[x, y - 2];
                        if (back != null)
                            if (!(back.transform.position.z <= -1))
                                back.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);
                    }
                if (right != null)
                    if (!(right.transform.position.x >= grid.cols))
                    {
                        right.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);
                        right = grid.grid[x + 2, y];
                        if (right != null)
                            if (!(right.transform.position.x >= grid.cols))
                                right.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);
                    }

            }
            if (abilityLevel2 >= 2)
            {
                front = grid.grid[x + 1, y + 1];
                left = grid.grid[x - 1, y + 1];
                right = grid.grid[x + 1, y - 1];
                back = grid.grid[x - 1, y - 1];

                if (left != null)
                    if (!(left.transform.position.x <= -1))
                        if (!(left.transform.position.z >= grid.rows ))
                            left.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

                if (front != null)
                    if (!(front.transform.position.z >= grid.rows ))
                        if (!(front.transform.position.x >= grid.cols))
                            front.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (back != null)
                    if (!(back.transform.position.z <= -1))
                        if (!(back.transform.position.x <= -1))
                            back.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (right != null)
                    if (!(right.transform.position.x >= grid.cols))
                        if (!(right.transform.position.z <= -1))
                            right.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


            }
            if (abilityLevel2 >= 3)
            {
                front = grid.grid[x + 2, y + 2];
                left = grid.grid[x - 2, y + 2];
                right = grid.grid[x + 2, y - 2];
                back = grid.grid[x - 2, y - 2];

                if (left != null)
                    if (!(left.transform.position.x <= -1))
                        if (!(left.transform.position.z >= grid.rows ))
                            left.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (front != null)
                    if (!(front.transform.position.z >= grid.rows ))
                        if (!(front.transform.position.x >= grid.cols ))
                            front.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

                if (back != null)
                    if (!(back.transform.position.z <= -1))
                        if (!(back.transform.position.x <= -1))
                            back.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (right != null)
                    if (!(right.transform.position.x >= grid.cols ))
                        if (!(right.transform.position.z <= -1))
                            right.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

            }
            if (abilityLevel2 >= 4)
            {
                front = grid.grid[x, y + 3];
                left = grid.grid[x - 3, y];
                right = grid.grid[x + 3, y];
                back = grid.grid[x, y - 3];

                if (left != null)
                    if (!(left.transform.position.x <= -1))
                        left.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (front != null)
                    if (!(front.transform.position.z >= grid.rows ))
                        front.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

                if (back != null)
                    if (!(back.transform.position.z <= -1))
                        back.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (right != null)
                    if (!(right.transform.position.x >= grid.cols))
                        right.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

            }
            if (abilityLevel2 >= 5)
            {
                front = grid.grid[x + 3, y + 3];
                left = grid.grid[x - 3, y + 3];
                right = grid.grid[x + 3, y - 3];
                back = grid.grid[x - 3, y - 3];

                if (left != null)
                    if (!(left.transform.position.x <= -1))
                        if (!(left.transform.position.z >= grid.rows ))
                            left.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (front != null)
                    if (!(front.transform.position.z >= grid.rows ))
                        if (!(front.transform.position.x >= grid.cols ))
                            front.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

                if (back != null)
                    if (!(back.transform.position.z <= -1))
                        if (!(back.transform.position.x <= -1))
                            back.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (right != null)
                    if (!(right.transform.position.x >= grid.cols ))
                        if (!(right.transform.position.z <= -1))
                            right.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

            }
            if (abilityLevel2 >= 6)
            {
                front = grid.grid[x + 1, y + 2];
                left = grid.grid[x - 1, y + 2];
                right = grid.grid[x + 1, y - 2];
                back = grid.grid[x - 1, y - 2];

                if (left != null)
                    if (!(left.transform.position.x <= -1))
                        if (!(left.transform.position.z >= grid.rows))
                            left.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (front != null)
                    if (!(front.transform.position.z >= grid.rows))
                        if (!(front.transform.position.x >= grid.cols))
                            front.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

                if (back != null)
                    if (!(back.transform.position.z <= -1))
                        if (!(back.transform.position.x <= -1))
                            back.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (right != null)
                    if (!(right.transform.position.x >= grid.cols))
                        if (!(right.transform.position.z <= -1))
                            right.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

                front = grid.grid[x + 2, y + 1];
                left = grid.grid[x - 2, y + 1];
                right = grid.grid[x + 2, y - 1];
                back = grid.grid[x - 2, y - 1];

                if (left != null)
                    if (!(left.transform.position.x <= -1))
                        if (!(left.transform.position.z >= grid.rows))
                            left.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (front != null)
                    if (!(front.transform.position.z >= grid.rows))
                        if (!(front.transform.position.x >= grid.cols))
                            front.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

                if (back != null)
                    if (!(back.transform.position.z <= -1))
                        if (!(back.transform.position.x <= -1))
                            back.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);


                if (right != null)
                    if (!(right.transform.position.x >= grid.cols))
                        if (!(right.transform.position.z <= -1))
                            right.SendMessage("ColorChange", selectedColor, SendMessageOptions.DontRequireReceiver);

            }

        }
        if (colorTaken == true)
        {
            animation.CrossFade(animBombAOE.name);
            audioMgr.Gameplay(8, 8, 1);
            // The emitter is tinted with the selected colour before it starts, and uses index
            // abilityLevel2 - 1.
            switch (abilityLevel2)
            {
                case 1:
                    emitterColor[0].SendMessage("ColorChange",selectedColor); 
                    emitterColor[0].SendMessage("StartEmit");
                        break;
                case 2: 
                    emitterColor[1].SendMessage("ColorChange",selectedColor); 
                    emitterColor[1].SendMessage("StartEmit"); 
                    break;
                case 3: 
                    emitterColor[2].SendMessage("ColorChange",selectedColor); 
                    emitterColor[2].SendMessage("StartEmit"); 
                    break;
                case 4: 
                    emitterColor[3].SendMessage("ColorChange",selectedColor);
                    emitterColor[3].SendMessage("StartEmit"); 
                    break;
                case 5: 
                    emitterColor[4].SendMessage("ColorChange",selectedColor);
                    emitterColor[4].SendMessage("StartEmit");
                    break;
                case 6: 
                    emitterColor[5].SendMessage("ColorChange",selectedColor); 
                    emitterColor[5].SendMessage("StartEmit"); 
                    break;
                default: break;
            }
        }
        return colorTaken;
    }

    //Bomb Block
    public virtual void BlockBomb()
    {
        switch (abilityMana3)
        {
            case 0: if (grid.mana3 >= 100)if (BlockBombGuts()){grid.mana3 -= 100; touchControl.GemGrabbed();}break;
            case 1: if (grid.mana3 >= 85)if (BlockBombGuts()) { grid.mana3 -= 85; touchControl.GemGrabbed(); } break;
            case 2: if (grid.mana3 >= 85)if (BlockBombGuts()) { grid.mana3 -= 85; touchControl.GemGrabbed(); } break;
            case 3: if (grid.mana3 >= 70)if (BlockBombGuts()) { grid.mana3 -= 70; touchControl.GemGrabbed(); } break;
            case 4: if (grid.mana3 >= 70)if (BlockBombGuts()) { grid.mana3 -= 70; touchControl.GemGrabbed(); } break;
            case 5: if (grid.mana3 >= 55)if (BlockBombGuts()) { grid.mana3 -= 55; touchControl.GemGrabbed(); } break;
            case 6: if (grid.mana3 >= 50)if (BlockBombGuts()) { grid.mana3 -= 50; touchControl.GemGrabbed(); } break;
            default: break;
        }
    }

    /// <summary>
    /// Works from endPoint rather than the current position, so it targets the cell the hero is
    /// heading to. An empty front cell gets a new bomb block (loaded from Resources/Objects/ plus
    /// grid.bombS) whose type depends on level. At level 5 and above, an existing ordinary block is
    /// turned into a bomb instead.
    /// </summary>
    public virtual bool BlockBombGuts()
    {
        int x = (int)(endPoint.x + 1);
        int y = (int)(endPoint.z + 1);
        GameObject tempBlock = null;
        GameObject front = grid.grid[x, y + 1];
        GameObject left = grid.grid[x - 1, y];
        GameObject right = grid.grid[x + 1, y];
        GameObject back = grid.grid[x, y - 1];
        bool boomIn = false;
        Quaternion rota = this.gameObject.transform.rotation;

        if (rota == Quaternion.Euler(0, 0, 0))
        {
            if (x > 1)
                if (left == null)
                {
                    tempBlock = Resources.Load("Objects/" + grid.bombS) as GameObject;
                    grid.grid[x - 1, y] = (GameObject)Instantiate(tempBlock, grid.locations[x - 1, y], tempBlock.transform.rotation);
                    // Type mapping by level: 6 gives 2, 4–5 give 1, 2–3 give 3, below 2 gives 4.
                    if (abilityLevel3 >= 6)
                        grid.grid[x - 1, y].SendMessage("ChangeType", 2);
                    else if (abilityLevel3 >= 4)
                        grid.grid[x - 1, y].SendMessage("ChangeType", 1);
                    else if (abilityLevel3 >= 2)
                        grid.grid[x - 1, y].SendMessage("ChangeType", 3);
                    else
                        grid.grid[x - 1, y].SendMessage("ChangeType", 4);
                    boomIn = true;
                }
                else
                    if (!left.CompareTag("Gem") && !left.CompareTag("Bomb") && !left.CompareTag("CubeBad") && abilityLevel3 >= 5)
                    {
                        if (abilityLevel3 >= 6)
                            left.SendMessage("BombChange", 3);
                        else
                            left.SendMessage("BombChange", 2);
                        boomIn = true;
                    }
        }
        else if (rota == Quaternion.Euler(0, 90, 0))
        {
            if (y < grid.rows )
                if (front == null)
                {
                    tempBlock = Resources.Load("Objects/" + grid.bombS) as GameObject;
                    grid.grid[x, y + 1] = (GameObject)Instantiate(tempBlock, grid.locations[x, y + 1], tempBlock.transform.rotation);
                    if (abilityLevel3 >= 6)
                        grid.grid[x, y + 1].SendMessage("ChangeType", 2);
                    else if (abilityLevel3 >= 4)
                        grid.grid[x, y + 1].SendMessage("ChangeType", 1);
                    else if (abilityLevel3 >= 2)
                        grid.grid[x, y + 1].SendMessage("ChangeType", 3);
                    else
                        grid.grid[x, y + 1].SendMessage("ChangeType", 4);
                    boomIn = true;
                }
                else
                    if (!front.CompareTag("Gem") && !front.CompareTag("Bomb") && !front.CompareTag("CubeBad") && abilityLevel3 >= 5)
                    {
                        if (abilityLevel3 >= 6)
                            front.SendMessage("BombChange", 3);
                        else
                            front.SendMessage("BombChange", 2);
                        boomIn = true;
                    }
        }
        else if (rota == Quaternion.Euler(0, -90, 0))
        {
            if (y > 1)
                if (back == null)
                {
                    tempBlock = Resources.Load("Objects/" + grid.bombS) as GameObject;
                    grid.grid[x, y - 1] = (GameObject)Instantiate(tempBlock, grid.locations[x, y - 1], tempBlock.transform.rotation);
                    if (abilityLevel3 >= 6)
                        grid.grid[x, y - 1].SendMessage("ChangeType", 2);
                    else if (abilityLevel3 >= 4)
                        grid.grid[x, y - 1].SendMessage("ChangeType", 1);
                    else if (abilityLevel3 >= 2)
                        grid.grid[x, y - 1].SendMessage("ChangeType", 3);
                    else
                        grid.grid[x, y - 1].SendMessage("ChangeType", 4);
                    boomIn = true;
                }
                else
                    if (!back.CompareTag("Gem") && !back.CompareTag("Bomb") && !back.CompareTag("CubeBad") && abilityLevel3 >= 5)
                    {
                        if (abilityLevel3 >= 6)
                            back.SendMessage("BombChange", 3);
                        else
                            back.SendMessage("BombChange", 2);
                        boomIn = true;
                    }
        }
        else if (rota == Quaternion.Euler(0, 180, 0))
            if (x < grid.cols)
                if (right == null)
                {
                    tempBlock = Resources.Load("Objects/" + grid.bombS) as GameObject;
                    grid.grid[x + 1, y] = (GameObject)Instantiate(tempBlock, grid.locations[x + 1, y], tempBlock.transform.rotation);
                    if (abilityLevel3 >= 6)
                        grid.grid[x + 1, y].SendMessage("ChangeType", 2);
                    else if (abilityLevel3 >= 4)
                        grid.grid[x + 1, y].SendMessage("ChangeType", 1);
                    else if (abilityLevel3 >= 2)
                        grid.grid[x + 1, y].SendMessage("ChangeType", 3);
                    else
                        grid.grid[x + 1, y].SendMessage("ChangeType", 4);
                    boomIn = true;
                }
                else
                    if (!right.CompareTag("Gem") && !right.CompareTag("Bomb") && !right.CompareTag("CubeBad") && abilityLevel3 >= 5)
                    {
                        if (abilityLevel3 >= 6)
                            right.SendMessage("BombChange", 3);
                        else
                            right.SendMessage("BombChange", 2);
                        boomIn = true;
                    }
        if (boomIn == true)
        {
            animation.CrossFade(animBombAOE.name);
            emitterBlockBomb.SendMessage("StartEmit");
            audioMgr.Gameplay(7, 7, 1);
        }
        return boomIn;
    }

    //Speed Boost 
    public virtual void SpeedBoost()
    {
        if (this.gameObject == ku)
        {
            switch (abilityMana4)
            {
                case 0: if (grid.mana2 >= 100){ StartCoroutine(SpeedBoostGuts());grid.mana2 -= 100; touchControl.GemGrabbed(); }break;
                case 1: if (grid.mana2 >= 85){ StartCoroutine(SpeedBoostGuts());grid.mana2 -= 85; touchControl.GemGrabbed(); }break;
                case 2: if (grid.mana2 >= 85){ StartCoroutine(SpeedBoostGuts());grid.mana2 -= 85; touchControl.GemGrabbed(); }break;
                case 3: if (grid.mana2 >= 70) { StartCoroutine(SpeedBoostGuts());grid.mana2 -= 70; touchControl.GemGrabbed(); }break;
                case 4: if (grid.mana2 >= 70) { StartCoroutine(SpeedBoostGuts());grid.mana2 -= 70; touchControl.GemGrabbed(); }break;
                case 5: if (grid.mana2 >= 55) { StartCoroutine(SpeedBoostGuts());grid.mana2 -= 55; touchControl.GemGrabbed(); }break;
                case 6: if (grid.mana2 >= 50) { StartCoroutine(SpeedBoostGuts());grid.mana2 -= 50; touchControl.GemGrabbed(); }break;
                default: break;
                
            }
        }
    }

    /// <summary>
    /// Multiplies speeder for a duration and divides it back afterward. Levels 2 and up also add
    /// grid time, which is granted even when only extending. Using it again while active extends
    /// boostWait1 instead of stacking the multiplier.
    /// </summary>
    public virtual IEnumerator SpeedBoostGuts()
    {
        switch (abilityLevel4)
        {
            case 1:
                if (boost1)
                {
                    boostWait1 += 8;
                    break;
                }

                boost1 = true;
                boostWait1 = Time.time + 8;
                animation.CrossFade(animBombAOE.name);
                audioMgr.Gameplay(8, 8, 1);
                emitterSpeed[0].SetActiveRecursively(true);
                // The multiplier is undone by division, so concurrent changes to speeder from
                // SpeedBoost2 combine cleanly.
                speeder *= 1.6f;
                while (Time.time < boostWait1)
                    yield return null;
                speeder /= 1.6f;
                boost1 = false;
                emitterSpeed[0].BroadcastMessage("StopEmit");
                break;
            case 2: 
                grid.AddTime(4f);
                if (boost1)
                {
                    boostWait1 += 8;
                    break;
                }

                boost1 = true;
                boostWait1 = Time.time + 8;
                animation.CrossFade(animBombAOE.name);
                audioMgr.Gameplay(8, 8, 1);
                emitterSpeed[1].SetActiveRecursively(true);
                speeder *= 1.6f;
                while (Time.time < boostWait1)
                    yield return null;
                speeder /= 1.6f;
                boost1 = false;
                emitterSpeed[1].BroadcastMessage("StopEmit");
                break;
            case 3: 
                grid.AddTime(4f);
                if (boost1)
                {
                    boostWait1 += 12;
                    break;
                }

                boost1 = true;
                boostWait1 = Time.time + 12;
                animation.CrossFade(animBombAOE.name);
                audioMgr.Gameplay(8, 8, 1);
                emitterSpeed[2].SetActiveRecursively(true);
                speeder *= 1.6f;
                while (Time.time < boostWait1)
                    yield return null;
                speeder /= 1.6f;
                boost1 = false;
                emitterSpeed[2].BroadcastMessage("StopEmit");
                break;
            case 4: 
                grid.AddTime(4f);
                if (boost1)
                {
                    boostWait1 += 12;
                    break;
                }

                boost1 = true;
                boostWait1 = Time.time + 12;
                animation.CrossFade(animBombAOE.name);
                audioMgr.Gameplay(8, 8, 1);
                emitterSpeed[3].SetActiveRecursively(true);
                speeder *= 2.2f;
                while (Time.time < boostWait1)
                    yield return null;
                speeder /= 2.2f;
                boost1 = false;
                emitterSpeed[3].BroadcastMessage("StopEmit");
                break;
            case 5: 
                grid.AddTime(8f);
                if (boost1)
                {
                    boostWait1 += 12;
                    break;
                }

                boost1 = true;
                boostWait1 = Time.time + 12;
                animation.CrossFade(animBombAOE.name);
                audioMgr.Gameplay(8, 8, 1);
                emitterSpeed[4].SetActiveRecursively(true);
                speeder *= 2.2f;
                while (Time.time < boostWait1)
                    yield return null;
                speeder /= 2.2f;
                boost1 = false;
                emitterSpeed[4].BroadcastMessage("StopEmit");
                break;
            case 6: 
                grid.AddTime(10f);
                if (boost1)
                {
                    boostWait1 += 12;
                    break;
                }

                boost1 = true;
                boostWait1 = Time.time + 12;
                animation.CrossFade(animBombAOE.name);
                audioMgr.Gameplay(8, 8, 1);
                emitterSpeed[5].SetActiveRecursively(true);
                speeder *= 2.5f;
                while (Time.time < boostWait1)
                    yield return null;
                speeder /= 2.5f;
                boost1 = false;
                emitterSpeed[5].BroadcastMessage("StopEmit");
                break;
            default: break;
        }
    }

    //Radius Bomb
    public virtual void BigBomb()
    {
        //Ku does not have AOE
        if (this.gameObject == lono)
        {
            switch (abilityMana5)
            {
                case 0: if (grid.mana1 >= 100)if (BigBombGuts()) { grid.mana1 -= 100; touchControl.GemGrabbed(); } break;
                case 1: if (grid.mana1 >= 85)if (BigBombGuts()){ grid.mana1 -= 85; touchControl.GemGrabbed(); } break;
                case 2: if (grid.mana1 >= 85)if (BigBombGuts()) { grid.mana1 -= 85; touchControl.GemGrabbed(); } break;
                case 3: if (grid.mana1 >= 70)if (BigBombGuts()){ grid.mana1 -= 70; touchControl.GemGrabbed(); } break;
                case 4: if (grid.mana1 >= 70)if (BigBombGuts()){ grid.mana1 -= 70; touchControl.GemGrabbed(); } break;
                case 5: if (grid.mana1 >= 55)if (BigBombGuts()){ grid.mana1 -= 55; touchControl.GemGrabbed(); }break;
                case 6: if (grid.mana1 >= 50)if (BigBombGuts()){ grid.mana1 -= 50; touchControl.GemGrabbed(); }break;
                default: break;
            }
        }
    }

    /// <summary>
    /// Sends "Boom" around the hero, whatever way it faces. Level 1 covers the four neighbours;
    /// level 2 the two +x diagonals; level 3 the two -x diagonals; level 4 cells two away in x;
    /// level 5 cells two away in z; level 6 the eight knight-move cells. Cells tagged CubeBad are
    /// skipped.
    /// </summary>
    public virtual bool BigBombGuts()
    {
        int x = (int)(this.gameObject.transform.position.x + 1);
        int y = (int)(this.gameObject.transform.position.z + 1);
        // All eight neighbours are read at once, so the hero must not stand on the outer index
        // ring.
        GameObject fLeft = grid.grid[x - 1, y + 1];
        GameObject front = grid.grid[x, y + 1];
        GameObject fRight = grid.grid[x + 1, y + 1];
        GameObject left = grid.grid[x - 1, y];
        GameObject right = grid.grid[x + 1, y];
        GameObject bLeft = grid.grid[x - 1, y - 1];
        GameObject back = grid.grid[x, y - 1];
        GameObject bRight = grid.grid[x + 1, y - 1];
        bool boomIn = false;
        


        if (abilityLevel5 >= 1)
        {
            if (left != null)
                if (!(left.transform.position.x <= -1))
                    if (!left.CompareTag("CubeBad"))
                    {
                        left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boomIn = true;
                    }

            if (front != null)
                if (!(front.transform.position.z >= grid.rows))
                    if (!front.CompareTag("CubeBad"))
                    {
                        front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boomIn = true;
                    }

            if (back != null)
                if (!(back.transform.position.z <= -1))
                    if (!back.CompareTag("CubeBad"))
                    {
                        back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boomIn = true;
                    }

            if (right != null)
                if (!(right.transform.position.x >= grid.cols))
                    if (!right.CompareTag("CubeBad"))
                    {
                        right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boomIn = true;
                    }
        }
        if (abilityLevel5 >= 2)
        {
            if (bRight != null)
                if (!(bRight.transform.position.z < 0))
                    if (!(bRight.transform.position.x >= grid.cols))
                        if (!bRight.CompareTag("CubeBad"))
                        {
                            bRight.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

            if (fRight != null)
                if (!(fRight.transform.position.z >= grid.rows))
                    if (!(fRight.transform.position.x >= grid.cols))
                        if (!fRight.CompareTag("CubeBad"))
                        {
                            fRight.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
        }
        if (abilityLevel5 >= 3)
        {
            if (fLeft != null)
                if (!(fLeft.transform.position.z >= grid.rows))
                    if (!(fLeft.transform.position.x < 0))
                        if (!fLeft.CompareTag("CubeBad"))
                        {
                            fLeft.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
            if (bLeft != null)
                if (!(bLeft.transform.position.z < 0))
                    if (!(bLeft.transform.position.x < 0))
                        if (!bLeft.CompareTag("CubeBad"))
                        {
                            bLeft.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
        }
        if (abilityLevel5 >= 4)
        {
            left = grid.grid[x - 2, y];
            right = grid.grid[x + 2, y];

            if (left != null)
                if (!(left.transform.position.x <= -1))
                    if (!left.CompareTag("CubeBad"))
                    {
                        left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boomIn = true;
                    }
            if (right != null)
                if (!(right.transform.position.x >= grid.cols))
                    if (!right.CompareTag("CubeBad"))
                    {
                        right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boomIn = true;
                    }
        }
        if (abilityLevel5 >= 5)
        {
            front = grid.grid[x, y + 2];
            back = grid.grid[x, y - 2];

            if (front != null)
                if (!(front.transform.position.z >= grid.rows))
                    if (!front.CompareTag("CubeBad"))
                    {
                        front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boomIn = true;
                    }

            if (back != null)
                if (!(back.transform.position.z <= -1))
                    if (!back.CompareTag("CubeBad"))
                    {
                        back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                        boomIn = true;
                    }
        }
        if (abilityLevel5 >= 6)
        {
            fLeft = grid.grid[x - 1, y + 2];
            front = grid.grid[x + 1, y + 2];
            fRight = grid.grid[x + 2, y + 1];
            left = grid.grid[x - 2, y + 1];
            right = grid.grid[x + 2, y - 1];
            bLeft = grid.grid[x - 2, y - 1];
            back = grid.grid[x - 1, y - 2];
            bRight = grid.grid[x + 1, y - 2];

            if (left != null)
                if (!(left.transform.position.z >= grid.rows))
                    if (!(left.transform.position.x < 0))
                        if (!left.CompareTag("CubeBad"))
                        {
                            left.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;

                        }

            if (front != null)
                if (!(front.transform.position.z >= grid.rows))
                    if (!(front.transform.position.x >= grid.cols))
                        if (!front.CompareTag("CubeBad"))
                        {
                            front.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

            if (back != null)
                if (!(back.transform.position.z < 0))
                    if (!(back.transform.position.x < 0))
                        if (!back.CompareTag("CubeBad"))
                        {
                            back.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

            if (right != null)
                if (!(right.transform.position.z < 0))
                    if (!(right.transform.position.x >= grid.cols))
                        if (!right.CompareTag("CubeBad"))
                        {
                            right.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

            if (fLeft != null)
                if (!(fLeft.transform.position.z >= grid.rows))
                    if (!(fLeft.transform.position.x < 0))
                        if (!fLeft.CompareTag("CubeBad"))
                        {
                            fLeft.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }


            if (bLeft != null)
                if (!(bLeft.transform.position.z < 0))
                    if (!(bLeft.transform.position.x < 0))
                        if (!bLeft.CompareTag("CubeBad"))
                        {
                            bLeft.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }


            if (bRight != null)
                if (!(bRight.transform.position.z < 0))
                    if (!(bRight.transform.position.x >= grid.cols))
                        if (!bRight.CompareTag("CubeBad"))
                        {
                            bRight.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }

            if (fRight != null)
                if (!(fRight.transform.position.z >= grid.rows))
                    if (!(fRight.transform.position.x >= grid.cols))
                        if (!fRight.CompareTag("CubeBad"))
                        {
                            fRight.SendMessage("Boom", SendMessageOptions.DontRequireReceiver);
                            boomIn = true;
                        }
        }
        if (boomIn == true)
        {
            animation.CrossFade(animBombAOE.name);
            audioMgr.Gameplay(9, 9, 1);
            switch (abilityLevel5)
            {
                case 1: emitterAOE[0].SendMessage("StartEmit");break;
                case 2: emitterAOE[1].SendMessage("StartEmit"); break;
                case 3: emitterAOE[2].SendMessage("StartEmit");break;
                case 4: emitterAOE[3].SendMessage("StartEmit");break;
                case 5: emitterAOE[4].SendMessage("StartEmit");break;
                case 6: emitterAOE[5].SendMessage("StartEmit");break;
                default:break;
            }
        }
        return boomIn;
    }

    /// <summary>
    /// Returns the CubeObject colour. The object must have a CubeObject component. A colour of 7 is
    /// the one that lets bad cubes be pushed and walked through.
    /// </summary>
    public virtual int ColorCheck(GameObject tempBlock)
    {
        CubeObject cube = tempBlock.GetComponent<CubeObject>();
        return cube.color;
    }

    //Extra Code
    public virtual void RotatePlayer()
    {
        transform.rotation = Quaternion.Euler(0, 270, 0);
    }

    public virtual int PlayerPrint()
    {
        return playerNum;
    }

    /// <summary>
    /// Same extend-instead-of-stack rule as SpeedBoostGuts, with its own flag, so both boosts can
    /// be active together.
    /// </summary>
    public virtual IEnumerator SpeedBoost2(float speed, float time)
    {
        if (boost2)
        {
            boostWait2 += time;
            yield break;
        }

        boost2 = true;
        boostWait2 = Time.time + time;
        speeder *= speed;
        while (Time.time < boostWait2)
            yield return null;
        speeder /= speed;
        boost2 = false;
    }

    /// <summary>
    /// Runs on a repeat timer: once settled, the hero restores its own cell entry if a push
    /// overwrote it.
    /// </summary>
    public virtual void SpotCheck()
    {
        int x = Mathf.RoundToInt(this.gameObject.transform.position.x + 1);
        int y = Mathf.RoundToInt(this.gameObject.transform.position.z + 1);

        if (transform.position == endPoint)
            if (grid.grid[x, y] != this.gameObject)
                grid.grid[x, y] = this.gameObject;
    }

    public virtual void TriggerHit(int message)
    {
        touchControl.TriggerHit(message);
    }

    /// <summary>
    /// Waits, then plays the denial line only if the hero has not moved and is still mid-step. This
    /// stops the sound after a step that succeeded anyway.
    /// </summary>
    public virtual IEnumerator PlayDenial(bool delay)
    {
        Vector3 temp = transform.position;
        if (delay)
            yield return new WaitForSeconds(1);
        if (transform.position == temp && isMoving)
        {
            switch (playerNum)
            {
                case 1: audioMgr.CharacterKu(15, 15, .5f); break;
                case 2: audioMgr.CharacterKane(15, 15, .5f); break;
                case 3: audioMgr.CharacterLono(15, 15, .5f); break;
            }
        }
    }
}
