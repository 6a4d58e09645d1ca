/*
 * Schedules and spawns watermelon enemies from a queue of AppleWatermelonPattern entries sorted by
 * time, reusing a pool of enemy instances. AddPattern inserts entries in ascending TimeOfSpawn
 * order. CheckSpawn compares the head entry with Mng_Timer.SpawnerTime and hands it to
 * ReserveSpawnWatermelon, which works out a position, runs one of four spawn styles and then
 * removes the entry. Every enemy comes through SpawnWatermelon, which takes a free pooled instance
 * or creates one from the cached prefab. Pattern prefabs come from Resources, are instantiated
 * only to read their spawn positions, and are then destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_Watermelon : MonoBehaviour {
    /// <summary>
    /// Cached prefab, loaded on first use by GetPrefabWatermelon.
    /// </summary>
    private Enemies_Watermelon Pf_AIWatermelon;
    /// <summary>
    /// Pool of every watermelon instance this spawner has created. An entry counts as free while
    /// its GameObject is inactive in the hierarchy.
    /// </summary>
    public List<Enemies_Watermelon> listPooledEnemy = new List<Enemies_Watermelon> ();

    /// <summary>
    /// Spawn queue. AddPattern keeps it in ascending TimeOfSpawn order, and CheckSpawn only ever
    /// looks at index 0.
    /// </summary>
    public List<AppleWatermelonPattern> listWatermelon = new List<AppleWatermelonPattern> ();

    /// <summary>
    /// Loads the prefab once, choosing the Normal folder when MissionLevel is 0 and the Hard folder
    /// otherwise. Later calls return the cached prefab, so a change to MissionLevel after the first
    /// call has no effect.
    /// </summary>
    public Enemies_Watermelon GetPrefabWatermelon () {
        if (Pf_AIWatermelon == null) {
            if (GameManager.MissionLevel == 0) {
                Pf_AIWatermelon = (Enemies_Watermelon)Resources.Load ("Prefabs/40_Play/Enemies/Normal/AI_Watermelon", typeof (Enemies_Watermelon));
            } else {
                Pf_AIWatermelon = (Enemies_Watermelon)Resources.Load ("Prefabs/40_Play/Enemies/Hard/AI_Watermelon", typeof (Enemies_Watermelon));
            }
        }
        return Pf_AIWatermelon;
    }

    /// <summary>
    /// Fills the pool with Count new instances, each created at a fixed position and switched off
    /// with OffActive. The list is cleared first, so only the new instances are tracked afterwards.
    /// </summary>
    public void InitPoolList (int Count) {

        listPooledEnemy.Clear ();
        for (int i = 0; i < Count; i++) {
            Enemies_Watermelon newWatermelon = (Enemies_Watermelon)Instantiate (GetPrefabWatermelon (), new Vector3 (0f, 5000f, 0f), Quaternion.identity);
            newWatermelon.OffActive ();
            listPooledEnemy.Add (newWatermelon);
        }
    }

    /// <summary>
    /// Inserts before the first entry with a strictly later time, which keeps the queue sorted.
    /// Entries with equal times stay in the order they were added. Example: with times [1,3,3], a
    /// new entry at time 3 goes to index 3 and one at time 2 goes to index 1.
    /// </summary>
    public void AddPattern (float TmpSpawnTime, WaveOfAppleWatermelon wave) {
        int TmpIndex = listWatermelon.Count;

        for (int i = 0; i < listWatermelon.Count; i++) {
            if (TmpSpawnTime < listWatermelon[i].TimeOfSpawn) {
                TmpIndex = i;
                break;
            }
        }
        listWatermelon.Insert (TmpIndex, new AppleWatermelonPattern (TmpSpawnTime, wave));
    }

    /// <summary>
    /// Same sorted insertion as the overload above, but for a pattern that already exists.
    /// </summary>
    public void AddPattern (AppleWatermelonPattern pattern) {
        int TmpIndex = listWatermelon.Count;

        for (int i = 0; i < listWatermelon.Count; i++) {
            if (pattern.TimeOfSpawn < listWatermelon[i].TimeOfSpawn) {
                TmpIndex = i;
                break;
            }
        }
        listWatermelon.Insert (TmpIndex, pattern);
    }

    /// <summary>
    /// Shifts every queued time by TmpTime. Since all entries move by the same amount, the sort
    /// order is unchanged.
    /// </summary>
    public void AddCurrentTime (float TmpTime) {
        for (int i = 0; i < listWatermelon.Count; i++) {
            listWatermelon[i].TimeOfSpawn += TmpTime;
        }
    }

    /// <summary>
    /// Walks backwards so that RemoveAt does not shift entries that have not been checked yet.
    /// Entries whose time equals TmpTime are kept.
    /// </summary>
    public void ClearSpawnerBeforeCurrentTime (float TmpTime) {
        for (int i = listWatermelon.Count - 1; i >= 0; i--) {
            if (listWatermelon[i].TimeOfSpawn < TmpTime) {
                listWatermelon.RemoveAt (i);
            }
        }
    }

    /// <summary>
    /// Spawns at most one entry per call, the earliest one. If several are due, each later call
    /// handles the next. The Count check stops index 0 from being read on an empty queue.
    /// </summary>
    public void CheckSpawn () {
        if (listWatermelon.Count > 0 && Mng_Timer.SpawnerTime >= listWatermelon[0].TimeOfSpawn) {
            ReserveSpawnWatermelon ();
        }
    }

    /// <summary>
    /// Handles the head entry. It first works out a position from spawnType, then branches on
    /// wayOfSpawn, and finally removes the entry.
    /// </summary>
    void ReserveSpawnWatermelon () {
        int TmpIndexOfPattern = listWatermelon[0].patternIndex;
        Vector3 TmpSpawnPos = Vector3.zero;
        float TmpSpawnPosPercent = listWatermelon[0].SpawnPos;

        switch (listWatermelon[0].spawnType) {
            case SpawnType.Normal:

                // A percent outside 0..1 means "random". The value picked here is also used later
                // as the centre for the Special row.
                if (TmpSpawnPosPercent < 0f || TmpSpawnPosPercent > 1f) {
                    TmpSpawnPosPercent = Random.Range (0f, 1f);
                }
                TmpSpawnPos = Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent (TmpSpawnPosPercent);

                break;
            case SpawnType.Middle:
                // spawnposX and spawnposY are screen fractions mapped to offsets from the centre,
                // with z left at 0. For example, 0.75 on an 800-pixel-wide screen gives x = 200.
                TmpSpawnPos.x = (listWatermelon[0].spawnposX - 0.5f) * Screen.width;
                TmpSpawnPos.y = (listWatermelon[0].spawnposY - 0.5f) * Screen.height;
                break;
        }

        switch (listWatermelon[0].wayOfSpawn) {
            case WayOfSpawn.Pattern:
                string tmpResourceString = "Prefabs/40_Play/Patterns/Watermelon/";
                Pattern TmpSpawnWatermelonPattern = null;

                // A negative index picks a random prefab from the difficulty folder. Otherwise the
                // path ends in the index, for example ".../Watermelon/Normal/2".
                if (TmpIndexOfPattern < 0) {
                    switch (listWatermelon[0].levelOfDifficulty) {
                        case LevelOfDifficulty.Easy:
                            tmpResourceString = tmpResourceString + "Easy";
                            break;
                        case LevelOfDifficulty.Normal:
                            tmpResourceString = tmpResourceString + "Normal";
                            break;
                        case LevelOfDifficulty.Hard:
                            tmpResourceString = tmpResourceString + "Hard";
                            break;
                    }
                    Object[] tmpResourceObjects = Resources.LoadAll (tmpResourceString, typeof (Pattern));
                    if (tmpResourceObjects != null && tmpResourceObjects.Length > 0) {
                        TmpSpawnWatermelonPattern = (Pattern) tmpResourceObjects[Random.Range (0, tmpResourceObjects.Length)];
                    } else {
                        FADebug.Log ("There is no Watermelon Pattern");
                    }
                } else {
                    switch (listWatermelon[0].levelOfDifficulty) {
                        case LevelOfDifficulty.Easy:
                            tmpResourceString = tmpResourceString + "Easy/" + TmpIndexOfPattern;
                            break;
                        case LevelOfDifficulty.Normal:
                            tmpResourceString = tmpResourceString + "Normal/" + TmpIndexOfPattern;
                            break;
                        case LevelOfDifficulty.Hard:
                            tmpResourceString = tmpResourceString + "Hard/" + TmpIndexOfPattern;

                            break;
                    }
                    // If the load or the cast throws, the error is logged and the pattern stays
                    // null, so nothing spawns for this entry.
                    try {
                        TmpSpawnWatermelonPattern = (Pattern) Resources.Load (tmpResourceString, typeof (Pattern));
                    } catch {
                        FADebug.Log ("Watermelon IndexOfPattern Is Fuck !");
                    }
                }

                if (TmpSpawnWatermelonPattern != null) {
                    // In RandomSpawn mode the pattern is instantiated only to count its positions.
                    // That many enemies are then spawned one by one at random positions inside the
                    // CVEnemies.OneByOne area, and the positions themselves are ignored.
                    if (listWatermelon[0].RandomSpawn > 0) {
                        if (TmpSpawnWatermelonPattern != null) {
                            TmpSpawnWatermelonPattern = (Pattern) Instantiate (TmpSpawnWatermelonPattern, new Vector3 (0f, 5000f, 0f), Quaternion.identity);
                        }
                        List<Vector3> listPos = TmpSpawnWatermelonPattern.GetAllSpawnPos (PatternSortType.None);
                        int tmpCount = listPos.Count;

                        StartCoroutine (TimeAttackOfEnemies (SpawnType.Middle, tmpCount, CVEnemies.OneByOne_SpawnArea[0], CVEnemies.OneByOne_SpawnArea[1], CVEnemies.OneByOne_SpawnArea[2], CVEnemies.OneByOne_SpawnArea[3], CVEnemies.OneByOne_SpawnDelay, listWatermelon[0].Level));
                        Destroy (TmpSpawnWatermelonPattern.gameObject);
                    } else {
                        // Otherwise the whole pattern is spawned around TmpSpawnPos. TmpSpawnPos
                        // stays at zero if spawnType matched neither case above.
                        SpawnPattern (listWatermelon[0].spawnType, TmpSpawnPos, listWatermelon[0].Level, TmpSpawnWatermelonPattern, false, false);
                    }

                }
                break;
            // Same folder-or-index loading as Pattern, but under Crowd. All positions are spawned
            // at once in this frame, with no effect or delay.
            case WayOfSpawn.Crowd:
                string tmpCrowdResourcePath = "Prefabs/40_Play/Crowd/";
                Pattern tmpPattern = null;
                if (TmpIndexOfPattern < 0) {
                    switch (listWatermelon[0].levelOfDifficulty) {
                        case LevelOfDifficulty.Easy:
                            tmpCrowdResourcePath = tmpCrowdResourcePath + "Easy";
                            break;
                        case LevelOfDifficulty.Normal:
                            tmpCrowdResourcePath = tmpCrowdResourcePath + "Normal";
                            break;
                        case LevelOfDifficulty.Hard:
                            tmpCrowdResourcePath = tmpCrowdResourcePath + "Hard";
                            break;
                    }
                    Object[] tmpResourceObjects = Resources.LoadAll (tmpCrowdResourcePath, typeof (Pattern));
                    if (tmpResourceObjects != null && tmpResourceObjects.Length > 0) {
                        tmpPattern = (Pattern) tmpResourceObjects[Random.Range (0, tmpResourceObjects.Length)];
                    } else {
                        FADebug.Log ("There is no Watermelon Crowd");
                    }
                } else {
                    switch (listWatermelon[0].levelOfDifficulty) {
                        case LevelOfDifficulty.Easy:
                            tmpCrowdResourcePath = tmpCrowdResourcePath + "Easy/" + TmpIndexOfPattern;
                            break;
                        case LevelOfDifficulty.Normal:
                            tmpCrowdResourcePath = tmpCrowdResourcePath + "Normal/" + TmpIndexOfPattern;
                            break;
                        case LevelOfDifficulty.Hard:
                            tmpCrowdResourcePath = tmpCrowdResourcePath + "Hard/" + TmpIndexOfPattern;

                            break;
                    }
                    try {
                        tmpPattern = (Pattern) Resources.Load (tmpCrowdResourcePath, typeof (Pattern));
                    } catch {
                        FADebug.Log ("Watermelon IndexOfCrowd Is Fuck !");
                    }
                }

                if (tmpPattern != null) {
                    // The prefab is instantiated at TmpSpawnPos so that GetAllSpawnPos returns
                    // world positions offset by it. Init runs before those positions are read.
                    tmpPattern = (Pattern) Instantiate (tmpPattern, TmpSpawnPos, Quaternion.identity);
                }
                if (tmpPattern != null) {
                    tmpPattern.Init ();
                    List<Vector3> listPos = tmpPattern.GetAllSpawnPos (PatternSortType.None);
                    for (int i = 0; i < listPos.Count; i++) {
                        SpawnWatermelon (listWatermelon[0].spawnType, listPos[i], listWatermelon[0].Level, false, -1, false);
                    }
                    Destroy (tmpPattern.gameObject);
                }
                break;
            case WayOfSpawn.Special:
                // An index of 0 or less falls back to a count set by difficulty. A positive index
                // is used directly as the number of enemies in the row.
                if (TmpIndexOfPattern <= 0) {
                    switch (listWatermelon[0].levelOfDifficulty) {
                        case LevelOfDifficulty.Easy:
                            TmpIndexOfPattern = 3;
                            break;
                        case LevelOfDifficulty.Normal:
                            TmpIndexOfPattern = 5;
                            break;
                        case LevelOfDifficulty.Hard:
                            TmpIndexOfPattern = 7;
                            break;
                    }
                }
                int TmpCount = TmpIndexOfPattern;
                float TmpDeltaPos = 0.15f;

                // Moves the start left so the row is centred on the percent, with a spacing of
                // 0.15. For 3 around 0.5: 0.35, 0.5, 0.65. For 4 around 0.5: start at 0.5 - 0.075
                // - 0.15 = 0.275, giving 0.275, 0.425, 0.575, 0.725.
                if (TmpCount % 2 != 0) {
                    TmpSpawnPosPercent += -1f * TmpDeltaPos * (((float) TmpCount - 1) * 0.5f);
                } else {
                    TmpSpawnPosPercent += -1f * TmpDeltaPos * 0.5f;
                    TmpSpawnPosPercent += -1f * TmpDeltaPos * (((float) TmpCount - 2) * 0.5f);
                }

                for (int i = 0; i < TmpCount; i++) {
                    SpawnWatermelon (listWatermelon[0].spawnType, Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent (TmpSpawnPosPercent), listWatermelon[0].Level, false, -1, false);
                    TmpSpawnPosPercent += TmpDeltaPos;
                }
                break;
            case WayOfSpawn.OnebyOne:
                // The pattern index is used as the number of enemies. The entry's area and
                // IntervalTime set the bounds and the delay.
                StartCoroutine (TimeAttackOfEnemies (SpawnType.Middle, TmpIndexOfPattern, listWatermelon[0].XMin, listWatermelon[0].XMax, listWatermelon[0].YMin, listWatermelon[0].YMax, listWatermelon[0].IntervalTime, listWatermelon[0].Level));
                break;
        }

        // The entry is removed only after dispatch, because the cases above read listWatermelon[0]
        // throughout. Coroutines started here already hold their own copies of the arguments.
        if (listWatermelon.Count > 0) {
            listWatermelon.RemoveAt (0);
        }

        CheckSpawnFinish ();
    }

    /// <summary>
    /// Spawns MaxCnt enemies over time, with WaitingTime between attempts. A WaitingTime of 0 or
    /// less does them all in one frame.
    /// </summary>
    IEnumerator TimeAttackOfEnemies (SpawnType spawnType, int MaxCnt, float XMin, float XMax, float YMin, float YMax, float WaitingTime, int TmpLevel) {
        int Cnt = 0;

        List<Transform> listSpawnPos = new List<Transform> ();
        while (Cnt < MaxCnt) {
            Vector3 SpawnPos = Vector3.zero;
            bool Escape = true;
            int LoopCnt = 0;
            // Tries up to 10 random positions, rejecting any closer than the minimum distance,
            // scaled by ScreenRate, to an earlier spawn that is still active. Despawned or
            // destroyed earlier enemies no longer block positions.
            while (true) {
                Escape = true;
                SpawnPos = Spawner_Enemies.instance.GetRandomPosInScreen (XMin, XMax, YMin, YMax);

                for (int i = 0; i < listSpawnPos.Count; i++) {
                    if (listSpawnPos[i] != null) {
                        if (listSpawnPos[i].gameObject.activeInHierarchy && Vector3.Distance (SpawnPos, listSpawnPos[i].position) < (CVEnemies.OneByOneMinObjectDistance * Mng_Resolution.ScreenRate)) {
                            Escape = false;
                            break;
                        }
                    }
                }

                LoopCnt++;
                if (Escape == true) {
                    break;
                }
                if (LoopCnt >= 10) {
                    break;
                }
            }
            // If all 10 tries were rejected, the slot is skipped but still counted and still
            // waited on, so fewer than MaxCnt enemies can appear.
            if (Escape) {
                Transform TmpTf = SpawnWatermelon (spawnType, SpawnPos, TmpLevel, false, -1, false).transform;
                listSpawnPos.Add (TmpTf);
            }

            Cnt++;
            if (WaitingTime > 0) {
                yield return new WaitForSeconds (WaitingTime);
            }
        }
    }

    /// <summary>
    /// IsHorizontal is set before Init, so Init sees the value from the caller. GetPooledEnemy has
    /// already reset it to false. StopIndex is passed straight through to Init.
    /// </summary>
    public Enemies_Watermelon SpawnWatermelon (SpawnType spawnType, Vector3 TmpSpawnPos, int TmpLevel, bool IsHorizontal, int StopIndex, bool IgnoreScoreGold) {
        Enemies_Watermelon TmpSpawnWatermelon = GetPooledEnemy ();
        if (TmpSpawnWatermelon != null) {
            TmpSpawnWatermelon.IsHorizontal = IsHorizontal;
            TmpSpawnWatermelon.Init (spawnType, TmpLevel, TmpSpawnPos, StopIndex);
            if (IgnoreScoreGold == true) {
                TmpSpawnWatermelon.BeIgnoreScoreGold (true, true);
            }
        }
        return TmpSpawnWatermelon;
    }

    public void SpawnPattern (SpawnType spawnType, Vector3 TmpPos, int TmpLevel, Pattern pattern, bool SpawnInScreen, bool IgnoreScoreGold) {
        StartCoroutine (SpawnWatermelonPatternInCoroutine (spawnType, TmpPos, TmpLevel, pattern, SpawnInScreen, IgnoreScoreGold));
    }

    /// <summary>
    /// The copy is placed at TmpPos, so its spawn positions are offset by it. The copy is destroyed
    /// once the enemies have spawned.
    /// </summary>
    IEnumerator SpawnWatermelonPatternInCoroutine (SpawnType spawnType, Vector3 TmpPos, int TmpLevel, Pattern pattern, bool SpawnInScreen, bool IgnoreScoreGold) {
        if (pattern != null) {
            pattern = (Pattern) Instantiate (pattern, TmpPos, Quaternion.identity);
        }

        if (pattern != null) {
            pattern.Init ();
            List<Vector3> listPos = pattern.GetAllSpawnPos (PatternSortType.None);

            // When spawning on screen, plays one sound and one effect per position, 1 unit along
            // Vector3.forward. It then waits EffectSpawnAnimTime before any enemy appears.
            if (SpawnInScreen) {
                Mng_Audios.instance.OneShotAudio ("Sounds/40_Play/fruit_apear", true);
                for (int i = 0; i < listPos.Count; i++) {
                    Mng_Effect.instance.CreateEffectSpawnEnemy (EnemiesType.Strawberry, listPos[i] + Vector3.forward);
                }
                yield return new WaitForSeconds (CVEnemies.EffectSpawnAnimTime);
            }
            for (int i = 0; i < listPos.Count; i++) {
                SpawnWatermelon (spawnType, listPos[i], TmpLevel, false, -1, IgnoreScoreGold);
            }
            Destroy (pattern.gameObject);
        }
    }

    void CheckSpawnFinish () {
        if (listWatermelon.Count == 0) {
            listWatermelon.Clear ();
        }
    }

    /// <summary>
    /// Returns the first inactive pooled instance, resetting IsHorizontal to false. If none is
    /// free, the pool grows by one new instance, so this never runs out of instances.
    /// </summary>
    private Enemies_Watermelon GetPooledEnemy () {
        for (int i = 0; i < listPooledEnemy.Count; i++) {
            if (!listPooledEnemy[i].gameObject.activeInHierarchy) {
                listPooledEnemy[i].IsHorizontal = false;
                return listPooledEnemy[i];
            }
        }

        Enemies_Watermelon newWatermelon = (Enemies_Watermelon)Instantiate (GetPrefabWatermelon (), new Vector3 (0f, 5000f, 0f), Quaternion.identity);
        newWatermelon.OffActive ();
        listPooledEnemy.Add (newWatermelon);
        return newWatermelon;
    }
}
