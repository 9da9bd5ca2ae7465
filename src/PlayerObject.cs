/*
 * Move sends a Moved message up the parent chain, and no receiver is required, so an unanswered
 * message does not fail.
 */
using UnityEngine;

[System.Serializable]
public class PlayerObject : MonoBehaviour {
	
	#region Internal Hidden Variables
	#endregion
	
	#region Object Attachments
	#endregion
	
	#region Public and Hidden variables
	#endregion 
	
void Move() {
		//Send message that object has moved
		SendMessageUpwards("Moved", SendMessageOptions.DontRequireReceiver);
	}
}
