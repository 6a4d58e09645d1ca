/*
 * Sends an effect outward from the earth center toward the world origin. Start detaches Tf_Effect,
 * places this object at the earth center with z 0, turns it to face the origin and scales both
 * speeds by the screen rate. Each physics step, the effect grows uniformly while this object moves
 * in a fixed direction; once it is MaxDistance from the earth center, both are destroyed. On
 * trigger contact with an enemy, it looks up that enemy's AI and branches on SATIType.
 */
using UnityEngine;

public class BlowItems : MonoBehaviour
{
    public int SATIType;
    public Transform Tf_Effect;
    public float EnlargeSpeed;

    public Vector3 StartingSize = Vector3.zero;

    /// <summary>
    /// TmpScale starts at 0, so from the first physics step the effect's scale comes from TmpScale
    /// alone instead of StartingSize.
    /// </summary>
    float TmpScale;

    public float MovingSpeed;
    Vector3 TmpDirection;
    float MaxDistance;
    void Start()
    {
        // Detached, the effect no longer follows this object's movement, rotation or scale.
        Tf_Effect.parent = null;
        Tf_Effect.localScale = StartingSize;

        Vector3 StartingPos = Mng_Earth.Tf_CenterOfEarth.position;
        StartingPos.z = 0f;
        transform.position = StartingPos;

        Vector3 TargetVec = Vector3.zero;
        Vector3 RelativePos = transform.InverseTransformPoint(TargetVec);
        float angle = Mathf.Atan2(RelativePos.x, RelativePos.y) * Mathf.Rad2Deg;
        transform.Rotate(0f, 0f, -angle);

        TmpDirection = TargetVec - StartingPos;
        TmpDirection.Normalize();

        // Twice the earth-to-origin distance: with the earth center at (0, -300, 0) this is 600,
        // reached when the object is at about (0, 300).
        MaxDistance = Vector3.Distance(Mng_Earth.Tf_CenterOfEarth.position, TargetVec) * 2f;

        // These multiply the inspector values in place, so the screen rate is applied once, in
        // Start.
        EnlargeSpeed *= Mng_Resolution.ScreenRate;
        MovingSpeed *= Mng_Resolution.ScreenRate;
    }

    void FixedUpdate()
    {
        TmpScale += Time.deltaTime * EnlargeSpeed;
        Tf_Effect.localScale = Vector3.one * TmpScale;

        transform.Translate(TmpDirection * Time.deltaTime * MovingSpeed, Space.World);

        if (Vector3.Distance(Mng_Earth.Tf_CenterOfEarth.position, transform.position) > MaxDistance)
        {
            Die();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemies"))
        {
            EnemiesBaseAI TmpAI = other.GetComponent<EnemiesBaseAI>();
            if (TmpAI != null)
            {
                switch (SATIType)
                {
                    case 0:
                        break;
                }
            }
        }
    }

    void Die()
    {
        // The effect has to be destroyed separately because it is no longer a child of this
        // object.
        if(Tf_Effect.gameObject != null) Destroy(Tf_Effect.gameObject);
        Destroy(gameObject);
    }
}
