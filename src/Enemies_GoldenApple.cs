/*
 * Sends a golden apple horizontally toward the far side: a ship on the right (x > 0) moves left,
 * otherwise it moves right. Speed is scaled by Mng_Timer.TimeScale, and CheckOut(1.25f) runs every
 * moving step.
 */
using UnityEngine;

//골드 사과(태양의 돋보기 필살기 액션 효과후 나옴... 수평으로 이동해서 씬밖으로 나감)
public class Enemies_GoldenApple : EnemiesBaseAI
{
    public float HorizontalDirection;

    void Start()
    {
        if (transform.position.x > 0)
        {
            HorizontalDirection = -1f;
        }
        else
        {
            HorizontalDirection = 1f;
        }
    }

    void FixedUpdate()
    {
        if ((!collider.enabled))
        {
            return;
        }

        if (IsMoving)
        {
            TfMy.Translate(Vector3.right * HorizontalDirection * MovingSpeed * Time.deltaTime * Mng_Timer.TimeScale, Space.World);

            CheckOut(1.25f);
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();
    }
}
