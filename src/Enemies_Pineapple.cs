/*
 * Moves a pineapple through a queue of waypoints, pausing for DelayTime at each one, and finally
 * sends it at the earth center once the queue is empty. The queue is filled in one of two ways:
 * CreatePos reads normalized path points or random positions from the spawner, and CopyMovingPos
 * copies another list shifted by an offset. FindNextTargetPos pops the front of the queue. The
 * number of entries left sets an anger level that is passed to every idle, ice, stun and death
 * animation.
 */
using System.Collections.Generic;
using UnityEngine;

//파인애플...
public class Enemies_Pineapple : EnemiesBaseAI
{
    public Vector3 TargetPos = Vector3.zero;

    /// <summary>
    /// A FIFO queue of waypoints in centered screen coordinates; FindNextTargetPos removes from the
    /// front.
    /// </summary>
    public List<Vector3> MovingPos = new List<Vector3>();
    public bool IsStop = false;
    public float NextMovingTime = 0;
    public float DelayTime = 0f;

    public int GroupIndex;

    public bool OnInit = false;

    public override void InitListener()
    {
        IsStop = false;
        TargetPos = Vector3.zero;
    }

    public void SetGroupIndex(int TmpGroupIndex)
    {
        GroupIndex = TmpGroupIndex;
    }

    /// <summary>
    /// When listPath is given, MovingCount is capped at its length, so every point comes from the
    /// path. Random positions from GetPineappleNextPos are used only when listPath is null.
    /// </summary>
    public void CreatePos(int MovingCount, List<Vector2> listPath, float TmpDelayTime, bool IsFindNextTargetPos)
    {
        DelayTime = TmpDelayTime;

        //Create Vector2 Pos
        MovingPos.Clear();

        if ((listPath != null) && (MovingCount > listPath.Count))
        {
            MovingCount = listPath.Count;
        }

        for (int i = 0; i < MovingCount; i++)
        {
            Vector3 TmpPos;

            if ((listPath != null) && (i < listPath.Count))
            {
                // Converts a 0-to-1 point into centered pixels: (0.75, 0.25) on a 1080×1920 screen
                // gives (270, -480).
                TmpPos = new Vector3((listPath[i].x - 0.5f) * Screen.width, (listPath[i].y - 0.5f) * Screen.height, 0f);
            }
            else
            {
                TmpPos = Spawner_Enemies.instance.GetPineappleNextPos(transform.position);
            }

            MovingPos.Add(TmpPos);
        }

        // OnInit enables the anger level in the idle animation, so it must be set before
        // FindNextTargetPos.
        OnInit = true;

        if (IsFindNextTargetPos)
            FindNextTargetPos();
    }

    public void CopyMovingPos(List<Vector3> TmpMovingPos, float TmpDelayTime, Vector3 relativePos)
    {
        DelayTime = TmpDelayTime;

        //Create Vector2 Pos
        MovingPos.Clear();

        for (int i = 0; i < TmpMovingPos.Count; i++)
        {
            // Each copied point is shifted by relativePos, so a group keeps its formation around a
            // different origin.
            MovingPos.Add(TmpMovingPos[i] + relativePos);
        }

        OnInit = true;

        FindNextTargetPos();
    }

    void FixedUpdate()
    {
        if ((!collider.enabled))
        {
            return;
        }

        if (IsMoving)
        {
            //TargetPos 도착
            if (!IsStop)
            {
                //바라보믈 방향 변경
                SetMovingDirection(TargetPos);

                //Moving To TargetPos
                MoveToTargetPos();

                // A waypoint counts as reached within 25 × ScreenRate, and the pineapple holds
                // there until NextMovingTime.
                if (Vector3.Distance(TfMy.position, TargetPos) < 25f * Mng_Resolution.ScreenRate)
                {
                    IsStop = true;

                    NextMovingTime = Mng_Timer.PlayTime + DelayTime;

                    //Change Animation Idle
                    PlayAnim_Idle(-1);
                }
            }
            //TargetPos 도착 후 딜레이 적용 
            else
            {
                if (Mng_Timer.PlayTime > NextMovingTime)
                {
                    FindNextTargetPos();
                }
            }
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();
    }

    public void FindNextTargetPos()
    {
        // With an empty queue the target falls back to the earth center, and every later arrival
        // does the same.
        if (MovingPos.Count <= 0)
        {
            TargetPos = Mng_Earth.Tf_CenterOfEarth.position;
        }
        else
        {
            TargetPos = MovingPos[0];
            MovingPos.RemoveAt(0);
        }
        SetMovingDirection(TargetPos);

        IsStop = false;

        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/PineappleMove", true);
    }

    /// <summary>
    /// Counts waypoints still queued after the current target. Three queued points give 0 on the
    /// first leg, 1 on the second, and 2 on the last leg and the run to the earth.
    /// </summary>
    int GetCurrentAngryState()
    {
        int CurState = 0;
        if (MovingPos.Count <= 0)
        {
            CurState = 2;
        }
        else if (MovingPos.Count == 1)
        {
            CurState = 1;
        }

        return CurState;
    }

    //Listener... 랜덤 타겟 포지션에 화남, HP에 따른 상태임
    public override void PlayAnim_Idle_Listener(int HPState)
    {
        int CurState = 0;

        // Before initialization, or after death resets OnInit, the idle animation always uses
        // anger level 0.
        if (OnInit)
        {
            CurState = GetCurrentAngryState();
        }

        skeletonEnemy.Idle(enemyType, HPState, CurState);
    }

    public override void PlayAnim_Iced_Listener()
    {
        skeletonEnemy.Iced(enemyType, GetHPState(), GetCurrentAngryState());
    }

    public override void PlayAnim_Stunned_Listener()
    {
        skeletonEnemy.Stunned(enemyType, GetHPState(), GetCurrentAngryState());
    }

    public override void PlayAnim_Die_Listener()
    {
        skeletonEnemy.Die(enemyType, GetCurrentAngryState());
    }

    public override void DieListener()
    {
        OnInit = false;

        MovingPos.Clear();
    }
}
