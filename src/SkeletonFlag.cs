/*
 * Plays a flag's entry animation followed by a looping idle, or its exit animation, on Spine track
 * 0.
 */
using UnityEngine;
using Spine.Unity;

public class SkeletonFlag : MonoBehaviour
{
    
    public SkeletonAnimation anim;

    public void Appear()
    {
        anim.state.ClearTracks();
        anim.state.AddAnimation(0, "flag_IN", false, 0f);
        anim.state.AddAnimation(0, "flag", true, 0f);

    }

    public void Disappear()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "flag_OUT", false);
    }

    public float GetAnimEndTime()
    {
      // Track 0 must hold an entry; after Appear this reads flag_IN, not the looping flag.
      return  anim.state.GetCurrent(0).EndTime;
    }
}
