/*
 * Sets how a run of level buttons looks, from the level status array shared by the trial button
 * controller. On enable it finds that controller and registers itself and its first button with
 * it. Each level is then mapped to a button slot, and each slot is shown as unlocked, with a
 * number and a star, or as locked, with a bamboo cross and a disabled button.
 */
using System;

[System.Serializable]
public class SetBambooX : UnityEngine.MonoBehaviour
{
    public bool sceneObj;
    public Trial_button_Control trialButtonControl;
    public UISelectObject firstButton;
    public int trialNum;
    public int[] lvlStatus;
    public UnityEngine.Renderer[] bambooX;
    public int countMin;
    public int countMax;
    public UIButton[] levelButton;
    public UISelectObject[] lvlSelect;
    public UnityEngine.Renderer[] lvlStar;
    public UnityEngine.Renderer[] lvlNumber;
    public UnityEngine.Material[] lvlNumMat;
    public UnityEngine.Material[] lvlNumMatX;
    public UnityEngine.Material starOn;
    public UnityEngine.Material starOff;
    
    public SetBambooX()
    {
    }
    
    public virtual void Awake()
    {
    }
    
    public virtual void OnEnable()
    {
        if (!trialButtonControl) 
        {
            // The lookup depends on an object tagged TrialButtonControl being present in the
            // scene.
            trialButtonControl = (Trial_button_Control)UnityEngine.GameObject.FindWithTag("TrialButtonControl").GetComponent(typeof(Trial_button_Control));
        }
        if (trialButtonControl != null) 
        {
            if (firstButton) 
            {
                // trialNum picks which entry of the controller's split array this group fills.
                trialButtonControl.uiSplit.splitArray[trialNum] = firstButton;
            }
            // The status array is shared rather than copied, so changes the controller makes to it
            // show up here on the next enable.
            lvlStatus = trialButtonControl.lvlStatus;
            trialButtonControl.bambooX = (SetBambooX)gameObject.GetComponent(typeof(SetBambooX));
            int slot = 0;
            // Level numbers map to slots from 0: with countMin 5 and countMax 9, levels 5 to 9
            // fill slots 0 to 4. Every per-slot array needs at least countMax - countMin + 1
            // entries, and lvlStatus needs more than countMax.
            for (int level = countMin; level <= countMax; level++) 
            {
                levelButton[slot].scriptWithMethodToInvoke = trialButtonControl;
                // A status of -1 marks a locked level, and any other value counts as unlocked.
                if (lvlStatus[level] != -1) 
                {
                    // The loop counts upward, so this ends as the highest unlocked level in the
                    // range.
                    trialButtonControl.countLastLevelActive = level;
                    bambooX[slot].enabled = false;
                    levelButton[slot].controlIsEnabled = true;
                    if (sceneObj) 
                    {
                        lvlSelect[slot].selectable = true;
                    }
                    lvlNumber[slot].material = lvlNumMat[slot];
                    // A status above 0 lights the star, so 0 shows an unlocked level with its star
                    // off.
                    if (lvlStatus[level] > 0) 
                    {
                        lvlStar[slot].material = starOn;
                    }
                     else 
                    {
                        lvlStar[slot].material = starOff;
                    }
                }
                 else 
                {
                    // Locked slots show the bamboo cross, the crossed-out number material and an
                    // unlit star.
                    bambooX[slot].enabled = true;
                    levelButton[slot].controlIsEnabled = false;
                    if (sceneObj) 
                    {
                        lvlSelect[slot].selectable = false;
                    }
                    lvlNumber[slot].material = lvlNumMatX[slot];
                    lvlStar[slot].material = starOff;
                }
                slot++;
            }
        }
    }
    
    public virtual void DisableButtons()
    {
        // This covers every entry in levelButton, not just the slots used by the range.
        for (int i = 0; i < levelButton.Length; i++) 
        {
            levelButton[i].controlIsEnabled = false;
        }
    }
    
    public virtual void Main()
    {
    }
}
