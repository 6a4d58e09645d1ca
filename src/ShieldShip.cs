/*
 * Animation driver for a ship's shield: it opens, reacts to hits and plays a death animation
 * before destroying itself. Show and Damaged each play a one-shot animation and queue the looping
 * idle after it.
 */
using UnityEngine;
using System.Collections;

public class ShieldShip : MonoBehaviour
{
    public SkeletonAnimation anim;

    public void Show()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "sheild_open", false);
        anim.state.AddAnimation(0, "sheild_idle", true, 0);       
    }

    public void Damaged()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "sheild_hit", false);
        anim.state.AddAnimation(0, "sheild_idle", true, 0);
    }

    public void Die()
    {
        StartCoroutine(DieInCoroutine());
    }

    IEnumerator DieInCoroutine()
    {
        // Detaching lets the death animation finish even if the former parent moves or is
        // destroyed.
        transform.parent = null;

        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "sheild_die", false);

        // Waits for the length of the death animation before removing the object.
        yield return new WaitForSeconds(anim.state.GetCurrent(0).EndTime);

        Destroy(gameObject);
    }
}
