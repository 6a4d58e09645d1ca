/*
 * Records its starting height, schedules the break particle to be destroyed after 3 seconds, and
 * destroys itself as soon as it drops below the starting height.
 */
using UnityEngine;

public class Effect_Iced : MonoBehaviour 
{
    #region Variables
    // 얼음이 깨질 때 생성되는 파티클.
	public GameObject Pt_BreakIce;

	float StartingPosY;
    #endregion

    #region Standards

    void Start()
    {
		StartingPosY = transform.position.y;
        // This runs on a timer, whether or not this object has already died.
        Destroy(Pt_BreakIce, 3f);
    }

    void FixedUpdate()
    {
		if (transform.position.y < StartingPosY) {
			Die();
		}
    }

    void Die()
    {
        Destroy(this.gameObject);
    }
    #endregion
}
