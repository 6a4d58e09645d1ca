/*
 * Spawns strawberry enemies from a time-sorted queue, reusing inactive pooled instances before
 * creating new ones. CheckSpawn takes the head entry once Mng_Timer.SpawnerTime reaches it,
 * resolves a direction and position, then either spawns Count single strawberries that each build
 * their own path or loads a Pattern prefab and spawns a group. In a group the first member builds
 * the path and the rest copy it with their offset. A second coroutine waits until all live members
 * are ready, then rushes them one at a time. The prefab depends on GameManager.MissionLevel and is
 * cached on first use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_Strawberry : MonoBehaviour
{
    /// <summary>
    /// Stays null until GetPrefabStrawberry loads it and is not reloaded afterwards, so a later
    /// MissionLevel change does not switch prefabs.
    /// </summary>
    Enemies_Strawberry Pf_AIStrawberry;

    /// <summary>
    /// Increments once per instantiated group pattern; members are tagged with it, and the group
    /// manager ignores any member whose tag has since changed, such as one taken back from the
    /// pool.
    /// </summary>
    public int GroupIndex = 0;

    /// <summary>
    /// An entry counts as free while its GameObject is inactive in the hierarchy; the pool grows on
    /// demand and is reset by InitPoolList.
    /// </summary>
    public List<Enemies_Strawberry> listPooledEnemy = new List<Enemies_Strawberry>();

    public List<StrawberryPattern> listStrawberry = new List<StrawberryPattern>();

    public Enemies_Strawberry GetPrefabStrawberry()
    {
        if (Pf_AIStrawberry == null)
        {
            if (GameManager.MissionLevel == 0)
            {
                Pf_AIStrawberry = Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Strawberry", typeof(Enemies_Strawberry)) as Enemies_Strawberry;
            }
            else
            {
                Pf_AIStrawberry = Resources.Load("Prefabs/40_Play/Enemies/Hard/AI_Strawberry", typeof(Enemies_Strawberry)) as Enemies_Strawberry;
            }
        }

        return Pf_AIStrawberry;
    }
    
    /// <summary>
    /// Clears the list without destroying the instances it held, then pre-creates Count deactivated
    /// strawberries at y 5000.
    /// </summary>
    public void InitPoolList(int Count)
    {
        listPooledEnemy.Clear();
        for (int i = 0;i < Count;i++)
        {
            Enemies_Strawberry tmpEnemy = Instantiate(GetPrefabStrawberry(), new Vector3(0, 5000, 0), Quaternion.identity) as Enemies_Strawberry;
            tmpEnemy.OffActive();
            listPooledEnemy.Add(tmpEnemy);
        }
    }

    /// <summary>
    /// Inserts before the first strictly later entry, so equal times keep insertion order.
    /// </summary>
    public void AddPattern(float TmpSpawnTime, WaveOfStrawberry wave)
    {
        int ll = listStrawberry.Count;
        for (int i = 0; i < listStrawberry.Count; i++)
        {
            if (TmpSpawnTime < listStrawberry[i].TimeOfSpawn)
            {
                ll = i;
                break;
            }
        }

        listStrawberry.Insert(ll, new StrawberryPattern(TmpSpawnTime, wave));
    }

    public void AddCurrentTime(float TmpTime)
    {
        for (int i = 0; i < listStrawberry.Count; i++)
            listStrawberry[i].TimeOfSpawn += TmpTime;
    }

    /// <summary>
    /// Backward walk keeps indices valid while removing; entries exactly at TmpTime are kept.
    /// </summary>
    public void ClearSpawnerBeforeCurrentTime(float TmpTime)
    {
        for (int i = listStrawberry.Count - 1; i >= 0; i--)
        {
            if (listStrawberry[i].TimeOfSpawn < TmpTime)
                listStrawberry.RemoveAt(i);
        }
    }

    public void CheckSpawn()
    {
        if (listStrawberry.Count > 0 && Mng_Timer.SpawnerTime >= listStrawberry[0].TimeOfSpawn)
        {
            // Direction None is resolved to Top, Left or Right with chance 1/3 each, because the
            // int Random.Range excludes 3; the choice is written back into the entry before use.
            if (listStrawberry[0].spawnDirection == SpawnDirection.None)
            {
                switch (Random.Range(0,3))
                {
                    case 0: listStrawberry[0].spawnDirection = SpawnDirection.Top; break;
                    case 1: listStrawberry[0].spawnDirection = SpawnDirection.Left; break;
                    case 2: listStrawberry[0].spawnDirection = SpawnDirection.Right; break;
                }
            }

            Vector3 TmpSpawnPos = Vector3.zero;

            switch (listStrawberry[0].spawnType)
            {
                case SpawnType.Normal:
                    // A non-negative PosRate is passed as both min and max, pinning the spawn
                    // rate; a negative one uses defaults of 0..1 on top and 0.5..0.6 on the sides.
                    if (listStrawberry[0].PosRate >= 0)
                    {
                        switch (listStrawberry[0].spawnDirection)
                        {
                            case SpawnDirection.Top:
                                TmpSpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtTopInRect(1.2f, listStrawberry[0].PosRate, listStrawberry[0].PosRate);
                                break;
                            case SpawnDirection.Left:
                                TmpSpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtLeft(1.2f, listStrawberry[0].PosRate, listStrawberry[0].PosRate);
                                break;
                            case SpawnDirection.Right:
                                TmpSpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtRight(1.2f, listStrawberry[0].PosRate, listStrawberry[0].PosRate);
                                break;
                        }

                    }
                    else
                    {
                        switch (listStrawberry[0].spawnDirection)
                        {
                            case SpawnDirection.Top:
                                TmpSpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtTopInRect(1.2f, 0.0f, 1.0f);
                                break;
                            case SpawnDirection.Left:
                                TmpSpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtLeft(1.2f, 0.5f, 0.6f);
                                break;
                            case SpawnDirection.Right:
                                TmpSpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtRight(1.2f, 0.5f, 0.6f);
                                break;
                        }
                    }
                    break;
                case SpawnType.Middle:
                    // Rates become offsets from the screen centre: spawnposY 0.25 on 1920 pixels
                    // gives (0.25 - 0.5) * 1920 = -480. Other spawn types leave the position at
                    // zero.
                    TmpSpawnPos.x = (listStrawberry[0].spawnposX - 0.5f) * Screen.width;
                    TmpSpawnPos.y = (listStrawberry[0].spawnposY - 0.5f) * Screen.height;
                    break;
            }

            if (listStrawberry[0].IsPattern == false)
            {
                // Every single strawberry in this loop gets the same position; each then targets
                // listPath or builds its own path from LOD.
                for (int i = 0; i < listStrawberry[0].Count; i++)
                {
                    SpawnStrawberry(
                        listStrawberry[0].spawnType,
                        TmpSpawnPos,
                        listStrawberry[0].Level, listStrawberry[0].LOD,
                        listStrawberry[0].listPath, false, -1, false);
                }
            }
            else
            {
                string tmpFolderPath = string.Empty;

                // Normal entries pick the Side or Top folder by direction; every other spawn type
                // uses Middle.
                if (listStrawberry[0].spawnType == SpawnType.Normal)
                {
                    switch (listStrawberry[0].spawnDirection)
                    {
                        case SpawnDirection.Left:
                        case SpawnDirection.Right:
                            tmpFolderPath = "Prefabs/40_Play/Patterns/Strawberry/Side";
                            break;
                        case SpawnDirection.Top:
                            tmpFolderPath = "Prefabs/40_Play/Patterns/Strawberry/Top";
                            break;
                    }
                }
                else
                {
                    tmpFolderPath = "Prefabs/40_Play/Patterns/Strawberry/Middle";
                }

                // All Pattern prefabs in the folder are loaded. A negative PatternIndex picks one
                // at random, and an index past the end logs a message and spawns nothing. Count is
                // not used on this branch.
                Object[] tmpPatterns = Resources.LoadAll(tmpFolderPath, typeof(Pattern));
                if (tmpPatterns != null && tmpPatterns.Length > 0)
                {
                    int PatternIndex = listStrawberry[0].PatternIndex;
                    if (PatternIndex < 0)
                    {
                        PatternIndex = Random.Range(0, tmpPatterns.Length);
                    }

                    if (PatternIndex < tmpPatterns.Length)
                    {
                        Pattern tmpPattern = (Pattern)tmpPatterns[PatternIndex];

                        SpawnStrawberryPattern(
                            listStrawberry[0].spawnType,
                            TmpSpawnPos,
                            listStrawberry[0].Level,
                            listStrawberry[0].LOD,
                            tmpPattern,
                            false,
                            listStrawberry[0].StartingDelayTime, listStrawberry[0].IntervalTime, listStrawberry[0].listPath, false);
                    }
                    else
                    {
                        FADebug.Log("Therer is no Strawberry Pattern");
                    }
                }
            }

            // The head is removed whether or not anything spawned, so a missing pattern is not
            // retried.
            listStrawberry.RemoveAt(0);
            if (listStrawberry.Count == 0)
            {
                listStrawberry.Clear();
            }
        }
    }

    /// <summary>
    /// Takes an instance from the pool, marks it ungrouped with -1 and initialises it at TmpPos.
    /// Horizontal strawberries get no path here; others target listPath when it has points and
    /// otherwise build a path from LOD.
    /// </summary>
    public void SpawnStrawberry(SpawnType spawnType, Vector3 TmpPos, int TmpLevel, LevelOfDifficulty LOD, 
        List<Vector2> listPath, bool IsHorizontal, int StopIndex, bool IgnoreScoreGold)
    {
        Enemies_Strawberry tmpEnemy = GetPooledEnemy();
        if (tmpEnemy != null)
        {
            tmpEnemy.IsHorizontal = IsHorizontal;
            tmpEnemy.SetGroupIndex(-1);
            tmpEnemy.Init(spawnType, TmpLevel, TmpPos, StopIndex);
            if (IgnoreScoreGold)
            {
                tmpEnemy.BeIgnoreScoreGold(true, true);
            }
            
            if (IsHorizontal == false)
            {
                if (listPath != null && listPath.Count > 0)
                {
                    tmpEnemy.CreatePathByTargeting(listPath);
                }
                else
                {
                    tmpEnemy.CreatePath(LOD);
                }
            }
        }
    }

    /// <summary>
    /// Runs the group spawn as a coroutine, so callers return before the group exists and, with
    /// SpawnInScreen, before the effect delay ends.
    /// </summary>
    public void SpawnStrawberryPattern(SpawnType spawnType, Vector3 TmpPos, int TmpLevel, LevelOfDifficulty LOD, Pattern pattern,
        bool SpawnInScreen, float StartingDelayTime, float IntervalTime, List<Vector2> listPath, bool IgnoreScoreGold)
    {
        StartCoroutine(SpawnStrawberryPatternInCoroutine(spawnType,
            TmpPos, TmpLevel, LOD, pattern, SpawnInScreen, StartingDelayTime, IntervalTime, listPath, IgnoreScoreGold));
    }

    IEnumerator SpawnStrawberryPatternInCoroutine(SpawnType spawnType, Vector3 TmpPos, int TmpLevel, LevelOfDifficulty LOD, Pattern pattern,
        bool SpawnInScreen, float StartingDelayTime, float IntervalTime, List<Vector2> listPath, bool IgnoreScoreGold)
    {
        if (pattern != null)
        {
            pattern = Instantiate(pattern, TmpPos, Quaternion.identity) as Pattern;
        }

        if (pattern != null)
        {
            GroupIndex++;
            pattern.Init();

            Enemies_Strawberry leaderStrawberry = null;
            List<Enemies_Strawberry> listGroupStrawberry = new List<Enemies_Strawberry>();

            List<Vector3> listPos = pattern.GetAllSpawnPos(PatternSortType.None);
            // With SpawnInScreen a sound and one effect per spawn position play first, and members
            // appear only after CVEnemies.EffectSpawnAnimTime seconds.
            if (SpawnInScreen)
            {
                Mng_Audios.instance.OneShotAudio("Sounds/40_Play/fruit_apear", true);
                for (int i = 0; i < listPos.Count; i++)
                {
                    Mng_Effect.instance.CreateEffectSpawnEnemy(EnemiesType.Strawberry, listPos[i] + Vector3.forward);
                }

                yield return new WaitForSeconds(CVEnemies.EffectSpawnAnimTime);
            }

            for (int i = 0; i < listPos.Count; i++)
            {
                Enemies_Strawberry TmpStrawberry = GetPooledEnemy();
                
                // Added before the null check, so the list may hold nulls; the group manager skips
                // them.
                listGroupStrawberry.Add(TmpStrawberry);

                if (TmpStrawberry != null)
                {
                    TmpStrawberry.Init(spawnType, TmpLevel, listPos[i], -1);
                    if (IgnoreScoreGold)
                    {
                        TmpStrawberry.BeIgnoreScoreGold(true, true);
                    }
                    
                    TmpStrawberry.SetGroupIndex(GroupIndex);

                    // The first member becomes leader and builds the path. Each later one copies
                    // the leader's path and TurningPointIndex with its offset from the leader: a
                    // member at (2,1) with the leader at (0,1) copies with offset (2,0).
                    if (leaderStrawberry == null)
                    {
                        if (listPath != null && listPath.Count > 0)
                        {
                            TmpStrawberry.CreatePathByTargeting(listPath);
                        }
                        else
                        {
                            TmpStrawberry.CreatePath(LOD);
                        }
                        leaderStrawberry = TmpStrawberry;
                    }
                    else
                    {
                        Vector3 relativePos = TmpStrawberry.transform.position - leaderStrawberry.transform.position;
                        TmpStrawberry.CopyPath(leaderStrawberry.Path, leaderStrawberry.TurningPointIndex, relativePos);
                    }
                }
            }

            // The list has one slot per spawn position, so a group is managed whenever the pattern
            // has at least one position.
            if (listGroupStrawberry.Count > 0)
            {
                StartCoroutine(ManagerGroupInCoroutine(GroupIndex, listGroupStrawberry, StartingDelayTime, IntervalTime));
            }

            // The pattern instance only supplies positions and is destroyed once the members are
            // spawned.
            Destroy(pattern.gameObject);
        }
    }

    /// <summary>
    /// Polls every fixed update until no active member of this group still has OnReadyToRush false;
    /// null, inactive or regrouped members do not block. It then waits StartingDelayTime and calls
    /// StartRush on each still-qualifying member in list order.
    /// </summary>
    IEnumerator ManagerGroupInCoroutine(int GroupIndex, List<Enemies_Strawberry> listGroupStrawberry, float StartingDelayTime, float IntervalTime)
    {
        while (true)
        {
            bool AllReady = true;
            for (int i = 0; i < listGroupStrawberry.Count; i++)
            {
                if((listGroupStrawberry[i] != null
                    && listGroupStrawberry[i].gameObject.activeInHierarchy)
                    && listGroupStrawberry[i].GroupIndex == GroupIndex
                    && listGroupStrawberry[i].OnReadyToRush == false)
                {
                    AllReady = false;
                    break;
                }
            }

            if (AllReady)
            {
                break;
            }
            else
            {
                yield return new WaitForFixedUpdate();
            }
        }

        yield return new WaitForSeconds(StartingDelayTime);
        
        for (int i = 0; i < listGroupStrawberry.Count; i++)
        {
            if (listGroupStrawberry[i] != null
                && listGroupStrawberry[i].gameObject.activeInHierarchy
                && listGroupStrawberry[i].GroupIndex == GroupIndex)
            {
                listGroupStrawberry[i].StartRush();

                // Gaps are measured on Mng_Timer.PlayTime, polled each fixed update, not with
                // WaitForSeconds. With IntervalTime 0.3 members rush at or after PlayTime t, t+0.3
                // and t+0.6. A zero or negative interval rushes all of them in one frame, and a
                // gap also follows the last member.
                if (IntervalTime > 0)
                {
                    float NextTime = Mng_Timer.PlayTime + IntervalTime;
                    while (true)
                    {
                        if(Mng_Timer.PlayTime >= NextTime)
                        {
                            break;
                        }
                        yield return new WaitForFixedUpdate();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first inactive pooled instance after clearing IsHorizontal and its group. Only
    /// when none is free does it create one, deactivate it with OffActive and add it to the pool.
    /// </summary>
    Enemies_Strawberry GetPooledEnemy()
    {
        for (int i = 0;i < listPooledEnemy.Count; i++)
        {
            if (listPooledEnemy[i].gameObject.activeInHierarchy == false)
            {
                listPooledEnemy[i].IsHorizontal = false;
                listPooledEnemy[i].SetGroupIndex(-1);

                return listPooledEnemy[i];
            }
        }

        Enemies_Strawberry tmpEnemy = Instantiate(GetPrefabStrawberry(), new Vector3(0, 5000, 0), Quaternion.identity) as Enemies_Strawberry;
        tmpEnemy.SetGroupIndex(-1);
        tmpEnemy.OffActive();

        listPooledEnemy.Add(tmpEnemy);
        return tmpEnemy;
    }
}

[System.Serializable]
public class StrawberryPattern
{
    public float TimeOfSpawn = 0f;
    public int Level = 0;
    public int Count = 0;
    public SpawnDirection spawnDirection = SpawnDirection.None;

    /// <summary>
    /// A negative value makes CheckSpawn use its default ranges; zero or more pins the spawn rate,
    /// and the parameterless constructor leaves it at 0.
    /// </summary>
    public float PosRate;

    public LevelOfDifficulty LOD;
    public bool IsPattern = false;
    /// <summary>
    /// A negative value picks a random pattern from the folder.
    /// </summary>
    public int PatternIndex = 0;
    /// <summary>
    /// Seconds the group waits after all members are ready; IntervalTime is the PlayTime gap
    /// between members' rushes.
    /// </summary>
    public float StartingDelayTime;
    public float IntervalTime;

    public SpawnType spawnType = SpawnType.Normal;
    public float spawnposX = 0.5f;
    public float spawnposY = 0.5f;

    public List<Vector2> listPath = new List<Vector2>();
    
    public StrawberryPattern()
    {
    }

    public StrawberryPattern(float TmpTimeOfSpawn, WaveOfStrawberry wave)
    {
        TimeOfSpawn = TmpTimeOfSpawn;
        Level = wave.Level;
        // Int Random.Range excludes the max, so MinCount 2 and MaxCount 5 give 2, 3 or 4, while
        // equal bounds give that value.
        Count = Random.Range(wave.MinCount, wave.MaxCount);
        spawnDirection = wave.spawnDirection;
        PosRate = wave.PosRate;
        
        LOD = wave.LOD;
        IsPattern = wave.IsPattern;
        PatternIndex = wave.PatternIndex;
        StartingDelayTime = wave.StartingDelayTime;
        IntervalTime = wave.IntervalTime;
        // The list is shared by reference with the wave, not copied, so changes through either one
        // are seen by both.
        listPath = wave.listPath;

        spawnType = wave.spawnType;
        spawnposX = wave.spawnposX;
        spawnposY = wave.spawnposY;
    }

    public StrawberryPattern(StrawberryPattern pattern)
    {
        TimeOfSpawn = pattern.TimeOfSpawn;
        Level = pattern.Level;
        Count = pattern.Count;
        spawnDirection = pattern.spawnDirection;
        PosRate = pattern.PosRate;
        
        LOD = pattern.LOD;
        IsPattern = pattern.IsPattern;
        PatternIndex = pattern.PatternIndex;
        StartingDelayTime = pattern.StartingDelayTime;
        IntervalTime = pattern.IntervalTime;
        // Shares the same path list as the source pattern.
        listPath = pattern.listPath;

        spawnType = pattern.spawnType;
        spawnposX = pattern.spawnposX;
        spawnposY = pattern.spawnposY;
    }
}
