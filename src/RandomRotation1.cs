using UnityEngine;
using System.Collections;

[System.Serializable]
public class RandomRotation1 : MonoBehaviour {
	
	#region Internal Hidden Variables
	public Vector3 rotationVector;
	public bool rotate;
	public bool rotateRight;
	public bool rotateLeft;
	public bool stretch;
	public float speed = 10;
	public Vector3 baseVector;
	Vector3 baseScale;
	#endregion
	
	#region Object Attachments
	#endregion
	
	#region Public and Hidden variables
	#endregion 
	
	//Initialize Variables
	void Start () {
		// Stores the world position, and UnStretch later uses its Z as a scale value.
		baseVector = transform.position;
		baseScale = transform.localScale;
		StartCoroutine("WaitandGo");
		
		Debug.Log("test print");
		print("print test");
	}
	
	IEnumerator WaitandGo () {
		// The float overload returns a random wait from 0.1 to 1 second, so pieces start out of
		// step with each other.
		yield return new WaitForSeconds(Random.Range(0.1f, 1));
		rotate = true;
		stretch = true;
		// Stretch then runs every half second, each time starting a new scale tween and picking a
		// new spin direction.
		InvokeRepeating("Stretch", 0.1f, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
		//Rotate this object on its axis over time in the chosen direction
		if(rotateRight == true){
			// Only one direction flag is ever set by Stretch, so the two branches don't cancel
			// out.
			transform.Rotate(new Vector3(0,0,1), Time.deltaTime * speed);
		}
		if (rotateLeft == true){
			transform.Rotate(new Vector3(0,0,-1), Time.deltaTime * speed);
		}
	}
	
	void Stretch(){
		//Stretching up and down?
		float stretchValue = Random.Range(0.001f, 0.01f);
		// ScaleFrom tweens from the given Z scale back to the current one, ping ponging for half a
		// second per leg; the scale is first reset to the original, so a tween cut short mid-way
		// does not become the next target.
		transform.localScale = baseScale;
		iTween.ScaleFrom(gameObject, iTween.Hash ("z", stretchValue, "time", 0.5f, "loopType", iTween.LoopType.pingPong));
		// Values 6 to 9 pick left and 1 to 5 pick right, since the upper bound is excluded; right
		// is a little more likely.
		int rotateDirection = Random.Range(1, 10);
		if (rotateDirection > 5) {
			rotateLeft = true;
			rotateRight = false;
		} else {
			rotateRight = true;
			rotateLeft = false;
		}
	}
	
	/// <summary>
	/// Not called in this class; it is reached only by name.
	/// </summary>
	void UnStretch() {
		iTween.ScaleFrom(gameObject, iTween.Hash ("z", baseVector.z, "time", 0.5f, "delay", 0.5f));
	}
}
