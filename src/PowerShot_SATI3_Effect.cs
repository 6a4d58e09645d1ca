/*
 * Stops every assigned particle system and destroys the object five seconds later, so emitted
 * particles can fade out.
 */
using UnityEngine;

public class PowerShot_SATI3_Effect : MonoBehaviour {
	public ParticleSystem[] particles;
	
	
	/*
	 * Stop particles and destroy later
	 */
	public void Die() {
		for(int a = 0; a < particles.Length; a++) {
			particles[a].Stop();
		}
		
		Destroy (this.gameObject, 5f);
	}
}
