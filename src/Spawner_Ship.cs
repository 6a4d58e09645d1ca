/*
 * Keeps a time-sorted queue of ship spawn entries and turns due entries into Ship instances.
 * AddPattern inserts so the list stays ordered by TimeOfSpawn. When CheckSpawn is called and the
 * head entry is due against Mng_Timer.SpawnerTime, ReserveSpawnShip picks a position, spawns one
 * ship or one per point of a loaded Pattern prefab, then drops the head.
 * ClearSpawnerBeforeCurrentTime and AddCurrentTime prune or shift the whole queue. On resets the
 * static counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner_Ship : MonoBehaviour
{
    public Ship Pf_Ship;

    public List<ShipPattern> listShip = new List<ShipPattern>();

    /// <summary>
    /// Static, so shared by every Spawner_Ship; in this code only On writes them, setting both to
    /// zero.
    /// </summary>
    public static int SafeCount = 0;
    public static int CurrentShipCount = 0;

    public void On()
    {
        gameObject.SetActive(true);
        SafeCount = 0;
        CurrentShipCount = 0;
    }

    public void Off()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Inserts before the first strictly later entry, so equal times keep insertion order: times
    /// [1,3,3] plus 3 gives index 3, after the existing 3s. An empty list inserts at 0.
    /// </summary>
    public void AddPattern(float TmpSpawnTime, WaveOfShip wave)
    {
        int ll = listShip.Count;
        for (int i = 0;i < listShip.Count;i++)
        {
            if (TmpSpawnTime < listShip[i].TimeOfSpawn)
            {
                ll = i;
                break;
            }
        }

        listShip.Insert(ll, new ShipPattern(TmpSpawnTime, wave));
    }

    public void AddPattern(ShipPattern pattern)
    {
        int ll = listShip.Count;
        for (int i = 0; i < listShip.Count; i++)
        {
            if (pattern.TimeOfSpawn < listShip[i].TimeOfSpawn)
            {
                ll = i;
                break;
            }
        }

        listShip.Insert(ll, pattern);
    }

    /// <summary>
    /// Walks backwards so RemoveAt does not shift indices still to be visited; entries exactly at
    /// TmpTime stay.
    /// </summary>
    public void ClearSpawnerBeforeCurrentTime(float TmpTime)
    {
        for (int i = listShip.Count - 1; i >= 0; i--)
        {
            if (listShip[i].TimeOfSpawn < TmpTime)
                listShip.RemoveAt(i);
        }
    }

    /// <summary>
    /// Adds TmpTime to every entry; sorted order is kept because all entries shift equally.
    /// </summary>
    public void AddCurrentTime(float TmpTime)
    {
        for (int i = 0; i < listShip.Count; i++)
            listShip[i].TimeOfSpawn += TmpTime;
    }

    public void CheckSpawn()
    {
        // Only the head is checked because the list is sorted, and at most one entry spawns per
        // call, so several due entries drain over successive calls.
        if (listShip.Count > 0 && Mng_Timer.SpawnerTime >= listShip[0].TimeOfSpawn)
        {           
            ReserveSpawnShip();
        }
    }
    
    void ReserveSpawnShip()
    {
        Vector3 TmpSpawnPos = Vector3.zero;
        float TmpPosRate = listShip[0].SpawnPos;
        switch (listShip[0].spawnType)
        {
            case SpawnType.Normal:
                // A SpawnPos outside [0,1], such as the default -1, is replaced by a random rate
                // in [0,1].
                if (TmpPosRate < 0 || TmpPosRate > 1)
                {
                    TmpPosRate = Random.Range(0.0f, 1.0f);
                }
                TmpSpawnPos = Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent(TmpPosRate);
                break;
            case SpawnType.Middle:
                // Rates become offsets from the screen centre: spawnposX 0.75 on a 1080-wide
                // screen gives (0.75 - 0.5) * 1080 = 270. Other spawn types keep Vector3.zero.
                TmpSpawnPos.x = (listShip[0].spawnposX - 0.5f) * Screen.width;
                TmpSpawnPos.y = (listShip[0].spawnposY - 0.5f) * Screen.height;
                break;
        }

        if (listShip[0].IsPattern)
        {
            // Prefab is loaded from Resources by PatternIndex; if nothing loads, no ship spawns
            // but the entry is still removed below.
            string tmpFolderPath = "Prefabs/40_Play/Patterns/Ship/" + listShip[0].PatternIndex.ToString();
            Pattern tmpPattern = Resources.Load(tmpFolderPath, typeof(Pattern)) as Pattern;

            if (tmpPattern != null)
            {
                SpawnPattern(listShip[0].spawnType, TmpSpawnPos, listShip[0].Level, tmpPattern);
            }
        }
        else
        {
            SpawnShip(listShip[0].spawnType, TmpSpawnPos, listShip[0].Level);
        }

        if (listShip.Count > 0)
        {
            listShip.RemoveAt(0);
        }

        CheckSpawnFinish();
    }
    
    public void SpawnShip(SpawnType spawnType, Vector3 TmpSpawnPos, int TmpLevel)
    {
        Ship tmpEnemy = Instantiate(Pf_Ship, TmpSpawnPos, Quaternion.identity) as Ship;
        if (tmpEnemy != null)
        {
            tmpEnemy.Init(spawnType, TmpLevel);
        }
    }
    
    public void SpawnPattern(SpawnType spawnType, Vector3 TmpPos, int TmpLevel, Pattern pattern)
    {
        if (pattern != null)
        {
            // The instance only supplies positions through GetAllSpawnPos; one ship is spawned per
            // position and the instance is then destroyed.
            pattern = Instantiate(pattern, TmpPos, Quaternion.identity) as Pattern;
        }

        if (pattern != null)
        {
            pattern.Init();

            List<Vector3> listPos = pattern.GetAllSpawnPos(PatternSortType.None);
            for (int i = 0; i < listPos.Count; i++)
            {
                SpawnShip(spawnType, listPos[i], TmpLevel);
            }

            Destroy(pattern.gameObject);
        }
    }

    private void CheckSpawnFinish()
    {
        if (listShip.Count == 0)
        {
            listShip.Clear();
        }
    }
}

[System.Serializable]
public class ShipPattern
{
    public float TimeOfSpawn = 0f;
    public int Level = 0;
    public bool IsPattern = false;
    public int PatternIndex = 0;
    public float SpawnPos = -1f;

    public SpawnType spawnType = SpawnType.Normal;
    public float spawnposX = 0.5f;
    public float spawnposY = 0.5f;

    public ShipPattern(float TmpSpawnTime, WaveOfShip wave)
    {
        TimeOfSpawn = TmpSpawnTime;
        Level = wave.Level;
        IsPattern = wave.IsPattern;
        PatternIndex = wave.PatternIndex;
        SpawnPos = wave.SpawnPos;
        spawnType = wave.spawnType;
        spawnposX = wave.spawnposX;
        spawnposY = wave.spawnposY;
    }

    public ShipPattern(ShipPattern pattern)
    {
        TimeOfSpawn = pattern.TimeOfSpawn;
        Level = pattern.Level;
        IsPattern = pattern.IsPattern;
        PatternIndex = pattern.PatternIndex;
        SpawnPos = pattern.SpawnPos;
        spawnType = pattern.spawnType;
        spawnposX = pattern.spawnposX;
        spawnposY = pattern.spawnposY;

    }

    public ShipPattern()
    {
        TimeOfSpawn = 0.0f;
        SpawnPos = -1.0f;
    }
}
