/// <summary>
/// Paints a moving pattern onto this object's material each frame. Start creates a width-by-height
/// texture and binds it, so it must run before Update, which calls Calculate to rewrite every pixel
/// and upload the result.
/// </summary>
[System.Serializable]
public class AnimTexture : UnityEngine.MonoBehaviour
{
    public bool gray;
    public int width;
    public int height;
    UnityEngine.Texture2D texture;
    /// <summary>
    /// Defaults are applied at construction and can be overridden by serialized values.
    /// </summary>
    public AnimTexture()
    {
        gray = true;
        width = 128;
        height = 128;
    }

    public virtual void Start()
    {
        texture = new UnityEngine.Texture2D(width, height, UnityEngine.TextureFormat.RGB24, false);
        renderer.material.mainTexture = texture;
    }

    public virtual void Update()
    {
        Calculate();
    }

    public virtual void Calculate()
    {
        {
            int y = 0;
            while ((y < height))
            {
                {
                    int x = 0;
                    while ((x < width))
                    {
                        if (gray)
                        {
                            int r = 0;
                            // Sine in -1..1 divided by 5 plus 0.5 keeps green between 0.3 and 0.7.
                            float g = ((UnityEngine.Mathf.Sin((x * 0.5f + UnityEngine.Time.time + UnityEngine.Mathf.Sin(y * 0.23f) * 0.8f)) / 5) + 0.5f);
                            float b = ((UnityEngine.Mathf.Sin((x * 0.3f + UnityEngine.Time.time + UnityEngine.Mathf.Sin(x * 0.43f) * 0.4f)) / 5) + 0.5f);
                            texture.SetPixel(x, y, new UnityEngine.Color(r, g, b, 1f));
                        }
                        else
                        {
                            // When gray is false, every pixel is solid red.
                            texture.SetPixel(x, y, new UnityEngine.Color(1f, 0f, 0f, 1f));
                        }
                        ++x;
                    }
                }
                ++y;
            }
        }
        // SetPixel changes stay CPU-side until Apply uploads them.
        texture.Apply();
    }
}
