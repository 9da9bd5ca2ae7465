// Stand-in for the iTween tweening plugin: each call adds an iTween component to the target that
// runs on the frame loop over "time" (default 1 s) after "delay", eased linearly, looping by
// "loopType", sending "onupdate" with the current value (an int when from/to are ints) and
// "oncomplete" by message. A tween that starts replaces a running tween of the same kind on its
// object; value tweens run side by side.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	float time = 1, delay, elapsed;
	LoopType loop = LoopType.none;
	object from, to;
	Vector3 shakeBase;
	bool begun;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// Keys are stored lower-cased, and an odd trailing argument is dropped silently, unlike
		// iTween, which logs an error and returns null for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		if (args.Contains("time")) t.time = System.Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.delay = System.Convert.ToSingle(args["delay"]);
		if (args.Contains("looptype"))
			t.loop = args["looptype"] is LoopType ? (LoopType)args["looptype"] : (LoopType)System.Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true);
		if (kind == "scalefrom") t.Begin();
	}

	public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scalefrom", args); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	float Arg(string key, float fallback) { return args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback; }
	Vector3 VectorArg(string key, Vector3 current)
	{
		if (args.Contains(key)) return (Vector3)args[key];
		return new Vector3(Arg("x", current.x), Arg("y", current.y), Arg("z", current.z));
	}

	Color CurrentColor()
	{
		Renderer r = GetComponentInChildren<Renderer>();
		return r != null ? r.material.color : Color.white;
	}

	void Begin()
	{
		begun = true;
		if (kind != "value")
			foreach (iTween o in GetComponents<iTween>()) if (o != this && o.begun && o.kind == kind) { o.enabled = false; Destroy(o); }
		switch (kind)
		{
			case "color":
				Color c = CurrentColor();
				Color target = args.Contains("color") ? (Color)args["color"] : c;
				target = new Color(Arg("r", target.r), Arg("g", target.g), Arg("b", target.b), Arg("a", Arg("alpha", target.a)));
				from = c; to = target; break;
			case "move": from = transform.position; to = VectorArg("position", transform.position); break;
			case "rotate": from = transform.eulerAngles; to = VectorArg("rotation", transform.eulerAngles); break;
			case "scale": from = transform.localScale; to = VectorArg("scale", transform.localScale); break;
			case "scalefrom":
				to = transform.localScale; from = VectorArg("scale", transform.localScale);
				transform.localScale = (Vector3)from; break;
			case "shake": shakeBase = transform.localPosition; break;
			case "value": from = args["from"]; to = args["to"]; break;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float run = elapsed - delay;
		bool finished = false;
		float p;
		// Progress here is always linear run/time, and any "easetype" argument is ignored, unlike
		// iTween, which eases with easeOutExpo by default; for example, halfway through a 1 s
		// tween the value here is exactly halfway.
		if (loop == LoopType.none) { p = time > 0 ? Mathf.Clamp01(run / time) : 1; finished = p >= 1; }
		else if (loop == LoopType.loop) p = time > 0 ? Mathf.Repeat(run, time) / time : 1;
		else p = time > 0 ? Mathf.PingPong(run, time) / time : 1;
		Apply(p, finished);
		if (!finished) return;
		if (args.Contains("oncomplete"))
		{
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args.Contains("oncompleteparams") ? args["oncompleteparams"] : null, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this);
	}

	void Apply(float p, bool finished)
	{
		switch (kind)
		{
			case "color":
				Color c = Color.Lerp((Color)from, (Color)to, p);
				foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.material.color = c;
				break;
			case "move": transform.position = Vector3.Lerp((Vector3)from, (Vector3)to, p); break;
			case "rotate": transform.eulerAngles = Vector3.Lerp((Vector3)from, (Vector3)to, p); break;
			case "scale":
			case "scalefrom": transform.localScale = Vector3.Lerp((Vector3)from, (Vector3)to, p); break;
			case "shake":
				Vector3 a = VectorArg("amount", Vector3.zero) * (1 - p);
				transform.localPosition = finished ? shakeBase : shakeBase + new Vector3(Random.Range(-a.x, a.x), Random.Range(-a.y, a.y), Random.Range(-a.z, a.z));
				break;
			case "value":
				object v;
				if (from is int && to is int) v = Mathf.RoundToInt(Mathf.Lerp((int)from, (int)to, p));
				else if (from is Vector3) v = Vector3.Lerp((Vector3)from, (Vector3)to, p);
				else if (from is Color) v = Color.Lerp((Color)from, (Color)to, p);
				else v = Mathf.Lerp(System.Convert.ToSingle(from), System.Convert.ToSingle(to), p);
				if (args.Contains("onupdate"))
				{
					GameObject target = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
					target.SendMessage((string)args["onupdate"], v, SendMessageOptions.DontRequireReceiver);
				}
				break;
		}
	}
}
