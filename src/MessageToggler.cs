/*
 * Hides this object and its children only after waitTime has passed since enabling and
 * ToggleMessagesOff has been called, in either order.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MessageToggler : MonoBehaviour {
	public float waitTime = 4F;
	public bool toggleOffReady = false;
	public bool timeUp = false;
	
	public virtual void  OnEnable (){
		toggleOffReady = false;
		timeUp = false;
	
		StartCoroutine(ToggleCheck());
	}
	
	public virtual void  ToggleOff (){
		this.gameObject.SetActiveRecursively(false);
	}
	
	public virtual IEnumerator ToggleCheck (){
		yield return new WaitForSeconds (waitTime);
		
		timeUp = true;
		
		if(toggleOffReady){
			toggleOffReady = false;
			timeUp = false;
			this.ToggleOff();
		}
	}
	
	public virtual void  ToggleMessagesOff (){
		toggleOffReady = true;
		
		// If the timer has already run out, the object hides at once; otherwise the next
		// ToggleCheck to finish sees toggleOffReady and hides it.
		if(timeUp){
			toggleOffReady = false;
			timeUp = false;
			this.ToggleOff();
		}
		else
			StartCoroutine(ToggleCheck());
	}
	
	public virtual void  Main (){
	}
}
