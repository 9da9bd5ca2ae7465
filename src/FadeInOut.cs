/*
 * Endlessly scales the object between its starting scale and 0.5 with iTween ping-pong.
 */
using UnityEngine;

[System.Serializable]
public class FadeInOut : MonoBehaviour
{

	public void Start ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.5f, "y", 0.5f, "z", 0.5f, "loopType", "pingPong"));
	}
	
}
