/*
 * Runs the start menu's intro characters and play button. RunIn poses the play button and starts
 * Ku's run-in. PlayFlyIn then lets the button's fly-in play and can pass selection on to the first
 * menu button, and StartNow ends the intro by deactivating this object. LoadCharacters picks at
 * random whether Ku appears, and KuKick plays a timed kick with sounds.
 */
using System;

[System.Serializable]
public class StartingCharacters : UnityEngine.MonoBehaviour
{
    public MainMenu2 mainMenu;
    public UnityEngine.GameObject ku;
    public UnityEngine.Animation kuRun;
    public int tiki;
    public UnityEngine.Animation playButton;
    
    public StartingCharacters()
    {
        tiki = 2;
    }
    
    public virtual void OnEnable()
    {
        // Each time the object is enabled, KuReset puts Ku back at his starting pose.
        gameObject.animation.Play("KuReset");
    }
    
    public virtual void Start()
    {
        kuRun["Anim_push01"].speed = 1.5f;
    }
    
    public virtual void RunIn()
    {
        UnityEngine.Vector3 position = playButton.gameObject.transform.position;
        position.x = 244f;
        playButton.gameObject.transform.position = position;
        // Playing at speed 0 holds StartButton on its current frame, and PlayFlyIn later lets it
        // run at speed 1.
        playButton["StartButton"].speed = 0;
        playButton.Play("StartButton");
        gameObject.animation.Play("KuStart");
    }
    
    public virtual void PlayFlyIn()
    {
        playButton["StartButton"].speed = 1f;
        playButton.Play("StartButton");
        // If select button 29 is selected when the fly-in starts, selection passes to button 0.
        // The coroutine runs on button 0's own component, so it stops if that button is disabled.
        if (mainMenu.selectButtons[29].isSelected) 
        {
            mainMenu.selectButtons[0].StartCoroutine_Auto(mainMenu.selectButtons[0].Select());
        }
    }
    
    public virtual void StartNow()
    {
        // The speed is set back to 1 before deactivating, so the button's clip can play normally
        // later.
        playButton["StartButton"].speed = 1f;
        gameObject.SetActiveRecursively(false);
    }
    
    public virtual void LoadCharacters()
    {
        // The integer form of Random.Range leaves out the upper bound, so tiki is 1, which hides
        // Ku, or 2, which shows him.
        tiki = UnityEngine.Random.Range(1, 3);
        if (tiki == 1) 
        {
            ku.SetActiveRecursively(false);
        }
         else if (tiki == 2) 
        {
            ku.SetActiveRecursively(true);
        }
         else if (tiki == 3) 
        {
            ku.SetActiveRecursively(false);
        }
    }
    
    public virtual System.Collections.IEnumerator KuKick()
    {
        kuRun.CrossFade("Anim_Kick02");
        mainMenu.audioMgr.CharacterKu(3, 3, 1);
        // The gameplay sound follows the kick sound by 0.1 seconds. Ku goes back to walking 0.5
        // seconds after the kick starts.
        yield return new UnityEngine.WaitForSeconds(0.1f);
        mainMenu.audioMgr.Gameplay(15, 15, 1);
        yield return new UnityEngine.WaitForSeconds(0.4f);
        kuRun.CrossFade("Anim_walk01");
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void Main()
    {
    }
}
