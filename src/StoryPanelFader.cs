/*
 * Plays timed story sequences in a menu. Each coroutine fades a chosen set of panels in with
 * iTween and plays sound cues through the main menu's audio manager between waits, and some then
 * enable a checkbox and a load or reset button. OnEnable hides the reset button and the stars
 * before a run, and OnDisable sets panel alpha to zero so the next run starts transparent. The
 * Load methods then hand off to the level menu or restart the game.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StoryPanelFader : MonoBehaviour {
	
	/// <summary>
	/// fadeInSpeed and waitTime are read with the same index as fadePanel, so loops that run to
	/// fadePanel.Length need both arrays at least as long.
	/// </summary>
	public GameObject[] fadePanel;

	/// <summary>
	/// Each value is passed to iTween as the fade time in seconds for that panel.
	/// </summary>
	public float[] fadeInSpeed;
	public float[] waitTime;

	public MainMenu2 mainMenu;
    public LevelMenu levelMenu;
	
	public Renderer checkBox;
	public Renderer checkBox2;

	public UIButton loadButtonReset;
	public UIButton loadButton1;
	public UIButton loadButton2;
	public UIButton loadButton3;
	
	public GameObject storyStars;
	
	public virtual void Start() {
	}

	public virtual void OnEnable() {
		loadButtonReset.gameObject.SetActiveRecursively(false);
		loadButton1.enabled  = false;
		loadButtonReset.enabled  = false;

		storyStars.SetActiveRecursively(false);
	}

	public virtual void OnDisable() {
		checkBox.enabled = false;
		checkBox2.enabled = false;
		
		for(int i=0; i<fadePanel.Length; i++) {
			// Color is a struct, so alpha is changed on a local copy and then assigned back to the
			// material.
			Color color = fadePanel[i].renderer.material.color;
			color.a = 0;
			fadePanel[i].renderer.material.color = color;
		}
	}

	////////////////////////////////////////////////////////////EASY
	public virtual IEnumerator FadeInEasy() {
		
		loadButtonReset.enabled  = false;
		
		mainMenu.audioMgr.Gameplay(21, 21, 1.0f);
		// Only panels 0 to 3 are used, whatever fadePanel.Length is. Each fade starts without
		// waiting for it to finish, and the switch adds the sounds and delays.
		for(int i=0; i<4; i++) {
			iTween.FadeTo(fadePanel[i], 1.0f, fadeInSpeed[i]);
			
			switch(i) {
			case 0: yield return new WaitForSeconds(waitTime[i]);break;
			case 1: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(waitTime[i]);
				}break;
			case 2: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(0.2f);
					mainMenu.audioMgr.Gameplay(4, 4, 1.0f);
					yield return new WaitForSeconds(waitTime[i]);
				}break;
			// Last panel: its total delay is 0.2 + 0.4 + waitTime[3], so 1.6 s when waitTime[3] is
			// 1. After that the checkbox and the first load button are enabled and Select is sent
			// to the button.
			case 3: {
					mainMenu.audioMgr.Gameplay(7, 7, 1.0f);
					yield return new WaitForSeconds(0.2f);
					mainMenu.audioMgr.Gameplay(6, 6, 1.0f);
					yield return new WaitForSeconds(0.4f);
					mainMenu.audioMgr.Gameplay(21, 21, 1.0f);
					yield return new WaitForSeconds(waitTime[i]);
					checkBox.enabled = true;
					loadButton1.enabled  = true;
					loadButton1.gameObject.SendMessage("Select");
				}break;
			}
		}
	}

	//////////////////////////////////////////////////////////////FINAL

	public virtual IEnumerator FinalFadeIn() {
		iTween.FadeTo(fadePanel[0], 1.0f, fadeInSpeed[0]);
		yield return new WaitForSeconds(waitTime[0]);

		// Panels 1 and 2 are skipped. With no default case, panels past index 6 start fading with
		// no wait between them, and panel 6 itself ends without waiting waitTime[6].
		for(int i=3; i<fadePanel.Length; i++) {
			iTween.FadeTo(fadePanel[i], 1.0f, fadeInSpeed[i]);

			switch(i) {
			case 3: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(waitTime[i]);
				}break;
			case 4: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(waitTime[i]);
				}break;
			case 5: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(0.8f);
					
					storyStars.SetActiveRecursively(true);
					mainMenu.audioMgr.Gameplay(8, 8, 1.0f);
					yield return new WaitForSeconds(1.0f);
					
					mainMenu.audioMgr.CharacterKu(14, 14, 0.9f);
					
					yield return new WaitForSeconds(waitTime[i]);
				}break;
			case 6: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(0.2f);
					mainMenu.audioMgr.CharacterKane(6, 6, 0.9f);
					yield return new WaitForSeconds(0.6f);
					mainMenu.audioMgr.CharacterLono(6, 6, 0.9f);
					yield return new WaitForSeconds(0.8f);
					mainMenu.audioMgr.CharacterKu(6, 6, 0.9f);
					
					checkBox2.enabled = true;
					loadButtonReset.gameObject.SetActiveRecursively(true);
					loadButtonReset.enabled = true;
					loadButtonReset.gameObject.SendMessage("Select");
				}break;
			}
		}
	}

	
	//////////////////////////////////////////////////////////////MEDIUM
	
	public virtual IEnumerator FadeInMedium() {
		iTween.FadeTo(fadePanel[0], 1.0f, fadeInSpeed[0]);
		yield return new WaitForSeconds(waitTime[0]);
		
		// Starts like FinalFadeIn, but panel 5 ends by enabling the second load button, and the
		// default case gives any later panels a cue and their own wait.
		for(int i=3; i<fadePanel.Length; i++) {
			iTween.FadeTo(fadePanel[i], 1.0f, fadeInSpeed[i]);
			
			switch(i) {
			case 3: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(waitTime[i]);
				}break;
			case 4: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(waitTime[i]);
				}break;
			case 5: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(0.8f);

					storyStars.SetActiveRecursively(true);
					yield return new WaitForSeconds(waitTime[i]);

					checkBox.enabled = true;
					loadButton2.enabled  = true;

				}break;
			// Panels after 5 get one sound cue and one wait of waitTime[i].
			default: {
					mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
					yield return new WaitForSeconds(waitTime[i]);
				}break;
			}
		}
	}
	
	//////////////////////////////////////////////////////////////HARD
	
	public virtual IEnumerator FadeInHard() {
		iTween.FadeTo(fadePanel[0], 1.0f, fadeInSpeed[0]);
		yield return new WaitForSeconds(waitTime[0]);
		
		// Starts at 2, so only panel 1 is skipped, and every panel gets the same cue and its own
		// waitTime.
		for(int i=2; i<fadePanel.Length; i++) {
			iTween.FadeTo(fadePanel[i], 1.0f, fadeInSpeed[i]);
			mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
			yield return new WaitForSeconds(waitTime[i]);
		}
	}
	
	////////////////////////////////////////////////////////////FINAL HARD
	
	public virtual IEnumerator FadeInFinal() {
		iTween.FadeTo(fadePanel[0], 1.0f, fadeInSpeed[0]);
		yield return new WaitForSeconds(waitTime[0]);
		
		// Panels 1 to 4 are skipped; with six or fewer panels only panel 0 fades.
		for(int i=5; i<fadePanel.Length; i++) {
			iTween.FadeTo(fadePanel[i], 1.0f, fadeInSpeed[i]);
			mainMenu.audioMgr.Gameplay(9, 9, 1.0f);
			yield return new WaitForSeconds(waitTime[i]);
		}
	}

	/// <summary>
	/// Disables this button, asks the level menu to load, then deactivates the story panel and its
	/// children.
	/// </summary>
	public virtual void LoadButton1() {
		loadButton1.enabled  = false;
        levelMenu.LoadLevel55();    
		mainMenu.storyPanel.SetActiveRecursively(false);
	}

	public virtual void LoadButton2() {
		loadButton2.enabled  = false;
        levelMenu.LoadLevel1();    
		mainMenu.storyPanel.SetActiveRecursively(false);
	}
	
	public virtual void LoadButton3() {
		loadButton3.enabled  = false;
        levelMenu.LoadLevel1();    
		mainMenu.storyPanel.SetActiveRecursively(false);
	}

	/// <summary>
	/// Stops audio through the audio manager before the main menu restarts the game.
	/// </summary>
	public virtual void LoadButtonReset() {
		loadButtonReset.enabled = false;
		
		mainMenu.audioMgr.Off();
		mainMenu.RestartGame();
	}
}
