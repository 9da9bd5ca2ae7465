/*
 * Two seconds after Start, shakes shakeParent by up to 0.1 units on each axis for five seconds
 * and, in the same frame, plays the PeleRise animation on peleParent.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PeleFinal : MonoBehaviour {
	
    #region Internal Hidden Variables
	#endregion
	
	#region Object Attachments
    public GameObject shakeParent;
    public GameObject peleParent;
    #endregion
	
	#region Public and Hidden variables
	#endregion 
	
	void Start () {
		StartCoroutine("StartPeleSequence");
	}

	IEnumerator StartPeleSequence(){
		yield return new WaitForSeconds(2f);
		iTween.ShakePosition(shakeParent, new Vector3(0.1f, 0.1f, 0.1f), 5f);
		peleParent.animation.Play("PeleRise");
    }
}
