/*
 * Each time it is enabled, it shows the grid's points needed for the next level and its current
 * score, read through touchControl.
 */
using UnityEngine;

[System.Serializable]
public class StoryScore : MonoBehaviour {
	public TouchControlHandler touchControl;
	public SpriteText targetScore;
	public SpriteText yourScore;
	
	public virtual void  OnEnable (){
		targetScore.Text = touchControl.grid.pointsToNextLevel.ToString();
		yourScore.Text = touchControl.grid.score.ToString();
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  Main (){
	}
}
