// Stand-in for the EZ GUI plugin's controls, as the game calls them: SpriteText keeps its text;
// PackedSprite plays named frame animations; UIButton and UIStateToggleBtn, when tapped while
// enabled, invoke methodToInvoke on scriptWithMethodToInvoke after their delay; UIScrollList
// scrolls its items to an item over time; UISlider keeps its value; a drop sends OnEZDragDrop to
// the object it lands on. UIManager, put in a scene by the host, turns taps into control taps by
// raycasting from the main camera, as EZ GUI's own manager does.
using System.Collections.Generic;
using UnityEngine;

public interface IUIObject
{
	GameObject gameObject { get; }
	bool controlIsEnabled { get; set; }
}

public abstract class EZControl : MonoBehaviour, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public float delay;
	public bool isDraggable;
	protected bool enabledControl = true;
	public virtual bool controlIsEnabled { get { return enabledControl; } set { enabledControl = value; } }

	/// <summary>A tap on the control, as EZ GUI reports a touch released over it.</summary>
	public virtual void Tap()
	{
		if (!controlIsEnabled || !enabled || !gameObject.activeInHierarchy) return;
		Tapped();
		if (scriptWithMethodToInvoke != null && methodToInvoke != "") scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
	}
	protected virtual void Tapped() { }

	/// <summary>Drops this control onto the target: the target gets OnEZDragDrop, as in EZ GUI.</summary>
	public void DropOn(GameObject target)
	{
		EZDragDropParams p = new EZDragDropParams(EZDragDropEvent.Dropped, this, target);
		target.SendMessage("OnEZDragDrop", p, SendMessageOptions.DontRequireReceiver);
	}
}

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public string Text { get { return text; } set { text = value ?? ""; } }
}

public class UVAnimation
{
	public string name = "";
	public float framerate = 15;
	public int frameCount = 1;
	/// <summary>-1 loops forever, 0 plays once.</summary>
	public int loopCycles;
	internal int frame;
	internal float clock;
	public int GetCurPosition() { return frame; }
	public int GetFrameCount() { return frameCount; }
	public void SetCurrentFrame(int f) { frame = Mathf.Clamp(f, 0, frameCount - 1); }
}

public class PackedSprite : MonoBehaviour
{
	public UVAnimation[] animations = new UVAnimation[0];
	UVAnimation current;
	int step = 1;
	bool hidden;

	public bool IsHidden() { return hidden; }
	public void Hide(bool tf) { hidden = tf; if (renderer != null) renderer.enabled = !tf; }
	public bool IsAnimating() { return current != null; }
	public UVAnimation GetCurAnim() { return current; }

	UVAnimation Find(string name)
	{
		foreach (UVAnimation a in animations) if (a.name == name) return a;
		return null;
	}

	public void PlayAnim(string name) { PlayAnim(name, 0); }
	public void PlayAnim(string name, int frame) { Start(Find(name), frame, 1); }
	public void PlayAnim(int index) { Start(index < animations.Length ? animations[index] : null, 0, 1); }
	public void PlayAnimInReverse(string name)
	{
		UVAnimation a = Find(name);
		Start(a, a == null ? 0 : a.frameCount - 1, -1);
	}
	public void StopAnim() { current = null; }

	void Start(UVAnimation a, int frame, int direction)
	{
		if (a == null) return;
		current = a; step = direction;
		a.clock = 0;
		a.SetCurrentFrame(frame);
	}

	void Update()
	{
		if (current == null || current.framerate <= 0) return;
		current.clock += Time.deltaTime;
		float period = 1 / current.framerate;
		while (current != null && current.clock >= period)
		{
			current.clock -= period;
			int next = current.frame + step;
			if (next < 0 || next >= current.frameCount)
			{
				if (current.loopCycles == 0) { current = null; break; }
				next = step > 0 ? 0 : current.frameCount - 1;
			}
			current.frame = next;
		}
	}
}

public class UIButton : EZControl
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }
	public string[] stateLabels = new string[4];
	public string text = "";
	int state;

	public int StateNum { get { return state; } }
	public string Text { get { return text; } set { text = value; } }
	public override bool controlIsEnabled
	{
		get { return enabledControl; }
		set { enabledControl = value; state = value ? 0 : 3; }
	}
	public void SetState(int s) { state = s; }
	public void SetStateLabel(int s, string label) { stateLabels[s] = label; }
}

public class UIStateToggleBtn : EZControl
{
	public string[] states = { "On", "Off" };
	int state;

	public int StateNum { get { return state; } }
	public string StateName { get { return states[state]; } }
	public void SetToggleState(int s) { state = Mathf.Clamp(s, 0, states.Length - 1); }
	public void SetToggleState(string name) { int i = System.Array.IndexOf(states, name); if (i >= 0) state = i; }
	public void SetState(int s) { SetToggleState(s); }
	protected override void Tapped() { state = (state + 1) % states.Length; }
}

public class UISlider : EZControl
{
	float value;
	public float defaultValue;
	public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
	void Awake() { value = defaultValue; }
}

public class UIListItemContainer : MonoBehaviour
{
	internal UIScrollList list;
	public int Index { get { return list == null ? -1 : list.items.IndexOf(this); } }
	public UIScrollList GetScrollList() { return list; }
}

/// <summary>Items are its UIListItemContainers (the children it finds at Start, or AddItem). The
/// list scrolls to an item over the given seconds; flickIndex is the item it rests on, or heads to
/// once a scroll is asked for. Where the items are when added is where they rest at position 0; at
/// position p they have moved p of the way from the last item's place to the first's, so the item
/// scrolled to sits where the first one rested.</summary>
public class UIScrollList : MonoBehaviour
{
	public readonly List<UIListItemContainer> items = new List<UIListItemContainer>();
	readonly List<Vector3> places = new List<Vector3>();
	public float minSnapDuration = 1;
	public bool touchScroll = true;
	public int flickIndex;
	float position, from, elapsed, duration;
	int target = -1;
	bool gathered;

	public int Count { get { Gather(); return items.Count; } }
	/// <summary>0 at the first item, 1 at the last.</summary>
	public float ScrollPosition { get { return position; } }

	void Start() { Gather(); }

	// The items under the list count from the first time it is asked, even before its Start.
	void Gather()
	{
		if (gathered) return;
		gathered = true;
		foreach (UIListItemContainer c in GetComponentsInChildren<UIListItemContainer>(true))
			if (!items.Contains(c)) AddItem(c);
	}

	public void AddItem(UIListItemContainer item) { item.list = this; items.Add(item); places.Add(item.transform.localPosition); }
	public UIListItemContainer GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : null; }

	float PositionOf(int index) { return items.Count > 1 ? Mathf.Clamp01((float)index / (items.Count - 1)) : 0; }

	public void ScrollToItem(int index, float scrollTime)
	{
		target = flickIndex = Mathf.Clamp(index, 0, Mathf.Max(0, Count - 1));
		from = position; elapsed = 0; duration = scrollTime;
		if (scrollTime <= 0) Arrive();
	}
	public void ScrollToItem(UIListItemContainer item, float scrollTime) { ScrollToItem(items.IndexOf(item), scrollTime); }
	/// <summary>Keeps a scroll already heading to this item in this time on its own clock; else
	/// starts one from where the list is.</summary>
	public void ScrollToItemNoDeltaUpdate(int index, float scrollTime)
	{
		if (target == Mathf.Clamp(index, 0, Mathf.Max(0, items.Count - 1)) && duration == scrollTime) return;
		ScrollToItem(index, scrollTime);
	}
	public void TrialButtonControlScrollToItem(int index, float scrollTime) { ScrollToItem(index, scrollTime); }

	void Arrive()
	{
		position = PositionOf(target);
		flickIndex = target;
		target = -1;
		Place();
	}

	void Place()
	{
		for (int i = 0; i < items.Count; i++)
			items[i].transform.localPosition = places[i] + (places[0] - places[places.Count - 1]) * position;
	}

	void Update()
	{
		if (target < 0) return;
		elapsed += Time.deltaTime;
		if (elapsed >= duration) { Arrive(); return; }
		position = Mathf.Lerp(from, PositionOf(target), elapsed / duration);
		Place();
	}
}

public enum EZDragDropEvent { Begin, Update, Dropped, Cancelled, CancelDone, DragEnter, DragExit }

public class EZDragDropParams
{
	public EZDragDropEvent evt;
	public IUIObject dragObj;
	public GameObject dragOver;
	public EZDragDropParams(EZDragDropEvent e, IUIObject obj, GameObject over) { evt = e; dragObj = obj; dragOver = over; }
}

/// <summary>EZ GUI's input manager: a touch that begins (or a mouse press) over a control's
/// collider, seen from the main camera, taps the nearest control.</summary>
public class UIManager : MonoBehaviour
{
	bool mouseWasDown;

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
			if (Input.GetTouch(i).phase == TouchPhase.Began) TapAt(Input.GetTouch(i).position);
		bool down = Input.GetMouseButton(0);
		if (down && !mouseWasDown) TapAt(Input.mousePosition);
		mouseWasDown = down;
	}

	static void TapAt(Vector3 screen)
	{
		Camera cam = Camera.main;
		RaycastHit hit;
		if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(screen), out hit)) return;
		EZControl c = hit.collider.GetComponent<EZControl>();
		if (c != null) c.Tap();
	}
}
