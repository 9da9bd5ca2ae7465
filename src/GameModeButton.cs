/*
 * When no menu is assigned, finds the object tagged Menu at start and makes its MainMenu2 the
 * script the linked button invokes.
 */
using UnityEngine;

[System.Serializable]
public class GameModeButton : MonoBehaviour {
	public MainMenu2 mainMenu;
	public UIButton button;
	public int buttonCount;
	public SpriteText[] text;
	
	public void Start () {
		if (!mainMenu && GameObject.FindWithTag("Menu"))
			mainMenu = (MainMenu2)GameObject.FindWithTag("Menu").GetComponent(typeof(MainMenu2));
		if (mainMenu){
			if (button)
				button.scriptWithMethodToInvoke = mainMenu;
		}
	}
	public void Update () {
	}
}
