/*
 * Places a menu screen and animates moves between its abilities, attributes, add-ons and Tiki
 * Crunch pages. When enabled, it sets its x from mainMenu.challengeType if a HighScoreManager is
 * linked, or sets x to 0 if a StarManager is linked, and asks that manager for the matching text.
 * Each move tells the linked manager to switch pages, shakes the camera, plays a text clip and a
 * screen clip, and plays one gameplay sound. Backward moves play the forward clip in reverse.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScreenMover : MonoBehaviour {
	public GameObject txt;
	public AudioManager audioMgr;
	public MainMenu2 mainMenu;
	public TouchControlHandler touchController;
	public StarManager starManager;
	public HighScoreManager highScoreManager;
	
	public float waitTime = 2F;
	public virtual void Tester (){
	}
	
	public virtual void  Start (){
		Audio();
	}
	
	public virtual void  Audio (){
		// Uses the component on the object tagged Audio when none was set in the Inspector.
		if (!(audioMgr)) audioMgr = GameObject.FindWithTag("Audio").GetComponent<AudioManager>();
	}
	
	public virtual void  OnEnable (){
		// highScoreManager wins when both managers are set. When neither is set, nothing happens.
		if(highScoreManager){
		
			// Each higher challenge type moves the screen 400 units further right, so type 2 gives
			// x 800. Only type 0 turns the start button on, and the other types call InGame first.
			if(mainMenu.challengeType == 0){
				var position = this.gameObject.transform.position;
				position.x = 0F;
				this.gameObject.transform.position = position;
				highScoreManager.Text1();
				highScoreManager.StartButtonOn();
				
			}
			else if(mainMenu.challengeType == 1){
				highScoreManager.InGame();
				var position = this.gameObject.transform.position;
				position.x = 400F;
				this.gameObject.transform.position = position;
				highScoreManager.Text2();
			}
			else if(mainMenu.challengeType == 2){
				highScoreManager.InGame();
				var position = this.gameObject.transform.position;
				position.x = 800F;
				this.gameObject.transform.position = position;
				highScoreManager.Text3();
			}
			else if(mainMenu.challengeType == 3){
				highScoreManager.InGame();
				var position = this.gameObject.transform.position;
				position.x = 1200F;
				this.gameObject.transform.position = position;
				highScoreManager.Text4();
			}
		
		}
		else if(starManager){
			var position = this.gameObject.transform.position;
			position.x = 0F;
			this.gameObject.transform.position = position;
			starManager.Text1();
		}
	}

	/// <summary>
	/// Uses starManager if it is set, and otherwise highScoreManager, which then must be assigned.
	/// </summary>
	public virtual void AbilitiesToAttributes(){
		if(starManager)
			starManager.AbilitiesToAttributes();
		else
			highScoreManager.AbilitiesToAttributes();

		touchController.ShakeCam(2f);
		txt.animation.Play("txt_abilities_attributes");
		// Speed is set back to 1 because AttributesToAbilities leaves this clip at -1.
		animation["AbilitiesToAttributes"].speed = 1;
		animation.Play("AbilitiesToAttributes");
		audioMgr.Gameplay(18, 18, 1f);
	}
	
	public virtual void  AttributesToAbilities (){
		if(starManager)
			starManager.AttributesToAbilities();
		else
			highScoreManager.AttributesToAbilities();

		touchController.ShakeCam(2f);
		txt.animation.Play("txt_attributes_abilities");
		// Speed -1 from time 2 plays the AbilitiesToAttributes clip backwards, so no separate
		// reverse clip is needed.
		animation["AbilitiesToAttributes"].speed = -1;
		animation["AbilitiesToAttributes"].time = 2;
		animation.Play("AbilitiesToAttributes");
		audioMgr.Gameplay(18, 18, 1f);
	}
	
	public virtual void  AttributesToAddons (){
		if(starManager)
			starManager.AttributesToAddons();
		else
			highScoreManager.AttributesToAddons();

		touchController.ShakeCam(2f);
		txt.animation.Play("txt_attributes_addons");
		animation["AttributesToAddons"].speed = 1;
		animation.Play("AttributesToAddons");
		audioMgr.Gameplay(18, 18, 1f);
	}
	
	public virtual void  AddonsToAttributes (){
		if(starManager)
			starManager.AddonsToAttributes();
		else
			highScoreManager.AddonsToAttributes();
		
		touchController.ShakeCam(2f);
		txt.animation.Play("txt_addons_attributes");
		animation["AttributesToAddons"].speed = -1;
		animation["AttributesToAddons"].time = 2;
		animation.Play("AttributesToAddons");
		audioMgr.Gameplay(18, 18, 1f);
	}
	
	public virtual void  ToTikiCrunch (){
		highScoreManager.ToTikiCrunch();

		touchController.ShakeCam(2f);
		txt.animation.Play("txt_ToTikiCrunch");
		animation["ToTikiCrunch"].speed = 1;
		animation.Play("ToTikiCrunch");
		audioMgr.Gameplay(18, 18, 1f);
	}
	
	public virtual void  FromTikiCrunch (){
		highScoreManager.FromTikiCrunch();

		touchController.ShakeCam(2f);
		txt.animation.Play("txt_FromTikiCrunch");
		animation["ToTikiCrunch"].speed = -1;
		animation["ToTikiCrunch"].time = 2;
		animation.Play("ToTikiCrunch");
		audioMgr.Gameplay(18, 18, 1f);
	}
	
	/// <summary>
	/// Coroutine that runs three moves waitTime apart and ends on the attributes page. It must be
	/// started with StartCoroutine.
	/// </summary>
	public virtual IEnumerator FirstUnlock (){
		AbilitiesToAttributes();
		yield return new WaitForSeconds (waitTime);
		
		AttributesToAddons();
		yield return new WaitForSeconds (waitTime);
		
		AddonsToAttributes();
		
		print ("Toggle on star glow");
	}
	
	public virtual void  Main (){
	}
}
