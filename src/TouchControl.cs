using UnityEngine;

[System.Serializable]
public class TouchControl : MonoBehaviour {
	/// The dead zone defined into within the touchpad. (0, 0) Will make the joystick send the full direction continiously. (1, 1) Will make it send nothing.
	public Vector2 deadZone = Vector2.zero;
	/// Is the joystick be normalized 
	public bool normalize = false;
	/// The two dimentional position of the joystick's thumb in the touchpad area
	public Vector2 position;
	
	private float tapStartTime;
	public float turnTime = 0.2f;
	public bool turn = false;
	public bool turnKill = false;
	
	public GameObject[] thing = new GameObject[5];
	public string[] line = new string[5];
	
	private int lastFingerId = -1;
	
	public ButtonControl buttons;
	
	public virtual void Awake () {
		buttons = (ButtonControl)FindObjectOfType(typeof(ButtonControl));
	}
	
	public virtual void Start () {
		// Only x and y are zeroed; z keeps its value.
		Vector3 pos = transform.position;
		pos.x = 0;
		transform.position = pos;
		
		pos = transform.position;
		pos.y = 0;
		transform.position = pos;
	}

	public virtual void Disable() {
		gameObject.active = false;
	}
	
	public virtual void ResetJoystick () {
	// Release the finger control and set the joystick back to the default position
		lastFingerId = -1;
		position = Vector2.zero;
	}
	
	public virtual bool IsFingerDown () {
		return (lastFingerId != -1);
	}
	
	public virtual void Update () {
		// Cleared every frame, so turn and turnKill are true only in the frame a quick tap ends.
		turn = false;
		turnKill = false;
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began){
				// Shared by all touches, so the most recent Began sets the start time for every
				// tap check.
				tapStartTime = Time.time;
			}
			
			// Swipes are ignored while buttons.buttonHit is set. position holds the last swipe
			// delta above 2 pixels until ResetJoystick runs.
			if(touch.phase == TouchPhase.Moved && !buttons.buttonHit) {
				if(Mathf.Abs(touch.deltaPosition.x) > 2.0f
				|| Mathf.Abs(touch.deltaPosition.y) > 2.0f) {
					 position = touch.deltaPosition;
				}
			} 
			
			// Check whether hit the joystick
			if(lastFingerId == touch.fingerId) {
				// Finger lifted 
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					ResetJoystick();
				} 
			}
			else if(touch.phase == TouchPhase.Ended) {
				if(Time.time - tapStartTime <= turnTime) {
					turn = true;
					turnKill = true;
				}
			}
		}

		Vector2 absJoy;	
		absJoy.x = Mathf.Abs(position.x);
		absJoy.y = Mathf.Abs(position.y);

		if(absJoy.x < deadZone.x) {
			position.x = 0;
		} else if(normalize) {	
			// Example: deadZone.x 0.2 and |x| 0.6 give (0.6 - 0.2) / 0.8 = 0.5. With normalize on,
			// deadZone must stay below 1 to avoid dividing by zero.
			position.x = Mathf.Sign(position.x) * ( absJoy.x - deadZone.x) / ( 1 - deadZone.x);
		}
		
		if(absJoy.y < deadZone.y) {
			position.y = 0;
		} else if(normalize) {
			position.y = Mathf.Sign(position.y) * ( absJoy.y - deadZone.y) / ( 1 - deadZone.y);
		}
	}
}
