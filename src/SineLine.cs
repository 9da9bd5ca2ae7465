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
        UnityEngine.LineRenderer a = (UnityEngine.LineRenderer)GetComponent(typeof(UnityEngine.LineRenderer));
        // One vertex per transform in positions; lengthOfLineRenderer isn't used for the count.
        a.SetVertexCount(UnityScript.Lang.Extensions.get_length(positions));
    }
    
    public virtual void Update()
    {
        // Start sizes the renderer found on this object, while Update writes to the lineRenderer
        // field, so both must be the same renderer with matching vertex counts.
        if (lineRenderer) 
        {
            for (int a = 0; a < UnityScript.Lang.Extensions.get_length(positions); a++) 
            {
                UnityEngine.Vector3 b = positions[a].position;
                float g = UnityEngine.Mathf.Sin(a + UnityEngine.Time.time);
                lineRenderer.SetPosition(a, b);
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
