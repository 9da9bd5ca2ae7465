/*
 * Fills the score and mana text of a popup label, showing the mana line only once SetMana runs. It
 * destroys the label's parent object when this component is disabled.
 */
using UnityEngine;

[System.Serializable]
public class GemScore : MonoBehaviour
{
    public SpriteText label;
    public SpriteText manaLabel;

    public void SetText(string text)
    {
        label.Text = "+ " + text;
        Quaternion rotation = transform.rotation;
        // Zeroes the raw quaternion x and y components, not Euler angles, in two separate
        // assignments.
        rotation.x = 0;
        transform.rotation = rotation;
        rotation = transform.rotation;
        rotation.y = 0;
        transform.rotation = rotation;
    }

    public void SetMana(string mana)
    {
        TurnOnMana();
        manaLabel.Text = "+ " + mana;
    }

    public void TurnOnMana()
    {
        manaLabel.gameObject.GetComponent<Renderer>().enabled = true;
    }

    public void NoMana()
    {
        manaLabel.Text = " ";
    }

    public void OnDisable()
    {
        if (gameObject && gameObject.transform.parent) Destroy(gameObject.transform.parent.gameObject);
    }
}
