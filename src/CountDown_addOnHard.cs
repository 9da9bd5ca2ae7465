using System;
using UnityEngine;

[Serializable]
public class CountDown_addOnHard : MonoBehaviour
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
			// Keeps the last value, 0 before any cube, while cubeObject is missing.
			currentCount = cubeObject.hardness; // grab the hardness from the CubeObject
		}
		if(spriteText)
		{
			spriteText.Text = string.Empty + currentCount; // make the number string for text display
		}
	}
	public void SetCubeObject(GameObject cube) // a public function used to set this instance of the CubeObject script to the parent when spawned
	{
		// Null when cube has no CubeObject, and the label then stays at the last hardness.
		cubeObject = cube.GetComponent(typeof(CubeObject)) as CubeObject;
	}
}
