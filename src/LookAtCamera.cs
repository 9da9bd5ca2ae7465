/*
 * Each frame turns this object toward the camera's position lowered or raised to the object's own
 * height, so it only turns horizontally.
 */
using System;

using UnityEngine;


[System.Serializable]

public class LookAtCamera : MonoBehaviour
{

    public Camera cameraToLookAt;

    public virtual void Update()
    {
        Vector3 d = cameraToLookAt.transform.position - transform.position;
        d.x = d.z = 0;
        transform.LookAt(cameraToLookAt.transform.position - d);
    }

    public virtual void Main()
    {
    }
}
