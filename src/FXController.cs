/*
 * Controls the particle emitters under this object: StartEmit turns them on, and off again after
 * emitLength if singleShot is set; StopEmit turns them off; ColorChange tints their renderers.
 * With trail set, the object's active state is toggled instead. Start must run first because it
 * fills both arrays.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FXController : MonoBehaviour
{
	public ParticleEmitter[]	particles;
	public ParticleRenderer[]	particles2;
	public bool 				singleShot = true;
	public float 				emitLength = 2.0f;
	public bool					trail;

	public Color red;
	public Color blue;
	public Color green;
	public Color white;
	public Color brown;

	public void Start()
	{
		particles = gameObject.GetComponentsInChildren<ParticleEmitter> ();
		particles2 = gameObject.GetComponentsInChildren<ParticleRenderer> ();
		
		if (trail == true)
		{
			// A trail starts hidden and appears only when StartEmit activates it.
			gameObject.active = false;
		}
	}
	
	/// <summary>
	/// As an iterator, this does nothing unless run with StartCoroutine.
	/// </summary>
	public IEnumerator StartEmit ()
	{
		if (trail == true)
		{
			gameObject.active = true;
		}
		else
		{
			for (int i = 0; i < particles.Length; i++)
			{
				particles [i].emit = true;
			}

			if (singleShot == true)
			{
				yield return new WaitForSeconds (emitLength);
				for (int i = 0; i < particles.Length; i++)
				{
					// Emitters destroyed during the wait are skipped.
					if (particles [i])
					{
						particles [i].emit = false;
					}
				}
			}
		}
	}
	
	public void StopEmit ()
	{
		if (trail == true)
		{
			gameObject.active = false;
		}
		else
		{
			for (int i = 0; i < particles.Length; i++)
			{
				particles [i].emit = false;
			}
		}
	}
	
	/// <summary>
	/// Codes 1 to 5 pick red, blue, green, white and brown; any other code changes nothing. Using
	/// .material tints each renderer's own instance.
	/// </summary>
	public void ColorChange (int color)
	{
		for (int i = 0; i < particles2.Length; i++)
		{
			switch (color)
			{
				case 1:
				particles2[i].material.SetColor("_TintColor", red);
				break;
				
				case 2:
				particles2[i].material.SetColor("_TintColor", blue);
				break;
				
				case 3:
				particles2[i].material.SetColor("_TintColor", green);
				break;
				
				case 4:
				particles2[i].material.SetColor("_TintColor", white);
				break;
				
				case 5: 
				particles2[i].material.SetColor("_TintColor", brown);
				break;
			}
		}
	}
	
}
