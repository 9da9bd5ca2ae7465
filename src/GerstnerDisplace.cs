/*
 * Same keyword switching as Displace, with nothing added.
 */
using UnityEngine;

[RequireComponent (typeof(WaterBase))]
[ExecuteInEditMode]
public class GerstnerDisplace : Displace {


}
