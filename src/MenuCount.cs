/*
 * Stores menu settings edited by UI callbacks. Toggles flip one boolean each. Up/down pairs step
 * an integer within bounds and write it to its SpriteText label. SlideScale maps a slider, found
 * lazily in Update, to a float.
 */
using UnityEngine;

public class MenuCount : MonoBehaviour {
	
	public SpriteText label;
	public SpriteText label2;
	public SpriteText label3;
	public SpriteText label4;
	public SpriteText label5;
	/// <summary>
	/// Stepped between 1 and 5 by ClButtonUp and ClButtonDown.
	/// </summary>
	public int intValue = 2;
	/// <summary>
	/// Both intRwValue and intClValue are stepped between 5 and 30.
	/// </summary>
	public int intRwValue = 10;
	public int intClValue = 10;
	/// <summary>
	/// Has a floor of 0 but no ceiling in BombButtonUp.
	/// </summary>
	public int intBmbValue = 15;
	public float intSlideValue = 2;
	
	public bool down = false;
	public bool up = true;
	public bool right = false;
	public bool left = false;
	
	public bool red = true;
	public bool blue = true;
	public bool green = false;
	public bool white = false;
	public bool brown = false;
	public UISlider slider;
	
	// Update is called once per frame
	void Update () {
		// Searches the scene each frame until a UISlider is found.
		if(slider == null) slider = (UISlider)FindObjectOfType(typeof(UISlider));
	}
	
	public void DownCheck(){
		if(down) down = false;
		else down = true;
	}
	
	public void UpCheck(){
		if(up) up = false;
		else up = true;
	}
	
	public void RightCheck(){
		if(right) right = false;
		else right = true;
	}
	
	public void LeftCheck(){
		if(left) left = false;
		else left = true;
	}
	
	public void ButtonUp(){
		// The label is written only on change, so at 30 a press does nothing.
		if(intRwValue < 30){
			intRwValue = intRwValue + 1;
			label.Text = intRwValue.ToString();
		}
	}
	
	public void ButtonDown(){
		if(intRwValue > 5){
			intRwValue = intRwValue - 1;
			label.Text = intRwValue.ToString();
		}
	}
	
	public void CButtonDown(){
		if(intClValue > 5){
			intClValue = intClValue - 1;
			label2.Text = intClValue.ToString();
			Debug.Log("Subtracting");
		}
	}
	
	public void CButtonUp(){
		if(intClValue < 30){
			intClValue = intClValue + 1;
			label2.Text = intClValue.ToString();
			Debug.Log("Adding");
		}
	}
	
	public void ClButtonUp(){
		if(intValue < 5){
			intValue = intValue + 1;
			label3.Text = intValue.ToString();
		}
	}
	
	public void ClButtonDown(){
		if(intValue > 1){
			intValue = intValue - 1;
			label3.Text = intValue.ToString();
		}
	}
	
	public void RedCheck(){
		if(red) red = false;
		else red = true;
	}
	
	public void BlueCheck(){
		if(blue) blue = false;
		else blue = true;
	}
	
	public void GreenCheck(){
		if(green) green = false;
		else green = true;
	}
	
	public void WhiteCheck(){
		if(white) white = false;
		else white = true;
	}
	
	public void BrownCheck(){
		if(brown) brown = false;
		else brown = true;
	}
	
	public void BombButtonUp(){
		intBmbValue = intBmbValue + 1;
		label4.Text = intBmbValue.ToString();
	}
	
	public void BombButtonDown(){
		if(intBmbValue > 0){
			intBmbValue = intBmbValue - 1;
			label4.Text = intBmbValue.ToString();
		}
	}
	
	public void SlideScale(){
		if(slider){
			// Mathf.Lerp clamps the slider value to 0..1, so results span 0.1 to 5; a value of 0.5
			// gives 2.55.
			intSlideValue = Mathf.Lerp(0.1f,5, slider.Value);
			// The custom format drops a zero integer part, so 0.1 shows as ".1".
			label5.Text = intSlideValue.ToString("#.0");
		}
	}
}
