/*
 * Animates the SATI Spine skeleton on track 0 and exposes the world position of its Tf_SoundBall
 * transform. Summon, ready and shoot each play once and then queue a looping follow-up, while
 * Disappear plays summon_back once.
 */
using UnityEngine;
using Spine.Unity;

public class SkeletonSATI : MonoBehaviour
{

    public SkeletonAnimation anim;

    public Transform Tf_SoundBall;

    public Vector3 GetSoundBallPos()
    {
        return Tf_SoundBall.position;
    }

    public void Idle()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "idle", true);
    }

    public void Appear()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "summon", false);
        anim.state.AddAnimation(0, "idle", true, 0f);
    }

    public void AttackReady()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "ready01", false);
        anim.state.AddAnimation(0, "ready02", true, 0f);
    }


    public void Fire()
    {
        anim.state.ClearTracks();
        // Shooting returns to the idle loop on its own, because idle is queued with no delay after
        // shoot.
        anim.state.SetAnimation(0, "shoot", false);
        anim.state.AddAnimation(0, "idle", true, 0f);
    }

    public void Disappear()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "summon_back", false);
    }


    public float GetAnimEndTime()
    {
        return anim.state.GetCurrent(0).EndTime;
    }
}
