using UnityEngine;

[System.Serializable]
public class RandomRotation : MonoBehaviour {
	
	#region Internal Hidden Variables
	public Vector3 rotationVector;
	public bool rotate = true;
	public float speed = 50;
	#endregion
	
	#region Object Attachments
	#endregion
	
	#region Public and Hidden variables
	#endregion 
	
	void Start () {
		// Starts from a uniformly random orientation so that pieces don't line up.
		transform.rotation = Random.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		
		//If rotate is true then rotate this object on its axis slightly over time
		if(rotate == true) {
			// Spins around world right, scaled by frame time, giving speed degrees per second.
			transform.Rotate(Vector3.right, Time.deltaTime * speed);
		}
	}
	
	/// <summary>
	/// Not called in this class; reached only by name, for example through SendMessage.
	/// </summary>
	void RandomizeRotation () {
		transform.rotation = Random.rotation;
	}
}
