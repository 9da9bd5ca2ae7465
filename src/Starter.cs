/*
 * Runs the startup splash and then loads the first game scene. Start launches Transition, which
 * waits, hides the logo screen, plays a UI sound and fades in the tiki logo. After a second wait
 * it starts StartGame, which frees memory and loads scene index 1 in the background.
 */
using System;

[System.Serializable]
public class Starter : UnityEngine.MonoBehaviour
{
    public AudioManager audioMgr;
    public float waitTime1;
    public float waitTime2;
    public UnityEngine.GameObject logoScreen;
    public UnityEngine.Renderer tikiScreen;
    public UnityEngine.Texture2D logoScreenTexture;
    public UnityEngine.GameObject tikiLogo;
    public bool ready;
    
    public Starter()
    {
        waitTime1 = 4f;
        waitTime2 = 2f;
    }
    
    public virtual void Start()
    {
        StartCoroutine_Auto(Transition());
    }
    
    public virtual System.Collections.IEnumerator Transition()
    {
        // With the default wait times the new scene starts loading about 6 seconds after Start: 4
        // seconds here and 2 more after the fade begins.
        yield return new UnityEngine.WaitForSeconds(waitTime1);
        logoScreen.SetActiveRecursively(false);
        audioMgr.UI(4, 4, 0.8f);
        // The alpha rises to 1 over 1.9 seconds, which fits inside the 2-second waitTime2.
        iTween.ColorTo(tikiLogo, iTween.Hash(new object[]{"alpha", 1f, "time", 1.9f}));
        yield return new UnityEngine.WaitForSeconds(waitTime2);
        StartCoroutine_Auto(StartGame());
    }
    
    public virtual System.Collections.IEnumerator StartGame()
    {
        // Unused assets are unloaded and a garbage collection runs before the next load, so the
        // splash's memory can be freed first.
        yield return UnityEngine.Resources.UnloadUnusedAssets();
        System.GC.Collect();
        UnityEngine.AsyncOperation loading = UnityEngine.Application.LoadLevelAsync(1);
        yield return loading;
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void Main()
    {
    }
}
