using UnityEngine;
using System.Collections;

/// <summary>
/// A draggable upgrade star (an EZ GUI control). starZone is the zone it sits in and starNumber its slot there.
/// The zone it is dropped on (StarZoneTrigger.dropProcedure) takes it out of its own zone with starDrop, and
/// puts it back into its slot with DelayedActivate when that slot is refilled.
/// </summary>
public class StarBrain : MonoBehaviour
{
	public StarZoneTrigger starZone;
	public int starNumber;

	/// <summary>
	/// The star leaves the zone it came from: the zone counts one star less and its slot empties.
	/// </summary>
	public void starDrop()
	{
		starZone.SubtractStar();
		starZone.starActive[starNumber] = false;
		gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Brings the star back into play on the next frame, once the drop that hid it is over. The zone runs the
	/// wait, as the hidden star can run none.
	/// </summary>
	public void DelayedActivate()
	{
		starZone.StartCoroutine(Activate());
	}

	IEnumerator Activate()
	{
		yield return null;
		gameObject.SetActiveRecursively(true);
	}
}
