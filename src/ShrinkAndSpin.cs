/*
 * Starting 1.8 seconds after activation, every 0.2 seconds it shrinks x and y scale by 10 and
 * turns 4 degrees, stopping once x scale is no longer positive.
 */
using System;
using UnityEngine;

[Serializable]
public class ShrinkAndSpin : MonoBehaviour
{

	public bool shrinking = true;

	public void Start()
	{
		Activate();
	}
	public void Shrink()
	{
		if (shrinking == true)
		{
			base.transform.localScale = base.transform.localScale + new Vector3(-10, -10, 0);
			base.transform.Rotate(0, 0, 4);
			// An x scale of 25 goes 15, 5, then -5 before this stops.
			if (!(base.gameObject.transform.localScale.x > 0))
			{
				shrinking = false;
				CancelInvoke("Shrink");
			}
		}
	}
	public void Activate()
	{
		shrinking = true;
		InvokeRepeating("Shrink", 1.8f, 0.2f);
	}
	public void Update()
	{
	}
}
