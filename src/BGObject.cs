/*
 * Moves a background object along world x at Speed units per second, and once
 * Mng_Resolution.CheckOut flags it past ScreenRate on the right side, negates its x so it
 * re-enters from the left.
 */
using UnityEngine;

public class BGObject : MonoBehaviour
{
    public float Speed;
    public float ScreenRate;

    void FixedUpdate()
    {
        transform.Translate(Vector3.right * Speed * Time.deltaTime, Space.World);

        if (Mng_Resolution.CheckOut(transform.position.x, ScreenRate))
        {
            if (transform.position.x > Mng_Resolution.ScreenHalfWidth * ScreenRate)
            {
                Vector3 TmpVec = transform.position;
                TmpVec.x = -TmpVec.x;
                transform.position = TmpVec;
            }
        }
    }
}
