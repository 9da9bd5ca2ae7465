using System;
using UnityEngine;

[Serializable]
public class CountDown_addOnExploder : MonoBehaviour
{
	public CubeObject cubeObject;
	public float timeCount;
	private int currentCount;
	public SpriteText spriteText;
        
	public void Start()
	{
	}

	public void Update()
	{
		if(cubeObject)
		{
			timeCount = cubeObject.exploding; // grab the current time from the UberCube
		}
		// Rounds up: 2.3 shows 3 and 0.01 shows 1. 0 appears only at 0 or below, e.g. -0.5 gives
		// 0.
		currentCount = Mathf.CeilToInt(timeCount); // chop off the decimals!
		if(spriteText)
		{
			spriteText.Text = string.Empty + currentCount; // make the number string for text display
		}
	}
	public void SetCubeObject(GameObject cube) // a public function used to set this instance of the CubeObject script to the parent when spawned
	{
		// Null when cube has no CubeObject. Update then keeps showing the last timeCount.
		cubeObject = cube.GetComponent(typeof(CubeObject)) as CubeObject;
	}
}
