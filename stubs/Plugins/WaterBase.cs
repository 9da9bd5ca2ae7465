// Stand-in for the WaterBase component of Unity's standard water, which Displace requires.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
	public Material sharedMaterial;
}
