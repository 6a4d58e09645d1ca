/*
 * Sends a rock across to its mirrored x and spins its skeleton at a random speed while it moves.
 * Init picks one of three rock indices and sets the SphereCollider radius to match. Each moving
 * step also calls CheckOut(1.2f).
 */
using UnityEngine;

//바위
public class Enemies_Rock : EnemiesBaseAI
{
    public int RockIndex;

    public float RotSpeed;

    public void Init()
    {
        // The int overload of Random.Range excludes its upper bound, so the index is 0, 1 or 2 and
        // every case below is covered.
        RockIndex = Random.Range(0, 3);

        // If there is no SphereCollider, the radius step is skipped, but the rock index and spin
        // speed are still set.
        SphereCollider MyCollider = gameObject.GetComponent<SphereCollider>();
        if (MyCollider != null)
        {
            float TmpRadius = 0f;
            switch (RockIndex)
            {
                case 0:
                    TmpRadius = 28f;
                    break;
                case 1:
                    TmpRadius = 18f;
                    break;
                case 2:
                    TmpRadius = 10f;
                    break;
            }
            MyCollider.radius = TmpRadius;
        }

        // The spin is in degrees per second about the z axis and is applied to the skeleton, not
        // to the collider's transform.
        RotSpeed = Random.Range(100f, 200f);
    }

    void Start()
    {
        Vector3 TargetPos = transform.position;
        TargetPos.x *= -1f;
        SetMovingDirection(TargetPos);
    }

    void FixedUpdate()
    {
        if ((!collider.enabled))
        {
            return;
        }

        if (IsMoving)
        {
            MoveToTargetPos();
            CheckOut(1.2f);
            // The spin uses Time.deltaTime alone, without Mng_Timer.TimeScale.
            skeletonEnemy.transform.Rotate(Vector3.forward * Time.deltaTime * RotSpeed, Space.World);
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();
    }
}
