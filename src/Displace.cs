/*
 * Sets the global shader keywords for water vertex displacement, turning the on keyword on while
 * enabled and swapping to the off keyword when disabled, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(WaterBase))]
public class Displace : MonoBehaviour {
	private WaterBase waterBase;
	

	public void Start(){
		if (!waterBase) {
			waterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));
		}
	}
	
	
	public void OnEnable() {
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
	}
	
	public void OnDisable()	{
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
	}
		
	
}
