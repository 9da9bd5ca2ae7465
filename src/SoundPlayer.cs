/*
 * Passes a message name from a sound event up to this object and its parents.
 */
using System;

[System.Serializable]
public class SoundPlayer : UnityEngine.MonoBehaviour
{
    
    public SoundPlayer()
    {
    }
    
    public virtual void Start()
    {
    }
    
    public virtual void SoundOn(string name)
    {
        // Each component on this object and its ancestors that has a method with this name gets it
        // called.
        gameObject.SendMessageUpwards(name);
    }
    
    public virtual void Main()
    {
    }
}
