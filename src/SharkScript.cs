/*
 * Runs a timed shark and sardine scene. Eight seconds after Start it plays the SharkSardine
 * animation and shows the sardine. Sardine then shows the shark and SardineOff hides both.
 * SardineOff also restarts the sequence with a 25-second delay, so the scene repeats for as long
 * as the object is active.
 */
using System;

[System.Serializable]
public class SharkScript : UnityEngine.MonoBehaviour
{
    public bool bite;
    public UnityEngine.GameObject shark;
    public UnityEngine.GameObject sardine1;
    public float delay;
    
    public SharkScript()
    {
        delay = 8f;
    }
    
    public virtual void Start()
    {
        // Start resets the delay to 8 seconds, so the first pass always waits 8 seconds whatever
        // value was set in the Inspector.
        delay = 8f;
        StartCoroutine_Auto(StartSequence());
    }
    
    public virtual System.Collections.IEnumerator StartSequence()
    {
        yield return new UnityEngine.WaitForSeconds(delay);
        gameObject.animation.Play("SharkSardine");
        sardine1.SetActiveRecursively(true);
    }
    
    public virtual void Sardine()
    {
        shark.SetActiveRecursively(true);
    }
    
    public virtual System.Collections.IEnumerator SardineOff()
    {
        sardine1.SetActiveRecursively(false);
        // The shark stays visible for 5 seconds after the sardine goes.
        yield return new UnityEngine.WaitForSeconds(5f);
        shark.SetActiveRecursively(false);
        // Later passes wait 25 seconds, so the scene repeats every 30 seconds after SardineOff.
        delay = 25f;
        StartCoroutine_Auto(StartSequence());
    }
    
    public virtual System.Collections.IEnumerator SharkBackground()
    {
        yield return new UnityEngine.WaitForSeconds(35f);
        // Waits 35 seconds before starting the shark's swim animation and the object's Shark_02
        // animation.
        shark.animation.Play("Anim_swim01");
        gameObject.animation.Play("Shark_02");
    }
    
    public virtual void Main()
    {
    }
}
