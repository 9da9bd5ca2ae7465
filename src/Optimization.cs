using UnityEngine;

public class Optimization : MonoBehaviour {
	//this script is to check if the player wants to run optimized haze and particles
	public GridManager grid;
	public GameObject fx; //unoptimized
	public GameObject fxOptimized; //optimized
	public GameObject boss;
	// Use this for initialization
	void Start () {
		CheckOptimization ();
	}
	
	public void CheckOptimization(){
		// Only acts when optimisation is off; with it on, the scene keeps whatever active states
		// were set up in the editor.
		if(!grid.optimize){ //checking the boolean in the grid setup
			// fx has no null check, unlike fxOptimized and boss, so it must be assigned.
			fx.SetActiveRecursively(true);
			if(fxOptimized)fxOptimized.SetActiveRecursively(false);
			if(boss)boss.SetActiveRecursively(true);
		}
	}
}
