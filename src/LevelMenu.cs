/*
 * Loads game scenes by name from a list filled in the Inspector, with one parameterless public
 * method per level. Awake makes sure a TouchControlHandler is available, taking it from the object
 * tagged GUICamera when none was assigned. Each LoadLevelN method follows the same three steps: it
 * hands the scene name to the handler as levelText, switches the handler's loading screen on, and
 * asks Unity to load that scene. LoadLevelN always reads Levels[N-1], so the method numbers are
 * one-based while the array is zero-based.
 */
using System;

using UnityEngine;


[System.Serializable]

public class LevelMenu : MonoBehaviour
{

    /// <summary>
    /// Receives the chosen scene name and shows the loading screen before each load. Every
    /// LoadLevelN method dereferences it, so it must be non-null by the time any of them runs.
    /// </summary>
    public TouchControlHandler touchControlHandler;

    /// <summary>
    /// Scene names indexed from zero: slot 0 belongs to LoadLevel1 and slot 71 to LoadLevel72. The
    /// array needs 72 entries for every method to work, and no method in this class reaches an
    /// entry past index 71.
    /// </summary>
    public String[] Levels;

    public bool[] unlockedLvl;

    public GameObject black1, black2;

    /// <summary>
    /// Resolves the handler once when the component wakes. An Inspector-assigned reference is kept
    /// as it is, and the tag search runs only when that reference is missing.
    /// </summary>
    public virtual void Awake()
    {
        // GameObject.FindWithTag returns null when no active object carries the GUICamera tag. The
        // chained GetComponent call would then throw a NullReferenceException here in Awake, not
        // later inside a load method.
        if ((touchControlHandler == null))
            touchControlHandler = ((TouchControlHandler)(GameObject.FindWithTag("GUICamera").GetComponent(typeof(TouchControlHandler))));
    }

    /// <summary>
    /// Starts level 1. For example, if Levels[0] holds a scene name, that name first becomes
    /// levelText and then becomes the scene to load. The text is set before LoadingScreenOn, so the
    /// handler already holds the new name when its loading screen is switched on.
    /// </summary>
    public virtual void LoadLevel1()
    {
        // The raw scene name is passed on unchanged. Nothing here checks it for null or empty
        // before it reaches the handler and the loader.
        touchControlHandler.levelText = Levels[0];
        touchControlHandler.LoadingScreenOn();
        // Application.LoadLevel replaces the open scene. Once the new scene is in, this component
        // and every object not marked with DontDestroyOnLoad are destroyed.
        Application.LoadLevel(Levels[0]);
    }

    /// <summary>
    /// Same pattern shifted by one: the method number minus one gives the index, so LoadLevel2
    /// reads Levels[1].
    /// </summary>
    public virtual void LoadLevel2()
    {
        touchControlHandler.levelText = Levels[1];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[1]);
    }

    public virtual void LoadLevel3()
    {
        touchControlHandler.levelText = Levels[2];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[2]);
    }

    public virtual void LoadLevel4()
    {
        touchControlHandler.levelText = Levels[3];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[3]);
    }

    public virtual void LoadLevel5()
    {
        touchControlHandler.levelText = Levels[4];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[4]);
    }

    public virtual void LoadLevel6()
    {
        touchControlHandler.levelText = Levels[5];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[5]);
    }

    public virtual void LoadLevel7()
    {
        touchControlHandler.levelText = Levels[6];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[6]);
    }

    public virtual void LoadLevel8()
    {
        touchControlHandler.levelText = Levels[7];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[7]);
    }

    public virtual void LoadLevel9()
    {
        touchControlHandler.levelText = Levels[8];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[8]);
    }

    /// <summary>
    /// LoadLevel10 reads Levels[9]. With an array of exactly 10 entries, this is the highest method
    /// that succeeds, and LoadLevel11 onward would fail.
    /// </summary>
    public virtual void LoadLevel10()
    {
        touchControlHandler.levelText = Levels[9];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[9]);
    }

    public virtual void LoadLevel11()
    {
        touchControlHandler.levelText = Levels[10];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[10]);
    }

    public virtual void LoadLevel12()
    {
        touchControlHandler.levelText = Levels[11];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[11]);
    }

    public virtual void LoadLevel13()
    {
        // If Awake's search failed and left touchControlHandler null, the first statement throws a
        // NullReferenceException. This level, like every other, then never starts loading.
        touchControlHandler.levelText = Levels[12];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[12]);
    }

    public virtual void LoadLevel14()
    {
        touchControlHandler.levelText = Levels[13];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[13]);
    }

    public virtual void LoadLevel15()
    {
        touchControlHandler.levelText = Levels[14];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[14]);
    }

    public virtual void LoadLevel16()
    {
        touchControlHandler.levelText = Levels[15];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[15]);
    }

    public virtual void LoadLevel17()
    {
        touchControlHandler.levelText = Levels[16];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[16]);
    }

    public virtual void LoadLevel18()
    {
        touchControlHandler.levelText = Levels[17];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[17]);
    }

    public virtual void LoadLevel19()
    {
        touchControlHandler.levelText = Levels[18];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[18]);
    }

    /// <summary>
    /// Levels[19] holds the scene for this method. The methods store no names of their own, so
    /// reordering the array in the Inspector changes which scene each numbered method opens.
    /// </summary>
    public virtual void LoadLevel20()
    {
        touchControlHandler.levelText = Levels[19];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[19]);
    }

    public virtual void LoadLevel21()
    {
        touchControlHandler.levelText = Levels[20];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[20]);
    }

    public virtual void LoadLevel22()
    {
        touchControlHandler.levelText = Levels[21];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[21]);
    }

    public virtual void LoadLevel23()
    {
        touchControlHandler.levelText = Levels[22];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[22]);
    }

    public virtual void LoadLevel24()
    {
        touchControlHandler.levelText = Levels[23];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[23]);
    }

    public virtual void LoadLevel25()
    {
        touchControlHandler.levelText = Levels[24];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[24]);
    }

    public virtual void LoadLevel26()
    {
        touchControlHandler.levelText = Levels[25];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[25]);
    }

    public virtual void LoadLevel27()
    {
        touchControlHandler.levelText = Levels[26];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[26]);
    }

    public virtual void LoadLevel28()
    {
        touchControlHandler.levelText = Levels[27];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[27]);
    }

    public virtual void LoadLevel29()
    {
        touchControlHandler.levelText = Levels[28];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[28]);
    }

    /// <summary>
    /// Traced with an index: LoadLevel30 uses 30 - 1 = 29. Changing a method's number without
    /// changing its index would load the neighbouring scene.
    /// </summary>
    public virtual void LoadLevel30()
    {
        touchControlHandler.levelText = Levels[29];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[29]);
    }

    public virtual void LoadLevel31()
    {
        touchControlHandler.levelText = Levels[30];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[30]);
    }

    public virtual void LoadLevel32()
    {
        touchControlHandler.levelText = Levels[31];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[31]);
    }

    public virtual void LoadLevel33()
    {
        touchControlHandler.levelText = Levels[32];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[32]);
    }

    public virtual void LoadLevel34()
    {
        touchControlHandler.levelText = Levels[33];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[33]);
    }

    /// <summary>
    /// LoadLevel35 maps to Levels[34]. Duplicate names in the array simply make two methods open
    /// the same scene.
    /// </summary>
    public virtual void LoadLevel35()
    {
        touchControlHandler.levelText = Levels[34];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[34]);
    }

    public virtual void LoadLevel36()
    {
        touchControlHandler.levelText = Levels[35];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[35]);
    }

    public virtual void LoadLevel37()
    {
        touchControlHandler.levelText = Levels[36];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[36]);
    }

    public virtual void LoadLevel38()
    {
        touchControlHandler.levelText = Levels[37];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[37]);
    }

    public virtual void LoadLevel39()
    {
        touchControlHandler.levelText = Levels[38];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[38]);
    }

    /// <summary>
    /// When Levels has fewer than 40 entries, reading Levels[39] throws IndexOutOfRangeException on
    /// the first line. levelText is then left as it was, no loading screen appears and no scene
    /// load starts.
    /// </summary>
    public virtual void LoadLevel40()
    {
        touchControlHandler.levelText = Levels[39];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[39]);
    }

    public virtual void LoadLevel41()
    {
        touchControlHandler.levelText = Levels[40];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[40]);
    }

    public virtual void LoadLevel42()
    {
        touchControlHandler.levelText = Levels[41];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[41]);
    }

    public virtual void LoadLevel43()
    {
        touchControlHandler.levelText = Levels[42];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[42]);
    }

    public virtual void LoadLevel44()
    {
        touchControlHandler.levelText = Levels[43];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[43]);
    }

    public virtual void LoadLevel45()
    {
        touchControlHandler.levelText = Levels[44];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[44]);
    }

    public virtual void LoadLevel46()
    {
        touchControlHandler.levelText = Levels[45];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[45]);
    }

    public virtual void LoadLevel47()
    {
        touchControlHandler.levelText = Levels[46];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[46]);
    }

    public virtual void LoadLevel48()
    {
        touchControlHandler.levelText = Levels[47];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[47]);
    }

    public virtual void LoadLevel49()
    {
        touchControlHandler.levelText = Levels[48];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[48]);
    }

    /// <summary>
    /// Each method touches only the handler and Unity's loader and changes no state of this class.
    /// Calling two load methods in one frame therefore sends both scene names to the handler, and
    /// the second overwrites the first in levelText.
    /// </summary>
    public virtual void LoadLevel50()
    {
        touchControlHandler.levelText = Levels[49];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[49]);
    }

    public virtual void LoadLevel51()
    {
        touchControlHandler.levelText = Levels[50];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[50]);
    }

    public virtual void LoadLevel52()
    {
        touchControlHandler.levelText = Levels[51];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[51]);
    }

    public virtual void LoadLevel53()
    {
        touchControlHandler.levelText = Levels[52];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[52]);
    }

    public virtual void LoadLevel54()
    {
        touchControlHandler.levelText = Levels[53];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[53]);
    }

    public virtual void LoadLevel55()
    {
        touchControlHandler.levelText = Levels[54];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[54]);
    }

    public virtual void LoadLevel56()
    {
        touchControlHandler.levelText = Levels[55];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[55]);
    }

    public virtual void LoadLevel57()
    {
        touchControlHandler.levelText = Levels[56];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[56]);
    }

    public virtual void LoadLevel58()
    {
        touchControlHandler.levelText = Levels[57];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[57]);
    }

    public virtual void LoadLevel59()
    {
        touchControlHandler.levelText = Levels[58];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[58]);
    }

    /// <summary>
    /// Levels[59] is read without any check against the build's scene list. Even a name the build
    /// lacks is still set as levelText and still turns the loading screen on before the load
    /// request is made.
    /// </summary>
    public virtual void LoadLevel60()
    {
        touchControlHandler.levelText = Levels[59];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[59]);
    }

    public virtual void LoadLevel61()
    {
        touchControlHandler.levelText = Levels[60];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[60]);
    }

    /// <summary>
    /// The string in Levels[61] serves both as the handler's levelText and as the scene to load, so
    /// the two cannot differ for this level.
    /// </summary>
    public virtual void LoadLevel62()
    {
        touchControlHandler.levelText = Levels[61];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[61]);
    }

    public virtual void LoadLevel63()
    {
        touchControlHandler.levelText = Levels[62];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[62]);
    }

    public virtual void LoadLevel64()
    {
        touchControlHandler.levelText = Levels[63];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[63]);
    }

    public virtual void LoadLevel65()
    {
        touchControlHandler.levelText = Levels[64];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[64]);
    }

    public virtual void LoadLevel66()
    {
        touchControlHandler.levelText = Levels[65];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[65]);
    }

    public virtual void LoadLevel67()
    {
        touchControlHandler.levelText = Levels[66];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[66]);
    }

    public virtual void LoadLevel68()
    {
        touchControlHandler.levelText = Levels[67];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[67]);
    }

    public virtual void LoadLevel69()
    {
        touchControlHandler.levelText = Levels[68];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[68]);
    }

    /// <summary>
    /// LoadLevel70 reads Levels[69]. Because the methods are virtual, a subclass can override a
    /// single level's behaviour without touching the rest.
    /// </summary>
    public virtual void LoadLevel70()
    {
        touchControlHandler.levelText = Levels[69];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[69]);
    }

    public virtual void LoadLevel71()
    {
        touchControlHandler.levelText = Levels[70];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[70]);
    }

    /// <summary>
    /// Last of the numbered entry points, reading Levels[71]. Adding a level 73 needs both a new
    /// method reading Levels[72] and a 73rd array entry.
    /// </summary>
    public virtual void LoadLevel72()
    {
        touchControlHandler.levelText = Levels[71];
        touchControlHandler.LoadingScreenOn();
        Application.LoadLevel(Levels[71]);
    }

    public virtual void Main()
    {
     }
}
