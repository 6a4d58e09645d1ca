/*
 * Pulls captured objects into the black hole. SuckObject removes an object's rigidbody and
 * collider and reparents it here. Then, each physics step, every child shrinks, moves toward this
 * center at 100 units per second, and is destroyed within 5 screen-rate units of it.
 */
using UnityEngine;

public class BlackHallCollider : MonoBehaviour
{
    public bool OnCollider;

    public void SuckObject(GameObject TmpGO)
    {
        if (TmpGO != null)
        {
            if (TmpGO.rigidbody != null) Destroy(TmpGO.rigidbody);
            if (TmpGO.collider != null) Destroy(TmpGO.collider);

            // Setting parent this way keeps the object's world position, so it starts moving in
            // from where it was caught.
            TmpGO.transform.parent = transform;
        }
    }

    void FixedUpdate()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform TmpTf = transform.GetChild(i);
            if (TmpTf != null)
            {
                // The x scale is taken as the uniform scale and reduced by deltaTime, so a scale
                // of 1 reaches 0 after one second.
                float TmpScale = TmpTf.localScale.x;
                TmpScale -= Time.deltaTime;
                TmpTf.localScale = Vector3.one * TmpScale;

                TmpTf.Translate((transform.position - TmpTf.position).normalized * Time.deltaTime * 100f, Space.World);

                if (Vector3.Distance(transform.position, TmpTf.position) < 5f * Mng_Resolution.ScreenRate)
                {
                    // Destroy takes effect after the frame, so childCount and the child indices
                    // stay stable for the rest of this loop.
                    Destroy(TmpTf.gameObject);
                }
            }
        }
    }
}
