/*
 * Keeps its GameObject alive across scene loads, set up in Awake.
 */
using UnityEngine;

public class NoDestroy : MonoBehaviour {
	
	public bool devBuild;
	public string versionNum;
	void Awake(){
		DontDestroyOnLoad(gameObject);
	}
}
