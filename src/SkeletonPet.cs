/*
 * Animates a pet on Spine track 0. Each action clears the tracks, then plays a one-shot move that
 * may queue a looping follow-up.
 */
using UnityEngine;
using Spine.Unity;

public class SkeletonPet : MonoBehaviour
{

    public SkeletonAnimation anim;

    public Transform Tf_SoundBall;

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
        anim.state.SetAnimation(0, "ready", false);
        anim.state.AddAnimation(0, "ready_01", true, 0f);
    }

    public void Disappear()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "summon_back", false);
    }


    public float GetAnimEndTime()
    {
        // Track 0 must hold an entry; after Appear this reports the summon entry, not the queued
        // idle.
        return anim.state.GetCurrent(0).EndTime;
    }
}
