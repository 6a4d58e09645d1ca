/*
 * Flies a drop ship horizontally across the screen and spawns fruit enemies, or a fruit pattern,
 * each time it passes one of the x positions in listSpawnPosXRate. Reset picks the direction from
 * the side of x = 0 the ship is on, and it also re-arms LastXPosRate so that every drop point is
 * ahead again. Past 0.75 of the screen width from the center, DoTurn lowers the ship, reverses it
 * and uses up one Turn. When no turns are left, the ship dies. Drop points use the same centered
 * coordinates as transform.position, so CopyListSpawnPosXRate must fill the list before the ship
 * flies.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemies_DropShip : EnemiesBaseAI
{
    /// <summary>
    /// Either +1 (moving right) or -1 (moving left); Reset chooses the value and it scales the
    /// Translate in FixedUpdate.
    /// </summary>
    public float HorizontalDirection;
    /// <summary>
    /// The last drop rate that was crossed. It starts at -1 or 1, outside any rate in the range
    /// -0.5 to 0.5, so that the first crossed point counts.
    /// </summary>
    float LastXPosRate;

    /// <summary>
    /// The number of passes that remain after the first; DoTurn decrements it, and the ship dies
    /// when it is already zero at the edge.
    /// </summary>
    public int Turn;
    public float Option1;
    public float Option2;
    public LevelOfDifficulty LOD;
    public int DropLevel;

    public bool IsPattern;
    /// <summary>
    /// Used only when IsPattern is true, as the suffix of the pattern resource path.
    /// </summary>
    public int PatternIndex = -1;
    /// <summary>
    /// Passed through unchanged to the spawner and to the pineapple and strawberry pattern
    /// spawners.
    /// </summary>
    public List<Vector2> listPath;
    public List<float> listSpawnPosXRate;

    void Start()
    {
        Reset();
    }

    public void CopyListSpawnPosXRate(List<float> TmpList)
    {
        // The list is cleared rather than replaced, so it must already exist.
        listSpawnPosXRate.Clear();

        for (int i = 0; i < TmpList.Count; i++)
        {
            // Shifts a 0-to-1 screen fraction so that it is centered: 0.75 becomes 0.25, and on a
            // 1080-wide screen the drop then happens past x = 270.
            listSpawnPosXRate.Add(TmpList[i] - 0.5f);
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
            // Drop checks run only while Mng_Resolution.CheckOut with 0.95 reports false for the
            // ship's x.
            if (!Mng_Resolution.CheckOut(transform.position.x, 0.95f))
            {
                //Param
                bool IsMatch = false;
                // One step sets IsMatch at most once in effect, so several points crossed in the
                // same step cause a single drop. LastXPosRate advances inside the loop, so a point
                // is never matched twice in one pass.
                for (int i = 0; i < listSpawnPosXRate.Count; i++)
                {
                    if (HorizontalDirection > 0)
                    {
                        // Moving right with LastXPosRate -1 and points {-0.25, 0.25}: once x
                        // passes -0.25 × width, the first point matches and LastXPosRate becomes
                        // -0.25. The second point waits until x passes 0.25 × width.
                        if (LastXPosRate < listSpawnPosXRate[i])
                        {
                            if (transform.position.x > listSpawnPosXRate[i] * Screen.width)
                            {
                                IsMatch = true;
                                LastXPosRate = listSpawnPosXRate[i];
                            }
                        }
                    }
                    else
                    {
                        if (LastXPosRate > listSpawnPosXRate[i])
                        {
                            if (transform.position.x < listSpawnPosXRate[i] * Screen.width)
                            {
                                IsMatch = true;
                                LastXPosRate = listSpawnPosXRate[i];
                            }
                        }
                    }
                }

                if (IsMatch)
                {
                    //Spawn Enemies
                    EnemiesType TmpEnemiesType = EnemiesType.Apple;

                    // Maps each drop ship type to the fruit it releases; any type not listed keeps
                    // the Apple default.
                    switch (enemyType)
                    {
                        case EnemiesType.DropShipApple:
                            TmpEnemiesType = EnemiesType.Apple;
                            break;
                        case EnemiesType.DropShipOrange:
                            TmpEnemiesType = EnemiesType.Orange;
                            break;
                        case EnemiesType.DropShipPineapple:
                            TmpEnemiesType = EnemiesType.Pineapple;
                            break;
                        case EnemiesType.DropShipStrawberry:
                            TmpEnemiesType = EnemiesType.Strawberry;
                            break;
                        case EnemiesType.DropShipWatermelon:
                            TmpEnemiesType = EnemiesType.Watermelon;
                            break;
                    }

                    if (!IsPattern)
                    {
                        Spawner_Enemies.instance.SpawnEnemies(TmpEnemiesType, DropLevel, transform.position, Option1, Option2, LOD, listPath, -1);
                    }
                    else
                    {
                        string TmpPatternName = string.Empty;

                        // Picks the pattern folder from the ship's fruit; PatternIndex is appended
                        // after the switch to form the resource name.
                        switch (enemyType)
                        {
                            case EnemiesType.DropShipApple:
                                TmpPatternName = "Prefabs/40_Play/Patterns/Apple/DropShip/";
                                break;
                            case EnemiesType.DropShipPineapple:
                                TmpPatternName = "Prefabs/40_Play/Patterns/Pineapple/DropShip/";
                                break;
                            case EnemiesType.DropShipStrawberry:
                                TmpPatternName = "Prefabs/40_Play/Patterns/Strawberry/DropShip/";
                                break;
                            case EnemiesType.DropShipWatermelon:
                                TmpPatternName = "Prefabs/40_Play/Patterns/Watermelon/DropShip/";
                                break;
                        }

                        TmpPatternName = Mng_Text.CombineString(TmpPatternName, PatternIndex.ToString());

                        // Any exception thrown while loading the pattern or spawning from it is
                        // caught and logged, so the ship keeps flying and dropping.
                        try
                        {
                            Pattern pattern = (Pattern)Resources.Load(TmpPatternName, typeof(Pattern));

                            switch (enemyType)
                            {
                                case EnemiesType.DropShipApple:
                                    Spawner_Enemies.instance.spawnerApple.SpawnPattern(SpawnType.Normal, transform.position, DropLevel, 0, pattern, true, true);
                                    break;
                                case EnemiesType.DropShipPineapple:
                                    Spawner_Enemies.instance.spawnerPineapple.SpawnPineapplePattern(SpawnType.Normal, transform.position, DropLevel, (int)Option1, Option2, pattern, true, listPath, true);
                                    break;
                                case EnemiesType.DropShipStrawberry:
                                    Spawner_Enemies.instance.spawnerStrawberry.SpawnStrawberryPattern(SpawnType.Normal, transform.position, DropLevel, LOD, pattern, true, Option1, Option2, listPath, true);
                                    break;
                                case EnemiesType.DropShipWatermelon:
                                    Spawner_Enemies.instance.spawnerWatermelon.SpawnPattern(SpawnType.Normal, transform.position, DropLevel, pattern, true, true);
                                    break;
                            }
                        }
                        catch
                        {
                            FADebug.Log("There is no DropShip Pattern");
                        }
                    }
                }
            }

            // Movement is scaled by both frame time and Mng_Timer.TimeScale, and it is skipped
            // when the speed is zero or negative.
            if (MovingSpeed > 0f)
                TfMy.Translate(Vector3.right * HorizontalDirection * MovingSpeed * Time.deltaTime * Mng_Timer.TimeScale, Space.World);

            // The turn check runs after the move, so the edge test sees the position of this step.
            CheckTurn();
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();
    }

    void CheckTurn()
    {
        if (HorizontalDirection > 0)
        {
            // The limit is 1.5 × half the screen width, for example x > 810 on a screen 1080 wide,
            // which is past the visible edge.
            if (transform.position.x > Screen.width * 0.5f * 1.5f)
            {
                DoTurn();
            }
        }
        else if (transform.position.x < -Screen.width * 0.5f * 1.5f)
        {
            DoTurn();
        }
    }

    void DoTurn()
    {
        if (Turn > 0)
        {
            // Reset runs while the ship is beyond the edge, so it reverses HorizontalDirection and
            // re-arms LastXPosRate for the return pass.
            Reset();
            Vector3 TmpPos = transform.position;
            // The drop height is a random value between the two CVEnemies limits, scaled by
            // Mng_Resolution.ScreenRate.
            TmpPos.y -= UnityEngine.Random.Range(CVEnemies.DropShip_MinMovingHeight, CVEnemies.DropShip_MaxMovingHeight) * Mng_Resolution.ScreenRate;
            transform.position = TmpPos;
            Turn--;
        }
        else
        {
            Die(0f);
        }
    }

    void Reset()
    {
        //방향 재설정
        if (transform.position.x > 0)
        {
            // Skeletons face left by default; heading right flips them with a 180° y rotation.
            skeletonEnemy.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            HorizontalDirection = -1;

            LastXPosRate = 1f;
        }
        else
        {
            skeletonEnemy.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            HorizontalDirection = 1;

            LastXPosRate = -1f;
        }
    }
}
