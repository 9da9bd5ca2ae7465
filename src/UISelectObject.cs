/*
 * Makes one menu element a node in a controller-driven navigation graph. Neighbour fields link it
 * to the elements reached by each direction, bumper or back input. The matching method hands
 * selection over by deselecting this node and starting the neighbour's Select coroutine. Selection
 * is shown by setting the eZGui button to state 2 (0 on deselect) and by the selectDisplay
 * renderer, and Select registers the node with controlsManager as current. Actions are forwarded
 * by SendMessage to configured objects and method names.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UISelectObject : MonoBehaviour {
	public ControlsManager controlsManager;
	public Renderer selectDisplay;
	public UIButton eZGui;
	
	public float delay = 0.1f;
	public bool firstSelect = true;
	public bool arrow;
	public bool remainSelected;
	
	public bool isSelected, selectable = true;
	
	public bool scrollDeselect;
	
	public UISelectObject up;
	public UISelectObject down;
	public UISelectObject left;
	public UISelectObject right;
	public UISelectObject upLeft;
	public UISelectObject upRight;
	public UISelectObject downLeft;
	public UISelectObject downRight;
	public UISelectObject nextSelection;
	public UISelectObject backSelection;
	public UISelectObject backToggle;
	public UISelectObject rightBumpSelection;
	public UISelectObject leftBumpSelection;
	
	public GameObject selectObj;
	public string selectFunction;
	public GameObject toggleObj;
	public string toggleFunction;
	public GameObject pauseObj;
	public string pauseFunction;
	public GameObject confirmObj;
	public string confirmFunction;
	public string confirmFunction2;
	public GameObject backObj;
	public string backFunction;
	public GameObject rightBumpObj;
	public string rightBumpFunction;
	public GameObject leftBumpObj;
	public string leftBumpFunction;
	
	public bool verticalScrollList;
	public bool horizontalScrollList;
	
	public GameObject scrollController;
	
	public string scrollUp;
	public string scrollDown;
	public string scrollLeft;
	public string scrollRight;
	
	/// <summary>
	/// Select calls controlsManager without a null check, so this tag lookup must find it before
	/// any node is selected.
	/// </summary>
	public void Start(){
		if (!controlsManager)
			controlsManager = GameObject.FindWithTag("ControlsMgr").GetComponent("ControlsManager") as ControlsManager;
	}
	
	/// <summary>
	/// Hides the highlight only; isSelected keeps its value while the object is disabled.
	/// </summary>
	public void OnDisable(){
		if (selectDisplay)
			selectDisplay.enabled = false;
	}
	
	/// <summary>
	/// When firstSelect is false, which Back sets after flashing backToggle, this call skips the
	/// button state and highlight and just resets the flag. The suppression therefore lasts for one
	/// Select only.
	/// </summary>
	public IEnumerator Select (){
		if (eZGui && firstSelect)
			eZGui.SetState(2);
			
		controlsManager.SelectCurrent(this);
		
		if (selectDisplay)
			if (firstSelect)
	    		selectDisplay.enabled = true;
	    	else
	    		firstSelect = true;
	    if (selectObj)
	    	selectObj.SendMessage(selectFunction);
	    isSelected = true;
	    // Arrow nodes only flash: after delay seconds the button returns to state 0, although
	    // isSelected stays true.
	    if (arrow){
	    	yield return new WaitForSeconds(delay);
	    	this.ToggleOff();
	    	firstSelect = true;
	    }
	}
	
	/// <summary>
	/// Restores the highlight without notifying controlsManager or selectObj. Input methods call it
	/// when this node is not marked selected, so the first press re-highlights instead of moving.
	/// </summary>
	public void Reselect (){
		if (eZGui)
			eZGui.SetState(2);
		
		if (selectDisplay)
			selectDisplay.enabled = true;
		isSelected = true;
	}
	
	public void Deselect (){
		if (eZGui)
			eZGui.SetState(0);
		
		if (selectDisplay)
			selectDisplay.enabled = false;
		isSelected = false;
	}
	
	public void Pause (){
		if (pauseObj)
			pauseObj.SendMessage(pauseFunction);
	}

	/// <summary>
	/// Only a selected, selectable node acts; an unselected one just re-highlights. When
	/// confirmFunction2 is set, it is sent before confirmFunction, and both are sent after the
	/// optional deselect.
	/// </summary>
	public void Confirm (){
		if (selectable){
			if (isSelected){
				if (confirmObj) {
					if (!remainSelected)
						Deselect();
					if (!string.IsNullOrEmpty(confirmFunction2))
						confirmObj.SendMessage(confirmFunction2);
					confirmObj.SendMessage(confirmFunction);
				}
				if (toggleObj)
					toggleObj.SendMessage(toggleFunction);
				if (nextSelection)
					nextSelection.StartCoroutine(nextSelection.Select());
			}
			else
				Reselect();
		}
	}
	
	/// <summary>
	/// With backToggle set, that element is flashed for delay seconds before this node deselects,
	/// so backFunction arrives delay seconds after the press. backSelection is selected even
	/// without backObj, and in that case this node stays selected.
	/// </summary>
	public IEnumerator Back (){
		if (isSelected){
			if (backObj){
				if (backToggle){
					backToggle.ToggleOn();
	    			yield return new WaitForSeconds(delay);
	    			backToggle.ToggleOff();
	    			firstSelect = false;
				}
				Deselect();
				backObj.SendMessage(backFunction);
			}
			if (backSelection)
				backSelection.StartCoroutine(backSelection.Select());
		}
		else
			Reselect();
	}
	
	public void ToggleOn (){
		if (eZGui)
			eZGui.SetState(2);
	}
	
	public void ToggleOff (){
		if (eZGui)
			eZGui.SetState(0);
	}
	
	/// <summary>
	/// rightBumpSelection is selected even when rightBumpObj is absent, and in that case this node
	/// is not deselected.
	/// </summary>
	public void RightBump (){
		if (rightBumpObj){
			Deselect();
			rightBumpObj.SendMessage(rightBumpFunction);
		}
		if (rightBumpSelection)
			rightBumpSelection.StartCoroutine(rightBumpSelection.Select());
	}
	
	public void LeftBump (){
		if (leftBumpObj){
			Deselect();
			leftBumpObj.SendMessage(leftBumpFunction);
		}
		if (leftBumpSelection)
			leftBumpSelection.StartCoroutine(leftBumpSelection.Select());
	}
	
	/// <summary>
	/// Unlike Up, the list scrolls before the selection moves, and controlsManager.AllowScroll runs
	/// afterwards. With scrollDeselect set, the node is deselected first, so the isSelected test
	/// fails and Reselect runs instead of moving up.
	/// </summary>
	public void ScrollUp (){
		if (verticalScrollList){
			scrollController.SendMessage(scrollUp);
			if (scrollDeselect)
				Deselect();
			if (isSelected){
				if (up){
					Deselect();
					up.StartCoroutine(up.Select());
				}
			}
			else
				Reselect();
			controlsManager.AllowScroll();
		}
	}
	
	/// <summary>
	/// Mirrors ScrollUp, using down and scrollDown.
	/// </summary>
	public void ScrollDown (){
		if (verticalScrollList){
			scrollController.SendMessage(scrollDown);
			if (scrollDeselect)
				Deselect();
			if (isSelected){
				if (down){
					Deselect();
					down.StartCoroutine(down.Select());
				}
			}
			else
				Reselect();
			controlsManager.AllowScroll();
		}
	}

	/// <summary>
	/// Moves before scrolling, and scrolls only when scrollUp names a method. With no up neighbour
	/// and scrollDeselect set, this node ends deselected, so the next press only reselects it.
	/// </summary>
	public void Up (){
		if (isSelected){
			if (up){
				Deselect();
				up.StartCoroutine(up.Select());
			}
		}
		else 
			Reselect();
		if (verticalScrollList && !string.IsNullOrEmpty(scrollUp)){
			if (scrollDeselect)
				Deselect();
			scrollController.SendMessage(scrollUp);
		}
	}
	
	public void Down (){
		if (isSelected){
			if (down){
				Deselect();
				down.StartCoroutine(down.Select());
			}
		}
		else 
			Reselect();
		if (verticalScrollList && !string.IsNullOrEmpty(scrollDown)){
			if (scrollDeselect)
				Deselect();
			scrollController.SendMessage(scrollDown);
		}
	}

	public void Left (){
		if (isSelected){
			if (left){
				Deselect();
				left.StartCoroutine(left.Select());
			}
		}
		else 
			Reselect();
		if (horizontalScrollList && !string.IsNullOrEmpty(scrollLeft)){
			if (scrollDeselect)
				Deselect();
			scrollController.SendMessage(scrollLeft);
		}
	}
	
	public void Right (){
		if (isSelected){
			if (right){
				Deselect();
				right.StartCoroutine(right.Select());
			}
		}
		else 
			Reselect();
		if (horizontalScrollList && !string.IsNullOrEmpty(scrollRight)){
			if (scrollDeselect)
				Deselect();
			scrollController.SendMessage(scrollRight);
		}
	}
	
	/// <summary>
	/// Diagonal moves skip the isSelected check and the Reselect fallback used by the four main
	/// directions.
	/// </summary>
	public void UpLeft (){
		if (upLeft){
			Deselect();
			upLeft.StartCoroutine(upLeft.Select());
		}
	}
	public void UpRight (){
		if (upRight){
			Deselect();
			upRight.StartCoroutine(upRight.Select());
		}
	}
	public void DownLeft (){
		if (downLeft){
			Deselect();
			downLeft.StartCoroutine(downLeft.Select());
		}
	}
	public void DownRight (){
		if (downRight){
			Deselect();
			downRight.StartCoroutine(downRight.Select());
		}
	}
}
