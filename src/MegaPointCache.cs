/*
 * Plays back a per-vertex point cache, where each MegaPCVert holds a sampled path of positions and
 * the mesh vertex indices that follow it. ModLateUpdate advances the clock, wraps it by LoopMode
 * into 0..maxtime, and turns it into a sample index (sindex) and a fraction (dalpha) kept in
 * fields. Modify, or DoWork on worker threads, then reads those fields to write sverts from verts,
 * so ModLateUpdate must run first each frame. In Additive mode the cached point is applied as an
 * offset scaled by weight; in Replace mode it overwrites the vertex.
 */
using UnityEngine;

[AddComponentMenu("Modifiers/Point Cache")]
public class MegaPointCache : MegaModifier
{
	public float			time		= 0.0f;
	public bool				animated	= false;
	public float			speed		= 1.0f;
	public float			maxtime		= 1.0f;
	public MegaRepeatMode	LoopMode	= MegaRepeatMode.PingPong;

	public MegaInterpMethod	interpMethod = MegaInterpMethod.Linear;
	public float			weight		= 1.0f;
	/// <summary>
	/// Every mesh index in an entry's indices array receives the same computed position, and
	/// ModLateUpdate takes the sample count from Verts[0] alone.
	/// </summary>
	public MegaPCVert[] 	Verts;
	public MegaBlendAnimMode blendMode = MegaBlendAnimMode.Additive;

	int					numPoints;
	float				startFrame;
	float				sampleRate;
	int					numSamples;

	/// <summary>
	/// t is the wrapped time, and sindex and dalpha are set by ModLateUpdate and read by every
	/// per-vertex routine below.
	/// </summary>
	float				t;
	float				alpha;
	float				dalpha;
	int					sindex;

	public override string ModName()		{ return "Point Cache"; }
	public override string GetHelpURL() 	{ return "Bend.htm"; }

	/// <summary>
	/// Lerps between sample sindex and the next one, clamped to the last sample so that at alpha 1
	/// both reads hit the final point.
	/// </summary>
	void LinearAbs(MegaModifiers mc, int start, int end)
	{
		int index;

		for ( int i = start; i < end; i++ )
		{
			Vector3 dv = Verts[i].points[sindex];
			Vector3 dv1 = Verts[i].points[Mathf.Min(sindex + 1, Verts[i].points.Length - 1)];

			dv.x = dv.x + ((dv1.x - dv.x) * dalpha);
			dv.y = dv.y + ((dv1.y - dv.y) * dalpha);
			dv.z = dv.z + ((dv1.z - dv.z) * dalpha);

			for (int j = 0; j < Verts[i].indices.Length; j++)
			{
				index = Verts[i].indices[j];
				sverts[index] = dv;
			}
		}
	}

	/// <summary>
	/// After interpolating, the result is blended from the original vertex toward the cached point
	/// by the selection value of the first index: 0 keeps the vertex, 1 gives the cached point.
	/// </summary>
	void LinearAbsWeighted(MegaModifiers mc, int start, int end)
	{
		int index;

		for ( int i = start; i < end; i++ )
		{
			Vector3 dv = Verts[i].points[sindex];
			Vector3 dv1 = Verts[i].points[sindex + 1];

			dv.x = dv.x + ((dv1.x - dv.x) * dalpha);
			dv.y = dv.y + ((dv1.y - dv.y) * dalpha);
			dv.z = dv.z + ((dv1.z - dv.z) * dalpha);

			float w = mc.selection[Verts[i].indices[0]];
			dv1 = verts[Verts[i].indices[0]];

			dv = dv1 + ((dv - dv1) * w);

			for (int j = 0; j < Verts[i].indices.Length; j++)
			{
				index = Verts[i].indices[j];
				sverts[index] = dv;
			}
		}
	}

	/// <summary>
	/// Takes the interpolated point's offset from mc.verts of the first index, scales it by weight
	/// and adds it to verts. For example, cached (2,0,0), vertex (1,0,0) and weight 0.5 give
	/// (1.5,0,0).
	/// </summary>
	void LinearRel(MegaModifiers mc, int start, int end)
	{
		int index;

		for ( int i = start; i < end; i++ )
		{
			index = Verts[i].indices[0];
			Vector3 mverts = mc.verts[index];

			Vector3 dv = Verts[i].points[sindex];
			Vector3 dv1 = Verts[i].points[Mathf.Min(sindex + 1, Verts[i].points.Length - 1)];

			dv.x += ((dv1.x - dv.x) * dalpha) - mverts.x;
			dv.y += ((dv1.y - dv.y) * dalpha) - mverts.y;
			dv.z += ((dv1.z - dv.z) * dalpha) - mverts.z;

			// weighting should affect dv otherwise whole thing only affected by weighting
			dv1 = verts[Verts[i].indices[0]];

			dv.x = dv1.x + (dv.x * weight);
			dv.y = dv1.y + (dv.y * weight);
			dv.z = dv1.z + (dv.z * weight);

			for ( int j = 0; j < Verts[i].indices.Length; j++ )
			{
				index = Verts[i].indices[j];
				sverts[index] = dv;
			}
		}
	}

	/// <summary>
	/// Same as LinearRel, except the offset is measured from verts and the scale is weight times
	/// the first index's selection value.
	/// </summary>
	void LinearRelWeighted(MegaModifiers mc, int start, int end)
	{
		int index;

		for ( int i = start; i < end; i++ )
		{
			index = Verts[i].indices[0];
			Vector3 mverts = verts[index];

			Vector3 dv = Verts[i].points[sindex];
			Vector3 dv1 = Verts[i].points[sindex + 1];

			dv.x += ((dv1.x - dv.x) * dalpha) - mverts.x;
			dv.y += ((dv1.y - dv.y) * dalpha) - mverts.y;
			dv.z += ((dv1.z - dv.z) * dalpha) - mverts.z;

			// weighting should affect dv otherwise whole thing only affected by weighting
			float w = mc.selection[Verts[i].indices[0]] * weight;
			dv1 = verts[Verts[i].indices[0]];

			dv.x = dv1.x + (dv.x * w);
			dv.y = dv1.y + (dv.y * w);
			dv.z = dv1.z + (dv.z * w);

			for (int j = 0; j < Verts[i].indices.Length; j++)
			{
				index = Verts[i].indices[j];
				sverts[index] = dv;
			}
		}
	}

	/// <summary>
	/// Snaps to sample sindex and ignores dalpha, so motion steps between samples.
	/// </summary>
	void NoInterpAbs(MegaModifiers mc, int start, int end)
	{
		int index;

		for ( int i = start; i < end; i++ )
		{
			Vector3 dv = Verts[i].points[sindex];
			
			for ( int j = 0; j < Verts[i].indices.Length; j++ )
			{
				index = Verts[i].indices[j];
				sverts[index] = dv;
			}
		}
	}

	void NoInterpAbsWeighted(MegaModifiers mc, int start, int end)
	{
		int index;

		for ( int i = start; i < end; i++ )
		{
			Vector3 dv = Verts[i].points[sindex];

			float w = mc.selection[Verts[i].indices[0]] * weight;
			Vector3 dv1 = verts[Verts[i].indices[0]];

			dv = dv1 + ((dv - dv1) * w);

			for ( int j = 0; j < Verts[i].indices.Length; j++ )
			{
				index = Verts[i].indices[j];
				sverts[index] = dv;
			}
		}
	}

	/// <summary>
	/// Offset of sample sindex from the original vertex, scaled by weight and added back, so a
	/// weight of 0 leaves the mesh unchanged.
	/// </summary>
	void NoInterpRel(MegaModifiers mc, int start, int end)
	{
		int index;

		for ( int i = start; i < end; i++ )
		{
			index = Verts[i].indices[0];
			Vector3 dv = Verts[i].points[sindex] - verts[index];

			// weighting should affect dv otherwise whole thing only affected by weighting
			Vector3 dv1 = verts[Verts[i].indices[0]];

			dv.x = dv1.x + (dv.x * weight);
			dv.y = dv1.y + (dv.y * weight);
			dv.z = dv1.z + (dv.z * weight);

			for ( int j = 0; j < Verts[i].indices.Length; j++ )
			{
				index = Verts[i].indices[j];
				sverts[index] = dv;
			}
		}
	}

	void NoInterpRelWeighted(MegaModifiers mc, int start, int end)
	{
		int index;

		for ( int i = start; i < end; i++ )
		{
			index = Verts[i].indices[0];
			Vector3 dv = Verts[i].points[sindex] - verts[index];

			// weighting should affect dv otherwise whole thing only affected by weighting
			float w = mc.selection[Verts[i].indices[0]] * weight;
			Vector3 dv1 = verts[Verts[i].indices[0]];

			dv = dv1 + ((dv - dv1) * w);

			for ( int j = 0; j < Verts[i].indices.Length; j++ )
			{
				index = Verts[i].indices[j];
				sverts[index] = dv;
			}
		}
	}

	public override void Modify(MegaModifiers mc)
	{
		if ( Verts != null )
		{
			// Bez dispatches to the same linear routines as Linear, and any blendMode other than
			// Additive or Replace writes nothing.
			switch ( interpMethod )
			{
				case MegaInterpMethod.Linear:
					switch ( blendMode )
					{
						case MegaBlendAnimMode.Additive: LinearRel(mc, 0, Verts.Length); break;
						case MegaBlendAnimMode.Replace: LinearAbs(mc, 0, Verts.Length); break;
					}
					break;
				case MegaInterpMethod.Bez:
					switch ( blendMode )
					{
						case MegaBlendAnimMode.Additive: LinearRel(mc, 0, Verts.Length); break;
						case MegaBlendAnimMode.Replace: LinearAbs(mc, 0, Verts.Length); break;
					}
					break;
				case MegaInterpMethod.None:		
					switch ( blendMode )
					{
						case MegaBlendAnimMode.Additive: NoInterpRel(mc, 0, Verts.Length); break;
						case MegaBlendAnimMode.Replace: NoInterpAbs(mc, 0, Verts.Length); break;
					}
					break;
			}
		}
		else
		{
			// With no cache, vertices pass through unchanged.
			for ( int i = 0; i < verts.Length; i++ )
			{
				sverts[i] = verts[i];
			}
		}
	}

	public override bool ModLateUpdate(MegaModContext mc)
	{
		// Bailing out here also keeps the Verts[0] access below from running on an empty cache.
		if ( !Prepare(mc) )
			return false;

		if ( animated )
			time += Time.deltaTime * speed;

		switch ( LoopMode )
		{
			case MegaRepeatMode.Loop: t = Mathf.Repeat(time, maxtime); break;
			// PingPong runs 0 to maxtime and back, while Clamp holds the end frames outside that
			// range.
			case MegaRepeatMode.PingPong: t = Mathf.PingPong(time, maxtime); break;
			case MegaRepeatMode.Clamp: t = Mathf.Clamp(time, 0.0f, maxtime); break;
		}

		alpha = t / maxtime;

		// Example: with 11 samples and alpha 0.37, finalalpha is 3.7, giving sindex 3 and dalpha
		// 0.7.
		float finalalpha = (Verts[0].points.Length - 1.0f) * alpha;
		sindex = (int)(finalalpha);
		dalpha = finalalpha - sindex;

		return true;
	}

	public override bool Prepare(MegaModContext mc)
	{
		// Only the first entry is checked, and it is the one whose points length drives sindex.
		if ( Verts != null &&  Verts.Length > 0 && Verts[0].indices != null && Verts[0].indices.Length > 0 )
			return true;

		return false;
	}

	public override void DoWork(MegaModifiers mc, int index, int start, int end, int cores)
	{
		// The supplied start and end are ignored; ranges are recomputed from the cache entry count
		// instead of the vertex count.
		ModifyCompressedMT(mc, index, cores);
	}

	public void ModifyCompressedMT(MegaModifiers mc, int tindex, int cores)
	{
		if ( Verts != null )
		{
			int start;
			int end;
			// Example: 10 entries on 3 cores gives a slice of 3, so threads cover 0-3, 3-6 and
			// 6-10, with the last thread taking the remainder.
			int slice = Verts.Length / cores;

			start = tindex * slice;
			end = start + slice;

			if ( tindex == (cores - 1) )
				end = Verts.Length;

			switch ( interpMethod )
			{
				case MegaInterpMethod.Linear:
					switch ( blendMode )
					{
						case MegaBlendAnimMode.Additive: LinearRel(mc, start, end); break;
						case MegaBlendAnimMode.Replace: LinearAbs(mc, start, end); break;
					}
					break;
				case MegaInterpMethod.Bez:
					switch ( blendMode )
					{
						case MegaBlendAnimMode.Additive: LinearRel(mc, start, end); break;
						case MegaBlendAnimMode.Replace: LinearAbs(mc, start, end); break;
					}
					break;
				case MegaInterpMethod.None:		
					switch ( blendMode )
					{
						case MegaBlendAnimMode.Additive: NoInterpRel(mc, start, end); break;
						case MegaBlendAnimMode.Replace: NoInterpAbs(mc, start, end); break;
					}
					break;
			}
		}
	}
}
