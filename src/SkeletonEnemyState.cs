/*
 * Shows a looping status-effect animation (slow, electricity, ice or fire) on a Spine skeleton.
 * Appear sizes and places it, and Hide or OffActive park it out of view. Each effect clears all
 * tracks before starting its loop, so only one effect shows at a time.
 */
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 과일 상태 관리해주는 컴포넌트
/// </summary>

public class SkeletonEnemyState : MonoBehaviour
{
    public static readonly SkeletonEnemyState Invalid = null;

    public SkeletonAnimation anim;

    public void Appear(float localSize, float localHeight)
    {
        this.gameObject.SetActive(true);

        this.anim.transform.localScale = Vector3.one * localSize;
        this.anim.transform.localPosition = new Vector3(0, localHeight, 0);
    }

    public void Slow()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "state_slow", true);
    }

    public void Electricity()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "state_elec", true);
    }

    public void Ice()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "state_ice", true);
    }

    public void Fire()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "state_fire", true);
    }

    public void Hide()
    {
        // Detaching first means the parked object no longer follows its former parent.
        this.transform.parent = null;

        this.OffActive();
    }

    public void OffActive()
    {
        this.anim.state.ClearTracks();

        this.transform.position = new Vector3(0, 5000, 0);
        this.gameObject.SetActive(false);
    }
}
