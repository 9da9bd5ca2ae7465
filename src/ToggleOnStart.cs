/*
 * Deactivates this object and all its children whenever a level loads.
 */
using UnityEngine;

[System.Serializable]
public class ToggleOnStart : MonoBehaviour {
	public virtual void OnLevelWasLoaded (int level) {
		gameObject.SetActiveRecursively(false);
	}
	
	public virtual void  Main (){
	}
}
