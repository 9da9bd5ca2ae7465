/*
 * Turns inspector-assigned particle emitters on and off and records the state in emitting. It can
 * also destroy its object a fixed time after each enable.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FX_Toggle : MonoBehaviour
{
	public ParticleEmitter[] 	particles;
	public bool 				singleShot;
	/// <summary>
	/// One value serves as both the single-shot emit length and the destroy delay.
	/// </summary>
	public float 				time = 0.5f;
	public bool					emitting;
	public bool					destroyOnFinish;

	public void OnEnable()
	{

		if (destroyOnFinish == true)
		{
			StartCoroutine (DestroySequence ());
		}

	}

	public IEnumerator DestroySequence ()
	{
		yield return new WaitForSeconds (time);
		DestroyObject (this.gameObject);
	}

	public IEnumerator ToggleOn ()
	{
		emitting = true;

		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].emit = true;
		}
		
		if (singleShot == true)
		{
			yield return new WaitForSeconds (time);
			for (int i = 0; i < particles.Length; i++)
			{
				particles[i].emit = false;
			}
		}
	}

	public void ToggleOff ()
	{
		emitting = false;
		
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].emit = false;
		}
	}
	
}
