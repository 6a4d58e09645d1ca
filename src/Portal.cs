/*
 * Opens a portal by tweening its scale from zero to the resolution-scaled size, and spins it every
 * physics step. Hide shrinks it to zero and then calls Die. The OnHide flag makes any repeat Hide
 * call do nothing.
 */
using UnityEngine;

public class Portal : MonoBehaviour {
	
	public Transform Tf_Inner;
	
	public float RotSpeed;
	
	public bool OnHide;
	
	
	void Start () {
		OnHide = false;
		
		Tf_Inner = this.transform;
		
		Tf_Inner.localScale = Vector3.zero;
		Vector3 TargetScale = Vector3.one * Mng_Resolution. ScreenRate;
		TargetScale.z = 1f;
		
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", TargetScale, "time", CVEnemies.Orange_TimeOpenPortal, "easeType", "easeOutBack", "oncomplete", "SpawnOrange"));
	}
	
	
	void FixedUpdate () {
		Tf_Inner.Rotate(0f, 0f, -RotSpeed * Time.deltaTime );
	}
	
	
	public void Hide() {
		if(OnHide == true)					return;
		
		
		OnHide = true;
		
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero, "time", CVEnemies.Orange_TimeClosePortal, "easeType", "linear", "oncomplete", "Die"));
	}
	
	public void Die() {
		Destroy(this.gameObject);
	}
}
