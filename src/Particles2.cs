using UnityEngine;

public class Particles2 : MonoBehaviour {
	
	private ParticleEmitter particles;
	public Color red;
	public Color blue;
	public Color green;
	public Color white;
	public Color brown;
	// Use this for initialization
	void Awake () {
		particles = gameObject.GetComponent<ParticleEmitter>();
		// Starts inactive; it is meant to be switched on when needed and switches itself off
		// again.
		gameObject.active = false;
	}
	
	void Start () {
	}
	
	void Update () {
		// Deactivates rather than destroys, so the object can be reused.
		if(particles.particleCount < 1){ //If the particles have died then turn them off
			Kill();
		}
	}
	
	public void ColorChange(int color){
	}
	
	public void Kill() {
		gameObject.active = false;
	}
}
