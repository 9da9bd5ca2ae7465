/*
 * Keeps a menu panel's scale and height in step with its enabled state. It falls back to its own
 * object when none is assigned, plays a grow-in animation when asked, and on disable collapses and
 * repositions the panel.
 */
using System;

[System.Serializable]
public class ScrollableMenu : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject scrollMenu;
    public float offset;
    public bool zeroOnDisable;
    public MainMenu2 mainMenu;
    
    public ScrollableMenu()
    {
        offset = 180f;
        zeroOnDisable = true;
    }
    
    public virtual void Awake()
    {
        // Unity's bool conversion treats an unassigned or destroyed object as false, so the
        // component drives its own object.
        if (!scrollMenu) 
        {
            scrollMenu = gameObject;
        }
    }
    
    public virtual void OnDisable()
    {
        // Scale zero hides the panel until something such as ScrollGrowIn scales it back up.
        if (zeroOnDisable) 
        {
            scrollMenu.transform.localScale = UnityEngine.Vector3.zero;
        }
        UnityEngine.Vector3 position = scrollMenu.transform.position;
        // Only the world-space y is replaced, with 180 by default, while x and z keep their
        // current values.
        position.y = offset;
        scrollMenu.transform.position = position;
    }
    
    public virtual void ScrollableMenuIn()
    {
        scrollMenu.animation.Play("ScrollGrowIn");
    }
    
    public virtual void Main()
    {
    }
}
