/*
 * Poses a camera from this object's position: z over max blends between the bottom and top poses,
 * and x over max sets the camera's x between leftDisplace and max minus rightDisplace.
 */
using UnityEngine;

[System.Serializable]
public class CrunchCamera : MonoBehaviour {
	
	public Transform cameraTransform;

	private Transform _target;
	public float max = 9;

	public Vector3 initialPosition;
	public Quaternion initialRotation;

	public Vector3 topPosition;
	public Vector3 topRotation;
	public Vector3 bottomPosition;
	public Vector3 bottomRotation;

	public float leftDisplace = 1;
	public float rightDisplace = 1;

	public virtual void Awake() {
		
		if( !cameraTransform && Camera.main ) cameraTransform = Camera.main.transform;			
		if( !cameraTransform ) {
			Debug.Log( "Please assign a camera to the CrunchCamera script." );
			// Disabling keeps LateUpdate from calling Apply without a camera.
			enabled = false;		
			return;
		}
		
		// the transform you want to precisely follow
		_target = transform;	

		Apply();		

	}
	
	public virtual void LateUpdate() {
	
		Apply();
		
	}
	
	public virtual void Apply() {
	
	   var _position 		= _target.position;
	   var interpolant	= 0.0f;
	   var interpolant_h= 0.0f;

	   interpolant = _position.z / max;

	   cameraTransform.position = _position;

	   // Lerp and Slerp clamp to 0..1, so with max 9 a z of 4.5 gives the midpoint and any z past
	   // 9 stays at the top pose.
	   cameraTransform.position = Vector3.Lerp( bottomPosition, topPosition, interpolant );
	   cameraTransform.rotation = Quaternion.Slerp( Quaternion.Euler(bottomRotation), Quaternion.Euler(topRotation), interpolant );   

	   interpolant_h = _position.x / max;

	   // With max 9 and rightDisplace 1, an x of 9 or more gives 8.
	   float x = Mathf.Lerp( leftDisplace, max-rightDisplace, interpolant_h );

	   Vector3 v = cameraTransform.position;
	   v.x = x;
	   cameraTransform.position = v;
	}

}
