/// <summary>
/// Has an empty per-frame Update, so attaching it adds no behavior.
/// </summary>
public class CinematicCam : UnityEngine.MonoBehaviour
{
    public void Update()
    {
    }

}
