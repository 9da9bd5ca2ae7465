/*
 * Endlessly fades the object's alpha between its start and 0.5 with iTween ping-pong.
 */
using UnityEngine;

[System.Serializable]
public class FadeInOutAlpha : MonoBehaviour
{

	public void Start ()
	{
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0.5f, "loopType", "pingPong"));
	}

	public void Update (){}
}
