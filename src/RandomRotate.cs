using UnityEngine;

[System.Serializable]
public class RandomRotate : MonoBehaviour {
	
	#region Internal Hidden Variables
	//For when we need a random 90 degree rotation
	public int randomInt;
	#endregion
	
	#region Object Attachments
	#endregion
	
	#region Public and Hidden variables
	#endregion 
	
	//Initialize Variables
	void Start () {
		//Generate Number from 0 to 3
		randomInt = Random.Range (0, 4);
		
		//Assign Appropriate Rotation
		switch (randomInt) {
			
			// Case 0 keeps the Y angle the object had in the scene.
			case 0:
				break;
			case 1:
				// Only the Y angle is replaced, with X and Z kept, giving a quarter turn choice of
				// 0, 90, 180 or 270.
				transform.eulerAngles = new Vector3(transform.eulerAngles.x, 90, transform.eulerAngles.z);
				break;
			case 2: 
				transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180, transform.eulerAngles.z);
				break;
			case 3:
				transform.eulerAngles = new Vector3(transform.eulerAngles.x, 270, transform.eulerAngles.z);
				break;
		}
	}
}
