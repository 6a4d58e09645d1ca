using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled effect: OnActive shows it and it hides itself after AnimTime instead of being destroyed.
/// </summary>
public class PooledParticle : MonoBehaviour {
	// You need to drag all children's "particle" into this array, or it won't kill after time ended.
	public ParticleSystem[] particles;
	
	
	public float AnimTime;

	
	
	// FOR DIFFERENT RESOLUTION
	public void Init() {
        // Call once per instance; each call multiplies scale, size and speed by ScreenRate again.
        if(particles != null) {
			this.transform.localScale *= Mng_Resolution.ScreenRate;
			for(int a = 0; a < particles.Length; a++) {
				particles[a].startSize *= Mng_Resolution.ScreenRate;
				particles[a].startSpeed *= Mng_Resolution.ScreenRate;
			}
		}
	}
	
	
	/*
	 * Reset.
	 */
	public void OnActive() {
		gameObject.SetActive(true);
		
		// A null particles array leaves the object active for good, since the coroutine then never
		// hides it.
		StartCoroutine (EmitInCoroutine());
	}
	
	
	private void OffActive() {
		gameObject.SetActive(false);
	}
	
	
	/*
	 * 'EmitInCoroutine' for emitting
	 */
	private IEnumerator EmitInCoroutine() {
		if(particles != null) {
			// Delay : until the particle finished
			yield return new WaitForSeconds(AnimTime);
			
			OffActive();
		}
	}
}
