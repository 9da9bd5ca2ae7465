using System;
using UnityEngine;

/// <summary>
/// The effect and decor objects a scene or prefab of the game would hold, built by hand since no
/// scene is shipped.
/// </summary>
public static class EffectsScene
{
	/// <summary>An object holding T (and the other components) whose inspector values are set before Awake.</summary>
	public static T Make<T>(string name, Action<T> setup, params Type[] others) where T : Component
	{
		GameObject go = new GameObject(name, others);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (setup != null) setup(c);
		go.SetActive(true);
		return c;
	}

	/// <summary>An object with a MeshFilter whose mesh holds the given vertices.</summary>
	public static GameObject MeshObject(params Vector3[] vertices)
	{
		GameObject go = new GameObject("Mesh", typeof(MeshFilter), typeof(MeshRenderer));
		go.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = vertices };
		return go;
	}

	/// <summary>A cache entry: the mesh vertex it drives and its position at each sampled frame.</summary>
	public static MegaPCVert Samples(int vertex, params Vector3[] points)
	{
		return new MegaPCVert { indices = new[] { vertex }, points = points };
	}

	/// <summary>A clip with events by name and time, as the game's animation asset would hold it.</summary>
	public static AnimationClip Clip(string name, float length, params object[] events)
	{
		AnimationClip clip = new AnimationClip(name, length);
		for (int i = 0; i + 1 < events.Length; i += 2)
			clip.AddEvent(new AnimationEvent { functionName = (string)events[i], time = Convert.ToSingle(events[i + 1]) });
		return clip;
	}
}
