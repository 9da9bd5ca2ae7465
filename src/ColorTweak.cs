/*
 * After a one-second delay, every 0.2 seconds tweens this object's color toward a random color
 * between two inspector colors.
 */
using System;

public class ColorTweak : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color color1;

    public UnityEngine.Color color2;

    // Use this for initialization
    public void Start()
    {
        this.InvokeRepeating("ModObjectColors", 1f, 0.2f);
    }

    public void ModObjectColors()
    {
        // Each channel is drawn on its own between color1 and color2; alpha is fixed at 1.
        UnityEngine.Color objectColor = new UnityEngine.Color(UnityEngine.Random.Range(this.color1.r, this.color2.r), UnityEngine.Random.Range(this.color1.g, this.color2.g), UnityEngine.Random.Range(this.color1.b, this.color2.b), 1);
        iTween.ColorTo(this.gameObject, objectColor, 0.2f);
    }

}
