/*
 * Scatters this object's direct children at random on-screen spots that are kept apart from each
 * other, then turns the whole group around z each physics step. Start first moves this pivot onto
 * the earth center, keeping its own local z, and then places the children. FixedUpdate moves any
 * child that leaves a rectangle centered on the origin back to that rectangle's left side, at a
 * fresh random height. When LookAtEarth is set, every placed or respawned child is also turned so
 * its local up points at the earth center.
 */
using UnityEngine;

public class AxisOfRotation : MonoBehaviour
{
    Transform TfMy;

    public float MinRandomSize = 1f;
    public float MaxRandomSize = 1f;

    public float SpawnPosMinY = 0.05f;
    public float SpawnPosMaxY = 1.2f;

    /// <summary>
    /// The rectangle is centered on the origin: with a width of 1000 and ViewableRectXRate 0.6, x
    /// runs from -600 to 600.
    /// </summary>
    Rect ViewableRect;

    public float ViewableRectXRate = 0.6f;
    public float ViewableRectYRate = 0.6f;

    public float RotSpeed;
    public float GuaranteedDistance;
    public bool LookAtEarth;

    Transform[] Tf_MovingObejcts;

    void Start()
    {
        TfMy = transform;

        ViewableRect = new Rect(Screen.width * -ViewableRectXRate,
                               Screen.height * -ViewableRectYRate,
                               Screen.width * ViewableRectXRate * 2f,
                               Screen.height * ViewableRectYRate * 2f);

        // The earth center is converted into the parent's space so that the local position
        // assigned below puts the pivot on it.
        Vector3 TmpPosVec = TfMy.parent.InverseTransformPoint(Mng_Earth.Tf_CenterOfEarth.position);
        TmpPosVec.z = TfMy.localPosition.z;
        TfMy.localPosition = TmpPosVec;

        // GetComponentsInChildren also returns this transform and any deeper descendants, so every
        // later loop filters to transforms whose parent is this one.
        Tf_MovingObejcts = gameObject.GetComponentsInChildren<Transform>();
        ScatterMovingObjects();
    }

    void ScatterMovingObjects()
    {
        if (Tf_MovingObejcts != null && Tf_MovingObejcts.Length > 0)
        {
            Vector3 TmpVec = Vector3.zero;
            for (int i = 0; i < Tf_MovingObejcts.Length; i++)
            {
                if (Tf_MovingObejcts[i] != transform && Tf_MovingObejcts[i].parent == transform)
                {
                    TmpVec = Vector3.zero;

                    int Check = 0;
                    // The loop gives up after 51 tries and keeps the last candidate, even if it is
                    // still closer than GuaranteedDistance to another child.
                    while (true)
                    {
                        // Candidates are in pixels, with x between 0 and the screen width and y
                        // between the two height fractions. They are compared with the other
                        // children's current local positions, including children not yet placed.
                        TmpVec.x = Random.Range(0f, 1f) * Screen.width;
                        TmpVec.y = Random.Range(SpawnPosMinY, SpawnPosMaxY) * Screen.height;
                        bool IsOut = true;
                        for (int j = 0; j < Tf_MovingObejcts.Length; j++)
                        {
                            if (Tf_MovingObejcts[j] != transform
                                && Tf_MovingObejcts[j].parent == transform
                                && Tf_MovingObejcts[i] != Tf_MovingObejcts[j]
                                && Vector3.Distance(TmpVec, Tf_MovingObejcts[j].localPosition) < GuaranteedDistance)
                            {
                                IsOut = false;
                                break;
                            }
                        }

                        Check++;
                        if (IsOut || Check > 50) break;
                    }

                    // TmpVec.z is always 0, so each placed child ends up at local z 0.
                    Tf_MovingObejcts[i].localPosition = TmpVec;

                    Tf_MovingObejcts[i].localScale = Vector3.one * Random.Range(MinRandomSize, MaxRandomSize);


                    if (LookAtEarth)
                    {
                        LookAtTarget(Tf_MovingObejcts[i], Mng_Earth.Tf_CenterOfEarth.position);
                    }
                }
            }
        }
    }

    void FixedUpdate()
    {
        RotateZAxis();

        foreach (Transform tf in Tf_MovingObejcts)
        {
            if (tf != transform && tf.parent == transform)
                if (!ViewableRect.Contains(tf.position))
                    RespawnMovingObject(tf);
        }
    }

    public void RotateZAxis()
    {
        // RotSpeed is in degrees per second, and the sign is negated before the turn is applied.
        TfMy.Rotate(0f, 0f, -RotSpeed * Time.deltaTime);
    }

    void RespawnMovingObject(Transform TmpTf)
    {
        Vector3 TmpVec = Vector3.zero;
        // The x is 99% of the rectangle's left edge, so the child lands just inside it: a width of
        // 1000 and a rate of 0.6 give -594.
        TmpVec.x = Screen.width * -ViewableRectXRate * 0.99f;
        // Subtracting 0.5 moves the spawn band so that it is centered on y = 0: with the defaults
        // and a height of 800, y falls between -360 and 560.
        TmpVec.y = Random.Range(-0.5f + SpawnPosMinY, SpawnPosMaxY - 0.5f) * Screen.height;
        TmpVec.z = TfMy.position.z;

        TmpTf.position = TmpVec;

        if (LookAtEarth)
        {
            LookAtTarget(TmpTf, Mng_Earth.Tf_CenterOfEarth.position);
        }
    }

    void LookAtTarget(Transform Tf, Vector3 TargetPos)
    {
        // Atan2(x, y) measures the target's angle from local up. For a target straight to the
        // local right this gives 90, and rotating by -90 around z turns local up toward it.
        Vector3 RelativePos = Tf.InverseTransformPoint(TargetPos);
        float angle = Mathf.Atan2(RelativePos.x, RelativePos.y) * Mathf.Rad2Deg;
        Tf.Rotate(0f, 0f, -angle);
    }
}
