// Stand-in for the base types of the MegaFiers mesh-modifier plugin that MegaPointCache builds on:
// a MegaModifiers host takes its MeshFilter's mesh and each frame runs each MegaModifier on the
// object (verts in, sverts out: ModLateUpdate, then Modify, or DoWork split over worker threads)
// and writes the vertices back.
using System.Threading.Tasks;
using UnityEngine;

public enum MegaRepeatMode { Loop, Clamp, PingPong }
public enum MegaInterpMethod { None, Linear, Bez }
public enum MegaBlendAnimMode { Replace, Additive }

public class MegaPCVert
{
	public int[] indices;
	public Vector3[] points;
}

public class MegaModContext
{
	public MegaModifiers mod;
	public GameObject go;
}

public class MegaModifier : MonoBehaviour
{
	public bool ModEnabled = true;
	[System.NonSerialized] public Vector3[] verts;
	[System.NonSerialized] public Vector3[] sverts;

	public virtual string ModName() { return "Modifier"; }
	public virtual string GetHelpURL() { return ""; }
	public virtual bool ModLateUpdate(MegaModContext mc) { return Prepare(mc); }
	public virtual bool Prepare(MegaModContext mc) { return true; }
	public virtual void Modify(MegaModifiers mc) { for (int i = 0; i < verts.Length; i++) sverts[i] = verts[i]; }
	public virtual void DoWork(MegaModifiers mc, int index, int start, int end, int cores) { Modify(mc); }
}

public class MegaModifiers : MonoBehaviour
{
	/// <summary>When above 1, modifiers run through DoWork on this many worker threads.</summary>
	public int Cores = 1;
	public float[] selection;
	[System.NonSerialized] public Vector3[] verts;
	[System.NonSerialized] public Vector3[] sverts;
	Mesh mesh;
	Vector3[] baseVerts;
	readonly MegaModContext context = new MegaModContext();

	void Start()
	{
		MeshFilter mf = GetComponent<MeshFilter>();
		if (mf == null) return;
		mesh = mf.mesh;
		baseVerts = (Vector3[])mesh.vertices.Clone();
		if (selection == null || selection.Length != baseVerts.Length)
		{
			selection = new float[baseVerts.Length];
			for (int i = 0; i < selection.Length; i++) selection[i] = 1;
		}
		context.mod = this;
		context.go = gameObject;
	}

	void LateUpdate()
	{
		if (mesh == null) return;
		verts = (Vector3[])baseVerts.Clone();
		foreach (MegaModifier m in GetComponents<MegaModifier>())
		{
			if (!m.enabled || !m.ModEnabled) continue;
			m.verts = verts;
			m.sverts = (Vector3[])verts.Clone();
			if (!m.ModLateUpdate(context)) continue;
			if (Cores > 1)
				Parallel.For(0, Cores, i => m.DoWork(this, i, 0, verts.Length, Cores));
			else
				m.Modify(this);
			verts = m.sverts;
		}
		sverts = verts;
		mesh.vertices = verts;
	}
}
