using UnityEngine;
using System.Collections;

public class PauseScreenControl : MonoBehaviour {
	//The class that handles all the Pause Screen control.  Almost always has public calls to disable and enable controls
	
	public ControlsManager controlsManager;
	public bool resetPressed = false; //only reset once when reset is pressed
	public UIButton resetButton;
	public UIButton lvlSelectButton;
	public UIButton infoButton;
	public GameObject soundButton; //the mute button
	public GameObject sunButtonParent;
	public GameObject pausePanel;
	public GameObject gameButtonParent;
	public Animation actionButton;
	public GridManager grid;
	public MainCharacterScript player;
	public MainMenu2 mainMenu;
	private float timeStart;
	private float timeEnd;
	private bool starter;
	public bool paused;
	public TouchControlHandler touchControl;
	public UIButton playPauseButton;
	public SpriteText timeUpText;
	public GameObject timeUp;
	public GameObject gameOverPanel;
	public UISelectObject gameOverButton;
	public ChallengeComplete challengeComplete;
	public StoryComplete storyComplete;
	public StoryComplete storyCompletePC;
	public int sceneID;
	public bool tutorial1Finished;
	public bool tutorial2Finished;
	public bool tutorialActionFinished;
	
	//Variables passed for gameover
	public int highScore;
	
	public int score;
	public int chainBonus;
	public int blockBonus;
	public int gemBonus;
	public int manaBonus;
	public int waveBonus;
	public int timeBonus;
	public int bombBonus;
	public int blastBonus;
	public int crunchBonus;
	public bool gridLoading;
	
	void Awake () {
	}
	
	/// <summary>
	/// Grid is destroyed at the end, after its invokes are cancelled and it is disabled, so nothing
	/// of it runs on the way out.
	/// </summary>
	public void LevelSelectMenu(){ //This function is called when the player select quits from the pause menu
		touchControl.audioMgr.Off();
		touchControl.audioMgr.Music(1, 0.1f); //turn music off
		touchControl.LevelSelectMenu();
		pausePanel.animation.Play("UnPause");
		paused = false;
		timeStart = Time.time;
		
		if(grid){
			grid.CancelInvoke();
			grid.enabled = false;
		}
		if(player){
			player.enabled = false;
		}
		// Unlike the checks above, this assumes grid is set.
		Destroy(grid.gameObject);
		
	}
	
	public void PauseUp(){
		paused = true;
		
		//Check if the player and grid is set.  Found at the beginning of the level
		if(player==null)player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		if(grid==null)grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
		
		//Enables the in game pause button once the user has pressed it
		playPauseButton.gameObject.SetActiveRecursively(true);
		playPauseButton.controlIsEnabled = true;
		touchControl.PauseSun();
		gameButtonParent.animation.Play("ButtonParentMoveOut");
		// The action button is only in play from scene 7 on, after its tutorial, or in scene -1;
		// the sun button from scene 2 on, after tutorial 1, or in scene -1. The same tests guard
		// every button animation here.
		if(sceneID >= 7 || tutorialActionFinished || sceneID == -1 )actionButton.Play("ActionButtonOut");
		if(sceneID > 1 || tutorial1Finished || sceneID == -1)sunButtonParent.animation.Play("SunButtonMoveOut");
		pausePanel.animation.Play("Pause");
		grid.audioMgr.Pause(true); //tell the audio manager we need to mute the audio
		// Pause start time; PauseDown and UnPause add the elapsed span back to the grid timers.
		timeStart = Time.time;
		// The grid's timers run on invokes, so cancelling them is what actually stops time.
		grid.CancelInvoke(); //cancel any invokes so we can actually pause the game (we dont subtract timers in the grid)
		grid.enabled = false;
		player.enabled = false;
		
		//Set the state of the sound button based on if the game was already muted
		if(mainMenu.muted) soundButton.SendMessage("SetState", 1); //if the game is muted then set the sound button state to mute
		else soundButton.SendMessage("SetState", (object)0); //else set it to turned on
	}
	
	public void PlayerPause(){ //Played player can still move around for tutorial reasons
		if(player==null)player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		player.enabled = false;
	}
	
	public void FirstPause(){ //At the beginning of every non-tutorial level the game is paused for a few seconds
		gameButtonParent.animation.Play("ButtonParentMoveIn");
		// Plays then freezes each intro animation at speed 0; ButtonsIn later sets speed 1 to let
		// them run.
		gameButtonParent.animation["ButtonParentMoveIn"].speed = 0;
		sunButtonParent.animation.Play("SunButtonMoveIn");
		sunButtonParent.animation["SunButtonMoveIn"].speed = 0;
		actionButton.Play("ActionButtonIn");
		actionButton["ActionButtonIn"].speed = 0;
		if(player==null)player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		if(grid==null)grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
		player.enabled = false;
		timeStart = Time.time;
		grid.CancelInvoke();
		grid.enabled = false;
		resetPressed = false;
	}
	
	public void SecondPause(){ //At the beginning of every non-tutorial level the game is paused for a few seconds
		touchControl.PauseSun();
		PauseBack();
	}
	
	public void PauseUp2(){
		if(player==null)player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		if(grid==null)grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
		playPauseButton.controlIsEnabled = false;
		playPauseButton.gameObject.SetActiveRecursively(false);
		if(sceneID >= 7 || tutorialActionFinished || sceneID == -1)actionButton.Play("ActionButtonOut");
		if(sceneID > 1 || tutorial1Finished || sceneID == -1)sunButtonParent.animation.Play("SunButtonMoveOut");
		gameButtonParent.animation.Play("ButtonParentMoveOut");
		pausePanel.animation.Play("Pause");
		grid.audioMgr.Pause(true);
		timeStart = Time.time;
		grid.CancelInvoke();
		grid.enabled = false;
		player.enabled = false;
	}
	
	
	/// <summary>
	/// Bonuses are copied from the grid before it is disabled below.
	/// </summary>
	public void GameOverPause(){ //Called when player loses a level
		if(player==null)player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		if(grid==null)grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
		GetBonus();
		touchControl.ToggleOffMessages(); //Stops messages for the timer
		playPauseButton.controlIsEnabled = false;
		playPauseButton.gameObject.SetActiveRecursively(false);
		if(mainMenu.challengeMode){ //Challenge mode game over screen
			touchControl.gameOver = true;
			// Stays 0 when no high score has been saved or the challenge type is not 1, 2 or 3.
			int oldHighScore = 0;
			int type = mainMenu.challengeType;
			switch(type){
			case 1: //timeAttack mode
				if(PlayerPrefs.HasKey("ppTimeAttackHighScore")){
					oldHighScore = PlayerPrefs.GetInt("ppTimeAttackHighScore");
				}
			break;
			case 2: //survival mode
				if(PlayerPrefs.HasKey("ppSurvivalHighScore")){
					oldHighScore = PlayerPrefs.GetInt("ppSurvivalHighScore");
				}
			break;
			case 3: //crunchTime mode
				if(PlayerPrefs.HasKey("ppCrunchTimeHighScore")){
					oldHighScore = PlayerPrefs.GetInt("ppCrunchTimeHighScore");
				}
			break;
			}
			challengeComplete.gameObject.SetActiveRecursively(true);
			challengeComplete.SetChallengeComplete(type, score, oldHighScore, chainBonus, blockBonus, gemBonus, waveBonus, timeBonus, bombBonus, blastBonus, crunchBonus);
		}
		else {
			StartCoroutine(StoryLevelEnd());
		}
		
		gameButtonParent.animation.Play("ButtonParentMoveOut");
		if(sceneID >= 7 || tutorialActionFinished || sceneID == -1) actionButton.Play("ActionButtonOut");
		if(sceneID > 1 || tutorial1Finished || sceneID == -1)sunButtonParent.animation.Play("SunButtonMoveOut");
		timeStart = Time.time;
		grid.CancelInvoke();
		grid.enabled = false;
		player.enabled = false;
	}
	
	public IEnumerator StoryLevelEnd(){
		// Treats one second or less remaining as running out of time rather than a plain loss.
		if(grid.roundedRestSeconds <= 1){
			timeUpText.Text = "timeUp!";
		}
		else {
			timeUpText.Text = "try again!";
		}
		timeUp.SetActiveRecursively(true);
		// Waits 2.9 s for the message, then 1.5 s more before selecting the button and flagging
		// game over, so input is not taken during the banner.
		yield return new WaitForSeconds(2.9f);
		gameOverPanel.SetActiveRecursively(true);
		yield return new WaitForSeconds(1.5f);
		gameOverButton.StartCoroutine(gameOverButton.Select());
		touchControl.gameOver = true;
	}
	
	public void LevelPause(){ //called when you quit a level for any reason
		if(player==null)player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		if(grid==null)grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
		timeStart = Time.time;
		grid.CancelInvoke();
		grid.enabled = false;
		player.enabled = false;
	}
	
	public IEnumerator UnPause(bool startUp){ //When player resumes game
		if(player==null)player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		if(grid==null)grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
		timeEnd = Time.time;
		// Only resumes when paused is false; otherwise the grid and player stay disabled.
		if(!paused){ //if the game is still paused by logic then dont let it resume play
				grid.CancelInvoke(); //double checks to see if grid enable is disabled, then disable it again
				// Disabling then re-enabling ensures the components' enable callbacks run even if
				// they were already enabled.
				grid.enabled = false;
				player.enabled = false;
				grid.enabled = true; //enable grid and player controls again
				player.enabled = true;
				TouchControl tc = (TouchControl)FindObjectOfType(typeof(TouchControl)); //Reset Analog stick of TouchControls
				tc.ResetJoystick(); //The reason for this is the player might be straight when he has pressed pause
				//count the time passed since pause to still subtract from the timer
				grid.timer = grid.timer + (timeEnd - timeStart);
				grid.CountdownAdd(timeEnd - timeStart);
				//count the time passes since pause to not get rid of still needed time for instantiation
				grid.tempDelay = grid.delayCounter;
				grid.ManaStart();
				if(!startUp){
					// Resumes spawning on the first side set, checked up, left, down, right.
					if(grid.up_side) grid.CubeStart(1); //start the instantiation within the grid that was last going when game is paused
					else if(grid.left_side) grid.CubeStart(2);
					else if(grid.down_side) grid.CubeStart(3);
					else if(grid.right_side) grid.CubeStart(4);
					
					if(grid.trigSpawn) grid.TriggerStart();
					grid.starter = false;
					starter = true; //tells the pause screen control this is already set
					this.enabled = false;
					gridLoading = false;
				}
				else {
					grid.starter = false;
					starter = true; //tells the pause screen control this is already set
					// The flags are set before the wait, so this component is disabled while the
					// coroutine still runs.
					this.enabled = false;		
					gridLoading = false;
					//When the game is just starting wait for the game to unpause before starting the instantiation
					yield return new WaitForSeconds(grid.instantiateDelay); //wait for the grid to finish spawning intro cubes before spawning block
					if(grid && grid.enabled){
						if(grid.up_side) grid.CubeStart(1); //start the countdown from where it was paused
						else if(grid.left_side) grid.CubeStart(2);
						else if(grid.down_side) grid.CubeStart(3);
						else if(grid.right_side) grid.CubeStart(4);
						
						if(grid.trigSpawn) grid.TriggerStart();
					}
				}
			}
	}
	
	public IEnumerator ButtonsIn(int sceneIDNum){ //Brings the game buttons in after a few seconds
		//Set the state of the pause screen specific button to the current scene ID
		sceneID = sceneIDNum;
		// Scene 1 is the first tutorial: only the main buttons move in, and the sun button stays
		// off.
		if(sceneID == 1){ 
			touchControl.TutorialLevel();
			gameButtonParent.animation["ButtonParentMoveIn"].speed = 1; //Move in game buttons (Only when in tutorial)
		}
		else {
			if(sceneID >= 7 || tutorialActionFinished || sceneID == -1) actionButton["ActionButtonIn"].speed = 1;
			touchControl.TutorialLevel(); //Move in game buttons
			touchControl.UnPauseSun(); //enable the sun control
			gameButtonParent.animation["ButtonParentMoveIn"].speed = 1;
			sunButtonParent.animation["SunButtonMoveIn"].speed = 1;
			// Shown only in scene -1 until the first wave is completed.
			if(!touchControl.firstWaveComplete && sceneID == -1){ //Show wavecount if its the first time playing with wave in rainbow
				yield return new WaitForSeconds(1); //wait for a few seconds before bringing up the wave count (sync up with the instantiation of the blocks
				touchControl.currentWaveLabel.gameObject.animation.Play("ScaleUp");
			}
		}
	}
	
	public void ButtonsOut(){ //Move buttons out when the game starts
		if(sceneID >= 7 || tutorialActionFinished || sceneID == -1)actionButton.Play("ActionButtonOut");
		if(sceneID > 1 || tutorial1Finished || sceneID == -1)sunButtonParent.animation.Play("SunButtonMoveOut");
	}
	
	public void SunIn(){
		tutorial1Finished = true; //Sun tutorial is now over
		touchControl.UnPauseSun();
		sunButtonParent.animation["SunButtonMoveIn"].speed = 1;
	}
	
	public void PauseDown(){ //Pressed Play to leave pause
		paused = false;
		
		//find player and grid if needed
		if(player==null)player = GameObject.FindWithTag("Player").GetComponent<MainCharacterScript>();
		if(grid==null)grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
		if(tutorial1Finished || sceneID > 1 || sceneID == -1) sunButtonParent.animation.Play("SunButtonMoveIn");
		if(sceneID >= 7 || tutorialActionFinished || sceneID == -1) actionButton.Play("ActionButtonIn");
		gameButtonParent.animation.Play("ButtonParentMoveIn");
		touchControl.StartCoroutine(touchControl.HideObjectiveScreen());
		pausePanel.animation.Play("UnPause");
		grid.audioMgr.Pause(false);
		timeEnd = Time.time;
		grid.CancelInvoke();
		grid.enabled = false;
		// Same timer catch-up and spawn restart as UnPause, done at once since no start-up delay
		// applies.
		player.enabled = false;
		grid.enabled = true;
		player.enabled = true;
		grid.timer = grid.timer + (timeEnd - timeStart);
		grid.CountdownAdd(timeEnd - timeStart);
		grid.tempDelay = grid.delayCounter;
		grid.ManaStart();
		if(grid.up_side) grid.CubeStart(1);
		else if(grid.left_side) grid.CubeStart(2);
		else if(grid.down_side) grid.CubeStart(3);
		else if(grid.right_side) grid.CubeStart(4);
		if(grid.trigSpawn) grid.TriggerStart();
		starter = true;
		this.enabled = false;
		// In scene 2 the sun is only unpaused after tutorial 2, since until then the tutorial
		// messages start it.
		if(tutorial1Finished || sceneID > 1 || sceneID == -1)
			if(sceneID == 2){ //Does two check for tutorial 2 beccause the sun can only be started on the text to play messages
				if(tutorial2Finished)touchControl.UnPauseSun();
			}
			else touchControl.UnPauseSun();
		
		touchControl.buttonController.canPause = true;
		
		controlsManager.currentSelected = null;
	}
	
	public void PauseBack(){
	}
	
	public void RestartLevel(){
		// Guards against repeat presses starting the return coroutine more than once; FirstPause
		// clears the flag for the next level.
		if(!resetPressed){
			resetPressed = true;
			touchControl.StartCoroutine(touchControl.GameoverReturn());
		}
		controlsManager.currentSelected = null;
	}
	
	public void OnLevelWasLoaded(int level){
		// Cached references point at objects from the old scene after loads past index 1, so they
		// are dropped for re-lookup.
		if(level > 1){
			player = null;
			grid = null;
		}
	}
	
	public void CheckPauseScreen(){ //incase pause screen is still up when a grid lost
		if(paused){
			pausePanel.animation.Play("UnPause");
			paused = false;
		}
	}
	
	public void InfoScreen(){
	}
	
	public void GetBonus(){
		score = grid.score;
		chainBonus = grid.chainBonus;
		blockBonus = grid.blockBonus;
		gemBonus = grid.gemBonus;
		manaBonus = grid.manaBonus;
		// Waves cleared is the current stage minus one, e.g. stage 4 gives 3.
		waveBonus = grid.currentStage - 1;
		timeBonus = grid.timeBonus;
		bombBonus = grid.bombBonus;
		blastBonus = grid.blastBonus;
		crunchBonus = grid.crunchBonus;
	}
	
	public void SetStoryComplete(){ //There are to Story Complete screens because of the change in resolution of the three different platforms
		score = grid.score;
		chainBonus = grid.chainBonus;
		blockBonus = grid.blockBonus;
		gemBonus = grid.gemBonus;
		manaBonus = grid.manaBonus;
		waveBonus = grid.currentStage - 1;
		timeBonus = grid.timeBonus;
		bombBonus = grid.bombBonus;
		blastBonus = grid.blastBonus;
		crunchBonus = grid.crunchBonus;
		
		// Two result screens exist for different screen resolutions; the PC build uses its own.
		if(touchControl.pcBuild){ //calls coroutine for whichever build
			storyCompletePC.StartCoroutine(storyCompletePC.SetStoryComplete(score, highScore, chainBonus, blockBonus, gemBonus, manaBonus, timeBonus));			
		}
		else {
			storyComplete.StartCoroutine(storyComplete.SetStoryComplete(score, highScore, chainBonus, blockBonus, gemBonus, manaBonus, timeBonus));			
		}
	}
}
