/*
 * Tints a particle renderer's material by a color code and destroys its GameObject two seconds
 * after Start.
 */
using UnityEngine;

public class Particles : MonoBehaviour {
	
	private ParticleRenderer particles;
	public Color red;
	public Color blue;
	public Color green;
	public Color white;
	public Color brown;
	// Use this for initialization
	void Awake () {
		particles = gameObject.GetComponent<ParticleRenderer>();
	}
	
	void Start () {
		Invoke("Kill", 2);
	}
	
	public void ColorChange(int color){
		// Codes 1 to 5 select red, blue, green, white and brown; any other code leaves the tint
		// unchanged.
		switch(color){
		case 1:
			particles.material.SetColor("_TintColor", red);
		break;
		
		case 2:
			particles.material.SetColor("_TintColor", blue);
		break;
		
		case 3:
			particles.material.SetColor("_TintColor", green);
		break;
			
		case 4:
			particles.material.SetColor("_TintColor", white);
		break;
		
		case 5:
			particles.material.SetColor("_TintColor", brown);
		break;
		}
	}
	
	public void Kill() {
		Destroy(gameObject);
	}
}
