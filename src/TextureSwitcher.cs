/*
 * Holds textures, a timed flag and a switch time; Update is empty.
 */
using UnityEngine;

[System.Serializable]
public class TextureSwitcher : MonoBehaviour {
	
	public Texture2D[] textures;

	public bool isTimedTexture;
	
	public float switchTime;
	
	
	public virtual void Update () {
		
	}
}
