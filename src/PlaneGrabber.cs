/*
 * When a collider tagged Gem enters this trigger, sends it PlaneHit with this object's planeSize
 * and then Grabbed with the player's print. Awake takes the MainCharacterScript from the parent
 * object, so this object must sit under the player.
 */
using UnityEngine;

[System.Serializable]
public class PlaneGrabber : MonoBehaviour {
	
	#region Internal Hidden Variables
	//Holds Platform Side (Front 1,2,3 Back 4,5,6)
	public int planeSize;
	
	GridManager grid;
	MainCharacterScript player;

	#endregion
	
	#region Object Attachments
	#endregion
	
	#region Public and Hidden variables
	#endregion 
	
	//Initialize Variables
	void  Awake (){
		grid = GameObject.FindWithTag("Grid").GetComponent<GridManager>();
        player = transform.parent.gameObject.GetComponent<MainCharacterScript>();
	}
	
	void OnTriggerEnter (Collider other) {
		GameObject gem = other.gameObject;
		
		if(gem.CompareTag("Gem")) {
			// Only a planeSize from 1 to 6 sends anything, and each case passes its own number.
			// Any other value, including the default 0, ignores the gem.
			switch(planeSize){
				case 1: 
					gem.SendMessage("PlaneHit", 1);
					gem.SendMessage("Grabbed", player.PlayerPrint());
					break;
				case 2: 
					gem.SendMessage("PlaneHit", 2);
					gem.SendMessage("Grabbed", player.PlayerPrint());
					break;
				case 3: 
					gem.SendMessage("PlaneHit", 3);
					gem.SendMessage("Grabbed", player.PlayerPrint());
					break;
				case 4: 
					gem.SendMessage("PlaneHit", 4);
					gem.SendMessage("Grabbed", player.PlayerPrint());
					break;
				case 5: 
					gem.SendMessage("PlaneHit", 5);
					gem.SendMessage("Grabbed", player.PlayerPrint());
					break;
				case 6: 
					gem.SendMessage("PlaneHit", 6);
					gem.SendMessage("Grabbed", player.PlayerPrint());
					break;
				default:
					break;
			}
		}
	
	}
}
