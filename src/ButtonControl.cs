/*
 * Routes in-game HUD button input to player actions, and keeps button textures, charge sprites and
 * button visibility in step with the selected character and the mana levels. Each frame, Update
 * raycasts through GUICam from touches or the mouse. A hit on an object tagged SceneNumButtons
 * whose name is under five characters is parsed as an index into buttonObjects and passed to
 * ButtonCatcher on press and ButtonCatcher2 on release; keyboard buttons call ButtonCatcher
 * directly. The tiki value copied from touchControlHandler selects which texture each button
 * shows, and grabbed, grabTime and grabs are shared by the press and release handlers to tell a
 * hold from a double tap. AddMana and ButtonCatcher share the three mana*Charged flags, with 19 as
 * the full-charge level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ButtonControl : MonoBehaviour
{
	/// <summary>
	/// Selects the input path in Update: touch phases when true, mouse and named input buttons when
	/// false.
	/// </summary>
	public bool mobile;

	/// <summary>
	/// Gates both the Pause input and button 2 in ButtonCatcher, so clearing it blocks pausing from
	/// either path.
	/// </summary>
	public bool canPause = true;

	public float redChargeX = -26.8941f;

	public float blueChargeX = -67.4256f;

	public GameObject sunButton;

	public GameObject tikiButt;

	public GameObject[] actionButtons;

	public GameObject[] actionButtonsPC;

	/// <summary>
	/// Indexed by button ID, and IDs come straight from parsed object names. Index 1 is the
	/// grab/kick button, 2 is pause, and 3, 4 and 5 are the mana abilities, which pair with
	/// chargeSpriteAnims 0, 1 and 2 respectively.
	/// </summary>
	public GameObject[] buttonObjects;

	public UIStateToggleBtn soundButton;

	/// <summary>
	/// Indexed in parallel with buttonTexturesDown. Indices 0–5 line up with button IDs, and 6–9
	/// are alternates that tiki selects for buttons 1, 4 and 5.
	/// </summary>
	public Texture2D[] buttonTexturesUp;

	public Texture2D[] buttonTexturesDown;

	public PackedSprite[] chargeSpriteAnims;

	public Camera GUICam;

	/// <summary>
	/// Scratch state from the most recent raycast in Update, overwritten on each press or release.
	/// </summary>
	public RaycastHit hit;

	public ControlsManager controlsManager;

	public UISelectObject pausePlay;

	public PauseScreenControl pauseControl;

	public TouchControlHandler touchControlHandler;

	public Transform tHit;

	public GameObject gHit;

	public Ray ray;

	public LayerMask mask = 8;

	/// <summary>
	/// Time window in seconds, measured from grabTime. It separates a hold from a tap and bounds
	/// the double tap that triggers a kick.
	/// </summary>
	public float buttonTime = 0.5f;

	/// <summary>
	/// True while the player holds a grab. Set only by TurnOnGrab and cleared only by TurnOffGrab.
	/// </summary>
	public bool grabbed = false;

	/// <summary>
	/// Time of the last grab start or grab release in ButtonCatcher. Update and both catchers
	/// compare Time.time against it.
	/// </summary>
	private float grabTime = 0.0f;

	/// <summary>
	/// Presses of button 1 counted since grabTime. Update zeroes it once more than buttonTime has
	/// passed, and a release with more than one counted press means kick.
	/// </summary>
	private int grabs = 0;

	/// <summary>
	/// Character selector copied from touchControlHandler in Start and on level load. Values 1–3
	/// pick texture and sound sets, and 0 leaves textures as they are.
	/// </summary>
	private int tiki;

	private int currentFrame = 0;

	private int endFrame = 0;

	public int chargeFrame1 = 0;

	public int chargeFrame2 = 0;

	public int chargeFrame3 = 0;

	public float manaBar1 = 0f;

	public float manaBar2 = 0f;

	public float manaBar3 = 0f;

	public bool mana1Charged = false;

	public bool mana2Charged = false;

	public bool mana3Charged = false;

	private int tempChargeFrame;

	/// <summary>
	/// True from a press on a SceneNumButtons object until the next release or cancel. A release
	/// clears it even if the pointer has moved off every button.
	/// </summary>
	public bool buttonHit = false;

	public FXController abilityR;

	public FXController abilityB;

	public FXController abilityG;

	public int sceneID;

	public MainMenu2 mainMenu;

	public ChallengeDiffMess challengeDiff;

	public virtual void Start()
	{
		// Fills the first action-button slot from challengeDiff before the textures below are
		// applied, so that object is recoloured too.
		if (challengeDiff.tiki) actionButtons[0] = challengeDiff.tiki.gameObject;
		tiki = touchControlHandler.tiki;
		buttonObjects[2].renderer.material.mainTexture = buttonTexturesUp[2];
		buttonObjects[3].renderer.material.mainTexture = buttonTexturesUp[3];
		switch (tiki)
		{
		case 0:
			break;
		case 1:
			buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[8];
			// Null slots are skipped. actionButtonsPC is read at the same index, so it must be at
			// least as long as actionButtons.
			for (int i = 0; i < actionButtons.Length; i++) if (actionButtons[i])
			{
				actionButtons[i].renderer.material.mainTexture = buttonTexturesUp[8];
				if (actionButtonsPC[i]) actionButtonsPC[i].renderer.material.mainTexture = buttonTexturesUp[8];
			}
			tikiButt.renderer.material.mainTexture = buttonTexturesUp[8];
			buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[4];
			buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[7];
			break;
		case 2:
			buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[1];
			for (int j = 0; j < actionButtons.Length; j++) if (actionButtons[j])
			{
				actionButtons[j].renderer.material.mainTexture = buttonTexturesUp[1];
				if (actionButtonsPC[j]) actionButtonsPC[j].renderer.material.mainTexture = buttonTexturesUp[1];
			}
			tikiButt.renderer.material.mainTexture = buttonTexturesUp[1];
			buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[4];
			buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[5];
			break;
		case 3:
			buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[9];
			for (int k = 0; k < actionButtons.Length; k++) if (actionButtons[k])
			{
				actionButtons[k].renderer.material.mainTexture = buttonTexturesUp[9];
				if (actionButtonsPC[k]) actionButtonsPC[k].renderer.material.mainTexture = buttonTexturesUp[9];
			}
			tikiButt.renderer.material.mainTexture = buttonTexturesUp[9];
			buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[6];
			buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[5];
			break;
		}
	}

	/// <summary>
	/// Refills slot 0 only when it is empty, so a reference already set by Start is kept.
	/// </summary>
	public virtual void OnEnable()
	{
		if (challengeDiff.tiki && !actionButtons[0]) actionButtons[0] = challengeDiff.tiki.gameObject;
	}

	public virtual void OnLevelWasLoaded(int level)
	{
		// Any level other than 1 clears all charge state and hides the three charge sprites before
		// reapplying textures. Without the reset, a charged ability from the previous level would
		// stay usable.
		if (level != 1)
		{
			mana1Charged = false;
			mana2Charged = false;
			mana3Charged = false;
			chargeSpriteAnims[0].Hide(true);
			chargeSpriteAnims[1].Hide(true);
			chargeSpriteAnims[2].Hide(true);
			buttonObjects[2].renderer.material.mainTexture = buttonTexturesUp[2];
			buttonObjects[3].renderer.material.mainTexture = buttonTexturesUp[3];
			tiki = touchControlHandler.tiki;
			switch (tiki)
			{
			case 0:
				break;
			case 1:
				for (int i = 0; i < actionButtons.Length; i++) if (actionButtons[i])
				{
					actionButtons[i].renderer.material.mainTexture = buttonTexturesUp[8];
					if (actionButtonsPC[i]) actionButtonsPC[i].renderer.material.mainTexture = buttonTexturesUp[8];
				}
				buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[8];
				tikiButt.renderer.material.mainTexture = buttonTexturesUp[8];
				buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[4];
				buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[7];
				break;
			case 2:
				for (int j = 0; j < actionButtons.Length; j++) if (actionButtons[j])
				{
					actionButtons[j].renderer.material.mainTexture = buttonTexturesUp[1];
					if (actionButtonsPC[j]) actionButtonsPC[j].renderer.material.mainTexture = buttonTexturesUp[1];
				}
				buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[1];
				tikiButt.renderer.material.mainTexture = buttonTexturesUp[1];
				buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[4];
				buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[5];
				break;
			case 3:
				for (int k = 0; k < actionButtons.Length; k++) if (actionButtons[k])
				{
					actionButtons[k].renderer.material.mainTexture = buttonTexturesUp[9];
					if (actionButtonsPC[k]) actionButtonsPC[k].renderer.material.mainTexture = buttonTexturesUp[9];
				}
				buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[9];
				tikiButt.renderer.material.mainTexture = buttonTexturesUp[9];
				buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[6];
				buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[5];
				break;
			}
		}
	}

	public virtual void Update()
	{
		// Drops the double-tap count once the window has passed. Example: grabTime 10.0 and
		// buttonTime 0.5 give a reset on any frame after 10.5.
		if (!(Time.time - grabTime <= buttonTime)) grabs = 0;
		// The mobile press path sets button 1 to its down texture. This puts the up texture back
		// on the next frame unless a grab is active, which keeps the button looking pressed.
		switch (tiki)
		{
		case 1:
			if (!grabbed && buttonObjects[1].renderer.material.mainTexture == buttonTexturesDown[8]) buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[8];
			break;
		case 2:
			if (!grabbed && buttonObjects[1].renderer.material.mainTexture == buttonTexturesDown[1]) buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[1];
			break;
		case 3:
			if (!grabbed && buttonObjects[1].renderer.material.mainTexture == buttonTexturesDown[9]) buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[9];
			break;
		}
		if (mobile)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				// A finger can begin and end in the same frame, so press and release are checked
				// separately for each touch.
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					ray = GUICam.ScreenPointToRay(Input.GetTouch(i).position);
					if (Physics.Raycast(ray, out hit, 1000))
					{
						tHit = hit.transform;
						gHit = tHit.gameObject;
						if (gHit.tag == "SceneNumButtons")
						{
							buttonHit = true;
							// Only names shorter than five characters are parsed as button
							// indices. The same number selects both the object and its down
							// texture.
							if (gHit.name.Length < 5)
							{
								buttonObjects[UnityBuiltins.parseInt(gHit.name)].renderer.material.mainTexture = buttonTexturesDown[UnityBuiltins.parseInt(gHit.name)];
								ButtonCatcher(UnityBuiltins.parseInt(gHit.name));
							}
						}
						else if (gHit.tag == "EndLevelScreen") touchControlHandler.ShowLevelUpScreen(); else if (gHit.tag == "LevelUpScreen") touchControlHandler.StartCoroutine(touchControlHandler.LoadNextLevel());
					}
				}
				if (Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					ray = GUICam.ScreenPointToRay(Input.GetTouch(i).position);
					if (Physics.Raycast(ray, out hit, 1000))
					{
						tHit = hit.transform;
						gHit = tHit.gameObject;
						// Release on mobile goes to ButtonCatcher2 only when the finger lifts over
						// a button. A finger lifted elsewhere leaves the grab state to Update and
						// later presses.
						if (gHit.tag == "SceneNumButtons" && gHit.name.Length < 5) ButtonCatcher2(UnityBuiltins.parseInt(gHit.name));
					}
					buttonHit = false;
				}
				if (Input.GetTouch(i).phase == TouchPhase.Canceled) buttonHit = false;
			}
		}
		else
		{
			// The mouse path does not set a down texture itself; ButtonCatcher does that per
			// button.
			if (Input.GetButtonDown("Fire1"))
			{
				ray = GUICam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 1000))
				{
					tHit = hit.transform;
					gHit = tHit.gameObject;
					if (gHit.tag == "SceneNumButtons")
					{
						buttonHit = true;
						if (gHit.name.Length < 5) ButtonCatcher(UnityBuiltins.parseInt(gHit.name));
					}
					else if (gHit.tag == "EndLevelScreen") touchControlHandler.ShowLevelUpScreen(); else if (gHit.tag == "LevelUpScreen") touchControlHandler.StartCoroutine(touchControlHandler.LoadNextLevel());
				}
				else if (Input.touchCount == 0) touchControlHandler.TouchBomb();
			}
			if (Input.GetButtonDown("Button0")) touchControlHandler.TouchBomb();
			if (Input.GetButtonUp("Fire1"))
			{
				ray = GUICam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 1000))
				{
					tHit = hit.transform;
					gHit = tHit.gameObject;
					if (gHit.tag == "SceneNumButtons" && gHit.name.Length < 5) ButtonCatcher2(UnityBuiltins.parseInt(gHit.name));
				}
				buttonHit = false;
			}
			if (Input.GetButtonDown("Pause") && canPause)
			{
				// While paused, ButtonCatcher returns at once, so unpausing has to call
				// pauseControl directly. Pausing goes through ButtonCatcher(2) for its texture
				// feedback.
				if (pauseControl.paused) pauseControl.PauseDown(); else ButtonCatcher(2);
			}
			// Keyboard shortcuts honour the same active state that ToggleButtons sets, so locked
			// abilities cannot be fired from the keyboard.
			if (buttonObjects[3].active && Input.GetButtonDown("Button1")) ButtonCatcher(3);
			if (buttonObjects[4].active && Input.GetButtonDown("Button2")) ButtonCatcher(4);
			if (buttonObjects[5].active && Input.GetButtonDown("Button3")) ButtonCatcher(5);
		}
	}

	/// <summary>
	/// Only ever deactivates objects; nothing here turns them back on. Button 1 is hidden for scene
	/// IDs below 7, with -1 exempt.
	/// </summary>
	public virtual void ToggleButtons(int currentSceneID) {
		sceneID = currentSceneID;
		if (sceneID < 7 && sceneID != -1) buttonObjects[1].SetActiveRecursively(false);
		// On story difficulty 1, abilities unlock in stages: below 19 all three are hidden, below
		// 37 buttons 4 and 5 are hidden, below 55 button 4 is hidden. Example: scene 40 hides only
		// button 4 and abilityR. Other difficulties show all three from scene 19 onward.
		switch (touchControlHandler.storyDiffNum)
		{
		case 1:
			if (sceneID < 55)
			{
				buttonObjects[4].SetActiveRecursively(false);
				abilityR.gameObject.SetActiveRecursively(false);
				if (sceneID < 37)
				{
					buttonObjects[5].SetActiveRecursively(false);
					abilityB.gameObject.SetActiveRecursively(false);
					if (sceneID < 19)
					{
						buttonObjects[3].SetActiveRecursively(false);
						abilityG.gameObject.SetActiveRecursively(false);
					}
				}
			}
			break;
		default:
			if (sceneID < 19)
			{
				buttonObjects[4].SetActiveRecursively(false);
				buttonObjects[5].SetActiveRecursively(false);
				buttonObjects[3].SetActiveRecursively(false);
				abilityR.gameObject.SetActiveRecursively(false);
				abilityG.gameObject.SetActiveRecursively(false);
				abilityB.gameObject.SetActiveRecursively(false);
			}
			break;
		}
		// Challenge mode hides the three ability buttons but leaves the ability effect objects
		// active, so AddMana can still play their charge effects.
		if (touchControlHandler.mainMenu.challengeMode)
		{
			buttonObjects[4].SetActiveRecursively(false);
			buttonObjects[5].SetActiveRecursively(false);
			buttonObjects[3].SetActiveRecursively(false);
		}
	}

	public virtual void ActionButtonIn() {
		buttonObjects[1].animation["ActionButtonIn"].speed = 1f;
		buttonObjects[1].animation.Play("ActionButtonIn");
	}

	/// <summary>
	/// The 0.1 s delay lets the down texture show briefly before the up textures are restored. It
	/// only touches buttons 1–5, not the action-button lists.
	/// </summary>
	public virtual IEnumerator ResetButtons() {
		yield return new WaitForSeconds(0.1f);
		buttonObjects[2].renderer.material.mainTexture = buttonTexturesUp[2];
		buttonObjects[3].renderer.material.mainTexture = buttonTexturesUp[3];
		switch (tiki)
		{
		case 0:
			break;
		case 1:
			buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[8];
			buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[4];
			buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[7];
			break;
		case 2:
			buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[1];
			buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[4];
			buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[5];
			break;
		case 3:
			buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[9];
			buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[6];
			buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[5];
			break;
		}
	}

	/// <summary>
	/// Restores one button after 0.1 s, using the same tiki-specific up texture that Start assigns.
	/// Button 4 uses texture 6 only for tiki 3, and button 5 uses texture 7 only for tiki 1.
	/// </summary>
	public virtual IEnumerator ResetButton(int buttonID) {
		yield return new WaitForSeconds(0.1f);
		if (buttonID == 3 || buttonID == 2) buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesUp[buttonID];
		else if (buttonID == 4)
		{
			if (tiki == 1) buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[4];
			else if (tiki == 2) buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[4];
			else if (tiki == 3) buttonObjects[4].renderer.material.mainTexture = buttonTexturesUp[6];
		}
		else if (buttonID == 5) if (tiki == 1) buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[7]; else if (tiki == 2) buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[5]; else if (tiki == 3) buttonObjects[5].renderer.material.mainTexture = buttonTexturesUp[5];
	}

	public virtual void StartAnimButtons() {
		for (int i = 0; i < chargeSpriteAnims.Length; i++) chargeSpriteAnims[i].gameObject.SetActiveRecursively(true);
	}

	public virtual void RemoveAnimButtons() {
		for (int i = 0; i < chargeSpriteAnims.Length; i++) chargeSpriteAnims[i].gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Press handler for every input path. It returns early while paused, so no ability or grab can
	/// start during pause.
	/// </summary>
	public virtual void ButtonCatcher(int buttonID) {
		if (pauseControl.paused) return;
		switch (buttonID)
		{
		case 0:
			break;
		case 1:
			// Press logic: a press while grabbing releases the grab and restarts the timer. A
			// press within buttonTime of the last grab change kicks; otherwise it starts a grab.
			// Example: release at 5.4, press at 5.7, so 0.3 < 0.5 and the player kicks.
			grabs++;
			if (grabbed)
			{
				touchControlHandler.player.SendMessage("Fire2Off", 0);
				grabTime = Time.time;
				TurnOffGrab(false);
			}
			else if (!(Time.time - grabTime >= buttonTime)) touchControlHandler.player.SendMessage("Kick"); else
			{
				touchControlHandler.player.SendMessage("Fire2On");
				grabTime = Time.time;
				TurnOnGrab();
			}
			break;
		case 2:
			// Skipped while the pause grid is loading, so the pause screen is not asked to open
			// during that load.
			if (!pauseControl.gridLoading && canPause)
			{
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				pauseControl.PauseUp();
				StartCoroutine(ResetButton(buttonID));
				if (touchControlHandler.pcBuild) pausePlay.StartCoroutine(pausePlay.Select());
			}
			break;
		case 3:
			// Button 3 fires only when AddMana has flagged its bar full. The handler's bar is read
			// after the ability call; if it is still at least 19, the charge is kept and only a
			// character sound plays.
			if (mana3Charged)
			{
				touchControlHandler.player.BlockBomb();
				if (!(touchControlHandler.manaBar3 >= 19))
				{
					mana3Charged = false;
					buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
					chargeSpriteAnims[0].Hide(false);
					// Plays the charge sprite backwards at 30 fps to show the charge being spent.
					chargeSpriteAnims[0].animations[0].framerate = 30;
					chargeSpriteAnims[0].PlayAnimInReverse("PowerUpCharge");
					StartCoroutine(ResetButton(buttonID));
					// If the handler's bar still has mana, the sprite is instead set to a still
					// frame at that level. Framerate 0 holds the frame, and the cast truncates, so
					// 7.8 shows frame 7.
					if (!(touchControlHandler.manaBar3 <= 0))
					{
						chargeSpriteAnims[0].Hide(false);
						chargeSpriteAnims[0].animations[0].framerate = 0;
						chargeSpriteAnims[0].PlayAnim("PowerUpCharge", (int)touchControlHandler.manaBar3);
					}
				}
				else
				{
					switch (tiki)
					{
					case 1:
						touchControlHandler.audioMgr.CharacterKu(15, 15, 0.5f);
						break;
					case 2:
						touchControlHandler.audioMgr.CharacterKane(15, 15, 0.5f);
						break;
					case 3:
						touchControlHandler.audioMgr.CharacterLono(15, 15, 0.5f);
						break;
					}
				}
			}
			break;
		case 4:
			// Button 4 uses manaBar1 and chargeSpriteAnims[1]. Tiki 3 fires a different ability
			// and uses the alternate down texture 6.
			if (mana1Charged)
			{
				if (tiki == 1)
				{
					touchControlHandler.player.BombInLine();
					if (!(touchControlHandler.manaBar1 >= 19)) buttonObjects[4].renderer.material.mainTexture = buttonTexturesDown[4];
				}
				else if (tiki == 2)
				{
					touchControlHandler.player.BombInLine();
					if (!(touchControlHandler.manaBar1 >= 19)) buttonObjects[4].renderer.material.mainTexture = buttonTexturesDown[4];
				}
				else if (tiki == 3)
				{
					touchControlHandler.player.BigBomb();
					if (!(touchControlHandler.manaBar1 >= 19)) buttonObjects[4].renderer.material.mainTexture = buttonTexturesDown[6];
				}
				if (!(touchControlHandler.manaBar1 >= 19))
				{
					mana1Charged = false;
					chargeSpriteAnims[1].Hide(false);
					chargeSpriteAnims[1].animations[0].framerate = 30;
					chargeSpriteAnims[1].PlayAnimInReverse("PowerUpCharge");
					StartCoroutine(ResetButton(buttonID));
					if (!(touchControlHandler.manaBar1 <= 0))
					{
						chargeSpriteAnims[1].Hide(false);
						chargeSpriteAnims[1].animations[0].framerate = 0;
						chargeSpriteAnims[1].PlayAnim("PowerUpCharge", (int)touchControlHandler.manaBar1);
					}
				}
				else
				{
					switch (tiki)
					{
					case 1:
						touchControlHandler.audioMgr.CharacterKu(15, 15, 0.5f);
						break;
					case 2:
						touchControlHandler.audioMgr.CharacterKane(15, 15, 0.5f);
						break;
					case 3:
						touchControlHandler.audioMgr.CharacterLono(15, 15, 0.5f);
						break;
					}
				}
			}
			break;
		case 5:
			// Button 5 uses manaBar2 and chargeSpriteAnims[2]. Only tiki 1 differs, with a
			// different ability and texture 7.
			if (mana2Charged)
			{
				if (tiki == 1)
				{
					touchControlHandler.player.SpeedBoost();
					if (!(touchControlHandler.manaBar2 >= 19)) buttonObjects[5].renderer.material.mainTexture = buttonTexturesDown[7];
				}
				else if (tiki == 2)
				{
					touchControlHandler.player.ColorSwitch();
					if (!(touchControlHandler.manaBar2 >= 19)) buttonObjects[5].renderer.material.mainTexture = buttonTexturesDown[5];
				}
				else if (tiki == 3)
				{
					touchControlHandler.player.ColorSwitch();
					if (!(touchControlHandler.manaBar2 >= 19)) buttonObjects[5].renderer.material.mainTexture = buttonTexturesDown[5];
				}
				if (!(touchControlHandler.manaBar2 >= 19))
				{
					mana2Charged = false;
					chargeSpriteAnims[2].Hide(false);
					chargeSpriteAnims[2].animations[0].framerate = 30;
					chargeSpriteAnims[2].PlayAnimInReverse("PowerUpCharge");
					StartCoroutine(ResetButton(buttonID));
					if (!(touchControlHandler.manaBar2 <= 0))
					{
						chargeSpriteAnims[2].Hide(false);
						chargeSpriteAnims[2].animations[0].framerate = 0;
						chargeSpriteAnims[2].PlayAnim("PowerUpCharge", (int)touchControlHandler.manaBar2);
					}
				}
				else
				{
					switch (tiki)
					{
					case 1:
						touchControlHandler.audioMgr.CharacterKu(15, 15, 0.5f);
						break;
					case 2:
						touchControlHandler.audioMgr.CharacterKane(15, 15, 0.5f);
						break;
					case 3:
						touchControlHandler.audioMgr.CharacterLono(15, 15, 0.5f);
						break;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Release handler. Only button 1 reacts; the other IDs act on press alone.
	/// </summary>
	public virtual void ButtonCatcher2(int buttonID) {
		if (pauseControl.paused) return;
		switch (buttonID)
		{
		case 0:
			break;
		case 1:
			// Releasing after holding longer than buttonTime ends the grab, which makes a long
			// press act as hold-to-grab. A player facing value of 0 also forces a release.
			// Example: grab at 5.0, release at 6.0 gives 1.0 > 0.5, so the grab is released.
			if (grabbed && Time.time - grabTime > buttonTime || touchControlHandler.player.facing == 0)
			{
				touchControlHandler.player.SendMessage("Fire2Off");
				TurnOffGrab(false);
			}
			// Completes a double tap. Example: grab at 5.0, press at 5.4 releases it (grabs 2,
			// grabTime 5.4), release at 5.5 gives 0.1 < 0.5, so the player kicks and the count
			// clears.
			if (grabs > 1 && !(Time.time - grabTime >= buttonTime))
			{
				touchControlHandler.player.SendMessage("Fire2Off");
				touchControlHandler.player.SendMessage("Kick");
				TurnOffGrab(true);
				grabs = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Stops the pulse and sets a fixed 4.5 scale whether or not the grab was active. The up
	/// texture and release sound are applied only when a grab is actually ending without a kick.
	/// </summary>
	public virtual void TurnOffGrab(bool kicked) {
		buttonObjects[1].animation.Stop("ActionButtonPulse");
		buttonObjects[1].transform.localScale = new Vector3(4.5f, 4.5f, 4.5f);
		if (!kicked && grabbed)
		{
			if (tiki == 1)
			{
				buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[8];
				touchControlHandler.audioMgr.CharacterKu(2, 2, 0.9f);
			}
			else if (tiki == 2)
			{
				buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[1];
				touchControlHandler.audioMgr.CharacterKane(2, 2, 0.9f);
			}
			else if (tiki == 3)
			{
				buttonObjects[1].renderer.material.mainTexture = buttonTexturesUp[9];
				touchControlHandler.audioMgr.CharacterLono(2, 2, 0.9f);
			}
		}
		grabbed = false;
	}

	public virtual void TurnOnGrab() {
		// The pulse starts only when no clip is playing, so a running ActionButtonIn is not cut
		// off. In that case the pulse does not start for this grab.
		if (!buttonObjects[1].animation.isPlaying) buttonObjects[1].animation.Play("ActionButtonPulse");
		grabbed = true;
		if (tiki == 1)
		{
			buttonObjects[1].renderer.material.mainTexture = buttonTexturesDown[8];
			touchControlHandler.audioMgr.CharacterKu(1, 1, 0.9f);
		}
		else if (tiki == 2)
		{
			buttonObjects[1].renderer.material.mainTexture = buttonTexturesDown[1];
			touchControlHandler.audioMgr.CharacterKane(1, 1, 0.9f);
		}
		else if (tiki == 3)
		{
			buttonObjects[1].renderer.material.mainTexture = buttonTexturesDown[9];
			touchControlHandler.audioMgr.CharacterLono(1, 1, 0.9f);
		}
	}

	/// <summary>
	/// The parameters shadow the fields of the same names, so the clamping below changes only the
	/// local values used for sprite frames; the fields are left as they were.
	/// </summary>
	public virtual void AddMana(float manaBar1, float manaBar2, float manaBar3) {
		// Checking the charged flag first means the effect and sound fire only on the change from
		// uncharged to charged. They also need the ability object to be active, so locked powers
		// stay silent.
		if (!(manaBar1 < 19))
		{
			if (!mana1Charged && (abilityR.gameObject.active))
			{
				abilityR.StartCoroutine(abilityR.StartEmit());
				touchControlHandler.audioMgr.Gameplay(20, 20, 1);
			}
			// Clamps to 19 so the still frame below never goes past the full-charge frame.
			// Example: 23.4 shows frame 19.
			manaBar1 = 19;
			mana1Charged = true;
		}
		if (!(manaBar2 < 19))
		{
			if (!mana2Charged && (abilityB.gameObject.active))
			{
				abilityB.StartCoroutine(abilityB.StartEmit());
				touchControlHandler.audioMgr.Gameplay(19, 19, 1);
			}
			manaBar2 = 19;
			mana2Charged = true;
		}
		if (!(manaBar3 < 19))
		{
			if (!mana3Charged && (abilityG.gameObject.active))
			{
				abilityG.StartCoroutine(abilityG.StartEmit());
				touchControlHandler.audioMgr.Gameplay(18, 18, 1);
			}
			manaBar3 = 19;
			mana3Charged = true;
		}
		// A bar at zero or below leaves its sprite as it was rather than hiding it. Only
		// ResetPowerUps and level loading hide the sprites.
		if (!(manaBar1 <= 0))
		{
			chargeSpriteAnims[1].Hide(false);
			chargeSpriteAnims[1].animations[0].framerate = 0;
			chargeSpriteAnims[1].PlayAnim("PowerUpCharge", (int)manaBar1);
		}
		if (!(manaBar2 <= 0))
		{
			chargeSpriteAnims[2].Hide(false);
			chargeSpriteAnims[2].animations[0].framerate = 0;
			chargeSpriteAnims[2].PlayAnim("PowerUpCharge", (int)manaBar2);
		}
		if (!(manaBar3 <= 0))
		{
			chargeSpriteAnims[0].Hide(false);
			chargeSpriteAnims[0].animations[0].framerate = 0;
			chargeSpriteAnims[0].PlayAnim("PowerUpCharge", (int)manaBar3);
		}
	}

	/// <summary>
	/// Hides the charge sprites but leaves the mana*Charged flags set, unlike the level-load reset.
	/// </summary>
	public virtual void ResetPowerUps() {
		chargeSpriteAnims[0].Hide(true);
		chargeSpriteAnims[1].Hide(true);
		chargeSpriteAnims[2].Hide(true);
	}

	public virtual void Main() {
	}
}
