/*
 * At Start, sets this renderer's material alpha to 0.5, keeping its RGB.
 */
using UnityEngine;

public class PauseScreenTransparent : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Color col = gameObject.renderer.material.color;
		col.a = 0.5f;
		gameObject.renderer.material.color = col;
	}
}
