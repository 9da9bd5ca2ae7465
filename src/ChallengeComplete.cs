/*
 * Shows the results screen at the end of a challenge-mode run and saves its score to PlayerPrefs.
 * SetChallengeComplete fills the title, score and best-score labels, reads the stored best for the
 * mode, then starts the ChallengeBonusScoreSet coroutine. For each positive bonus in a fixed
 * order, the coroutine adds the bonus to a running bonus total and to challengeScore, and iTween
 * tweens count each label up to its new value. At the end it compares the result with the stored
 * best, writes the score list and, when the best is beaten, the high-score key, then reveals the
 * buttons. Update lets a button press shorten the remaining pauses.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ChallengeComplete : MonoBehaviour
{
	
	public AudioManager audioMgr;
	public TouchControlHandler touchControl;
	/// <summary>
	/// Indexed directly by challenge type (1 to 3), so the array needs at least four entries.
	/// </summary>
	public int[] initialHighScore;
	public int countSpeed = 7;
	/// <summary>
	/// waitTime is the pause while a bonus is shown and waitTime2 the pause after it drops into the
	/// score. Update can zero both, so OnEnable restores them for each showing.
	/// </summary>
	public float waitTime = 1.3f;
	public float waitTime2 = 0.7f;
	
	/// <summary>
	/// 1 is time attack, 2 survival and 3 crunch time; this picks both the mode label and the
	/// PlayerPrefs keys. Any other value leaves the label and the keys unset.
	/// </summary>
	public int challengeTypeNum;
	
	/// <summary>
	/// Stored best for the current mode, read from PlayerPrefs; GetInt returns 0 when the key is
	/// absent.
	/// </summary>
	public int challengeHighScore;
	public GameObject challengeScoreTitle;
	public int challengeScore;
	public int storyScore;
	public SpriteText complete;
	public SpriteText completeShadow;
	public SpriteText challengeMode;
	public SpriteText scoreLabel;
	public SpriteText highScoreLabel;
	public GameObject highScoreText;
	public GameObject newHighscore;
	public SpriteText bonusScoreLabel;
	public SpriteText bonusText;
	public bool scoreTalley;
	public int finalScore;
	public int tempScore;
	public int temp2;
	public GameObject buttonParent;
	public GameObject panelButton;
	public UISelectObject resetSelect;
	
	// score vars
	private int currentStoryScore;
	/// <summary>
	/// Each visible field holds what its label currently shows, so every new tween starts from the
	/// displayed value rather than jumping.
	/// </summary>
	private int visibleStoryScore;
	private int currentChallengeScore;
	private int visibleChallengeScore;
	private int currentHighScore;
	private int visibleHighScore;
	private int bonusScore;
	private int bonusVisibleScore;
	
	public virtual void Start()
	{
		Audio();
	}
	
	public virtual void Audio()
	{		
		// With no AudioManager assigned, an object tagged "Audio" must exist, or the GetComponent
		// call fails on null.
		if(!audioMgr)
			audioMgr = GameObject.FindWithTag("Audio").GetComponent<AudioManager>();
	}
	
	public virtual void OnEnable()
	{
		waitTime = 1.3f;
		waitTime2 = 0.7f;
		panelButton.SetActiveRecursively(false);
		// A zero scale hides the buttons until the ShowChallengeButtons animation plays at the end
		// of the coroutine.
		buttonParent.transform.localScale = new Vector3(0,0,0);
		var pos = bonusScoreLabel.gameObject.transform.position;
		pos.x = 0;
		bonusScoreLabel.gameObject.transform.position = pos;
		
		if(!audioMgr)
			audioMgr = GameObject.FindWithTag("Audio").GetComponent<AudioManager>();
	}
	
	/// <summary>
	/// Entry point for the results screen. waveBonus is used twice: for the title text and for the
	/// wave bonus step.
	/// </summary>
	public virtual void SetChallengeComplete(int challengeType, int score, int highScore, int chainBonus, int blockBonus, int gemBonus, int waveBonus, int timeBonus, int bombBonus, int blastBonus, int crunchBonus)
	{
		challengeScore = score;
		challengeTypeNum = challengeType;
		// Each run tallies its own bonuses and best from zero.
		currentHighScore = bonusScore = 0;
		switch(challengeTypeNum)
		{
		case 1:
			challengeMode.Text = "time attack";
			break;
		case 2:
			challengeMode.Text = "survival";
			break;
		case 3:
			challengeMode.Text = "crunch time";
			break;
		}
		newHighscore.SetActiveRecursively(false);
		
		complete.Text = "wave " + waveBonus;
		completeShadow.Text = "wave " + waveBonus;
		tempScore = score;
		scoreLabel.Text = tempScore.ToString();
		visibleChallengeScore = tempScore;
		// Only the label uses this clamped value. For example, a passed 0 with initialHighScore[2]
		// = 5000 shows 5000, while the high-score comparison later uses challengeHighScore from
		// PlayerPrefs.
		if(highScore < initialHighScore[challengeType])
			highScore = initialHighScore[challengeType];
		switch(challengeTypeNum)
		{
		case 1:
			challengeHighScore = PlayerPrefs.GetInt("ppTimeAttackHighScore");
			break;
		case 2:
			challengeHighScore = PlayerPrefs.GetInt("ppSurvivalHighScore");
			break;
		case 3:
			challengeHighScore = PlayerPrefs.GetInt("ppCrunchTimeHighScore");
			break;
		}
		highScoreLabel.Text = highScore.ToString();
		// The mana argument is always 0 here, so the mana step never runs from this call.
		StartCoroutine(ChallengeBonusScoreSet(chainBonus,blockBonus, gemBonus, 0, waveBonus, timeBonus, bombBonus, blastBonus, crunchBonus));
	}
	
	/// <summary>
	/// Runs each positive bonus as one step: show the text, grow the bonus total, wait, drop the
	/// text, raise the challenge score, wait again. Zero or negative bonuses are skipped with no
	/// pause.
	/// </summary>
	public virtual IEnumerator ChallengeBonusScoreSet(int chainBonus, int blockBonus, int gemBonus, int manaBonus, int waveBonus, int timeBonus, int bombBonus, int blastBonus, int crunchBonus)
	{
		var total = 0;
		var bonusAmount = 0;
		if(chainBonus > 0)
		{
			bonusText.gameObject.animation.Play("BonusIn");
			bonusText.Text = "chain bonus";
			// Chain bonus pays 100 per unit: 3 becomes 300.
			bonusAmount = chainBonus*100;
			total += bonusAmount;
			IncrementChallengeBonus(bonusAmount);
			yield return new WaitForSeconds(waitTime);
			bonusText.gameObject.animation.Play("BonusDrop");
			// IncrementChallengeScore receives the new running total, not the bonus amount.
			challengeScore = challengeScore + bonusAmount;
			IncrementChallengeScore(challengeScore);
			yield return new WaitForSeconds(waitTime2);
		}
		if(blockBonus > 0)
		{
			bonusText.gameObject.SetActiveRecursively(true);
			bonusText.gameObject.animation.Play("BonusIn");
			bonusText.Text = "block bonus";
			bonusAmount = 0;
			// Each threshold reached adds 1000, up to 10000 at 1600 or more. For example, 250
			// passes 50, 100 and 200, giving 3000.
			if(blockBonus >= 50)
				bonusAmount += 1000;
			if(blockBonus >= 100)
				bonusAmount += 1000;
			if(blockBonus >= 200)
				bonusAmount += 1000;
			if(blockBonus >= 400)
				bonusAmount += 1000;
			if(blockBonus >= 600)
				bonusAmount += 1000;
			if(blockBonus >= 800)
				bonusAmount += 1000;
			if(blockBonus >= 1000)
				bonusAmount += 1000;
			if(blockBonus >= 1200)
				bonusAmount += 1000;
			if(blockBonus >= 1400)
				bonusAmount += 1000;
			if(blockBonus >= 1600)
				bonusAmount += 1000;
			total += bonusAmount;
			IncrementChallengeBonus(bonusAmount);
			yield return new WaitForSeconds(waitTime);
			bonusText.gameObject.animation.Play("BonusDrop");
			challengeScore = challengeScore + bonusAmount;
			IncrementChallengeScore(challengeScore);
			yield return new WaitForSeconds(waitTime2);
		}
		if(gemBonus > 0)
		{
			bonusText.gameObject.SetActiveRecursively(true);
			bonusText.gameObject.animation.Play("BonusIn");
			bonusText.Text = "gem bonus";
			bonusAmount = 0;
			// Same threshold scale as the block bonus.
			if(gemBonus >= 50)
				bonusAmount += 1000;
			if(gemBonus >= 100)
				bonusAmount += 1000;
			if(gemBonus >= 200)
				bonusAmount += 1000;
			if(gemBonus >= 400)
				bonusAmount += 1000;
			if(gemBonus >= 600)
				bonusAmount += 1000;
			if(gemBonus >= 800)
				bonusAmount += 1000;
			if(gemBonus >= 1000)
				bonusAmount += 1000;
			if(gemBonus >= 1200)
				bonusAmount += 1000;
			if(gemBonus >= 1400)
				bonusAmount += 1000;
			if(gemBonus >= 1600)
				bonusAmount += 1000;
			total += bonusAmount;
			IncrementChallengeBonus(bonusAmount);
			yield return new WaitForSeconds(waitTime);
			bonusText.gameObject.animation.Play("BonusDrop");
			challengeScore = challengeScore + bonusAmount;
			IncrementChallengeScore(challengeScore);
			yield return new WaitForSeconds(waitTime2);
		}
		if(manaBonus > 0)
		{
			bonusText.gameObject.SetActiveRecursively(true);
			bonusText.gameObject.animation.Play("BonusIn");
			bonusText.Text = "mana bonus";
			bonusAmount = manaBonus*1;
			total += bonusAmount;
			IncrementChallengeBonus(bonusAmount);
			yield return new WaitForSeconds(waitTime);
			bonusText.gameObject.animation.Play("BonusDrop");
			challengeScore = challengeScore + bonusAmount;
			IncrementChallengeScore(challengeScore);
			yield return new WaitForSeconds(waitTime2);
		}
		if(waveBonus > 0)
		{
			bonusText.gameObject.SetActiveRecursively(true);
			bonusText.gameObject.animation.Play("BonusIn");
			bonusText.Text = "wave bonus";
			// 1000 per wave, so 4 waves add 4000.
			bonusAmount = waveBonus*1000;
			total += bonusAmount;
			IncrementChallengeBonus(bonusAmount);
			yield return new WaitForSeconds(waitTime);
			bonusText.gameObject.animation.Play("BonusDrop");
			challengeScore = challengeScore + bonusAmount;
			IncrementChallengeScore(challengeScore);
			yield return new WaitForSeconds(waitTime2);
		}
		if(timeBonus > 0)
		{
			bonusText.gameObject.SetActiveRecursively(true);
			bonusText.gameObject.animation.Play("BonusIn");
			bonusText.Text = "time bonus";
			// 100 per unit of time, 500 per bomb and 200 per blast in the steps below.
			bonusAmount = timeBonus*100;
			total += bonusAmount;
			IncrementChallengeBonus(bonusAmount);
			yield return new WaitForSeconds(waitTime);
			bonusText.gameObject.animation.Play("BonusDrop");
			challengeScore = challengeScore + bonusAmount;
			IncrementChallengeScore(challengeScore);
			yield return new WaitForSeconds(waitTime2);
		}
		if(bombBonus > 0)
		{
			bonusText.gameObject.SetActiveRecursively(true);
			bonusText.gameObject.animation.Play("BonusIn");
			bonusText.Text = "bomb bonus";
			bonusAmount = bombBonus*500;
			total += bonusAmount;
			IncrementChallengeBonus(bonusAmount);
			yield return new WaitForSeconds(waitTime);
			bonusText.gameObject.animation.Play("BonusDrop");
			challengeScore = challengeScore + bonusAmount;
			IncrementChallengeScore(challengeScore);
			yield return new WaitForSeconds(waitTime2);
		}
		if(blastBonus > 0)
		{
			bonusText.gameObject.SetActiveRecursively(true);
			bonusText.gameObject.animation.Play("BonusIn");
			bonusText.Text = "blast bonus";
			bonusAmount = blastBonus*200;
			total += bonusAmount;
			IncrementChallengeBonus(bonusAmount);
			yield return new WaitForSeconds(waitTime);
			bonusText.gameObject.animation.Play("BonusDrop");
			challengeScore = challengeScore + bonusAmount;
			IncrementChallengeScore(challengeScore);
			yield return new WaitForSeconds(waitTime2);
		}
		if(crunchBonus > 0)
		{
			bonusText.gameObject.SetActiveRecursively(true);
			bonusText.gameObject.animation.Play("BonusIn");
			bonusText.Text = "crunch bonus";
			bonusAmount = crunchBonus*0;
			total += bonusAmount;
			IncrementChallengeBonus(bonusAmount);
			yield return new WaitForSeconds(waitTime);
			bonusText.gameObject.animation.Play("BonusDrop");
			challengeScore = challengeScore + bonusAmount;
			IncrementChallengeScore(challengeScore);
			yield return new WaitForSeconds(waitTime2);
		}
		// Hides the bonus text after the last step, whether or not any step ran.
		bonusText.gameObject.SetActiveRecursively(false);
		challengeScoreTitle.animation.Play("MoveLeft");
		if(audioMgr)
			audioMgr.UI(4,4,1);
		finalScore = challengeScore;
		// A score that does not beat the stored best only enters the saved list.
		if(finalScore <= challengeHighScore)
		{
			SaveChallengeModeScores(challengeTypeNum, finalScore);
			if(challengeHighScore == 0)
			{
				switch(challengeTypeNum)
				{
				case 1:
					if(PlayerPrefs.HasKey("ppTimeAttackHighScore"))
						PlayerPrefs.SetInt("ppTimeAttackHighScore", finalScore);
					break;
				case 2:
					if(PlayerPrefs.HasKey("ppSurvivalHighScore"))
						PlayerPrefs.SetInt("ppSurvivalHighScore", finalScore);
					break;
				case 3:
					if(PlayerPrefs.HasKey("ppCrunchTimeHighScore"))
						PlayerPrefs.SetInt("ppCrunchTimeHighScore", finalScore);
					break;
				}
			}
		}
		else if(finalScore != 0)
		{
			// Waits half of waitTime2 before the new-best display plays.
			yield return new WaitForSeconds(waitTime2/2);
			challengeScoreTitle.animation.Play("ScoreDown");
			newHighscore.SetActiveRecursively(true);
			if(audioMgr)
				audioMgr.UI(8,8,1);
			// Saves the list and the mode's high-score key, and counts the best-score label up to
			// the new value.
			IncrementChallengeHighScore(finalScore);
		}
		buttonParent.animation.Play("ShowChallengeButtons");
		panelButton.SetActiveRecursively(true);
		// The reset button's Select coroutine runs only when touchControl.pcBuild is set.
		if(touchControl.pcBuild)
			resetSelect.StartCoroutine(resetSelect.Select());
	}
	
	/// <summary>
	/// Merges finalScore into the mode's stored descending list and updates the related "Latest"
	/// keys.
	/// </summary>
	public virtual void SaveChallengeModeScores(int challengeType, int finalScore)
	{
		var listKey = "";
		int[] savedScores = new int[0];
		int[] reAlignedScores = null;
		int amount;
		var latest = "Latest";
		
		switch(challengeType)
		{
		case 1:
			listKey = "ppListTimeAttackHighScores";
			// The Latest key is written only if it already exists; the same HasKey guard applies
			// to the list write below.
			if(PlayerPrefs.HasKey("ppTimeAttackScoreLatest"))
				PlayerPrefs.SetInt("ppTimeAttackScoreLatest", finalScore);
			break;
		case 2:
			listKey = "ppListSurvivalHighScores";
			if(PlayerPrefs.HasKey("ppSurvivalScoreLatest"))
				PlayerPrefs.SetInt("ppSurvivalScoreLatest", finalScore);
			break;
		case 3:
			listKey = "ppListCrunchTimeHighScores";
			if(PlayerPrefs.HasKey("ppCrunchTimeScoreLatest"))
				PlayerPrefs.SetInt("ppCrunchTimeScoreLatest", finalScore);
			break;
		}	
		if(PlayerPrefs.HasKey(listKey))
			savedScores = PlayerPrefsX.GetIntArray(listKey);
		// The new score is appended and the combined list is sorted in descending order. Without a
		// stored list the array stays empty, so nothing is kept.
		amount = savedScores.Length + 1;
		reAlignedScores = new int[amount];
		for(var i=0; i < savedScores.Length; i++)
			reAlignedScores[i] = savedScores[i];
		reAlignedScores[amount-1] = finalScore;
		reAlignedScores = Sort(reAlignedScores);
		// Only the first savedScores.Length entries are copied back, so the saved list keeps
		// its length and the smallest value is dropped. For example, [900,500,100] with 300
		// becomes [900,500,300].
		for(var i=0; i < savedScores.Length; i++)
		{
			savedScores[i] = reAlignedScores[i];
			// Marks the list's Latest key whenever finalScore survives the cut; on ties the same
			// value is written more than once.
			if(savedScores[i] == finalScore){
				if(PlayerPrefs.HasKey(listKey))
					PlayerPrefs.SetInt(listKey + latest, savedScores[i]);
			}
		}
		if(PlayerPrefs.HasKey(listKey))
			PlayerPrefsX.SetIntArray(listKey, savedScores);
	}
	
	/// <summary>
	/// Sorts in place in descending order and returns the same array. Each pass swaps any larger
	/// later value into position x. For example, [3,5,1] becomes [5,3,1] after the first pass, and
	/// later passes make no swaps.
	/// </summary>
	public virtual int[] Sort(int[] arr) {
		var tmp = 0;
		for (var x=0; x < arr.Length; x++) {
			tmp = arr[x];
			for (var y=x+1; y < arr.Length; y++) {
				if( arr[y] > arr[x]  ) {
					arr[x] = arr[y];
					arr[y] = tmp;
					tmp = arr[x];
				}
			}
		}
		return arr;
	}
	
	/// <summary>
	/// iTween calls this each frame during a score tween with the interim value.
	/// </summary>
	public virtual void ChangeVisibleChallengeScore(int i)
	{
		visibleChallengeScore = i;
		scoreLabel.Text = visibleChallengeScore.ToString();
	}
	
	/// <summary>
	/// Despite the name, this sets the target to i rather than adding to it.
	/// </summary>
	public virtual void IncrementChallengeScore(int i)
	{
		currentChallengeScore = i;
		AnimateChallengeScore();
	}
	
	public virtual void AnimateChallengeScore()
	{
		// The tween always lasts 1.3 seconds, regardless of waitTime, so after a skip the
		// count-ups can still be running when the buttons appear.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", visibleChallengeScore, "to", currentChallengeScore, "onupdate","ChangeVisibleChallengeScore", "time", 1.3f));
	}
	
	public virtual void ChangeVisibleHighScore(int i)
	{
		visibleHighScore = i;
		highScoreLabel.Text = visibleHighScore.ToString();
	}
	
	public virtual void IncrementChallengeHighScore(int i)
	{
		// SetChallengeComplete zeroes currentHighScore, so this run's score is what gets saved to
		// the list and the high-score key.
		currentHighScore += i;
		// Runs the list merge a second time with this run's score, after the first call in the
		// coroutine.
		SaveChallengeModeScores(challengeTypeNum, currentHighScore);
		switch(challengeTypeNum)
		{
		case 1:
			if(PlayerPrefs.HasKey("ppTimeAttackHighScore"))
				PlayerPrefs.SetInt("ppTimeAttackHighScore", currentHighScore);
			break;
		case 2:
			if(PlayerPrefs.HasKey("ppSurvivalHighScore"))
				PlayerPrefs.SetInt("ppSurvivalHighScore", currentHighScore);
			break;
		case 3:
			if(PlayerPrefs.HasKey("ppCrunchTimeHighScore"))
				PlayerPrefs.SetInt("ppCrunchTimeHighScore", currentHighScore);
			break;
		}
		
		AnimateChallengeHighScore();
	}
	
	public virtual void AnimateChallengeHighScore()
	{
		// Counts the best-score label from its shown value up to currentHighScore.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", visibleHighScore, "to", currentHighScore, "onupdate","ChangeVisibleHighScore", "time", 1.3f));
	}
	
	public virtual void IncrementChallengeBonus(int i)
	{
		// bonusScore accumulates across all bonus steps, so the label counts up to the total of
		// every bonus shown in this run.
		bonusScore += i;
		AnimateBonusScore();
	}
	
	public virtual void AnimateBonusScore()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash("from", bonusVisibleScore, "to", bonusScore, "onupdate","ChangeBonusScore", "time", 1.3f));
	}
	
	public virtual void ChangeBonusScore(int i)
	{
		bonusVisibleScore = i;
		bonusScoreLabel.Text = bonusVisibleScore.ToString();
	}
	
	/// <summary>
	/// Reverses a bonus step: the total drops and the label tweens down from what it shows.
	/// </summary>
	public virtual void DecrementBonus(int i)
	{
		bonusScore -= i;
		AnimateBonusScore();
	}
	
	public virtual void Update()
	{
		// Either button makes every remaining pause zero for the rest of this showing.
		if(Input.GetButtonDown("Fire1") || Input.GetButtonDown("Button0"))
		{
			// A WaitForSeconds that is already being waited on keeps its duration; only pauses
			// created after this press become zero.
			waitTime = 0;
			waitTime2 = 0;
		}
	}
}
