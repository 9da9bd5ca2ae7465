/*
 * Turns a click or touch on an in-world button into a level load on a menu object. Each frame,
 * Update picks touch or mouse input by the mobile flag and casts a ray from GUICam into the scene.
 * A hit on an object tagged "NumButton" has its name parsed as an integer button ID, which is used
 * both as an index into the button and texture arrays and as the key for ButtonCatcher.
 * ButtonCatcher shows the pressed texture, waits briefly, asks levelSelect to load the matching
 * level, then starts ResetButtons, which restores every button's up texture a second later.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;

[System.Serializable]
public class Char_Select_Button_Control : MonoBehaviour
{
	/// <summary>
	/// Chooses the input path in Update: true reads new touches, false reads the Fire1 button and
	/// mouse position. Only one path runs per frame.
	/// </summary>
	public bool mobile;
	
	/// <summary>
	/// These three arrays are parallel and indexed by button ID. A button object named "59" needs
	/// at least 60 entries in buttonObjects and buttonTexturesDown. Start and ResetButtons loop to
	/// buttonObjects.Length and read buttonTexturesUp with the same index, so that array must be at
	/// least as long.
	/// </summary>
	public GameObject[] buttonObjects;
	public Texture2D[] buttonTexturesUp;
	public Texture2D[] buttonTexturesDown;
	/// <summary>
	/// Both input paths build their rays from screen coordinates through this camera, so it must be
	/// assigned before the first click or touch.
	/// </summary>
	public Camera GUICam;	
	
	/// <summary>
	/// hit, tHit and gHit hold the result of the latest successful raycast from either input path.
	/// Each new hit overwrites them.
	/// </summary>
	public RaycastHit hit;
	public LevelMenu levelSelect;
	public Transform tHit;
	public GameObject gHit;
	

	
	/// <summary>
	/// Only the touch path writes this field. The mouse path declares a local ray of the same name,
	/// so this field keeps the last touch ray even after mouse clicks.
	/// </summary>
	public Ray ray;
    /// <summary>
    /// The int 8 converts to a mask with only bit 3 set, which selects layer index 3. Neither
    /// Raycast call shown here passes a mask.
    /// </summary>
    public LayerMask mask = 8;
	

	public int trialNum;
	public int rightCheck;

	/// <summary>
	/// Every button starts with its up texture, so none look pressed on the first frame.
	/// </summary>
	public void Start () 
	{
		for (var i = 0; i < buttonObjects.Length; i++)
		{
		 	buttonObjects[i].renderer.material.mainTexture = buttonTexturesUp[i];	
		}
		checkCamera();
		
	}
	
	/// <summary>
	/// Waits one second and then restores the up texture on all buttons, not just the one that was
	/// pressed. Because of this, any pending reset also clears the pressed look of a button pressed
	/// later, including IDs that ButtonCatcher ignores.
	/// </summary>
	public System.Collections.IEnumerator ResetButtons () 
	{
		yield return new WaitForSeconds(1);
		for (var i = 0; i < buttonObjects.Length; i++)
		{
		 	buttonObjects[i].renderer.material.mainTexture = buttonTexturesUp[i];	
		}
	}
	
	public void checkCamera () 
	{
		if (GUICam == null)
		{
		}
	}
		
	/// <summary>
	/// Sets the pressed texture, waits 0.3 seconds so the press can be seen, calls the matching
	/// LoadLevel method, then starts ResetButtons. IDs with no case, such as 25 to 28 or anything
	/// above 59, load nothing and start no reset, so a pressed texture set by the caller stays in
	/// place.
	/// </summary>
	public System.Collections.IEnumerator ButtonCatcher (int buttonID) 
	{
		switch (buttonID)
		{
			
			// ID 0 has a case but it loads nothing and starts no reset. The down texture applied
			// by the caller therefore stays until a reset started by some other press restores all
			// textures.
			case 0:
						
				break;
			case 1:
				// This repeats the texture change already made by OnMobile and OnDesktop, so
				// calling ButtonCatcher on its own still shows the press.
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				// WaitForSeconds uses scaled time. If Time.timeScale is 0 the coroutine does not
				// resume, so no load or reset happens.
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel1();
				// The reset is started only after the load call returns, so the one second delay
				// counts from the load request, not from the press.
				StartCoroutine(ResetButtons());

				break;
			case 2:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel2();
				StartCoroutine(ResetButtons());

				break;
			case 3:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel3();
				StartCoroutine(ResetButtons());

				break;
			case 4:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel4();
				StartCoroutine(ResetButtons());

				break;
			case 5:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel5();
				StartCoroutine(ResetButtons());

				break;
			case 6:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel6();
				StartCoroutine(ResetButtons());

				break;
			case 7:
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel7();
				StartCoroutine(ResetButtons());
				break;
			case 8:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel8();
				StartCoroutine(ResetButtons());

				break;
			case 9:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel9();
				StartCoroutine(ResetButtons());

				break;
			case 10:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel10();
				StartCoroutine(ResetButtons());

				break;
			case 11:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel11();
				StartCoroutine(ResetButtons());

				break;
			case 12:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel12();
				StartCoroutine(ResetButtons());

				break;
			case 13:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel13();
				StartCoroutine(ResetButtons());

				break;
			case 14:
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel14();
				StartCoroutine(ResetButtons());
				break;
			case 15:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel15();
				StartCoroutine(ResetButtons());

				break;
			case 16:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel16();
				StartCoroutine(ResetButtons());

				break;
			case 17:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel17();
				StartCoroutine(ResetButtons());
				break;
			case 18:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel18();
				StartCoroutine(ResetButtons());
				break;
			case 19:
						
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel19();
				StartCoroutine(ResetButtons());
				break;
			case 20:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel20();
				StartCoroutine(ResetButtons());

				break;
			case 21:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel21();
				StartCoroutine(ResetButtons());

				break;
			case 22:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel22();
				StartCoroutine(ResetButtons());
				break;
			case 23:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel23();
				StartCoroutine(ResetButtons());

				break;
			case 24:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel24();
				StartCoroutine(ResetButtons());

				break;
			// From here the button ID no longer equals the level number: IDs 29 to 59 load the
			// level four below, so 29 loads level 25 and 59 loads level 55.
			case 29:
				
				// The texture lookup still uses the raw button ID. Here index 29 is read while
				// level 25 is loaded, so the arrays must cover the IDs, not the level numbers.
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel25();
				StartCoroutine(ResetButtons());
				break;
			case 30:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel26();
				StartCoroutine(ResetButtons());
				break;
			case 31:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel27();
				StartCoroutine(ResetButtons());
				break;
			case 32:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel28();
				StartCoroutine(ResetButtons());
				break;
			case 33:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel29();
				StartCoroutine(ResetButtons());
				break;
			case 34:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel30();
				StartCoroutine(ResetButtons());
				break;
			case 35:
			
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel31();
				StartCoroutine(ResetButtons());
				break;
			case 36:
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel32();
				StartCoroutine(ResetButtons());
				break;
			case 37:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel33();
				StartCoroutine(ResetButtons());
				break;
			case 38:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel34();
				StartCoroutine(ResetButtons());
				break;
			case 39:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel35();
				StartCoroutine(ResetButtons());
				break;
			case 40:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel36();
				StartCoroutine(ResetButtons());
				break;
			case 41:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel37();
				StartCoroutine(ResetButtons());
				break;
			case 42:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel38();
				StartCoroutine(ResetButtons());
				break;
			case 43:
			
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel39();
				StartCoroutine(ResetButtons());
				break;
			case 44:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel40();
				StartCoroutine(ResetButtons());
				break;
			case 45:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel41();
				StartCoroutine(ResetButtons());
				break;
			case 46:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel42();
				StartCoroutine(ResetButtons());
				break;
			case 47:
			
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel43();
				StartCoroutine(ResetButtons());
				break;
			case 48:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel44();
				StartCoroutine(ResetButtons());
				break;
			case 49:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel45();
				StartCoroutine(ResetButtons());
				break;
			case 50:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel46();
				StartCoroutine(ResetButtons());
				break;
			case 51:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel47();
				StartCoroutine(ResetButtons());
				break;
			case 52:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel48();
				StartCoroutine(ResetButtons());
				break;
			case 53:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel49();
				StartCoroutine(ResetButtons());
				break;
			case 54:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel50();
				StartCoroutine(ResetButtons());
				break;
			case 55:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel51();
				StartCoroutine(ResetButtons());
				break;
			case 56:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel52();
				StartCoroutine(ResetButtons());
				break;
			case 57:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel53();
				StartCoroutine(ResetButtons());
				break;
			case 58:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel54();
				StartCoroutine(ResetButtons());
				break;
			// This is the highest ID with a case. Reaching it needs buttonObjects and
			// buttonTexturesDown to hold at least 60 entries.
			case 59:
				
				buttonObjects[buttonID].renderer.material.mainTexture = buttonTexturesDown[buttonID];
				yield return new WaitForSeconds(0.3f);
				levelSelect.LoadLevel55();
				StartCoroutine(ResetButtons());
				break;
		}
	}
	
	/// <summary>
	/// The check runs every frame, so changing mobile at runtime switches the input path on the
	/// next frame.
	/// </summary>
	public void Update ()
	{
		if(mobile)
		{
			OnMobile();	
		}
		else
		{
			
			OnDesktop();			
		}
		
	}
	
	
	void OnMobile()
	{		
		
		// Every touch is examined, so several fingers that touch down in the same frame can each
		// press a button and start their own ButtonCatcher.
		for (int i = 0; i < Input.touchCount; ++i) 
			{
				// Only the Began phase counts, so a finger held on a button triggers it once
				// rather than every frame.
				if (Input.GetTouch(i).phase == TouchPhase.Began) 
				{
					// Construct a ray from the current touch coordinates
				   	Debug.Log("fire1");
					ray = GUICam.ScreenPointToRay(Input.GetTouch(i).position);
					// The touch ray reaches 2000 units, while the mouse ray reaches only 100. A
					// button between those distances responds to touch but not to a click.
					if (Physics.Raycast(ray, out hit, 2000)) 
					{
						
						tHit = hit.transform;
						gHit = tHit.gameObject;
						// The tag is the only filter on what counts as a button. A tagged object's
						// name must parse as an integer: int.Parse throws a FormatException for a
						// name like "Button1", and an ID past the end of the arrays throws an
						// IndexOutOfRangeException. Either exception ends the rest of Update for
						// that frame.
						if(gHit.tag == "NumButton")
						{
							// Setting the pressed texture here gives immediate feedback even for
							// IDs that ButtonCatcher ignores, such as 25 to 28.
							buttonObjects[int.Parse(gHit.name)].renderer.material.mainTexture = buttonTexturesDown[int.Parse(gHit.name)];
							// Nothing blocks a second press while a coroutine is waiting. Pressing
							// the same button twice within 0.3 seconds starts two coroutines, and
							// each one calls the load method.
							StartCoroutine(ButtonCatcher(int.Parse(gHit.name)));
						}
					}
				}
			}
	}
	
	void OnDesktop()
	{
		
		// GetButtonDown is true only in the frame the button goes down, so holding it produces a
		// single press.
		if (Input.GetButtonDown("Fire1"))	
		{
			// This local shadows the ray field, so the field is not updated on the mouse path.
			var ray = GUICam.ScreenPointToRay(Input.mousePosition);
			// Every click logs the ray, whether or not it hits anything.
			print(ray);
			// A 100 unit range means buttons farther than that from GUICam cannot be clicked.
			if (Physics.Raycast(ray, out hit, 100)) 
			{
				
				tHit = hit.transform;
				gHit = tHit.gameObject;
				// This repeats the touch path's tag check and integer name rules, with the same
				// exceptions for names that do not parse and for IDs outside the arrays.
				if(gHit.tag == "NumButton")
				{
					buttonObjects[int.Parse(gHit.name)].renderer.material.mainTexture = buttonTexturesDown[int.Parse(gHit.name)];
					// As on the touch path, quick repeat clicks each start their own coroutine and
					// their own load call.
					StartCoroutine(ButtonCatcher(int.Parse(gHit.name)));
				}
			}
		}
	}
}
