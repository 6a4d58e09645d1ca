/*
 * Keeps each stage's ranking, keyed by mission level, episode and stage, in two forms. The
 * localRanking list is saved to PlayerPrefs under "SaveLocalRank" as encrypted JSON. RankDic maps
 * "missionLevel_episode_stage" to the player's rank, with 4 used when no rank is known. Start
 * loads the saved list, which also fills RankDic. PutInLocalRankList replaces or appends an entry,
 * refreshes RankDic and saves the whole list again. The class also builds rows of ranking scroll
 * lists and places friend markers on the map.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One stage's saved ranking: RankInfoJSON holds the ranker list as JSON text and MyRank the
/// player's place. The parameterless constructor starts MyRank at 4, the default used throughout
/// Mng_Ranking.
/// </summary>
public class LocalRanking
{
    public int MissionLevel;
    public int Episode;
    public int Stage;
    public int MyRank;
    public string RankInfoJSON;
    public string renewTime;

    public LocalRanking(int missionLevel, int episode, int stage, int myRank, string rankinfojson, string renewtime)
    {
        this.MissionLevel = missionLevel;
        this.Episode = episode;
        this.Stage = stage;
        this.MyRank = myRank;
        this.RankInfoJSON = rankinfojson;
        renewTime = renewtime;
    }

    public LocalRanking()
    {
        this.MissionLevel = 0;
        this.Episode = 0;
        this.Stage = 0;
        this.RankInfoJSON = string.Empty;
        this.MyRank = 4;
        this.renewTime = string.Empty;
    }
}

public class Ranker
{
    public int Rank;
    public int Score;
    public string nickName;
    public string userId;

    public Ranker(int rank, int score, string nickname, string userid)
    {
        this.Rank = rank;
        this.Score = score;
        this.nickName = nickname;
        this.userId = userid;
    }

    public Ranker()
    {
    }
}

// LC_RankInfo 스크립트의 복사본.
// LC_RankInfo 컴포넌트를 정렬과 관련된 부분만 남겨 놓은 것
class Rank
{
    public GameObject Obj;
    public int Score;

    public Rank(GameObject RankObj, int RankScore)
    {
        this.Obj = RankObj;
        this.Score = RankScore;
    }
}

public class Mng_Ranking : MonoBehaviour {
    [HideInInspector]
    public bool returnFlag;  //랭킹리스트에서_OnDestroy()방지

    private static Mng_Ranking s_Instance = null;
    public static Mng_Ranking Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Mng_Ranking)) as Mng_Ranking;
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// PutInLocalRankList keeps one entry per mission level, episode and stage by replacing a match
    /// instead of adding another.
    /// </summary>
    public List<LocalRanking> localRanking = new List<LocalRanking>();

    /// <summary>
    /// Keys use the "missionLevel_episode_stage" format, so mission 0, episode 2, stage 5 gives
    /// "0_2_5". Entries are added at load and on each PutInLocalRankList.
    /// </summary>
    private Dictionary<string, int> RankDic = new Dictionary<string, int>();

    private void Start()
    {
        // Saved rankings are loaded before the duplicate check, so a copy that is destroyed below
        // has also read them.
        LoadAllLocalRankData();

        ResolutionController rc = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
        if (rc != null)
        {
            transform.parent = rc.transform;
            transform.localScale = Vector3.one;
        }

        Mng_Ranking[] managers = FindObjectsOfType(typeof(Mng_Ranking)) as Mng_Ranking[];
        if (managers != null && managers.Length > 1)
        {
            for (int i = 0; i < managers.Length; i++)
            {
                if (managers[i] != this)
                {
                    Destroy(managers[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// A marker is shown only when the map mode and the friend's record agree: both mission levels
    /// positive, or both zero or below. With Setting.MissionLevel 0 and missionLevel 2, nothing is
    /// created.
    /// </summary>
    public void SetMapFriends(int missionLevel, int episode, int stage, string id)
    {
        Debug.Log("mapfriend");

        bool IsShow = false;
        if (Setting.MissionLevel > 0)
        {
            if (missionLevel > 0)
            {
                IsShow = true;
            }
            else
            {
                IsShow = false;
            }
        }
        else
        {
            if (missionLevel > 0)
            {
                IsShow = false;
            }
            else
            {
                IsShow = true;
            }
        }

        if (IsShow)
        {
            MapFriendSetting mf = Instantiate(Resources.Load("Prefabs/ListItem/MapFriends", typeof(MapFriendSetting))) as MapFriendSetting;
            if (mf != null)
            {
                // The factor is capped at 1, so markers shrink on narrow screens but never grow. A
                // widthRevision of 0.8 scales them to 80%, while 1.2 leaves them as they are.
                float screenRate = ResolutionController.widthRevision;
                if (screenRate > 1)
                    screenRate = 1;
                mf.transform.localScale = new Vector3(mf.transform.localScale.x * screenRate, mf.transform.localScale.y * screenRate, 1);
                mf.Init(episode, stage, id);
            }
        }
    }

    public void RemoveFriendsOnMap()
    {
        MapFriendSetting[] friends = FindObjectsOfType(typeof(MapFriendSetting)) as MapFriendSetting[];
        if (friends != null)
        {
            for (int i = 0; i < friends.Length; i++)
            {
                if (friends[i] != null)
                {
                    Destroy(friends[i].gameObject);
                }
            }
        }
    }

    // 랭크의 모양을 만들어줌.(타이틀 꾸미기, 백그라운드 이미지, 배타적 버튼)
    public void RankInfo(int rank, int score, string id, UIScrollList ScList, string name, bool HidePicture, bool IsAddRankList)
    {
        // Rows are added only while FB_IsLogin returns true; otherwise the list is left unchanged.
        if (!Android_Facebook.Instance.FB_IsLogin())
        {
            return;
        }

        UIListItemContainer rankItem = Instantiate(Resources.Load("Prefabs/ListItem/LIC_Rank", typeof(UIListItemContainer))) as UIListItemContainer;
        LIC_RankInfo rankInfo = rankItem.GetComponent<LIC_RankInfo>();

        if (rankInfo != null)
        {
            rankInfo.Information(rank, score, id, name, HidePicture);
        }

        ScList.AddItem(rankItem);

        if (rankInfo != null)
        {
            // In loaded level 3 the row's scale is reset to one after it has joined the list;
            // UpdateCamera runs last.
            if (Application.loadedLevel == 3) //MapScene
            {
                rankInfo.transform.localScale = Vector3.one;
            }
        }

        ScList.UpdateCamera();
    }

    /// <summary>
    /// Same steps as RankInfo, using the bot prefab and BotInformation, but with no login check.
    /// </summary>
    public void RankBotInfo(int rank, string name, int score, UIScrollList ScList, bool IsAddRankList = true)
    {
        UIListItemContainer rankItem = Instantiate(Resources.Load("Prefabs/ListItem/LIC_RankBot", typeof(UIListItemContainer))) as UIListItemContainer;
        LIC_RankInfo rankInfo = rankItem.GetComponent<LIC_RankInfo>();

        if (rankInfo != null)
        {
            rankInfo.BotInformation(rank, score, name);
        }

        ScList.AddItem(rankItem);

        if (rankInfo != null)
        {
            if (Application.loadedLevel == 3) //MapScene
            {
                rankInfo.transform.localScale = Vector3.one;
            }
        }

        ScList.UpdateCamera();
    }

    /// <summary>
    /// Rebuilds localRanking from the saved string. RankDic is not cleared here and gets one entry
    /// per loaded record through SettingMyRank. The short keys M, E, S, R, MyR and T must match
    /// those SaveLocalRankData writes; T may be absent and then reads as an empty string.
    /// </summary>
    public void LoadAllLocalRankData()
    {
        localRanking.Clear();

        string jsonString = PlayerPrefs.GetString("SaveLocalRank", string.Empty);

        string FinalJson = Encryptor.GetDecryptString(jsonString, false);
        if (!string.IsNullOrEmpty(FinalJson))
        {
            Hashtable hash = Procurios.Public.JSON.JsonDecode(FinalJson) as Hashtable;
            ArrayList SaveRank = (ArrayList)hash["SaveRank"];
            if (SaveRank != null && SaveRank.Count > 0)
            {
                for (int i = 0; i < SaveRank.Count; i++)
                {
                    Hashtable data = (Hashtable)SaveRank[i];
                    if (data != null)
                    {
                        LocalRanking ranking = new LocalRanking();
                        ranking.MissionLevel = Convert.ToInt32(data["M"]);
                        ranking.Episode = Convert.ToInt32(data["E"]);
                        ranking.Stage = Convert.ToInt32(data["S"]);
                        ranking.RankInfoJSON = data["R"].ToString();
                        ranking.MyRank = Convert.ToInt32(data["MyR"]);
                        if (data["T"] != null)
                        {
                            ranking.renewTime = data["T"].ToString();
                        }
                        else
                        {
                            ranking.renewTime = string.Empty;
                        }
                        localRanking.Add(ranking);

                        SettingMyRank(ranking.MissionLevel, ranking.Episode, ranking.Stage, ranking.MyRank);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the whole list back each time. An empty list produces JSON with no SaveRank entry,
    /// which LoadAllLocalRankData treats as nothing to load.
    /// </summary>
    public void SaveLocalRankData()
    {
        Hashtable hash = new Hashtable();

        if (localRanking.Count > 0)
        {
            ArrayList SaveRank = new ArrayList();

            for (int i = 0; i < localRanking.Count; i++)
            {
                LocalRanking ranking = localRanking[i];
                Hashtable data = new Hashtable();

                data["M"] = ranking.MissionLevel;
                data["E"] = ranking.Episode;
                data["S"] = ranking.Stage;
                data["R"] = ranking.RankInfoJSON;
                data["MyR"] = ranking.MyRank;
                data["T"] = ranking.renewTime;

                SaveRank.Add(data);
            }
            hash["SaveRank"] = SaveRank;
        }

        string FinalJson = Procurios.Public.JSON.JsonEncode(hash);

        string secureString = Encryptor.GetEncryptString(FinalJson, false);

        PlayerPrefs.SetString("SaveLocalRank", secureString);
    }

    /// <summary>
    /// Serializes listRanker as {"LocalRank":[{Rank, Score, Name, ID}, ...]} and keeps that text as
    /// the entry's RankInfoJSON, so saved data nests this JSON as a string. MyRank is the rank of
    /// the ranker whose ID equals the server user ID, and stays 4 when the player is not in the
    /// list.
    /// </summary>
    public void PutInLocalRankList(int missionLevel, int episode, int stage, List<Ranker> listRanker, string renewTime = "")
    {
        int MyRank = 4;
        Hashtable hash = new Hashtable();

        ArrayList SaveRankList = new ArrayList();

        for (int i = 0; i < listRanker.Count; i++)
        {
            Ranker ranker = listRanker[i];
            Hashtable data = new Hashtable();
            data["Rank"] = ranker.Rank;
            data["Score"] = ranker.Score;
            data["Name"] = ranker.nickName;
            data["ID"] = ranker.userId;

            SaveRankList.Add(data);

            if (ranker.userId == Mng_Server.Instance.UserID)
            {
                MyRank = ranker.Rank;
            }
        }

        hash["LocalRank"] = SaveRankList;

        string jsonString = Procurios.Public.JSON.JsonEncode(hash);

        // 교체 / 신규 판별
        int TmpIndex = -1;
        for (int i = 0; i < localRanking.Count; i++)
        {
            if (missionLevel == localRanking[i].MissionLevel &&
               episode == localRanking[i].Episode &&
               stage == localRanking[i].Stage)
            {
                TmpIndex = i;
                break;
            }
        }

        LocalRanking ranking = new LocalRanking(missionLevel, episode, stage, MyRank, jsonString, renewTime);
        if (TmpIndex >= 0)
        {
            localRanking[TmpIndex] = ranking;
        }
        else
        {
            localRanking.Add(ranking);
        }

        // RankDic is refreshed along with the saved data, so CheckAndReturnMyRank returns the new
        // rank right away.
        string key = string.Format("{0}_{1}_{2}", missionLevel, episode, stage);
        MedalRankDicRefresh(key, MyRank);

        SaveLocalRankData();
    }

    /// <summary>
    /// Removing first makes this an overwrite, so a repeated key does not make Add throw.
    /// </summary>
    public void MedalRankDicRefresh(string key, int rank)
    {
        if (RankDic.ContainsKey(key))
        {
            RankDic.Remove(key);
        }
        RankDic.Add(key, rank);
    }

    /// <summary>
    /// Returns the position of the first matching entry, or -1 when none matches.
    /// </summary>
    public int GetLocalRankingIndex(int missionLevel, int episode, int stage)
    {
        int Index = -1;
        for (int i = 0; i < localRanking.Count; i++)
        {
            if (localRanking[i].MissionLevel == missionLevel && localRanking[i].Episode == episode && localRanking[i].Stage == stage)
            {
                Index = i;
                break;
            }
        }
        return Index;
    }

    /// <summary>
    /// 로컬에 기록된 데이터가 있으면 true, 없으면 false.
    /// </summary>
    public bool CheckedLocalData(int missionLevel, int episode, int stage)
    {
        bool checkLocal = false;
        for (int i = 0; i < localRanking.Count; i++)
        {
            if (localRanking[i].MissionLevel == missionLevel && localRanking[i].Episode == episode && localRanking[i].Stage == stage)
            {
                checkLocal = true;
                break;
            }
        }
        return checkLocal;
    }

    public int CheckAndReturnMyRank(int missionLevel, int episode, int stage)
    {
        // The key must match the "missionLevel_episode_stage" format that PutInLocalRankList and
        // SettingMyRank use to fill RankDic.
        int MyRank = 4;
        string key = string.Format("{0}_{1}_{2}", missionLevel, episode, stage);
        // A missing key keeps MyRank at the default 4.
        if (!RankDic.TryGetValue(key, out MyRank))
        {
            MyRank = 4;
        }

        return MyRank;
    }

    private void SettingMyRank(int missionLevel, int episode, int stage, int rank)
    {
        // When IsUsedFacebook is false, the stored rank is ignored and the rank is the 1-based
        // position of the entry named "MyBMK" in the stage record's local list. Finding it at
        // index 2 gives rank 3. If it is not found, no key is added and CheckAndReturnMyRank falls
        // back to 4. Otherwise the saved rank is used as is.
        string key = string.Format("{0}_{1}_{2}", missionLevel, episode, stage);

        if (!Setting.IsUsedFacebook)
        {
            StageRecord sRecord = StageManager.GetStageRecord(missionLevel, episode, stage);
            List<RankerInfo> localRankList = sRecord.GetLocalRankList(true);

            for (int i = 0; i < localRankList.Count; i++)
            {
                if (localRankList[i].Name.Equals("MyBMK"))
                {
                    RankDic.Add(key, (i + 1));
                    break;
                }
            }
        }
        else
        {
            RankDic.Add(key, rank);
        }
    }
}
