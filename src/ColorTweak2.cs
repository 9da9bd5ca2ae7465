/*
 * Recolors this object in three ways: a repeating tween toward random colors between two inspector
 * colors, a click handler that samples the clicked object's texture color and blends this object's
 * texture toward it, and a method that blends mip level 0 toward a given color. NUpdate is not a
 * Unity message name, so it runs only when called explicitly.
 */
using System;

public class ColorTweak2 : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color color1;

    public UnityEngine.Color color2;

    // Use this for initialization
    public void Start()
    {
        // The random first delay of 0.1 to 1 second staggers instances so they do not change color
        // in step.
        this.InvokeRepeating("ModObjectColors", UnityEngine.Random.Range(0.1f, 1f), 0.5f);
    }

    public void NUpdate()
    {
        if (UnityEngine.Input.GetButtonDown("Fire1"))
        {
            UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
            UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
            if (UnityEngine.Physics.Raycast(ray, out hit, 1000f))
            {
                UnityEngine.MonoBehaviour.print("Hit something");
                UnityEngine.Transform currentTransform = hit.transform;
                UnityEngine.GameObject currentObject = currentTransform.gameObject;
                UnityEngine.Texture2D originalTexture = (UnityEngine.Texture2D)currentObject.renderer.material.mainTexture;
                // textureCoord is a 0 to 1 UV, so it is scaled to pixels: UV (0.5, 0.25) on a
                // 256x128 texture picks pixel (128, 32).
                UnityEngine.Vector2 pixelUv = hit.textureCoord;
                pixelUv.x *= originalTexture.width;
                pixelUv.y *= originalTexture.height;
                UnityEngine.Color pickerColor = originalTexture.GetPixel((int)pixelUv.x, (int)pixelUv.y);
                // Actually use Instantiate
                UnityEngine.Texture2D objectTexture = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(this.renderer.material.mainTexture);
                this.renderer.material.mainTexture = objectTexture;
                // Reads and later writes mip level 1, not the base level.
                UnityEngine.Color[] texCols = objectTexture.GetPixels(1);
                UnityEngine.Debug.Log(texCols);
                for (int colorIndex = 0; colorIndex < texCols.Length; colorIndex++)
                {
                    UnityEngine.Color theColor = texCols[colorIndex];
                    // Moves each pixel two-thirds toward the picked color: a channel at 0 toward
                    // 0.9 becomes 0.594.
                    texCols[colorIndex] = UnityEngine.Color.Lerp(texCols[colorIndex], pickerColor, 0.66f);
                    UnityEngine.Debug.Log("current color = " + theColor + " new color " + texCols[colorIndex]);
                }

                objectTexture.SetPixels(texCols, 1);
                UnityEngine.Debug.Log("setting pixels");
                this.renderer.material.color = pickerColor;
            }
        }
    }

    public void ModObjectColors()
    {
        UnityEngine.Color objectColor = new UnityEngine.Color(UnityEngine.Random.Range(this.color1.r, this.color2.r), UnityEngine.Random.Range(this.color1.g, this.color2.g), UnityEngine.Random.Range(this.color1.b, this.color2.b), 1);
        iTween.ColorTo(this.gameObject, objectColor, 0.5f);
    }

    public void ModImageColors(UnityEngine.Color theColor)
    {
        // The copy keeps the shared texture asset from being edited.
        UnityEngine.Texture2D objectTexture = (UnityEngine.Texture2D)UnityEngine.Object.Instantiate(this.renderer.material.mainTexture);
        this.renderer.material.mainTexture = objectTexture;
        UnityEngine.Color[] pixels = objectTexture.GetPixels(0);
        for (int colorIndex = 0; colorIndex < pixels.Length; colorIndex++)
        {
            pixels[colorIndex] = UnityEngine.Color.Lerp(pixels[colorIndex], theColor, 0.66f);
        }

        objectTexture.SetPixels(pixels, 0);
        // Apply uploads the changed pixels so the renderer shows them.
        objectTexture.Apply();
        UnityEngine.Debug.Log("setting pixels");
    }

}
