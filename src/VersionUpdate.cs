/*
 * Each time it is enabled, copies playerMessages' version string into the versionNum label.
 */
using UnityEngine;

[System.Serializable]
public class VersionUpdate : MonoBehaviour {
	public NoDestroy playerMessages;
	public SpriteText versionNum;
	public void OnEnable () {
		versionNum.Text = playerMessages.versionNum;
	}
	public void Update () {
	}
}
