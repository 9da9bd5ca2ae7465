using System;
using UnityEngine;

[Serializable]
public class CountDown_cube : MonoBehaviour
{
	public CubeObject cubeObject;
	public float timeCount;
	private int currentCount;
	/// <summary>
	/// Private, so Start always fetches it from this object.
	/// </summary>
	private SpriteText spriteText;
        
	public void Start()
	{
		if(cubeObject == null)
		{
			// Expects the grandparent to hold the CubeObject. With no parent this line throws.
			GameObject tempParent = this.gameObject.transform.parent.gameObject;
			cubeObject = tempParent.transform.parent.GetComponent(typeof(CubeObject)) as CubeObject;
		}
		if(spriteText == null)
		{
			spriteText = this.gameObject.GetComponent(typeof(SpriteText)) as SpriteText;
		}
		
		if(cubeObject)
		{
			timeCount = cubeObject.exploding; // get the starting time from the UberCube
		}
		else
		{
			print ("Cannot find CubeObject parent");
		}
	}

	public void Update()
	{
		if(cubeObject)
		{
			timeCount = cubeObject.exploding; // grab the current time from the UberCube
		}
		else
		{
			// Logs every frame while no CubeObject is found, and timeCount keeps its last value.
			print ("Cannot find CubeObject parent");
		}
		// Rounds up, so 4.2 shows 5.
		currentCount = Mathf.CeilToInt(timeCount); // chop off the decimals!
		
		if(spriteText)
		{
			spriteText.Text = string.Empty + currentCount; // make the number string for text display
		}
	}
}
