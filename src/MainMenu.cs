/*
 * Draws a centred IMGUI menu: pick a game mode, pick a difficulty or custom settings, then clone
 * spawnThis to start play. OnGUI switches on menuScreen to choose which screen to draw, and each
 * button press or gamepad selection changes menuScreen to move between screens. Starting a game
 * sets one mode flag, applies settings through Easy, Medium or Hard (or the custom fields), clones
 * spawnThis, and sets menuScreen to -1, which hides the menu. Update lets Escape hide the menu the
 * same way.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	
	/// <summary>
	/// Selects the screen OnGUI draws: 0 is the mode list, 1 to 5 are the mode screens, and -1 (or
	/// any other value) reaches the default case, which draws nothing.
	/// </summary>
	int menuScreen;
	
	//Game modes currently available
	public bool survival;
	public bool scoreAttack;
	public bool timeAttack;
	public bool timeCrunch;
	public bool scoreCrunch;
	
	//Inputs from main menu
	public bool up = true;
	public bool left;
	public bool down;
	public bool right;
	
	/// <summary>
	/// These defaults equal the Easy survival preset; the 1–4, 5–30 and at-most-40 limits are
	/// enforced only while the Score Attack screen is drawn.
	/// </summary>
	public int color = 2;
	public float delay = 3;
	public int bombs = 15;
	public int rowSize = 10;
	public int colSize = 10;
	
	/// <summary>
	/// Cloned once each time a game is started from any mode screen.
	/// </summary>
	public GameObject spawnThis;
	
	
	public void Update(){
		
		// Sends menuScreen to -1 so OnGUI falls through to the default case and draws nothing.
		if(Input.GetKeyDown("escape")){
			menuScreen = -1;
			
		}
		
		
	}
	
	/// <summary>
	/// Index of the gamepad-highlighted button on the current screen; the Fire1 paths set it to 0
	/// when they leave a screen.
	/// </summary>
	public int focus;
	
	
	public void OnGUI(){
	
		switch(menuScreen){
			case 0:
				GUILayout.BeginArea(new Rect(Screen.width/2 - 150, Screen.height/2 -150, 300, 300));
				
				GUILayout.Box("Menu");
				
				//Functions of the menu
				
				GUI.SetNextControlName("Survival");
				if(GUILayout.Button("Survival"))
					menuScreen = 1;
				
				GUI.SetNextControlName("Score Attack");
				if(GUILayout.Button("Score Attack"))
					menuScreen = 2;
				
				GUI.SetNextControlName("Time Attack");
				if(GUILayout.Button("Time Attack"))
					menuScreen = 3;
				
				GUI.SetNextControlName("Time Crunch");
				if(GUILayout.Button("Time Crunch"))
					menuScreen = 4;
				
				GUI.SetNextControlName("Score Crunch");
				if(GUILayout.Button("Score Crunch"))
					menuScreen = 5;
				
				
				GUILayout.EndArea();
				
				// Gamepad navigation: stick below -0.1 moves focus down one button, above 0.1
				// moves it up, wrapping at both ends. For example, pushing up on Survival (0)
				// jumps to Score Crunch (4), and pushing down on 4 returns to 0.
				if(focus == 0){
					GUI.FocusControl("Survival");
					if(Input.GetAxis("Left Stick Vertical")<-.1f){
						focus +=1;
						// Zeroes the axes so one stick push is not counted again by the other
						// OnGUI calls that Unity makes in the same frame.
						Input.ResetInputAxes();
					}else if(Input.GetAxis("Left Stick Vertical")>.1f){
						focus = 4;
						Input.ResetInputAxes();
					}
					
					// Fire1 does the same thing as clicking the focused button, and resets focus
					// so the next screen starts on its first entry.
					if(Input.GetButtonDown("Fire1")){
						menuScreen = 1;
						focus = 0;
						Input.ResetInputAxes();
					}
				}else if(focus == 1){
					GUI.FocusControl("Score Attack");
					if(Input.GetAxis("Left Stick Vertical")<-.1f){
						focus +=1;
						Input.ResetInputAxes();
					}else if(Input.GetAxis("Left Stick Vertical")>.1f){
						focus -=1;
						Input.ResetInputAxes();
					}
					if(Input.GetButtonDown("Fire1")){
						menuScreen = 2;
						focus = 0;
						Input.ResetInputAxes();
					}
				}else if(focus == 2){
					GUI.FocusControl("Time Attack");
					if(Input.GetAxis("Left Stick Vertical")<-.1f){
						focus +=1;
						Input.ResetInputAxes();
					}else if(Input.GetAxis("Left Stick Vertical")>.1f){
						focus -=1;
						Input.ResetInputAxes();
					}
					if(Input.GetButtonDown("Fire1")){
						menuScreen = 3;
						focus = 0;
						Input.ResetInputAxes();
					}
				}else if(focus == 3){
					GUI.FocusControl("Time Crunch");
					if(Input.GetAxis("Left Stick Vertical")<-.1f){
						focus +=1;
						Input.ResetInputAxes();
					}else if(Input.GetAxis("Left Stick Vertical")>.1f){
						focus -=1;
						Input.ResetInputAxes();
					}
					if(Input.GetButtonDown("Fire1")){
						menuScreen = 4;
						focus = 0;
						Input.ResetInputAxes();
					}
				}else if(focus == 4){
					GUI.FocusControl("Score Crunch");
					if(Input.GetAxis("Left Stick Vertical")<-.1f){
						focus = 0;
						Input.ResetInputAxes();
					}else if(Input.GetAxis("Left Stick Vertical")>.1f){
						focus -=1;
						Input.ResetInputAxes();
					}
					if(Input.GetButtonDown("Fire1")){
						menuScreen = 5;
						focus = 0;
						Input.ResetInputAxes();
					}
				}
				
				break;
		
			case 1:
				GUILayout.BeginArea(new Rect(Screen.width/2 - 150, Screen.height/2 -150, 300, 300));
				
				GUILayout.Box("Survival");
				
				// The name given to SetNextControlName must match the string passed to
				// FocusControl below, or the gamepad highlight finds no control.
				GUI.SetNextControlName("Survival Easy");
				if(GUILayout.Button("Easy")){
					// The mode flag must be set before Easy runs, because each preset only writes
					// fields inside the branch for a flag that is true.
					survival = true;
					Easy();
					Instantiate(spawnThis);
					menuScreen = -1;
				}
				GUI.SetNextControlName("Survival Medium");
				if(GUILayout.Button("Medium")){
					survival = true;
					Medium();
					Instantiate(spawnThis);
					menuScreen = -1;
				}
				GUI.SetNextControlName("Survival Hard");
				if(GUILayout.Button("Hard")){
					survival = true;
					Hard();
					Instantiate(spawnThis);
					menuScreen = -1;
				}
	
				GUI.SetNextControlName("Survival Return");
				if(GUILayout.Button("Return"))
					menuScreen= 0;
				
				GUILayout.EndArea();
				
				if(focus == 0){
					GUI.FocusControl("Survival Easy");
					if(Input.GetAxis("Left Stick Vertical")<-.1f){
						focus +=1;
						Input.ResetInputAxes();
					}else if(Input.GetAxis("Left Stick Vertical")>.1f){
						// Here the wrap target is 3 (Return), because this screen has four buttons
						// instead of five.
						focus = 3;
						Input.ResetInputAxes();
					}
					
					if(Input.GetButtonDown("Fire1")){
						survival = true;
						Easy();
						Instantiate(spawnThis);
						menuScreen = -1;
					}
				}else if(focus == 1){
					GUI.FocusControl("Survival Medium");
					if(Input.GetAxis("Left Stick Vertical")<-.1f){
						focus +=1;
						Input.ResetInputAxes();
					}else if(Input.GetAxis("Left Stick Vertical")>.1f){
						focus -=1;
						Input.ResetInputAxes();
					}
					if(Input.GetButtonDown("Fire1")){
						survival = true;
						Medium();
						Instantiate(spawnThis);
						menuScreen = -1;
					}
				}else if(focus == 2){
					GUI.FocusControl("Survival Hard");
					if(Input.GetAxis("Left Stick Vertical")<-.1f){
						focus +=1;
						Input.ResetInputAxes();
					}else if(Input.GetAxis("Left Stick Vertical")>.1f){
						focus -=1;
						Input.ResetInputAxes();
					}
					if(Input.GetButtonDown("Fire1")){
						survival = true;
						Hard();
						Instantiate(spawnThis);
						menuScreen = -1;
					}
				}else if(focus == 3){
					GUI.FocusControl("Survival Return");
					if(Input.GetAxis("Left Stick Vertical")<-.1f){
						focus = 0;
						Input.ResetInputAxes();
					}else if(Input.GetAxis("Left Stick Vertical")>.1f){
						focus -=1;
						Input.ResetInputAxes();
					}
					if(Input.GetButtonDown("Fire1")){
						menuScreen = 0;
						focus = 0;
						Input.ResetInputAxes();
					}
				}
				
				break;
			
			case 2:
				// Taller than the other screens (500 instead of 300) to fit the toggles, text
				// fields and slider.
				GUILayout.BeginArea(new Rect(Screen.width/2 - 150, Screen.height/2 -200, 300, 500));
				
				GUILayout.Box("Score Attack Settings");
				
				up = GUILayout.Toggle(up, "Top Side");
				left = GUILayout.Toggle(left, "Left Side");
				down = GUILayout.Toggle(down, "Bottom Side");
				right = GUILayout.Toggle(right, "Right Side");
				
				int parsed;
				
				GUILayout.Box("Rows: min of 5");
				// The field is redrawn from the current value every frame. Text that fails to
				// parse, such as an empty field, keeps the previous value, and the result is then
				// clamped. For example, typing 45 gives 30, and 3 gives 5.
				if(int.TryParse(GUILayout.TextField(rowSize.ToString(), 2), out parsed))
					rowSize = parsed;
				if(rowSize < 5)
					rowSize = 5;
				if(rowSize >30)
					rowSize =30;
				GUILayout.Box("Columns: min of 5");
				if(int.TryParse(GUILayout.TextField(colSize.ToString(), 2), out parsed))
					colSize = parsed;
				if(colSize < 5)
					colSize = 5;
				if(colSize > 30)
					colSize = 30;
				
				GUILayout.Box("Colors: max of 4");
				// Limited to a single character, so only 0–9 or "-" can be entered; 0 is raised to
				// 1 and 5–9 are lowered to 4.
				if(int.TryParse(GUILayout.TextField(color.ToString(), 1), out parsed))
					color = parsed;
				if(color > 4)
					color = 4;
				if(color < 1)
					color = 1;
				
				
				GUILayout.Box("Bomb %");
				// Only an upper bound is applied here: 99 becomes 40.
				if(int.TryParse(GUILayout.TextField(bombs.ToString(), 2), out parsed))
					bombs = parsed;
				if(bombs >40)
					bombs = 40;
				
				GUILayout.Box("Block Delay");
				// Continuous delay value from 0.1 to 5.
				delay = GUILayout.HorizontalSlider(delay, .1f, 5f);
				
				// Calls no preset, so the game starts with whatever values are currently in the
				// fields above.
				if(GUILayout.Button("Begin")){
					scoreAttack = true;
					Instantiate(spawnThis);
					menuScreen = -1;
				}
				
				if(GUILayout.Button("Return"))
					menuScreen= 0;
				
				GUILayout.EndArea();		
				
				break;
			
			case 3:
				GUILayout.BeginArea(new Rect(Screen.width/2 - 150, Screen.height/2 -150, 300, 300));
				
				GUILayout.Box("Time Attack");
				
				// This screen does not use focus, so only mouse clicks on its buttons take effect;
				// the stick and Fire1 do nothing here.
				if(GUILayout.Button("Easy")){
					timeAttack = true;
					Easy();
					Instantiate(spawnThis);
					menuScreen = -1;
				}
				if(GUILayout.Button("Medium")){
					timeAttack = true;
					Medium();
					Instantiate(spawnThis);
					menuScreen = -1;
				}
				if(GUILayout.Button("Hard")){
					timeAttack = true;
					Hard();
					Instantiate(spawnThis);
					menuScreen = -1;
				}
	
				if(GUILayout.Button("Return"))
					menuScreen= 0;
				
				GUILayout.EndArea();		
				
				break;
				
			case 4:
				GUILayout.BeginArea(new Rect(Screen.width/2 - 150, Screen.height/2 -150, 300, 300));
				
				GUILayout.Box("Time Crunch");
				
				if(GUILayout.Button("Easy")){
					timeCrunch = true;
					Easy();
					Instantiate(spawnThis);
					menuScreen = -1;
				}
				if(GUILayout.Button("Medium")){
					timeCrunch = true;
					Medium();
					Instantiate(spawnThis);
					menuScreen = -1;
				}
				if(GUILayout.Button("Hard")){
					timeCrunch = true;
					Hard();
					Instantiate(spawnThis);
					menuScreen = -1;
				}
	
				if(GUILayout.Button("Return"))
					menuScreen= 0;
				
				GUILayout.EndArea();		
					
				break;
				
			case 5:
				GUILayout.BeginArea(new Rect(Screen.width/2 - 150, Screen.height/2 -150, 300, 300));
				
				// Placeholder screen: it only offers a way back to the mode list.
				GUILayout.Box("Under Construction");
				
			
	
				if(GUILayout.Button("Return"))
					menuScreen= 0;
				
				GUILayout.EndArea();		
					
				break;
			
			default:
				break;
		}
		
	}
	
	/// <summary>
	/// Writes the easy preset (10×10 board, 15 bombs, 2 colours, delay 3, top side only) for each
	/// mode flag that is set. Every block writes the same fields, so if several flags are true the
	/// last matching block decides the result.
	/// </summary>
	public	void Easy(){
		if(survival){
			rowSize = 10;
			colSize = 10;
			color = 2;
			bombs = 15;
			delay = 3;
				
				up = true;
				left = false;
				down = false;
				right = false;
		}	
		if(timeAttack){
			rowSize = 10;
			colSize = 10;
			color = 2;
			bombs = 15;
			delay = 3;
				
				up = true;
				left = false;
				down = false;
				right = false;
		}	
		if(timeCrunch){
			rowSize = 10;
			colSize = 10;
			color = 2;
			bombs = 15;
			delay = 3;
				
				up = true;
				left = false;
				down = false;
				right = false;
		}	
			
	}
	/// <summary>
	/// Medium uses 3 colours and delay 2. Survival enables only the left side, while Time Attack
	/// and Time Crunch enable the top and bottom sides.
	/// </summary>
	public	void Medium(){
		if(survival){
			rowSize = 10;
			colSize = 10;
			color = 3;
			bombs = 15;
			delay = 2;
					
				up = false;
				left = true;
				down = false;
				right = false;
		}	
		if(timeAttack){
			rowSize = 10;
			colSize = 10;
			color = 3;
			bombs = 15;
			delay = 2;
				
				up = true;
				left = false;
				down = true;
				right = false;
					
		}	
		if(timeCrunch){
			rowSize = 10;
			colSize = 10;
			color = 3;
			bombs = 15;
			delay = 2;
					
				up = true;
				left = false;
				down = true;
				right = false;
		}
	}
	/// <summary>
	/// Hard uses 4 colours and delay 1. Survival enables only the bottom side, while Time Attack
	/// and Time Crunch enable all four sides.
	/// </summary>
	public	void Hard(){
		if(survival){
			rowSize = 10;
			colSize = 10;
			color = 4;
			bombs = 15;
			delay = 1;
						
				up = false;
				left = false;
				down = true;
				right = false;
		}	
		if(timeAttack){
			rowSize = 10;
			colSize = 10;
			color = 4;
			bombs = 15;
			delay = 1;
						
				up = true;
				left = true;
				down = true;
				right = true;
		}	
		if(timeCrunch){
			rowSize = 10;
			colSize = 10;
			color = 4;
			bombs = 15;
			delay = 1;
							
				up = true;
				left = true;
				down = true;
				right = true;
		}
	}
	
}
