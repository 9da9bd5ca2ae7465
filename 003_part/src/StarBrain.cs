using UnityEngine;

/// <summary>
/// A draggable upgrade star. starZone is the zone it sits in and starNumber its slot there.
/// </summary>
public class StarBrain : MonoBehaviour
{
	public StarZoneTrigger starZone;
	public int starNumber;

	public void starDrop()
	{
	}

	public void DelayedActivate()
	{
	}
}
