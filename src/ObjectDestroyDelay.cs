/*
 * Destroys its own GameObject DelaySec seconds after Start runs.
 */
using UnityEngine;

public class ObjectDestroyDelay : MonoBehaviour
{
	public float DelaySec = 1.5f;

	private void Start()
	{
		Destroy(this.gameObject, DelaySec);
	}
}
