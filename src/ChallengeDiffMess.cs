/*
 * Runs a challenge intro screen where a challenge description or one of six explanation panels is
 * shown at a time. Awake clones a character prefab and a ChallengeGroup under this object, copies
 * the group's panels and buttons, and wires button targets and navigation. OnEnable returns to the
 * description, shows one character, the tiki texture and any stored high score. Each Open method
 * hides what is showing, activates its panel with a forward animation, moves focus into it and
 * blocks input for 0.9 s. Close methods run a Shrink coroutine that plays the panel backwards and,
 * after 0.5 s, clears busy and restores that panel's open button.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class ChallengeDiffMess : MonoBehaviour
{
    public MainMenu2 mainMenu;
    /// <summary>
    /// SetButtons makes this the invoke target of every button. Awake fills it with this component
    /// when it is left empty.
    /// </summary>
    public ChallengeDiffMess challDiff;
    public ControlsManager controlsManager;
    public ChallengeGroup challengeGroup;
    /// <summary>
    /// Holds the clone of challengeGroup made in Awake. The panel and button arrays below are
    /// copied from it.
    /// </summary>
    public ChallengeGroup challGroup;
    public CharactersPrefab charactersPrefab;
    /// <summary>
    /// Clone of charactersPrefab, parented to this object. OnEnable shows one of its three
    /// characters.
    /// </summary>
    private CharactersPrefab charPrefab;
    public Renderer tiki;
    /// <summary>
    /// Indexed by mainMenu.touchControl.tiki in OnEnable.
    /// </summary>
    public Texture2D[] tikiMat;
    /// <summary>
    /// Indexed by panel number 1 to 6. Each Open hides its own entry, and that panel's shrink shows
    /// it again.
    /// </summary>
    public GameObject[] openButtons;
    /// <summary>
    /// Panel parents indexed 1 to 6, matching selected. Index 0 is never used by the Open methods.
    /// </summary>
    public GameObject[] messParent;
    public GameObject highScoreParent;
    public SpriteText highScoreLabel;
    /// <summary>
    /// Descriptions indexed by mainMenu.challengeType. The current one is visible while selected is
    /// 0.
    /// </summary>
    public GameObject[] messChallenge;
    public GameObject messActions;
    public GameObject messAdj;
    public GameObject messControls;
    public GameObject messGems;
    public GameObject messPushPull;
    public GameObject messSunBlast;
    public UIButton[] buttons;
    public UIButton uiPlayButton;
    /// <summary>
    /// 0 means the description is showing. Values 1 to 6 name the open panel: actions, adjacency,
    /// controls, gems, push-pull and sun blast.
    /// </summary>
    private int selected;
    /// <summary>
    /// While true, every Open and Close returns without effect. A Close that starts a shrink sets
    /// it, and the shrink clears it when it ends.
    /// </summary>
    private bool busy;
    private int highScore;
    public UISelectObject[] selectButtons;
    /// <summary>
    /// Focus targets inside the panels, picked by fixed index in each Open: actions 5, adjacency 0,
    /// controls 3, gems 2, push-pull 4 and sun blast 1.
    /// </summary>
    public UISelectObject[] deselectButtons;
    public UISelectObject playButton;
    public UISelectObject playNowButton;
    public UISelectObject arrowButton;

    public void  Awake()
    {
        // Falls back to this object's own ChallengeDiffMess component so that SetButtons has a
        // target.
        if (!challDiff) challDiff = gameObject.GetComponent("ChallengeDiffMess") as ChallengeDiffMess;
        // Both prefabs are cloned at this object's position and parented to it, so they are
        // enabled and disabled along with this screen.
        charPrefab = Instantiate(charactersPrefab, transform.position, Quaternion.identity) as CharactersPrefab;
        charPrefab.gameObject.transform.parent = gameObject.transform;
        challGroup = Instantiate(challengeGroup, transform.position, Quaternion.identity) as ChallengeGroup;
        challGroup.gameObject.transform.parent = gameObject.transform;
        // tiki keeps its inspector value when the group has none. Every reference copied below
        // replaces the inspector value.
        if(challGroup.tiki) tiki = challGroup.tiki;
        openButtons = challGroup.openButtons;
        messParent = challGroup.messParent;
        messChallenge = challGroup.messChallenge;
        messActions = challGroup.messActions;
        messAdj = challGroup.messAdj;
        messControls = challGroup.messControls;
        messGems = challGroup.messGems;
        messPushPull = challGroup.messPushPull;
        messSunBlast = challGroup.messSunBlast;
        buttons = challGroup.buttons;
        selectButtons = challGroup.selectButtons;
        deselectButtons = challGroup.deselectButtons;

        // From the play-now button, up and left lead to selectButtons[0], and right and down lead
        // to selectButtons[3]. This needs at least four select buttons and must run after the copy
        // above.
        playNowButton.up = selectButtons[0];
        playNowButton.left = selectButtons[0];
        playNowButton.right = selectButtons[3];
        playNowButton.down = selectButtons[3];

        SetButtons();
    }
    /// <summary>
    /// Hands the controls manager and this object to each select/deselect pair. deselectButtons
    /// must be at least as long as selectButtons and have at least six entries, or the fixed
    /// indexes below throw.
    /// </summary>
    public void  SetButtons()
    {
        for (int i = 0; i < buttons.Length; ++i)
        {
            buttons[i].scriptWithMethodToInvoke = challDiff;
            if (i < selectButtons.Length)
            {
                selectButtons[i].controlsManager = controlsManager;
                selectButtons[i].selectObj = gameObject;
                deselectButtons[i].confirmObj = gameObject;
                deselectButtons[i].backObj = gameObject;
                deselectButtons[i].controlsManager = controlsManager;
            }
        }
        // Only deselect buttons 0, 2, 3 and 5 use this object as scroll controller. These are the
        // focus targets of Adjacency, Gems, Controls and Actions.
        deselectButtons[0].scrollController = gameObject;
        deselectButtons[3].scrollController = gameObject;
        deselectButtons[2].scrollController = gameObject;
        deselectButtons[5].scrollController = gameObject;

        // From the Gems (2) and Actions (5) focus targets, pressing down reaches the play button.
        // This pairs with ActionsOpen and GemsOpen deselecting it first.
        deselectButtons[2].down = playButton;
        deselectButtons[5].down = playButton;
    }
    /// <summary>
    /// Runs each time the screen is shown, so a panel left open when it was hidden starts closed
    /// again. mainMenu.challengeType must be a valid index into messChallenge.
    /// </summary>
    public void  OnEnable()
    {
        // All three are shown again, then values 1 to 3 hide the two characters that were not
        // chosen. Any other value leaves all three active.
        charPrefab.gameObject.SetActiveRecursively(true);
        switch (mainMenu.tiki)
        {
            case 1:
                charPrefab.lono.SetActiveRecursively(false);
                charPrefab.kane.SetActiveRecursively(false);
                break;
            case 2:
                charPrefab.lono.SetActiveRecursively(false);
                charPrefab.ku.SetActiveRecursively(false);
                break;
            case 3:
                charPrefab.ku.SetActiveRecursively(false);
                charPrefab.kane.SetActiveRecursively(false);
                break;
        }

        selected = 0;
        // A shrink stopped when the screen was hidden never cleared busy.
        busy = false;

        // Index 0 is skipped, so messParent[0] and openButtons[0] keep their state. openButtons
        // must be at least as long as messParent.
        for (int i = 1; i < messParent.Length; ++i)
        {
            messParent[i].SetActiveRecursively(false);
            openButtons[i].SetActiveRecursively(true);
        }
        
        // Descriptions 1 to 3 are hidden before the current one is shown, so only one stays
        // visible. messChallenge[0] is not touched here.
        messChallenge[1].SetActiveRecursively(false);
        messChallenge[2].SetActiveRecursively(false);
        messChallenge[3].SetActiveRecursively(false);

        // The texture index comes from mainMenu.touchControl.tiki, not the mainMenu.tiki used for
        // the characters above, and it must lie within tikiMat.
        if(tiki)
            tiki.material.mainTexture = tikiMat[mainMenu.touchControl.tiki];
        messChallenge[mainMenu.challengeType].SetActiveRecursively(true);

        highScoreParent.SetActiveRecursively(false);

        // The score stays 0 when the key is missing or challengeType is not 1 to 3. For example, a
        // stored survival score of 1200 with challengeType 2 shows "1200".
        highScore = 0;
        switch (mainMenu.challengeType)
        {
            case 1:
                if (PlayerPrefs.HasKey("ppTimeAttackHighScore"))
                    highScore = PlayerPrefs.GetInt("ppTimeAttackHighScore");
                break;
            case 2:
                if (PlayerPrefs.HasKey("ppSurvivalHighScore"))
                    highScore = PlayerPrefs.GetInt("ppSurvivalHighScore");
                break;
            case 3:
                if (PlayerPrefs.HasKey("ppCrunchTimeHighScore"))
                    highScore = PlayerPrefs.GetInt("ppCrunchTimeHighScore");
                break;
        }

        // A score of zero or less leaves the row hidden by the reset above.
        if (highScore > 0)
        {
            highScoreLabel.Text = highScore.ToString();
            highScoreParent.SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Each Open starts this. Input stays blocked for 0.9 s, which outlasts the 0.5 s shrink of the
    /// panel being replaced.
    /// </summary>
    public IEnumerator UnBlock()
    {
        yield return new WaitForSeconds(0.9f);
        controlsManager.blockInput = false;
    }
    /// <summary>
    /// Replaces whatever is showing with panel 1. The switch reads the old selected value: for 0 it
    /// hides the description; otherwise it starts that panel's shrink and deactivates its parent at
    /// once. The other Open methods follow the same steps with their own index, animation and focus
    /// target.
    /// </summary>
    public void  ActionsOpen()
    {
        // Input is blocked and the open button hidden only when the call is not ignored.
        if (!busy)
        {
            controlsManager.blockInput = true;
            openButtons[1].SetActiveRecursively(false);
            busy = true;
            // Only ActionsOpen and GemsOpen deselect the play button. Their focus targets lead
            // down to it.
            playButton.Deselect();
            switch (selected)
            {
                case 0:
                    messChallenge[mainMenu.challengeType].SetActiveRecursively(false);
                    break;
                case 1:
                    StartCoroutine(ActionsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 2:
                    StartCoroutine(AdjacencyShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 3:
                    StartCoroutine(ControlsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 4:
                    StartCoroutine(GemsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 5:
                    StartCoroutine(PushPullShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 6:
                    StartCoroutine(SunBlastShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
            }
            // selected changes only after the switch, which needs the previous value to know what
            // to close.
            selected = 1;
            messParent[selected].SetActiveRecursively(true);

            // Speed 1 plays the clip forward. The shrink runs the same clip backwards.
            messActions.animation["messActions"].speed = 1;
            messActions.animation.Play("messActions");

            messParent[selected].SetActiveRecursively(true);
            // The Select coroutine runs on the deselect button itself and moves focus into the new
            // panel.
            deselectButtons[5].StartCoroutine(deselectButtons[5].Select());
            // busy is false again before the method returns, so an Open never leaves it set. Only
            // a Close can.
            busy = false;
            StartCoroutine(UnBlock());
        }
    }
    /// <summary>
    /// Returns to the description and puts focus on the play-now button. When a panel is open it
    /// starts ActionsShrink. The panel's parent is not deactivated here; the shrink only reverses
    /// its animation.
    /// </summary>
    public void  ActionsClose()
    {
        if (!busy)
        {
            // Busy is set only when a panel is open, since only its shrink clears it again.
            busy = selected != 0;
            if (selected != 0)
                StartCoroutine(ActionsShrink());
            selected = 0;
            messChallenge[mainMenu.challengeType].SetActiveRecursively(true);
            playNowButton.StartCoroutine(playNowButton.Select());
        }
    }
    /// <summary>
    /// Same as ActionsClose, except focus stays where it is and does not move to the play-now
    /// button.
    /// </summary>
    public void  ActionsClose2()
    {
        if (!busy)
        {
            busy = selected != 0;
            if (selected != 0)
                StartCoroutine(ActionsShrink());
            selected = 0;
            messChallenge[mainMenu.challengeType].SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Plays the clip backwards from time 1 at speed -2, so it reaches time 0 after 1 / 2 = 0.5 s,
    /// which matches the wait. It then switches to the idle clip. Each other Shrink method does the
    /// same with its own panel and open button.
    /// </summary>
    public IEnumerator ActionsShrink()
    {
        messActions.animation["messActions"].speed = -2;
        messActions.animation["messActions"].time = 1;
        messActions.animation.Play("messActions");
        yield return new WaitForSeconds(0.5f);
        messActions.animation.Play("messActions_idle");
        // A Close that starts this shrink sets busy and leaves it set, so this line is what lets
        // the next Open or Close run.
        busy = false;
        // The open button hidden by ActionsOpen reappears only here, once the shrink has finished.
        openButtons[1].SetActiveRecursively(true);
    }
    /// <summary>
    /// Same steps as ActionsOpen for panel 2, but without deselecting the play button. Focus goes
    /// to deselect button 0.
    /// </summary>
    public void  AdjacencyOpen()
    {
        if (!busy)
        {
            controlsManager.blockInput = true;
            openButtons[2].SetActiveRecursively(false);
            busy = true;
            switch (selected)
            {
                case 0:
                    messChallenge[mainMenu.challengeType].SetActiveRecursively(false);
                    break;
                case 1:
                    StartCoroutine(ActionsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 2:
                    StartCoroutine(AdjacencyShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 3:
                    StartCoroutine(ControlsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 4:
                    StartCoroutine(GemsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 5:
                    StartCoroutine(PushPullShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 6:
                    StartCoroutine(SunBlastShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
            }
            selected = 2;
            messParent[selected].SetActiveRecursively(true);

            messAdj.animation["messAdjacency"].speed = 1;
            messAdj.animation.Play("messAdjacency");

            deselectButtons[0].StartCoroutine(deselectButtons[0].Select());
            busy = false;
            StartCoroutine(UnBlock());
        }
    }
    /// <summary>
    /// Like ActionsClose, but it starts AdjacencyShrink.
    /// </summary>
    public void  AdjacencyClose()
    {
        if (!busy)
        {
            busy = selected != 0;
            if (selected != 0)
                StartCoroutine(AdjacencyShrink());
            selected = 0;
            messChallenge[mainMenu.challengeType].SetActiveRecursively(true);
            playNowButton.StartCoroutine(playNowButton.Select());
        }
    }
    /// <summary>
    /// Same timing as ActionsShrink. The idle clip here is named messAdj_idle, not after the panel
    /// animation.
    /// </summary>
    public IEnumerator AdjacencyShrink()
    {
        messAdj.animation["messAdjacency"].speed = -2;
        messAdj.animation["messAdjacency"].time = 1;
        messAdj.animation.Play("messAdjacency");
        yield return new WaitForSeconds(0.5f);
        messAdj.animation.Play("messAdj_idle");
        busy = false;
        openButtons[2].SetActiveRecursively(true);
    }
    /// <summary>
    /// Opens panel 3 the same way. Focus goes to deselect button 3, one of the scroll-controller
    /// buttons.
    /// </summary>
    public void  ControlsOpen()
    {
        if (!busy)
        {
            controlsManager.blockInput = true;
            openButtons[3].SetActiveRecursively(false);
            busy = true;
            switch (selected)
            {
                case 0:
                    messChallenge[mainMenu.challengeType].SetActiveRecursively(false);
                    break;
                case 1:
                    StartCoroutine(ActionsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 2:
                    StartCoroutine(AdjacencyShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 3:
                    StartCoroutine(ControlsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 4:
                    StartCoroutine(GemsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 5:
                    StartCoroutine(PushPullShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 6:
                    StartCoroutine(SunBlastShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
            }
            selected = 3;
            messParent[selected].SetActiveRecursively(true);

            messControls.animation["messControls"].speed = 1;
            messControls.animation.Play("messControls");
            deselectButtons[3].StartCoroutine(deselectButtons[3].Select());
            busy = false;
            StartCoroutine(UnBlock());
        }
    }
    /// <summary>
    /// Like ActionsClose, but it starts ControlsShrink.
    /// </summary>
    public void  ControlsClose()
    {
        if (!busy)
        {
            busy = selected != 0;
            if (selected != 0)
                StartCoroutine(ControlsShrink());
            selected = 0;
            messChallenge[mainMenu.challengeType].SetActiveRecursively(true);
            playNowButton.StartCoroutine(playNowButton.Select());
        }
    }
    /// <summary>
    /// Restores openButtons[3] and clears busy 0.5 s after the reverse play starts.
    /// </summary>
    public IEnumerator ControlsShrink()
    {
        messControls.animation["messControls"].speed = -2;
        messControls.animation["messControls"].time = 1;
        messControls.animation.Play("messControls");
        yield return new WaitForSeconds(0.5f);
        messControls.animation.Play("messControls_idle");
        busy = false;
        openButtons[3].SetActiveRecursively(true);
    }
    /// <summary>
    /// Opens panel 4. Like ActionsOpen, it deselects the play button, and its focus target,
    /// deselect button 2, leads down to it.
    /// </summary>
    public void  GemsOpen()
    {
        if (!busy)
        {
            controlsManager.blockInput = true;
            openButtons[4].SetActiveRecursively(false);
            busy = true;
            playButton.Deselect();
            switch (selected)
            {
                case 0:
                    messChallenge[mainMenu.challengeType].SetActiveRecursively(false);
                    break;
                case 1:
                    StartCoroutine(ActionsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 2:
                    StartCoroutine(AdjacencyShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 3:
                    StartCoroutine(ControlsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 4:
                    StartCoroutine(GemsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 5:
                    StartCoroutine(PushPullShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 6:
                    StartCoroutine(SunBlastShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
            }
            selected = 4;
            messParent[selected].SetActiveRecursively(true);

            messGems.animation["messGems"].speed = 1;
            messGems.animation.Play("messGems");
            deselectButtons[2].StartCoroutine(deselectButtons[2].Select());
            busy = false;
            StartCoroutine(UnBlock());
        }
    }
    /// <summary>
    /// Like ActionsClose, but it starts GemsShrink and then focuses the play-now button.
    /// </summary>
    public void  GemsClose()
    {
        if (!busy)
        {
            busy = selected != 0;
            if (selected != 0)
                StartCoroutine(GemsShrink());
            selected = 0;
            messChallenge[mainMenu.challengeType].SetActiveRecursively(true);
            playNowButton.StartCoroutine(playNowButton.Select());
        }
    }
    /// <summary>
    /// Gems counterpart of ActionsClose2: focus stays in place.
    /// </summary>
    public void  GemsClose2()
    {
        if (!busy)
        {
            busy = selected != 0;
            if (selected != 0)
                StartCoroutine(GemsShrink());
            selected = 0;
            messChallenge[mainMenu.challengeType].SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Restores openButtons[4] and clears busy after the 0.5 s reverse play.
    /// </summary>
    public IEnumerator GemsShrink()
    {
        messGems.animation["messGems"].speed = -2;
        messGems.animation["messGems"].time = 1;
        messGems.animation.Play("messGems");
        yield return new WaitForSeconds(0.5f);
        messGems.animation.Play("messGems_idle");
        busy = false;
        openButtons[4].SetActiveRecursively(true);
    }
    /// <summary>
    /// Opens panel 5. Focus goes to deselect button 4, which gets no scroll controller or down link
    /// in SetButtons.
    /// </summary>
    public void  PushPullOpen()
    {
        if (!busy)
        {
            controlsManager.blockInput = true;
            openButtons[5].SetActiveRecursively(false);
            busy = true;
            switch (selected)
            {
                case 0:
                    messChallenge[mainMenu.challengeType].SetActiveRecursively(false);
                    break;
                case 1:
                    StartCoroutine(ActionsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 2:
                    StartCoroutine(AdjacencyShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 3:
                    StartCoroutine(ControlsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 4:
                    StartCoroutine(GemsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 5:
                    StartCoroutine(PushPullShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 6:
                    StartCoroutine(SunBlastShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
            }
            selected = 5;
            messParent[selected].SetActiveRecursively(true);

            messPushPull.animation["messPushPull"].speed = 1;
            messPushPull.animation.Play("messPushPull");
            deselectButtons[4].StartCoroutine(deselectButtons[4].Select());
            busy = false;
            StartCoroutine(UnBlock());
        }
    }
    /// <summary>
    /// Like ActionsClose, but it starts PushPullShrink.
    /// </summary>
    public void  PushPullClose()
    {
        if (!busy)
        {
            busy = selected != 0;
            if (selected != 0)
                StartCoroutine(PushPullShrink());
            selected = 0;
            messChallenge[mainMenu.challengeType].SetActiveRecursively(true);
            playNowButton.StartCoroutine(playNowButton.Select());
        }
    }
    /// <summary>
    /// Restores openButtons[5] and clears busy after the 0.5 s reverse play.
    /// </summary>
    public IEnumerator PushPullShrink()
    {
        messPushPull.animation["messPushPull"].speed = -2;
        messPushPull.animation["messPushPull"].time = 1;
        messPushPull.animation.Play("messPushPull");
        yield return new WaitForSeconds(0.5f);
        messPushPull.animation.Play("messPushPull_idle");
        busy = false;
        openButtons[5].SetActiveRecursively(true);
    }
    /// <summary>
    /// Opens panel 6. Focus goes to deselect button 1, which also has no scroll controller or down
    /// link.
    /// </summary>
    public void SunBlastOpen()
    {
        if (!busy)
        {
            controlsManager.blockInput = true;
            openButtons[6].SetActiveRecursively(false);
            busy = true;
            switch (selected)
            {
                case 0:
                    messChallenge[mainMenu.challengeType].SetActiveRecursively(false);
                    break;
                case 1:
                    StartCoroutine(ActionsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 2:
                    StartCoroutine(AdjacencyShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 3:
                    StartCoroutine(ControlsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 4:
                    StartCoroutine(GemsShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 5:
                    StartCoroutine(PushPullShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
                case 6:
                    StartCoroutine(SunBlastShrink());
                    messParent[selected].SetActiveRecursively(false);
                    break;
            }
            selected = 6;
            messParent[selected].SetActiveRecursively(true);

            messSunBlast.animation["messSunBlast"].speed = 1;
            messSunBlast.animation.Play("messSunBlast");
            deselectButtons[1].StartCoroutine(deselectButtons[1].Select());
            busy = false;
            StartCoroutine(UnBlock());
        }
    }
    /// <summary>
    /// Like ActionsClose, but it starts SunBlastShrink.
    /// </summary>
    public void  SunBlastClose()
    {
        if (!busy)
        {
            busy = selected != 0;
            if (selected != 0)
                StartCoroutine(SunBlastShrink());
            selected = 0;
            messChallenge[mainMenu.challengeType].SetActiveRecursively(true);
            playNowButton.StartCoroutine(playNowButton.Select());
        }
    }
    /// <summary>
    /// Restores openButtons[6] and clears busy after the 0.5 s reverse play.
    /// </summary>
    public IEnumerator SunBlastShrink()
    {
        messSunBlast.animation["messSunBlast"].speed = -2;
        messSunBlast.animation["messSunBlast"].time = 1;
        messSunBlast.animation.Play("messSunBlast");
        yield return new WaitForSeconds(0.5f);
        messSunBlast.animation.Play("messSunBlast_idle");
        busy = false;
        openButtons[6].SetActiveRecursively(true);
    }
}
