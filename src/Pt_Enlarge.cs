/*
 * Grows the object uniformly from StartingSize at Speed, scaled by ScreenRate, each physics step,
 * and destroys it once the size reaches MaxSize.
 */
using UnityEngine;

public class Pt_Enlarge : MonoBehaviour {
	// Setting - Enlarge Speed
	public float StartingSize;
	public float Speed;
	public float MaxSize;
	
	/*
	 * For implementation
	 */
	private float TmpSize;
	
	
	
	
	// Use this for initialization
	void Start () {
		this.transform.localScale = Vector3.one * StartingSize;
		TmpSize = StartingSize;
		
		// changing resolution.
		Speed *= Mng_Resolution.ScreenRate;
	}
	
	
	void FixedUpdate () {
		TmpSize += Speed * Time.deltaTime;
		
		this.transform.localScale = Vector3.one * TmpSize;
		
		// MaxSize is not scaled: with start 0, Speed 2, ScreenRate 1 and MaxSize 4, it dies after
		// about 2 seconds.
		if(TmpSize >= MaxSize) {
			Die();
		}
	}
	
	
	
	void Die() {
		Destroy(this.gameObject);
	}
}
