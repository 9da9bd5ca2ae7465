/*
 * AnimFinished destroys the parent GameObject, and this one with it.
 */
using UnityEngine;

[System.Serializable]
public class DestroyOnFinish : MonoBehaviour
{
	public void AnimFinished()
	{
		Destroy (gameObject.transform.parent.gameObject);
	}
}
