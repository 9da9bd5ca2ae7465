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
        // With no scrollMenu assigned, this object itself is scaled, moved and animated.
        if (!scrollMenu) 
        {
            scrollMenu = gameObject;
        }
    }
    
    /// <summary>
    /// When zeroOnDisable is set, the menu is collapsed to zero scale so the "ScrollGrowIn"
    /// animation starts from nothing; the world y is always reset to offset (default 180).
    /// </summary>
    public virtual void OnDisable()
    {
        if (zeroOnDisable) 
        {
            scrollMenu.transform.localScale = UnityEngine.Vector3.zero;
        }
        float a = offset;
        UnityEngine.Vector3 b = scrollMenu.transform.position;
        float g;
        b.y = g = a;
        UnityEngine.Vector3 i;
        scrollMenu.transform.position = i = b;
    }
    
    public virtual void ScrollableMenuIn()
    {
        scrollMenu.animation.Play("ScrollGrowIn");
    }
    
    public virtual void Main()
    {
    }
}
