/*
 * Makes a LineRenderer follow a list of transforms. The vertex count is set once at Start, and
 * every frame each transform's world position is copied to the matching vertex.
 */
using System;

[System.Serializable]
public class SineLine : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color c1;
    public UnityEngine.Color c2;
    public int lengthOfLineRenderer;
    public UnityEngine.LineRenderer lineRenderer;
    public UnityEngine.Transform[] positions;
    
    public SineLine()
    {
        c1 = UnityEngine.Color.yellow;
        c2 = UnityEngine.Color.red;
        lengthOfLineRenderer = 20;
    }
    
    public virtual void Start()
    {
        UnityEngine.LineRenderer line = (UnityEngine.LineRenderer)GetComponent(typeof(UnityEngine.LineRenderer));
        // The count comes from positions.Length, so adding transforms at runtime will not add
        // vertices.
        line.SetVertexCount(positions.Length);
    }
    
    public virtual void Update()
    {
        // Nothing is drawn while the lineRenderer field is unassigned.
        if (lineRenderer) 
        {
            for (int i = 0; i < positions.Length; i++) 
            {
                UnityEngine.Vector3 position = positions[i].position;
                lineRenderer.SetPosition(i, position);
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
