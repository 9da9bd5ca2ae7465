/*
 * Chooses which element to select when the menu splits into trial or mode branches. SplitTrial
 * reads the menu's trialNum and the trial control's currentLevel. Level 0 selects
 * splitArray[trialNum], and levels 1 and 2 select the first or second entry of the offset array
 * numbered by trialNum. SplitMode selects splitArray[2] in challenge mode and splitArray[1]
 * otherwise. Both first send Deselect to this GameObject.
 */
using UnityEngine;

[System.Serializable]
public class UISelectSplit : MonoBehaviour {
	/// <summary>
	/// Branch index shared by both split methods and overwritten on every call.
	/// </summary>
	int selectNum;
	public int currentSelection;
	public ControlsManager controlsManager;
	public MainMenu2 menu;
	public Trial_button_Control trialControl;
	
	public UISelectObject[] splitArray;
	public UISelectObject[] offset0;
	public UISelectObject[] offset1;
	public UISelectObject[] offset2;
	public UISelectObject[] offset3;
	
	/// <summary>
	/// Looks up the controls manager and menu by tag only when they are not assigned.
	/// </summary>
	public void Start () {
		if (!controlsManager)
			controlsManager = GameObject.FindWithTag("ControlsMgr").GetComponent("ControlsManager") as ControlsManager;
		if (!menu)
			menu = GameObject.FindWithTag("Menu").GetComponent("MainMenu2") as MainMenu2;
	}
	
	public void SplitTrial (){
		selectNum = menu.trialNum;
		currentSelection = trialControl.currentLevel;
		// Only splitArray's length is checked. For example, trialNum 1 with level 2 selects
		// offset1[1]. A currentLevel other than 0 to 2 selects nothing after the deselect.
		if (selectNum < splitArray.Length){
			// SendMessage calls Deselect on every component of this GameObject before the new node
			// is selected.
			gameObject.SendMessage("Deselect");
			switch (selectNum){
				case 0:
					switch (currentSelection){
						case 0:
							splitArray[selectNum].StartCoroutine(splitArray[selectNum].Select());
							break;
						case 1:
							offset0[0].StartCoroutine(offset0[0].Select());
							break;
						case 2:
							offset0[1].StartCoroutine(offset0[1].Select());
							break;
					}
					break;
				case 1:
					switch (currentSelection){
						case 0:
							splitArray[selectNum].StartCoroutine(splitArray[selectNum].Select());
							break;
						case 1:
							offset1[0].StartCoroutine(offset1[0].Select());
							break;
						case 2:
							offset1[1].StartCoroutine(offset1[1].Select());
							break;
					}
					break;
				case 2:
					switch (currentSelection){
						case 0:
							splitArray[selectNum].StartCoroutine(splitArray[selectNum].Select());
							break;
						case 1:
							offset2[0].StartCoroutine(offset2[0].Select());
							break;
						case 2:
							offset2[1].StartCoroutine(offset2[1].Select());
							break;
					}
					break;
				case 3:
					switch (currentSelection){
						case 0:
							splitArray[selectNum].StartCoroutine(splitArray[selectNum].Select());
							break;
						case 1:
							offset3[0].StartCoroutine(offset3[0].Select());
							break;
						case 2:
							offset3[1].StartCoroutine(offset3[1].Select());
							break;
					}
					break;
			}
		}
	}
	
	public void SplitMode () {
		if (menu.challengeMode)
			selectNum = 2;
		else
			selectNum = 1;
		// Challenge mode needs at least three entries in splitArray; with fewer, nothing is
		// deselected or selected.
		if (selectNum < splitArray.Length){
			gameObject.SendMessage("Deselect");
			splitArray[selectNum].StartCoroutine(splitArray[selectNum].Select());
		}
	}
}
