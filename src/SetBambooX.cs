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
    
    /// <summary>
    /// Maps level indices countMin..countMax onto slots 0..(countMax-countMin); every slot array
    /// must hold at least that many entries and lvlStatus must reach countMax.
    /// </summary>
    public virtual void OnEnable()
    {
        if (!trialButtonControl) 
        {
            trialButtonControl = (Trial_button_Control)UnityEngine.GameObject.FindWithTag("TrialButtonControl").GetComponent(typeof(Trial_button_Control));
        }
        if (trialButtonControl != null) 
        {
            if (firstButton) 
            {
                // Registers this panel's first button as navigation split entry trialNum on the
                // shared control.
                trialButtonControl.uiSplit.splitArray[trialNum] = firstButton;
            }
            lvlStatus = trialButtonControl.lvlStatus;
            trialButtonControl.bambooX = (SetBambooX)gameObject.GetComponent(typeof(SetBambooX));
            int a = 0;
            for (int b = countMin; b <= countMax; b++) 
            {
                levelButton[a].scriptWithMethodToInvoke = trialButtonControl;
                // A status of -1 marks a locked level; any other value unlocks it, and a value
                // above 0 lights its star.
                if (lvlStatus[b] != -1) 
                {
                    // Runs in ascending order, so after the loop this holds the highest unlocked
                    // level in the range.
                    trialButtonControl.countLastLevelActive = b;
                    bambooX[a].enabled = false;
                    levelButton[a].controlIsEnabled = true;
                    if (sceneObj) 
                    {
                        lvlSelect[a].selectable = true;
                    }
                    lvlNumber[a].material = lvlNumMat[a];
                    if (lvlStatus[b] > 0) 
                    {
                        lvlStar[a].material = starOn;
                    }
                     else 
                    {
                        lvlStar[a].material = starOff;
                    }
                }
                 else 
                {
                    // Locked levels show the bamboo X, the crossed-out number material and an
                    // unlit star, and can't be pressed.
                    bambooX[a].enabled = true;
                    levelButton[a].controlIsEnabled = false;
                    if (sceneObj) 
                    {
                        lvlSelect[a].selectable = false;
                    }
                    lvlNumber[a].material = lvlNumMatX[a];
                    lvlStar[a].material = starOff;
                }
                a++;
            }
        }
    }
    
    public virtual void DisableButtons()
    {
        // Disables every button in the array, not only those in the countMin..countMax range.
        for (int a = 0; a < ((System.Array)levelButton).Length; a++) 
        {
            levelButton[a].controlIsEnabled = false;
        }
    }
    
    public virtual void Main()
    {
    }
}
