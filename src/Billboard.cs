/*
 * Turns this object to face the main camera every LateUpdate, after other movement that frame.
 */
using UnityEngine;

[System.Serializable]
public class Billboard : MonoBehaviour {
	private Transform target;
	private Transform myTransform;
	public Billboard()
	{
	}
	
	public virtual void Awake()
	{
		myTransform = this.transform;
		target = Camera.main.transform;
	}
	public virtual void LateUpdate()
	{
		myTransform.LookAt(target);
	}
}
