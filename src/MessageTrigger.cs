using UnityEngine;

public class MessageTrigger : MonoBehaviour {
	
	private MainCharacterScript mainChar;
	private bool triggered = false;
	
	public int messageCount; //The message id number to loop through based on player response
	
	/// <summary>
	/// Fires once per trigger, but only if the message id is nonzero; id 0 is re-sent on every
	/// entry.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(!triggered){ //will only trigger once
			if(other.gameObject.tag == "Player"){
				mainChar = (MainCharacterScript)other.gameObject.GetComponent(typeof(MainCharacterScript));
				if(mainChar != null){
					if(messageCount != 0) triggered = true;
					mainChar.TriggerHit(messageCount); //Send message to player script
				}
			}
			else triggered = false;
		}
	}
}
