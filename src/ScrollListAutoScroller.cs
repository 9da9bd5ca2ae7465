/*
 * Steers the UIScrollList on the same object every frame toward item 1 or item 0, based on the
 * left stick's vertical axis. The first unlocked frame after enabling calls ScrollToItem and later
 * frames call ScrollToItemNoDeltaUpdate. LockScroll sends Update into its else branch, and
 * UnlockScroll or re-enabling returns it to the unlocked branch.
 */
using UnityEngine;
public class ScrollListAutoScroller : MonoBehaviour 
{
	
	public float timer = 30f;
	public int itemCount = 1;
	
	bool scrolling = false;
	bool timerLocked = false;
	
	UIScrollList creditsScrollList;
	
	void Start ()
	{
		creditsScrollList = gameObject.GetComponent<UIScrollList>();
		if(!creditsScrollList)
		{
			Debug.LogError("[ScrollListAutoScroller] creditsScrollList is null! Program may not work properly!");
		}
		
	}

	void OnEnable()
	{
		itemCount = 1;
		// OnEnable can run before Start, so the list is fetched here as well.
		if(!creditsScrollList)
		{
			creditsScrollList = gameObject.GetComponent<UIScrollList>();
		}
		UnlockScroll();
		creditsScrollList.ScrollToItem(0, 0);
	}

	void OnDisable()
	{
		// This reset makes the next enable begin with a full ScrollToItem call.
		scrolling = false;
	}
	
	void Update ()
	{
		// Stick down targets item 1 with 20, stick up targets item 0 with 20, and centred targets
		// item 1 with 50. The public timer is overwritten every frame.
		if (Input.GetAxis("Left Stick Vertical") < -0.04f)
		{
			itemCount = 1;
			timer = 20f;
		}
		
		else if(Input.GetAxis("Left Stick Vertical") > 0.04f)
		{
			itemCount = 0;
			timer = 20f;
		}
		
		else
		{
			itemCount = 1;
			timer = 50f;
		}
		
		if(creditsScrollList && !timerLocked)
		{
			if(creditsScrollList.Count > 0)
			{
				if(!scrolling)
				{
					creditsScrollList.ScrollToItem(itemCount, timer);
					scrolling = true;
				}
				
				else
					creditsScrollList.ScrollToItemNoDeltaUpdate(itemCount, timer);
				
			}
		}
		
		else
		{
			creditsScrollList.ScrollToItemNoDeltaUpdate(itemCount, timer);
		}
	}
	
	public void LockScroll()
	{
		timerLocked = true;
		creditsScrollList.ScrollToItem(itemCount, timer);
	}
	
	public void UnlockScroll()
	{
		if(timerLocked)
		{
			timerLocked = false;
			creditsScrollList.touchScroll = true;
		}
	}
}
