/*
 * Plays the bonus drop animation on request and hides the score text and its children in
 * BonusDropped.
 */
using UnityEngine;

[System.Serializable]
public class BonusScore : MonoBehaviour
{
	public GameObject scoreText;
	
	public void  Start (){
	
	}
	
	public void  Update (){
	
	}
	
	public void  DropDown (){
		gameObject.animation.Play("BonusDrop");
	}
	
	public void  BonusDropped (){
		scoreText.SetActiveRecursively(false);
	}
}
