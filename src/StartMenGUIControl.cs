/*
 * Runs the start menu's two tiki-head toggles. One slides out a surfboard holding the info and
 * sound buttons, and the other slides out a social board holding the Facebook and YouTube buttons.
 * boardOut and socialOn record whether each board is open, and each toggle opens or closes the
 * board from that flag. The toggles also set sounds, animations and the up and down links used for
 * button navigation. The board's buttons appear only after the open animation's delay coroutine
 * finishes, while closing hides them at once, and enabling the menu resets both boards to closed.
 */
using System;

[System.Serializable]
public class StartMenGUIControl : UnityEngine.MonoBehaviour
{
    public PackedSprite surfBoard;
    public PackedSprite surfBoard2;
    public PackedSprite surfBoardMute;
    public UnityEngine.GameObject infoButton;
    public UnityEngine.GameObject soundButton;
    public bool boardOut;
    public UnityEngine.GameObject faceBook;
    public UnityEngine.GameObject youTube;
    public bool socialOn;
    public bool boardPlaying;
    public bool boardPlaying2;
    public UIStateToggleBtn tikiHead1;
    public UIStateToggleBtn tikiHead2;
    public UISelectObject tikiButt1;
    public UISelectObject tikiButt2;
    public UISelectObject creditsButt;
    public UISelectObject soundButt;
    public UISelectObject facebookButt;
    public UISelectObject youtubeButt;
    public UISelectObject playButt;
    private TouchControlHandler touchController;
    
    public StartMenGUIControl()
    {
    }
    
    public virtual void Awake()
    {
        // The touch handler must be found first, because SurfboardAnim uses its audio manager.
        touchController = UnityEngine.GameObject.FindWithTag("GUICamera").GetComponent<TouchControlHandler>();
        if (boardOut) 
        {
            // With boardOut already true, SurfboardAnim takes its closing branch, so the board
            // animation plays in reverse on load.
            SurfboardAnim();
            UnityEngine.MonoBehaviour.print("ADD Surfboard return code");
        }
        // All four buttons start hidden whichever branch ran above.
        socialOn = false;
        infoButton.SetActiveRecursively(false);
        soundButton.SetActiveRecursively(false);
        faceBook.SetActiveRecursively(false);
        youTube.SetActiveRecursively(false);
    }
    
    public virtual void OnEnable()
    {
        resetTikiHead1();
        resetTikiHead2();
        infoButton.SetActiveRecursively(false);
        soundButton.SetActiveRecursively(false);
        faceBook.SetActiveRecursively(false);
        youTube.SetActiveRecursively(false);
    }
    
    public virtual void ToggleButtonOn()
    {
        infoButton.SetActiveRecursively(true);
        soundButton.SetActiveRecursively(true);
        // Navigation from the first tiki button now leads to the sound button when moving up and
        // the credits button when moving down.
        tikiButt1.up = soundButt;
        tikiButt1.down = creditsButt;
    }
    
    public virtual void ToggleButtonOn2()
    {
        youTube.SetActiveRecursively(true);
        faceBook.SetActiveRecursively(true);
        tikiButt2.up = youtubeButt;
        tikiButt2.down = facebookButt;
    }
    
    public virtual void SurfboardAnim()
    {
        // Opening sets boardOut before starting Delay, because Delay does nothing unless the flag
        // is true.
        if (!boardOut) 
        {
            touchController.audioMgr.UI(11, 11, 1);
            if (tikiHead1 != null) 
            {
                tikiHead1.SetToggleState(1);
            }
            boardOut = true;
            surfBoard.PlayAnim("surfBoard");
            surfBoardMute.PlayAnim("Surf_Mute");
            StartCoroutine_Auto(Delay());
        }
         else 
        {
            // Closing points navigation back at the play button and hides the buttons at once
            // rather than waiting for the reverse animation.
            tikiButt1.down = null;
            tikiButt1.up = playButt;
            touchController.audioMgr.UI(12, 12, 1);
            if (tikiHead1 != null) 
            {
                tikiHead1.SetToggleState(0);
            }
            boardOut = false;
            infoButton.SetActiveRecursively(false);
            soundButton.SetActiveRecursively(false);
            surfBoard.PlayAnimInReverse("surfBoard");
            surfBoardMute.PlayAnimInReverse("Surf_Mute");
            // StopPlay1 clears boardPlaying after the same 0.566 seconds as the open delay.
            StartCoroutine_Auto(StopPlay1());
        }
    }
    
    public virtual void resetTikiHead1()
    {
        // Resets to closed without animating: the sprites are stopped and the toggle is set to
        // state 0.
        boardOut = false;
        tikiButt1.up = playButt;
        tikiButt1.down = null;
        // Only surfBoard is checked, so surfBoardMute must be assigned whenever surfBoard is.
        if (surfBoard != null) 
        {
            surfBoard.StopAnim();
            surfBoardMute.StopAnim();
        }
         else 
        {
            UnityEngine.Debug.LogError("[StartMenGUIControl - surfBoard is null]");
        }
        if (tikiHead1 != null) 
        {
            tikiHead1.SetToggleState(0);
        }
         else 
        {
            UnityEngine.Debug.LogError("[StartMenGUIControl - tikiHead1 is null]");
        }
    }
    
    public virtual void resetTikiHead2()
    {
        // Same reset for the social board. Clearing socialOn here makes any Delay2 still waiting
        // skip showing its buttons.
        socialOn = false;
        tikiButt2.up = playButt;
        tikiButt2.down = null;
        if (surfBoard2 != null) 
        {
            surfBoard2.StopAnim();
        }
         else 
        {
            UnityEngine.Debug.LogError("[StartMenGUIControl - surfBoard2 is null]");
        }
        if (tikiHead2 != null) 
        {
            tikiHead2.SetToggleState(0);
        }
         else 
        {
            UnityEngine.Debug.LogError("[StartMenGUIControl - tikiHead2 is null]");
        }
    }
    
    public virtual System.Collections.IEnumerator StopPlay1()
    {
        yield return new UnityEngine.WaitForSeconds(0.566f);
        boardPlaying = false;
    }
    
    /// <summary>
    /// Checks boardOut before and after the wait; if the board closes during the 0.566s, the
    /// buttons stay off.
    /// </summary>
    public virtual System.Collections.IEnumerator Delay()
    {
        if (boardOut) 
        {
            yield return new UnityEngine.WaitForSeconds(0.566f);
            if (!boardOut) yield break;
            ToggleButtonOn();
            boardPlaying = false;
        }
    }
    
    public virtual System.Collections.IEnumerator StopPlay2()
    {
        yield return new UnityEngine.WaitForSeconds(0.666f);
        boardPlaying2 = false;
    }
    
    public virtual void SocialSpawnOn()
    {
        // Mirrors SurfboardAnim for the social board, using its own sounds and a 0.666-second
        // timing.
        if (!socialOn) 
        {
            touchController.audioMgr.UI(13, 13, 1);
            if (tikiHead2 != null) 
            {
                tikiHead2.SetToggleState(1);
            }
            socialOn = true;
            surfBoard2.PlayAnim("social_board_01");
            StartCoroutine_Auto(Delay2());
        }
         else 
        {
            tikiButt2.down = null;
            tikiButt2.up = playButt;
            touchController.audioMgr.UI(14, 14, 1);
            if (tikiHead2 != null) 
            {
                tikiHead2.SetToggleState(0);
            }
            socialOn = false;
            faceBook.SetActiveRecursively(false);
            youTube.SetActiveRecursively(false);
            surfBoard2.PlayAnimInReverse("social_board_01");
            StartCoroutine_Auto(StopPlay2());
        }
    }
    
    /// <summary>
    /// Checks socialOn before and after the 0.666s wait, so closing within that time keeps the
    /// social buttons hidden.
    /// </summary>
    public virtual System.Collections.IEnumerator Delay2()
    {
        if (socialOn) 
        {
            yield return new UnityEngine.WaitForSeconds(0.666f);
            if (!socialOn) yield break;
            ToggleButtonOn2();
            boardPlaying2 = false;
            // These repeat the links already set by ToggleButtonOn2.
            tikiButt2.up = youtubeButt;
            tikiButt2.down = facebookButt;
        }
    }
    
    public virtual void ButtonsOff()
    {
        // Clears both flags and hides all four buttons but leaves animations, toggle states and
        // navigation alone. Pending Delay or Delay2 coroutines then stop without showing their
        // buttons.
        boardOut = false;
        socialOn = false;
        infoButton.SetActiveRecursively(false);
        soundButton.SetActiveRecursively(false);
        faceBook.SetActiveRecursively(false);
        youTube.SetActiveRecursively(false);
    }
    
    public virtual void Main()
    {
    }
}
