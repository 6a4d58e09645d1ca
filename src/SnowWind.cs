/*
 * Moves a snow gust that starts moving only after Init sets its speed. Init also scales it
 * randomly and fixes its direction from its starting side. While it moves, the gust freezes each
 * living enemy it touches for IceTime, and it destroys itself once Mng_Resolution.CheckOut flags
 * its x with factor 2.1.
 */
using UnityEngine;

public class SnowWind : MonoBehaviour
{
    float IceTime;

    float MovingSpeed;

    public void Init(float TmpIceTime)
    {
        IceTime = TmpIceTime;

        transform.localScale *= Random.Range(CVLevel.SnowWind_MinSizeRate, CVLevel.SnowWind_MaxSizeRate);

        MovingSpeed = CVLevel.SnowWind_MovingSpeed * Mng_Resolution.ScreenRate;
        // A gust that starts at x < 0 is flipped around y and given a negative speed, so
        // translating left moves it right. One that starts at x ≥ 0 moves left.
        if (transform.position.x < 0f)
        {
            transform.eulerAngles = new Vector3(0f, 180f, 0f);
            MovingSpeed *= -1f;
        }
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.left * Time.deltaTime * MovingSpeed, Space.World);

        if (Mng_Resolution.CheckOut(transform.position.x, 2.1f))
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemies"))
        {
            EnemiesBaseAI TmpAI = other.GetComponent<EnemiesBaseAI>();
            // Dead enemies are skipped, and an enemy is iced again each time it enters the
            // trigger.
            if (TmpAI != null && TmpAI.Dead == false) TmpAI.BeIced(IceTime);
        }
    }
}
