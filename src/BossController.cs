/*
 * Drives a character's legacy animation through an endless idle loop. PlayIdle cross-fades to a
 * random idle clip, waits for its length, then starts itself again by name. PlayAttack, PlayWin
 * and PlayLose each stop that loop, cross-fade to a random clip from their own array, wait for its
 * length and then restart the idle loop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossController : MonoBehaviour
{
	public Transform[] waypoint;
	public float speed = 50;
	public float[] speedToWaypoint;
	public AnimationClip[] animToWaypoint;
	public AnimationClip[] animIdle;
	public AnimationClip[] animAttack;
	public AnimationClip[] animLose;
	public AnimationClip[] animWin;
	private int currentWaypoint = 0;
	public bool loop = true;
	
	public Transform player;
	private CharacterController character;
	public Transform spawnLoc;
	
	public void  Start (){
		StartCoroutine("PlayIdle");
	}
	
	public void  Update (){
	}
	
	public IEnumerator  PlayIdle (){
		var index = 0;
		// Integer Random.Range excludes its upper bound, so with three clips index is 0, 1 or 2.
		index = Random.Range(0,animIdle.Length);
		animation.CrossFade(animIdle[index].name);
		yield return new WaitForSeconds(animIdle[index].length);
		// Each pass is a new coroutine, so idle clips play back to back until another method stops
		// the loop.
		StartCoroutine("PlayIdle");
	}
	
	public IEnumerator  PlayAttack (){
		// The idle loop is always started by name, so the string form of StopCoroutine ends it
		// and it cannot cross-fade over this clip.
		StopCoroutine("PlayIdle");
		var index = 0;
		index = Random.Range(0,animAttack.Length);
		animation.CrossFade(animAttack[index].name);
		yield return new WaitForSeconds(animAttack[index].length);
		StartCoroutine("PlayIdle");
	}
	
	public IEnumerator  PlayWin (){
		StopCoroutine("PlayIdle");
		var index = 0;
		index = Random.Range(0,animWin.Length);
		animation.CrossFade(animWin[index].name);
		yield return new WaitForSeconds(animWin[index].length);
		StartCoroutine("PlayIdle");
	}
	
	public IEnumerator  PlayLose (){
		StopCoroutine("PlayIdle");
		var index = 0;
		index = Random.Range(0,animLose.Length);
		animation.CrossFade(animLose[index].name);
		yield return new WaitForSeconds(animLose[index].length);
		StartCoroutine("PlayIdle");
	}
}
