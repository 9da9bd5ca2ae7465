using System;
using UnityEngine;

[Serializable]
public class ControlsManager : MonoBehaviour
{
	public MainMenu2 menu;
	public UISelectObject currentSelected;
	public bool mouseHidden;
	public bool blockInput;
	public bool allowPause = true;
	public bool allowMovement = true;
	public bool allowFire1 = true;
	public bool allowBack = true;
	public bool allowBumper = true;
	public bool allowScroll = true;
	
	public float vertical;
	public float horizontal;

	public void Update()
	{
		if(mouseHidden) // run only when the mouse is hidden
		{
			// Any mouse axis change or held mouse button counts. This is checked only while
			// hidden, so the cursor comes back and the selection is dropped once.
			if(Input.GetAxis("Mouse X") < 0 || Input.GetAxis("Mouse X") > 0 || Input.GetAxis("Mouse Y") < 0 || Input.GetAxis("Mouse Y") > 0 || Input.GetMouseButton(0) == true || Input.GetMouseButton(1) == true || Input.GetMouseButton(2) == true) // if we detect the mouse moving, then we want to show it again and set the current item selected to nothing
			{
				mouseHidden = false;
				Screen.showCursor = true;
				
				if(currentSelected && !currentSelected.horizontalScrollList && !currentSelected.verticalScrollList) // make sure we aren't in the middle of a scroll list
					currentSelected.Deselect();
			}
		}
		
		if(allowMovement) // if we are allowing movement
		{
			// Only AllowScroll sets allowScroll back to true, so after one wheel step the wheel
			// stays ignored until that is called.
			if(allowScroll) // if we are allowing scroll
			{
				if(Input.GetAxis ("Mouse ScrollWheel") > 0) // if we are scrolling up
				{
					// The scroll also locks stick movement. It unlocks on a later frame once both
					// stick axes are neutral.
					allowMovement = false; // dont allow more inputs
					allowScroll = false;
					ScrollUp ();
				}
			
				if(Input.GetAxis ("Mouse ScrollWheel") < 0) // if we are scrolling down
				{
					allowMovement = false; // dont allow more inputs
					allowScroll = false;
					ScrollDown ();
				}
			}
			// Vertical wins. Horizontal is read only when vertical is exactly 0, so a slight
			// vertical drift inside the dead zone (say 0.02) also ignores a horizontal push that
			// frame.
			if(Input.GetAxis ("Left Stick Vertical") != 0) // if we are scrolling left stick vertical
			{
				// 0.035 is the dead zone. Values from -0.035 to 0.035 do not move the selection.
				if(Input.GetAxis ("Left Stick Vertical") > 0.035f) // if vertical is 'up'
				{
					Screen.showCursor = false; // disable the cursor since we want to use the controller from now on
					mouseHidden = true; // let the program know that the cursor is now hidden, so it runs the right checks
					// Holding the stick gives one step only; it re-arms at the neutral check
					// below.
					allowMovement = false; // dont allow more inputs
					Up ();
				}
				
				else if(Input.GetAxis ("Left Stick Vertical") < -0.035f) // if vertical is 'down'
				{
					Screen.showCursor = false; // disable the cursor since we want to use the controller from now on
					mouseHidden = true; // let the program know that the cursor is now hidden, so it runs the right checks
					allowMovement = false; // dont allow more inputs
					Down ();
				}
			}
			
			else if(Input.GetAxis ("Left Stick Horizontal") != 0) // if we are scrolling left stick horizontal
			{
				if(Input.GetAxis ("Left Stick Horizontal") > 0.035f) // if horizontal is 'right'
				{
					Screen.showCursor = false; // disable mouse so we are only pushing the controller
					mouseHidden = true; // let the program know that the cursor is now hidden, so it runs the right checks
					allowMovement = false; // dont allow more inputs
					Right ();
				}
				
				else if(Input.GetAxis ("Left Stick Horizontal") < -0.035f) // if horizontal is 'left'
				{
					Screen.showCursor = false;// disable mouse so we are only pushing the controller
					mouseHidden = true; // let the program know that the cursor is now hidden, so it runs the right checks
					allowMovement = false; // dont allow more inputs
					Left ();
				}
			}
		}
		
		else if(Input.GetAxis ("Left Stick Vertical") != 0 || Input.GetAxis ("Left Stick Horizontal") != 0) // if movement isn't allowed, and we are moving one of the two joystick axis'
		{
			// Re-arms only when both axes are strictly inside ±0.035. A stick held at 0.8 must
			// fall below 0.035 before the next step.
			if(Input.GetAxis ("Left Stick Vertical") < 0.035f && Input.GetAxis ("Left Stick Vertical") > -0.035f && Input.GetAxis ("Left Stick Horizontal") < 0.035f && Input.GetAxis ("Left Stick Horizontal") > -0.035f) // if we are at our neutral point
				allowMovement = true; // allow next input
		}
		
		else // if we arent moving the controller at all and we arent allowing more  input
		{
			// Both axes read exactly 0, which also re-arms movement after a wheel scroll.
			allowMovement = true; // allow more input
		}
		
		if(allowFire1) // if we are allowing any input that creates the confirm
		{
			if(Input.GetButtonDown("Button0") == true || Input.GetKeyDown ("space") || Input.GetKeyDown ("enter") || Input.GetKeyDown ("return") || Input.GetKeyDown ("[+]")) // do we press the A button
			{
				Screen.showCursor = false; // disable cursor, showing the player that we are no longer moving the mouse
				mouseHidden = true; // let the program know that the mouse is hidden
				// Button-down and key-down reads already fire once per press, and Confirm sets
				// this flag back in the same frame through AllowFire.
				allowFire1 = false; // dont allow any other confirm inputs
				Confirm ();
			}
		}
		
		if(allowBack) // if we are allowing any input that creates the back
		{
			if(Input.GetButtonDown("Button1") == true || Input.GetKeyDown("backspace")) // do we press the B button
			{
				Screen.showCursor = false;
				mouseHidden = true;
				allowBack = false;
				Back ();
			}
		}
		
		if(allowBumper) // if we are allowing any input that involves the bumpers
		{
			if(Input.GetButtonDown("ButtonL") == true) // left bumper
			{
				Screen.showCursor = false;
				mouseHidden = true;
				allowBumper = false;
				LeftBump ();
			}
			
			if(Input.GetButtonDown ("ButtonR") == true) // right bumper
			{
				Screen.showCursor = false;
				mouseHidden = true;
				allowBumper = false;
				RightBump ();
			}
		}
		
		// Pause does not check blockInput. The flag is cleared here and set again only when the
		// button is released.
		if(Input.GetButtonDown("Pause") && allowPause) // if we press the start button
		{
			allowPause = false;
			Pause();
		}
		
		if(Input.GetButtonUp("Pause")) // if we release the start button
		{
			AllowPause();
		}
	}

	public void AllowPause()
	{
		allowPause = true;
	}

	public void AllowMovement()
	{
		allowMovement = true;
	}

	public void AllowFire()
	{
		allowFire1 = true;
		allowBack = true;
		allowBumper = true;
	}

	public void AllowScroll()
	{
		allowScroll = true;
	}

	public void Pause()
	{
		if(currentSelected) // if there is something selected
		{
			currentSelected.Pause();
		}
	}
	
	public void SelectCurrent(UISelectObject current) // select the new current
	{
		if(currentSelected) // clear the old display object if there is one
		{
			if(currentSelected.selectDisplay)
			{
				currentSelected.selectDisplay.enabled = false;
			}
			currentSelected.isSelected = false;
			
			
		}
		currentSelected = current;
		
		// Only the flag is set and cursor visibility is unchanged. The next mouse movement or
		// click shows the cursor and deselects the new item unless it is a scroll list.
		mouseHidden = true;
	}

	public void ScrollUp()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			currentSelected.ScrollUp();
		}
	}

	public void ScrollDown()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			currentSelected.ScrollDown();
		}
	}

	public void Up()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			currentSelected.Up();
		}
	}

	public void Down()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			currentSelected.Down();
		}
	}

	public void Left()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			currentSelected.Left();
		}
	}

	public void Right()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			currentSelected.Right();
		}
	}

	/// <summary>
	/// With no upLeft neighbour this falls back to a plain left move. The other diagonals fall back
	/// to their side in the same way.
	/// </summary>
	public void UpLeft()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			if(currentSelected.upLeft) // if there is a upLeft position
				currentSelected.UpLeft();
			else
				currentSelected.Left ();
		}
	}

	public void UpRight()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			if(currentSelected.upRight) // if there is a upRight position
				currentSelected.UpRight();
			else
				currentSelected.Right ();
		}
	}

	public void DownLeft()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			if(currentSelected.downLeft) // if there is a downLeft position
				currentSelected.DownLeft();
			else
				currentSelected.Left ();
		}
	}

	public void DownRight()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			if(currentSelected.downRight) // if there is a downRight position
				currentSelected.DownRight();
			else
				currentSelected.Right ();
		}
	}

	public void Confirm()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			currentSelected.Confirm();
		}
		// Runs even when nothing is selected or input is blocked, so confirm, back and bumpers
		// never stay locked.
		AllowFire (); // allow more input now
	}

	public void Back()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			// The coroutine runs on the selected item, so it stops if that object is disabled or
			// destroyed.
			currentSelected.StartCoroutine(currentSelected.Back());
		}
		AllowFire (); // allow more input now
	}

	public void RightBump()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			currentSelected.RightBump();
		}
		AllowFire (); // allow more input now
	}

	public void LeftBump()
	{
		if(currentSelected && !blockInput) // if there is something we have selected, and we are allowing input
		{
			currentSelected.LeftBump();
		}
		AllowFire (); // allow more input now
	}


}
