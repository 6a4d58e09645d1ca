/*
 * Keeps one persistent object that preloads Spine skeleton data before a stage is played. Pooling
 * creates the object only when none exists and passes the stage identifiers to StartPool.
 * StartPool marks the object to survive scene loads, frees assets pooled earlier and walks twenty
 * enemy slots through LoadSpine. It then asks each pooled asset for its skeleton data. LoadSpine
 * loads only the apple enemy prefab, and at most once per component.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpineRefs : MonoBehaviour
{
    private static SpineRefs s_Instance = null;

    public static SpineRefs instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(SpineRefs)) as SpineRefs;
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// When an instance already exists, nothing happens here; calling StartPool on that instance
    /// refreshes the pool instead.
    /// </summary>
    public static void Pooling(int mL, int e, int s)
    {
        if (instance == null)
        {
            GameObject i = new GameObject();
            i.AddComponent<SpineRefs>();
            // The getter's lookup finds the component just added, so StartPool runs on the new
            // object.
            instance.StartPool(mL, e, s);
        }
    }

    bool IsPoolApple = false;
    List<SkeletonDataAsset> skeleton = new List<SkeletonDataAsset>();

    public void StartPool(int mL, int e, int s)
    {
        DontDestroyOnLoad(gameObject);

        StageInfo info = StageManager.GetStageInfo(mL, e, s);
        // Earlier assets are destroyed and the list cleared before loading for the new stage.
        if (skeleton.Count > 0)
        {
            for (int i = 0; i < skeleton.Count; i++)
            {
                if (skeleton[i] != null)
                {
                    Destroy(skeleton[i]);
                }
            }

            skeleton.Clear();
        }

        // Slot indices 0 to 19 match the switch cases in LoadSpine.
        for (int i = 0; i < 20; i++)
        {
            LoadSpine(i, info, mL, e, s);
        }

        PoolingSpine();
    }

    private void LoadSpine(int index, StageInfo stageInfo, int ml, int e, int s)
    {
        // num stays -1 when no level applies. For mL and e both 0 with s equal to 0, 2 or 4, only
        // indices 0 and 1 get 0.
        int num = -1;

        if (ml == 0 && e == 0 && (s == 0 || s == 2 || s == 4))
        {
            if (index > 1) num = -1; else num = 0;
        }
        else
        {
            // Indices 0 and 1 set nothing and keep -1; indices 2 to 19 read the matching enemy
            // level from the stage info.
            switch (index)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    num = stageInfo.Level_Apple;
                    break;
                case 3:
                    num = stageInfo.Level_Orange;
                    break;
                case 4:
                    num = stageInfo.Level_Strawberry;
                    break;
                case 5:
                    num = stageInfo.Level_Pineapple;
                    break;
                case 6:
                    num = stageInfo.Level_Watermelon;
                    break;
                case 7:
                    num = stageInfo.Level_Banana;
                    break;
                case 8:
                    num = stageInfo.Level_Kiwano;
                    break;
                case 9:
                    num = stageInfo.Level_AppleHard;
                    break;
                case 10:
                    num = stageInfo.Level_DropShipApple;
                    break;
                case 11:
                    num = stageInfo.Level_DropShipOrange;
                    break;
                case 12:
                    num = stageInfo.Level_DropShipStrawberry;
                    break;
                case 13:
                    num = stageInfo.Level_DropShipPineapple;
                    break;
                case 14:
                    num = stageInfo.Level_DropShipWatermelon;
                    break;
                case 15:
                    num = stageInfo.Level_BossApple;
                    break;
                case 16:
                    num = stageInfo.Level_BossOrange;
                    break;
                case 17:
                    num = stageInfo.Level_BossStrawberry;
                    break;
                case 18:
                    num = stageInfo.Level_BossPineapple;
                    break;
                case 19:
                    num = stageInfo.Level_BossWatermelon;
                    break;

            }
        }

        // Indices 2, 9, 10 and 15 share the apple prefab. IsPoolApple lets only the first of them
        // reached, index 2 in the loop, load it. The asset is kept only when that slot's num is 0
        // or more, and the temporary instance is then destroyed.
        if (index == 2 || index == 10 || index == 15 || index == 9)
        {
            if (IsPoolApple == true)
            {
                return;
            }
            IsPoolApple = true;
            Enemies_Apple go = (Enemies_Apple)Instantiate(Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Apple0", typeof(Enemies_Apple)));
            SkeletonDataAsset spine = go.GetComponentInChildren<SkeletonAnimation>().skeletonDataAsset;
            if (spine != null && num >= 0)
            {
                skeleton.Add(spine);
            }
            Destroy(go.gameObject);

        }

    }


    private void PoolingSpine()
    {
        for (int i = 0; i < skeleton.Count; i++)
        {
            FADebug.Log("Pool!");
            if (skeleton[i] != null)
            {
                // Requests each asset's skeleton data so it is loaded ahead of play; the returned
                // data is not kept here.
                skeleton[i].GetSkeletonData(false);
            }
        }
    }
}
