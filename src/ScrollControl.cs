/*
 * Drags this object up and down: each Fire1 press starts a coroutine that copies the mouse's
 * screen-pixel y into the object's y every frame until mouse button 0 is released.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScrollControl : MonoBehaviour {
	public Camera GUICam;
	public GameObject[] scrollItems;
	
	public virtual void  Update (){
		if(Input.GetButtonDown("Fire1")) 
			StartCoroutine(Scroll());
	}
	
	public virtual IEnumerator Scroll (){
		while(Input.GetMouseButton(0)){
			var point = Input.mousePosition;
			point.z = 0;
			point.x = 0;
			
			var position = transform.position;
			position.y = point.y;
			transform.position = position;
			
			yield return null;
		}
	}
	
	public virtual void  Main (){
	}
}
