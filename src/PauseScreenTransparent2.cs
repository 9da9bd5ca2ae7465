using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it changes nothing.
/// </summary>
public class PauseScreenTransparent2 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
}
