/*
 * While fever mode is on, waits a random 1 to 2 seconds, plays sprite animation 1 and schedules
 * the next wait. BeNormalMode stops the chain after the pending wait ends, and each BeFeverMode
 * call starts another chain.
 */
using UnityEngine;
using System.Collections;

public class FeverStar : MonoBehaviour
{
    public PackedSprite PS;
    bool FeverMode;

    public void BeFeverMode()
    {
        FeverMode = true;
        StartBling();
    }
    public void BeNormalMode()
    {
        FeverMode = false;
    }
    void StartBling()
    {
        StartCoroutine(BlingCoroutine(Random.Range(1f, 2f)));
    }
    IEnumerator BlingCoroutine(float WatingTime)
    {
        yield return new WaitForSeconds(WatingTime);

        PS.PlayAnim(1);

        if (FeverMode) StartBling();
    }
}
