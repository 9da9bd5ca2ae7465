/*
 * Runs the end-of-story results screen: a coroutine shows the starting score and high score, then
 * plays each earned bonus in turn, counting the bonus label up from zero, pausing, and tweening
 * the score label to the new total. Three tween/setter pairs keep a visible value in step with its
 * label, because each tween starts from that stored visible value. A button press during the
 * sequence zeroes the wait fields, so later pauses shrink to nothing. OnEnable restores the pauses
 * and hides the new-high marker before each showing.
 */
using UnityEngine;
using System.Collections;

public class StoryComplete : MonoBehaviour
{
	/// <summary>
	/// Filled in by Audio() when left unassigned, by looking up the object tagged "Audio".
	/// </summary>
	public AudioManager audioMgr;
	public TouchControlHandler	touchControl;
	
	public UIButton 	lvlEndButton;
	/// <summary>
	/// Pause after a bonus starts counting, before it moves into the score; also reused between
	/// later steps.
	/// </summary>
	public float		waitTime		= 1.3f;
	public float		waitTime2		= 0.5f;
	
	public SpriteText	scoreLabel;
	public SpriteText	bonusText;
	public SpriteText	bonusScoreLabel;
	public SpriteText	highScoreLabel;
	public GameObject	bonusParent;
	public GameObject	storyScore;
	public GameObject	newHigh;
	
	private	int			total;
	private int			currentScore;
	/// <summary>
	/// Start point of the next score tween; must match what scoreLabel shows or the count jumps.
	/// </summary>
	private int			visibleScore;
	private int			currentBonus;
	private int			visibleBonus;
	private int			currentHighScore;
	private int			visibleHighScore;
	
	private	int			tempNum;
	
	/// <summary>
	/// True only while SetStoryComplete is running, so a skip press has no effect at other times.
	/// </summary>
	private	bool		ready			= false;
	
    void Start()
	{
        Audio();
    }
    
    public void Audio()
	{
        if ( !audioMgr )
			audioMgr = GameObject.FindWithTag ( "Audio" ).GetComponent<AudioManager>();
    }
	
	public void Update()
	{
		// Zeroing the wait fields affects only WaitForSeconds objects created afterwards; a pause
		// that is already running still lasts its full length.
		if ( ready )
		{
			if ( Input.GetButtonDown("Fire1") || Input.GetButtonDown("Button0") )
			{
				ready = false;
				waitTime = 0;
				waitTime2 = 0;
			}
		}
	}
	
	/// <summary>
	/// Restores the default pacing, since a skip in an earlier showing left both waits at zero.
	/// </summary>
	void OnEnable()
	{
		newHigh.SetActiveRecursively(false);
		ready		= false;
		waitTime	= 1.3f;
		waitTime2	= 0.5f;
	}
	
	public void IncrementScore( int i )
	{
		currentScore = i;
		AnimateScore();
	}
	
	public void AnimateScore()
	{
		// iTween calls ChangeVisibleScore by name on this object with each step's value over 1.3
		// seconds.
		iTween.ValueTo( gameObject, iTween.Hash("from", visibleScore, "to", currentScore, "onupdate", "ChangeVisibleScore", "time", 1.3f) );
	}
	
	public void ChangeVisibleScore( int i )
	{
		visibleScore = i;
		scoreLabel.Text = visibleScore.ToString();
	}
	
	public void IncrementBonus( int i )
	{
		currentBonus = i;
		// Each bonus counts up from zero, matching the "0" the coroutine writes just before.
		visibleBonus = 0;
		AnimateBonus();
	}
	
	public void AnimateBonus()
	{
		iTween.ValueTo( gameObject, iTween.Hash("from", visibleBonus, "to", currentBonus, "onupdate", "ChangeVisibleBonus", "time", 1.3f) );
	}
	
	public void ChangeVisibleBonus( int i )
	{
		visibleBonus = i;
		bonusScoreLabel.Text = visibleBonus.ToString();
	}
	
	public void IncrementHighScore( int i )
	{
		currentHighScore = i;
		AnimateHighScore();
	}
	
	public void AnimateHighScore()
	{
		iTween.ValueTo( gameObject, iTween.Hash("from", visibleHighScore, "to", currentHighScore, "onupdate", "ChangeVisibleHighScore", "time", 1.3f) );
	}
	
	public void ChangeVisibleHighScore( int i )
	{
		visibleHighScore = i;
		highScoreLabel.Text = visibleHighScore.ToString();
	}
	
    /// <summary>
    /// Must be started as a coroutine for the pauses to happen. Bonuses are applied in a fixed
    /// order: chain, block, gem, mana, time.
    /// </summary>
    public IEnumerator SetStoryComplete( int score, int highScore, int chainBonus, int blockBonus, int gemBonus, int manaBonus, int timeBonus )
	{
        // A missing high score is treated as the current score, so a new high needs at least one
        // bonus; e.g. score 5000 with highScore 0 becomes 5000 and any bonus passes it.
        if ( highScore == 0 )
			highScore = score;
		
		highScoreLabel.Text = highScore.ToString();
		visibleHighScore = highScore;
		scoreLabel.Text		= score.ToString();
		// The score tween starts from visibleScore, so it must match the label too.
		visibleScore = score;
		tempNum = score;
		total = 0;
		ready = true;
		
		//first do chain bonus
		if ( chainBonus > 0 )
		{
			//play animation
			bonusText.gameObject.animation.Play("StoryBonus");
			bonusScoreLabel.Text			= "0";
			
			//set text
			bonusText.Text	= "chain bonus";
			// Chain bonus is worth 100 per unit, e.g. 3 gives 300.
			tempNum = chainBonus * 100;
			score	+= tempNum;
			IncrementBonus(tempNum);

			yield return new WaitForSeconds ( waitTime );
			
			bonusText.gameObject.animation.Play("StoryBonusMove");	
			IncrementScore(score);
			yield return new WaitForSeconds ( waitTime2 );
		}
		//next do block bonus
		if ( blockBonus > 50 )
		{
			//play animation
			bonusText.gameObject.animation.Play("StoryBonus");
			bonusScoreLabel.Text			= "0";

			//set text
			bonusText.Text	= "block bonus";
			// Each threshold reached adds 1000, up to 10000 at 1600 or more; e.g. 450 passes 50,
			// 100, 200 and 400, giving 4000.
			tempNum = 0;
			if ( blockBonus >= 50 )			tempNum	+= 1000;
			if ( blockBonus >= 100 )		tempNum	+= 1000;
			if ( blockBonus >= 200 )		tempNum	+= 1000;
			if ( blockBonus >= 400 )		tempNum	+= 1000;
			if ( blockBonus >= 600 )		tempNum	+= 1000;
			if ( blockBonus >= 800 )		tempNum	+= 1000;
			if ( blockBonus >= 1000 )		tempNum	+= 1000;
			if ( blockBonus >= 1200 )		tempNum	+= 1000;
			if ( blockBonus >= 1400 )		tempNum	+= 1000;
			if ( blockBonus >= 1600 )		tempNum	+= 1000;
			score	+= tempNum;
			IncrementBonus(tempNum);

			
			yield return new WaitForSeconds ( waitTime );
			
			bonusText.gameObject.animation.Play("StoryBonusMove");
			IncrementScore(score);
			yield return new WaitForSeconds ( waitTime2 );
		}
		//next do gem bonus
		if ( gemBonus > 50 )
		{			
			//play animation
			bonusText.gameObject.animation.Play("StoryBonus");
			bonusScoreLabel.Text			= "0";

			//set text
			bonusText.Text	= "gem bonus";
			// Same threshold ladder as the block bonus, e.g. 1250 reaches seven steps for 7000.
			tempNum = 0;
			if ( gemBonus >= 50 )			tempNum	+= 1000;
			if ( gemBonus >= 100 )			tempNum	+= 1000;
			if ( gemBonus >= 200 )			tempNum	+= 1000;
			if ( gemBonus >= 400 )			tempNum	+= 1000;
			if ( gemBonus >= 600 )			tempNum	+= 1000;
			if ( gemBonus >= 800 )			tempNum	+= 1000;
			if ( gemBonus >= 1000 )			tempNum	+= 1000;
			if ( gemBonus >= 1200 )			tempNum	+= 1000;
			if ( gemBonus >= 1400 )			tempNum	+= 1000;
			if ( gemBonus >= 1600 )			tempNum	+= 1000;
			score	+= tempNum;
			IncrementBonus(tempNum);

			yield return new WaitForSeconds ( waitTime );
			

			bonusText.gameObject.animation.Play("StoryBonusMove");			
			IncrementScore(score);
			yield return new WaitForSeconds ( waitTime2 );
		}
		//next do mana bonus
		if ( manaBonus > 0 )
		{			
			//play animation
			bonusText.gameObject.animation.Play("StoryBonus");
			bonusScoreLabel.Text			= "0";


			//set text
			bonusText.Text	= "mana bonus";
			// Mana is added unscaled, unlike the other bonuses.
			tempNum = manaBonus;
			score	+= tempNum;
			IncrementBonus(tempNum);

			yield return new WaitForSeconds ( waitTime );
			
			
			bonusText.gameObject.animation.Play("StoryBonusMove");
			IncrementScore(score);
			yield return new WaitForSeconds ( waitTime2 );
		}
		//next do time bonus
		if ( timeBonus > 0 )
		{			
			//play animation
			bonusText.gameObject.animation.Play("StoryBonus");
			bonusScoreLabel.Text			= "0";

			//set text
			bonusText.Text	= "time bonus";
			// 100 per unit, e.g. 12 gives 1200.
			tempNum = (timeBonus*100);
			score	+= tempNum;
			IncrementBonus(tempNum);

			yield return new WaitForSeconds ( waitTime );
			
			bonusText.gameObject.animation.Play("StoryBonusMove");
			IncrementScore(score);
			yield return new WaitForSeconds ( waitTime2 );
		}
		
		bonusParent.SetActiveRecursively(false);
		storyScore.animation.Play("StoryScore_left");
		audioMgr.UI( 4, 4, 1 );
		
		// Compares the total after all bonuses with the possibly substituted high score; only then
		// is the new score passed to touchControl and saved through SetHighScores.
		if ( score > highScore )
		{
			yield return new WaitForSeconds ( waitTime2 );
			storyScore.animation.Play("StoryScore_down");
			audioMgr.UI( 8, 8, 1 );
			IncrementHighScore(score);
			newHigh.SetActiveRecursively(true);
			touchControl.currentScore	= score;
			touchControl.SetHighScores();
		}
    }
}
