/*
 * Schedules and spawns Kiwano enemies from a queue of KiwanoPattern entries kept sorted by spawn
 * time, reusing pooled enemy instances. AddPattern inserts entries in time order, and
 * AddCurrentTime and ClearSpawnerBeforeCurrentTime shift or drop them. CheckSpawn, called
 * repeatedly from outside, starts a coroutine for the head entry once Mng_Timer.SpawnerTime
 * reaches its time. A plain entry spawns Count enemies at random screen positions, one per
 * WaitingTime; a pattern entry loads a PatternKiwano prefab and spawns at its child positions on
 * their own timers. Both coroutines stop early once the wave turns to Fever.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_Kiwano : MonoBehaviour
{
    #region Variables

    public static int KiwanoCount = 0;

    public List<Enemies_Kiwano> listPooledEnemy = new List<Enemies_Kiwano>();
    public Enemies_Kiwano Pf_AIKiwano;

    public List<KiwanoPattern> listKiwano = new List<KiwanoPattern>();

    #endregion

    #region Basic

    /// <summary>
    /// Resets the shared static counter each time a spawner wakes, so a value from an earlier scene
    /// does not carry over.
    /// </summary>
    private void Awake()
    {
        KiwanoCount = 0;
    }

    #endregion

    #region Init Pool

    // 지정된 수만큼 Enemy 를 미리 만들어 둔다.
    public void InitPoolList(int Count)
    {
        listPooledEnemy.Clear();
        for (int i = 0; i < Count; i++)
        {
            // Pooled enemies are created far from the play area at height 5000 and switched off
            // until GetPooledEnemy hands them out.
            Enemies_Kiwano tmpEnemy = Enemies_Kiwano.Instantiate(Pf_AIKiwano, new Vector3(0, 5000, 0), Quaternion.identity);
            tmpEnemy.OffActive();

            listPooledEnemy.Add(tmpEnemy);
        }
    }

    #endregion

    #region Add spawn pattern

    // 인자로 받은 패턴에 대한 정보를를 추가한다.
    public void AddPattern(float TmpSpawnTime, WaveOfKiwano wave)
    {
        // Defaults to the end of the list, and an entry goes before the first entry with a
        // strictly later time, so equal times keep their insertion order. Example: times 1, 3, 3,
        // 5 with a new 3 gives index 3, just before 5.
        int TmpIndex_ = listKiwano.Count;
        for (int i = 0; i < listKiwano.Count; i++) // 현재 패턴리스트에서 해당 패턴의 위치를 찾는다.
        {
            if (TmpSpawnTime < listKiwano[i].TimeOfSpawn)
            {
                TmpIndex_ = i;
                break;
            }
        }
        listKiwano.Insert(TmpIndex_, new KiwanoPattern(TmpSpawnTime, wave));
    }

    // 추가된 패턴의 시작시간에 인자만큼 Delay 를 추가함
    public void AddCurrentTime(float TmpTime)
    {
        for (int i = 0; i < listKiwano.Count; i++)
        {
            listKiwano[i].TimeOfSpawn += TmpTime;
        }
    }

    // 인자로 받은 시간 이하의 패턴은 스폰을 하지않게 하고 지운다.
    public void ClearSpawnerBeforeCurrentTime(float TmpTime)
    {
        // Walks backwards so that RemoveAt does not shift entries that are still to be checked.
        for (int i = listKiwano.Count - 1; i >= 0; i--)
        {
            if (listKiwano[i].TimeOfSpawn < TmpTime)
            {
                listKiwano.RemoveAt(i);
            }
        }
    }

    #endregion

    #region Check Spawn

    // 저장된 패턴을 검사해서 소환해준다.
    public void CheckSpawn()
    {
        // No Kiwano spawns start during Fever; pending entries wait in the queue until the wave
        // type changes.
        if (Mng_Wave.waveType == WaveCategory.Fever)
        {
            return;
        }

        // Only the head is checked because the list is sorted, so at most one entry starts per
        // call.
        if (listKiwano.Count > 0 && Mng_Timer.SpawnerTime >= listKiwano[0].TimeOfSpawn)
        {
            if (!listKiwano[0].IsPattern)
            {
                StartCoroutine(SpawnKiwanoInCoroutine());
            }
            else
            {
                StartCoroutine(SpawnKiwanoPatternInCoroutine());
            }
            // Removal must come after StartCoroutine, because each coroutine reads listKiwano[0]
            // synchronously before its first yield; removing the entry first would make it read
            // the next entry or go out of range.
            listKiwano.RemoveAt(0);
            CheckSpawnFinish();
        }
    }

    void CheckSpawnFinish()
    {
        if (listKiwano.Count == 0)
        {
            listKiwano.Clear();
        }
    }

    #endregion
    #region Get Requirement - Pool

    // Get an Enemy from pool
    private Enemies_Kiwano GetPooledEnemy()
    {
        // Returns the first inactive pooled enemy; when all are in use, a new one is created and
        // added, so the pool only grows.
        for (int i = 0; i < listPooledEnemy.Count; i++)
        {
            if (!listPooledEnemy[i].gameObject.activeInHierarchy)
            {
                return listPooledEnemy[i];
            }
        }

        Enemies_Kiwano TmpAIKiwano = Enemies_Kiwano.Instantiate(Pf_AIKiwano, new Vector3(0, 5000, 0), Quaternion.identity);
        TmpAIKiwano.OffActive();
        listPooledEnemy.Add(TmpAIKiwano);
        return TmpAIKiwano;
    }

    #endregion

    #region Spawn

    IEnumerator SpawnKiwanoInCoroutine()
    {
        // Copied before the first yield, since the head entry is removed right after this
        // coroutine starts.
        int Count = listKiwano[0].Count;
        float WaitingTime = listKiwano[0].WaitingTime;
        int TmpLevel = listKiwano[0].Level;

        float SpawnDeltaTime = 0f;
        while (true)
        {
            // 몹 스폰
            SpawnDeltaTime += Time.deltaTime*Mng_Timer.TimeScale;
            // The timer advances by frame time scaled by Mng_Timer.TimeScale and resets to zero on
            // each spawn, dropping any overshoot. Example: WaitingTime 0.5 and Count 3 spawn at
            // roughly 0.5, 1.0 and 1.5 scaled seconds.
            if (SpawnDeltaTime >= WaitingTime)
            {
                SpawnDeltaTime = 0f;
                SpawnKiwano(Spawner_Enemies.instance.GetRandomPosInScreen(0.05f, 0.95f, 0.4f, 0.9f), TmpLevel);

                Count--;
                if (Count <= 0) break;
            }

            if (Mng_Wave.waveType == WaveCategory.Fever) break;

            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator SpawnKiwanoPatternInCoroutine()
    {
        string URL = "Prefabs/40_Play/Patterns/Kiwano/";

        int IndexOfPattern = listKiwano[0].PatternIndex;
        int TmpLevel = listKiwano[0].Level;

        PatternKiwano Pf_Kiwano = null;

        // A negative index picks a random prefab from the difficulty folder; otherwise the path
        // names one prefab, for example Normal/2 for Normal and index 2.
        if (IndexOfPattern < 0)
        {
            switch (listKiwano[0].LOD)
            {
                case LevelOfDifficulty.Easy:
                    URL = Mng_Text.CombineString(URL, "Easy");
                    break;
                case LevelOfDifficulty.Normal:
                    URL = Mng_Text.CombineString(URL, "Normal");
                    break;
                case LevelOfDifficulty.Hard:
                    URL = Mng_Text.CombineString(URL, "Hard");
                    break;
            }

            object[] tmpLoad = Resources.LoadAll(URL, typeof(PatternKiwano));
            if (tmpLoad != null && tmpLoad.Length > 0)
            {
                Pf_Kiwano = (PatternKiwano)tmpLoad[Random.Range(0, tmpLoad.Length)];
            }
            else
            {
                FADebug.Log("There is no Kiwano Pattern");
            }
        }
        else
        {
            switch (listKiwano[0].LOD)
            {
                case LevelOfDifficulty.Easy:
                    URL = Mng_Text.CombineString(URL, "Easy/", IndexOfPattern.ToString());
                    break;
                case LevelOfDifficulty.Normal:
                    URL = Mng_Text.CombineString(URL, "Normal/", IndexOfPattern.ToString());
                    break;
                case LevelOfDifficulty.Hard:
                    URL = Mng_Text.CombineString(URL, "Hard/", IndexOfPattern.ToString());
                    break;
            }

            try
            {
                // Resources.Load returns null when no asset is at the path, which leaves Pf_Kiwano
                // null so nothing spawns.
                Pf_Kiwano = (PatternKiwano)Resources.Load(URL, typeof(PatternKiwano));
            }
            catch
            {
                FADebug.Log("Kiwano IndexOfPattern Is Fuck !");
            }
        }

        PatternKiwano TmpPattern = null;

        if (Pf_Kiwano != null)
        {
            TmpPattern = PatternKiwano.Instantiate(Pf_Kiwano, Vector3.zero, Quaternion.identity);
        }

        if (TmpPattern != null)
        {
            TmpPattern.Init();

            if (TmpPattern.listChild != null
                && TmpPattern.listChild.Count > 0)
            {
                float SpawnDeltaTime = 0f;

                while (true)
                {
                    if (TmpPattern.listChild.Count <= 0) break;

                    SpawnDeltaTime += Time.deltaTime*Mng_Timer.TimeScale;

                    // Each child spawns once the elapsed scaled time reaches its own WaitingTime
                    // and is then removed from the list; the loop ends when the list is empty or
                    // Fever starts.
                    for (int i = 0; i < TmpPattern.listChild.Count; i++)
                    {
                        if (TmpPattern.listChild[i].Tf_Child != null)
                        {
                            if (SpawnDeltaTime >= TmpPattern.listChild[i].WaitingTime)
                            {
                                SpawnKiwano(TmpPattern.listChild[i].Tf_Child.position, TmpLevel);
                                TmpPattern.listChild.RemoveAt(i);
                            }
                        }
                    }

                    if (Mng_Wave.waveType == WaveCategory.Fever) break;

                    yield return new WaitForEndOfFrame();
                }
            }

            // The instantiated pattern object only supplies positions and timings, so it is
            // destroyed once spawning stops.
            Destroy(TmpPattern.gameObject);
        }
    }

    public void SpawnKiwano(Vector3 TmpPos, int TmpLevel)
    {
        Enemies_Kiwano TmpAI = GetPooledEnemy();

        if (TmpAI != null)
        {
            // The level is set on the enemy and also passed to Init.
            TmpAI.Level = TmpLevel;
            TmpAI.Init(SpawnType.Normal, TmpLevel, TmpPos);
        }
    }

    #endregion
}

// 스폰을 하기위한 개별 몹 정보
[System.Serializable]
public class KiwanoPattern
{
    public float            TimeOfSpawn;        // 스폰 하는 시간
    public int              Level;              // 몹 체력

    public int              Count;              // 스폰 개수
    public float            WaitingTime;        // 몹이 나오는 간격

    public LevelOfDifficulty LOD;               // 패턴 난이도
    public int              PatternIndex;       // 패턴 번호
    public bool             IsPattern;          // 패턴 사용 여부

    public KiwanoPattern() { }
    public KiwanoPattern(float TmpTimeOfSpawn, WaveOfKiwano wave)
    {
        TimeOfSpawn = TmpTimeOfSpawn;
        Level = wave.Level;

        // The integer overload of Random.Range excludes the maximum, so MinCount 2 and MaxCount 5
        // give 2, 3 or 4; the float interval below includes both ends.
        Count = Random.Range(wave.MinCount, wave.MaxCount);
        WaitingTime = Random.Range(wave.MinIntervalTime, wave.MaxIntervalTime);

        float TmpDirection = FrequencyFunction.GetRandomValue(0f, 1f);

        // The roll is compared with cumulative rates. Example: RateOfEasy 0.3 and RateOfNormal 0.5
        // map 0.2 to Easy, 0.6 to Normal and 0.9 to Hard.
        if (TmpDirection <= wave.RateOfEasy)
        {
            LOD = LevelOfDifficulty.Easy;
        }
        else if (TmpDirection <= wave.RateOfEasy + wave.RateOfNormal)
        {
            LOD = LevelOfDifficulty.Normal;
        }
        else
        {
            LOD = LevelOfDifficulty.Hard;
        }

        this.PatternIndex = wave.Index;
        IsPattern = wave.IsPattern;
    }

    /// <summary>
    /// Copies every field, including the already chosen count, interval and difficulty, so the copy
    /// spawns the same way as the source entry.
    /// </summary>
    public KiwanoPattern(KiwanoPattern pattern)
    {
        TimeOfSpawn = pattern.TimeOfSpawn;
        Level = pattern.Level;

        Count = pattern.Count;
        WaitingTime = pattern.WaitingTime;

        LOD = pattern.LOD;
        this.PatternIndex = pattern.PatternIndex;
        IsPattern = pattern.IsPattern;
    }
}
