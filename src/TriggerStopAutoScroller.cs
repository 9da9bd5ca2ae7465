/*
 * When a list item enters this trigger, finds the ScrollListAutoScroller on that item's scroll
 * list and calls its LockScroll.
 */
using UnityEngine;
public class TriggerStopAutoScroller : MonoBehaviour
{
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	void OnTriggerEnter(Collider collider)
	{	
		UIListItemContainer myContainer = null;
		ScrollListAutoScroller myScroller = null;
		myContainer = collider.gameObject.GetComponent<UIListItemContainer>();
		
		if(myContainer != null)
		{
			myScroller = myContainer.GetScrollList().gameObject.GetComponent<ScrollListAutoScroller>();
		}
		
		if(myScroller != null)
		{
			myScroller.LockScroll();
		}
	}
}
