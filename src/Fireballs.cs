/*
 * Shows the fireBall objects one at a time in an endless cycle, hiding the previous one before
 * each wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Fireballs : MonoBehaviour
{
	public GameObject[]		fireBall;
	public float[] 			waitTime;

	public void Start ()
	{
		StartCoroutine (StartSequence ());
	}
	
	public IEnumerator StartSequence ()
	{
		for (int i = 0; i < fireBall.Length; i++)
		{
			// At index 0 the last ball is hidden, so the cycle wraps around. waitTime needs an
			// entry for each ball.
			if (i == 0)
				fireBall [fireBall.Length - 1].SetActive(false);
			else
				fireBall[i - 1].SetActive(false);

			yield return new WaitForSeconds (waitTime [i]);
			fireBall[i].SetActive(true);
			yield return new WaitForSeconds (3.4f);
		}

		Replay ();
	}

	public void Replay ()
	{
		StartCoroutine (StartSequence ());
	}
	
}
