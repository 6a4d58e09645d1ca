using UnityEngine;

/// <summary>
/// Removes its object DestroyTime seconds after Start; zero removes it at the end of that frame.
/// </summary>
public class ReserveDestroy : MonoBehaviour
{
	public float DestroyTime;
	
	// Use this for initialization
	void Start()
	{
		Destroy(gameObject , DestroyTime);
	}	
}
