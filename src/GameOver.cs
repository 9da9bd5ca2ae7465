/*
 * Deactivates this object and all its children whenever a new level loads.
 */
using UnityEngine;

[System.Serializable]
public class GameOver : MonoBehaviour {
	public void Start () {
	}
	
	public void OnLevelWasLoaded (int level) {
		gameObject.SetActiveRecursively(false);
	}
}
