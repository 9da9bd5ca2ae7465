/*
 * While enabled, pauses gameplay and shows a panel for tuning the grid's active sides, block delay
 * and bomb percentage. Enabling it disables the grid and player and records the time. Escape or
 * the Exit button re-enables both, adds the paused duration to grid.timer, copies delayCounter
 * into tempDelay, restarts cubes for one side and disables the menu.
 */
using UnityEngine;

[System.Serializable]
public class DebugMenu : MonoBehaviour
{
	private GridManager 			grid;
	private MainCharacterScript		player;
	private float 					timeStart, timeEnd;
	private bool					starter;

	public void Awake ()
	{
		// Both lookups need tagged objects with these components to exist when Awake runs;
		// OnEnable and OnGUI rely on the results.
		grid = GameObject.FindWithTag ("Grid").GetComponent(typeof(GridManager)) as GridManager;
		player = GameObject.FindWithTag ("Player").GetComponent(typeof(MainCharacterScript)) as MainCharacterScript;
	}

	public void OnEnable ()
	{	
		timeStart = Time.time;
		grid.enabled = false;
		// Stops the grid's pending Invoke calls so nothing fires while paused.
		grid.CancelInvoke ();
		player.enabled = false;
	}

	public void Update ()
	{
		if (Input.GetKeyDown ("escape"))
		{
			timeEnd = Time.time;
			grid.enabled = true;
			player.enabled = true;
			// For example, enabling at 10 s and resuming at 15 s adds 5 to grid.timer.
			grid.timer = grid.timer + (timeEnd - timeStart);
			grid.tempDelay = grid.delayCounter;

			// Only the first checked side, in the order top, left, bottom, right, is restarted as
			// 1 to 4. With no side checked, CubeStart is not called.
			if (grid.up_side == true)
			{
				grid.CubeStart (1);
			}
			else if (grid.left_side == true)
			{
				grid.CubeStart (2);
			}
			else if (grid.down_side == true)
			{
				grid.CubeStart (3);
			}
			else if (grid.right_side == true)
			{
				grid.CubeStart (4);
			}

			starter = true;
			this.enabled = false;
		}
	}

	public void OnGUI ()
	{
		// Make a background box
		GUI.BeginGroup (new Rect(Screen.width / 2 - 50, Screen.height / 2 - 50, 500,500));

		// All rectangles are now adjusted to the group. (0,0) is the topleft corner of the group.	
		GUI.Box(new Rect(0,0,200,300),"Group is here");

		grid.up_side = GUI.Toggle (new Rect (10, 20, 100, 20), grid.up_side, "Top Side");
		grid.left_side = GUI.Toggle (new Rect (10, 40, 100, 20), grid.left_side, "Left Side");
		grid.down_side = GUI.Toggle (new Rect (10, 60, 100, 20), grid.down_side, "Bottom Side");
		grid.right_side = GUI.Toggle (new Rect (10, 80, 100, 20), grid.right_side, "Right Side");

		GUI.Box (new Rect(10, 100, 50, 20), "Colors");

		GUI.Box (new Rect(10, 120, 90, 20), "Block Speed");
		grid.delayCounter = GUI.HorizontalSlider (new Rect (100, 120, 90, 20), grid.delayCounter,0.1f, 5f);

		GUI.Box(new Rect(10,140,110,20), "Bomb Percent");
		// The slider yields a float from 0 to 50, rounded to the nearest whole number.
		grid.bombPercentage = Mathf.RoundToInt(GUI.HorizontalSlider (new Rect (120, 140, 70, 20), (float)grid.bombPercentage, 0, 50f));

		if (GUI.Button (new Rect (10,200,80,30), "Exit"))
		{
			timeEnd = Time.time;
			grid.enabled = true;
			player.enabled = true;
			grid.timer = grid.timer + (timeEnd - timeStart);
			grid.tempDelay = grid.delayCounter;

			if (grid.up_side == true)
			{
				grid.CubeStart (1);
			}
			else if (grid.left_side == true)
			{
				grid.CubeStart (2);
			}
			else if (grid.down_side == true)
			{
				grid.CubeStart (3);
			}
			else if (grid.right_side == true)
			{
				grid.CubeStart (4);
			}

			this.enabled = false;
		}

		GUI.EndGroup ();
	}

}
