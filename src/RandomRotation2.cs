using UnityEngine;
using System.Collections;

[System.Serializable]
public class RandomRotation2 : MonoBehaviour {
	
	#region Internal Hidden Variables
	public Vector3 rotationVector;
	public bool rotate;
	public bool rotateRight;
	public bool rotateLeft;
	public bool stretch;
	public float speed = 10;
	public Vector3 baseVector;
	#endregion
	
	#region Object Attachments
	#endregion
	
	#region Public and Hidden variables
	#endregion 
	
	//Initialize Variables
	void Start () {
		// Stores the world position; UnStretch uses its Z as a scale value.
		baseVector = transform.position;
		StartCoroutine("WaitandGo");
	}
	
	IEnumerator WaitandGo () {
		// After the random wait this only sets stretch, and no code reads that flag.
		yield return new WaitForSeconds(Random.Range(0.1f, 1));
		stretch = true;
	}
	
	// Update is called once per frame
	void Update () {
		//Rotate this object on its axis over time in the chosen direction
		if(rotateRight == true){
			// Both flags start false, so nothing spins until Stretch runs.
			transform.Rotate(new Vector3(0,0,1), Time.deltaTime * speed);
		}
		if (rotateLeft == true){
			transform.Rotate(new Vector3(0,0,-1), Time.deltaTime * speed);
		}
	}
	
	/// <summary>
	/// Not called in this class; when reached by name it only picks the spin direction, and
	/// stretchValue is unused.
	/// </summary>
	void Stretch(){
		//Stretching up and down?
		float stretchValue = Random.Range(0.001f, 0.01f);
		// Values 6 to 9 pick left and 1 to 5 pick right.
		int rotateDirection = Random.Range(1, 10);
		if (rotateDirection > 5) {
			rotateLeft = true;
			rotateRight = false;
		} else {
			rotateRight = true;
			rotateLeft = false;
		}
	}
	
	void UnStretch() {
		iTween.ScaleFrom(gameObject, iTween.Hash ("z", baseVector.z, "time", 0.5f, "delay", 0.5f));
	}
}
