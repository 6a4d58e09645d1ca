/*
 * Places its GameObject once at a random screen-relative position and then removes only this
 * component, leaving the object where it was put.
 */
using UnityEngine;

public class InitBGObject : MonoBehaviour
{
	public float	MinWidthRate	= 0f;
	public float	MaxWidthRate;
	public float	MinHeightRate	= 0f;
	public float	MaxHeightRate;
	public float	Layer			= 0f;

    private void Start()
    {
	    Vector3 vPosition = Vector3.zero;

	    // A rate of 0.5 lands on x 0; with Screen.width 800 and a drawn rate of 0.75, x is (0.75 -
	    // 0.5) * 800 = 200.
	    vPosition.x = (Random.Range(MinWidthRate, MaxWidthRate) - 0.5f) * Screen.width;
	    vPosition.y = (Random.Range(MinHeightRate, MaxHeightRate) - 0.5f) * Screen.height;

	    vPosition.z = Layer;

	    transform.position = vPosition;

	    Destroy(this);
    }
}
