/*
 * Holds and fetches leaderboard data. RankItem is a loose record whose constructors each fill it
 * for a different kind of board, and PlayerRankInfo caches one board's parsed reply. RankMgr keeps
 * one PlayerRankInfo per EN_RANKLSITTYPE in its inherited Data dictionary. Network replies are
 * parsed inside request callbacks, written into that cache, then passed to the caller's response
 * delegate. EnterRankingUI asks for the player's ranking group and opens either an intro animation
 * or the ranking screen, and logging out clears the cache and the pool name.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

/// <summary>
/// Each constructor sets only its own subset of properties, and the rest keep their defaults of 0
/// or null, so readers must know which constructor built an item.
/// </summary>
public class RankItem
{
    public RankItem(int icon, string name, int vip, long itemN, int titleName)
    {
        Icon = icon;
        Name = name;
        Vip = vip;
        ItemNum = itemN;
        Title = titleName;
    }

    public RankItem(int uid, int vip, string name, int itemN, int faceID, int maxScore)
    {
        UID = uid;
        Vip = vip;
        Name = name;
        ItemNum = itemN;
        FaceID = faceID;
        MaxScore = maxScore;
    }

    public RankItem(int popGameScore, int uid, int vip, string name, int level, int achievementID)
    {
        UID = uid;
        Vip = vip;
        Name = name;
        PopGameScore = popGameScore;
        PlayerLevel = level;
        AchievementID = achievementID;
    }

    /// <summary>
    /// getRankListInfo uses this constructor both for list entries and for last week's champion,
    /// with the score stored as ItemNum.
    /// </summary>
    public RankItem(int uid, int icon, string name, int vip, long score, int title, Item award)
    {
        UID = uid;
        Icon = icon;
        Name = name;
        Vip = vip;
        ItemNum = score;
        Title = title;
        Award = award;
    }

    public int PlayerLevel { get; set; }
    public int PopGameScore { get; set; }
    public int MaxScore { get; set; }
    public int FaceID { get; set; }
    public int UID { get; set; }
    public int AchievementID { get; set; }
    public int Icon { get; set; }
    public string Name { get; set; }
    public int Vip { get; set; }
    public int Title { get; set; }
    public long ItemNum { get; set; }
    public Item Award { get; set; }
}

/// <summary>
/// rankData and rankItems come from getRankListInfo and popRankData from getPopRankListInfo;
/// selfRank and selfScore come from whichever of them last handled a reply.
/// </summary>
public class PlayerRankInfo
{
    public requestRank rankData;
    public List<RankItem> rankItems;
    public RankItem lastWeekChampion;
    public requestPopRank popRankData;
    public int selfRank;
    public ulong selfScore;

}

public class RankMgr:GameData<RankMgr,EN_RANKLSITTYPE,PlayerRankInfo>
{
    float m_rankingRefreshTime = -1;

    //用作排行榜奖金池
    public string RankPoolName = string.Empty;

    /// <summary>
    /// getRankListInfo reads index 2 as the icon, 3 as the name, 4 as VIP, 5 as the ranked value
    /// and 6 as the title, so a board missing here cannot be parsed.
    /// </summary>
    public Dictionary<EN_RANKLSITTYPE, string[]> RankDicInfo;

    private Dictionary<string, string> RankNameDic;

    public RankMgr()
        :base()
    {
        RankPoolName = string.Empty;
        //排行榜数值json解析：string[0]、string[1]为语言键，其余为json的key值
        Dictionary<EN_RANKLSITTYPE,string[]> RankDicTemp = new Dictionary<EN_RANKLSITTYPE,string[]>();
        RankDicTemp.Add(EN_RANKLSITTYPE.RANKBUTTON1,new string[7]{"TEXT_RANK_INFO_01","TEXT_RANK_INFO_06","faceID","nickName","vip_level","goal","currentHonor"});
        RankDicTemp.Add(EN_RANKLSITTYPE.RANKBUTTON2,new string[7]{"TEXT_RANK_INFO_02","TEXT_RANK_INFO_07","faceID","nickName","vip_level","medal","currentHonor"});
        RankDicTemp.Add(EN_RANKLSITTYPE.RANKBUTTON3,new string[7]{"TEXT_RANK_INFO_03","TEXT_RANK_INFO_08","faceID","nickName","vip_level","money","currentHonor"});
        RankDicTemp.Add(EN_RANKLSITTYPE.RANKBUTTON4,new string[7]{"TEXT_RANK_INFO_04","TEXT_RANK_INFO_09","faceID","nickName","vip_level","level","currentHonor"});
        RankDicTemp.Add(EN_RANKLSITTYPE.RANKBUTTON6,new string[7]{"TEXT_RANK_INFO_05","TEXT_RANK_INFO_10","faceID","nickName","vip_level","skillScore","currentHonor"});

        //捕鱼新修改的排行榜按钮
        RankDicTemp.Add(EN_RANKLSITTYPE.FISHKING_GOLD, new string[7] { "TEXT_RANK_INFO_05", "TEXT_RANK_INFO_10", "faceID", "nickName", "vip_level", "goal", "currentHonor" });
        RankDicTemp.Add(EN_RANKLSITTYPE.FISHKING_DIAMOND, new string[7] { "TEXT_RANK_INFO_05", "TEXT_RANK_INFO_10", "faceID", "nickName", "vip_level", "goal", "currentHonor" });
        RankDicTemp.Add(EN_RANKLSITTYPE.FISHKING_BOMB, new string[7] { "TEXT_RANK_INFO_05", "TEXT_RANK_INFO_10", "faceID", "nickName", "vip_level", "goal", "currentHonor" });
        RankDicTemp.Add(EN_RANKLSITTYPE.FISHKING_NUCLEAR, new string[7] { "TEXT_RANK_INFO_05", "TEXT_RANK_INFO_10", "faceID", "nickName", "vip_level", "goal", "currentHonor" });


        RankDicInfo = RankDicTemp;

        // Maps the ground names the server sends to localization keys; EnterRankingUI falls back
        // to a generic title for any name not listed.
        Dictionary<string, string> TempDic = new Dictionary<string, string>();
        TempDic.Add("新手渔场", "TEXT_RANK_NAME_00");
        TempDic.Add("初级渔场", "TEXT_RANK_NAME_01");
        TempDic.Add("中级渔场", "TEXT_RANK_NAME_02");
        TempDic.Add("高级渔场", "TEXT_RANK_NAME_03");
        RankNameDic = TempDic;
        // On logout every cached board and the pool name are reset, so the next account starts
        // with an empty cache.
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(()=>{
            DeleteAll();
            RankPoolName = string.Empty;
        });

    }


    /// <summary>
    /// 获取排行榜信息
    /// </summary>
    /// <param name="rankType">请求排行榜类型</param>
    public void getRankListInfo(EN_RANKLSITTYPE rankType, Action<requestRank> response = null, bool RefreshDataNow = false)
    {
        // The cache entry is created first so that both the callback and the failure path can
        // index Data[rankType] without a missing key.
        if (!Data.ContainsKey(rankType))
        {
            Data[rankType] = new PlayerRankInfo();
        }

        var jsonData = new JsonObject();
        // The board id is sent as a decimal string under reqID.
        jsonData["reqID"] = ((int)rankType).ToString();
        // If Request returns false, the response runs at once with whatever rankData is cached,
        // which is null on the first call for a board.
        if (!MonoSingleton<Net>.Instance().Request(RequestPro.requestRank, jsonData, (json) =>
        {
            var data = Data[rankType].rankData = new requestRank(json);
            if (data.AnalysisDone)
            {
                // The list is rebuilt from scratch on each parsed reply, and entries whose value
                // is 0 or below are dropped. A missing value defaults to 0, so such an entry never
                // appears.
                Data[rankType].rankItems = new List<RankItem>();
                Data[rankType].selfRank = data.selfRank;
                Data[rankType].selfScore = data.selfValue;
                foreach (JsonObject rank in data.rankList)
                {
                    // Field names come from RankDicInfo, so rankType must be one of its keys or
                    // the lookup throws KeyNotFoundException. Missing numeric fields default to
                    // -1, except the value, which defaults to 0; a missing name defaults to empty.
                    var item = new RankItem(Utils.GetInt(rank, "uid", -1), Utils.GetInt(rank, RankDicInfo[rankType][2], -1),
                        Utils.GetString(rank, RankDicInfo[rankType][3], string.Empty),
                        Utils.GetInt(rank, RankDicInfo[rankType][4], -1), Utils.GetLong(rank, RankDicInfo[rankType][5], 0),
                        Utils.GetInt(rank, RankDicInfo[rankType][6], -1), Item.CreateItemFromJson(Utils.GetJson(rank, "award"),false));
                    if (item.ItemNum > 0)
                        Data[rankType].rankItems.Add(item);
                }

                JsonObject lastWeekRank;
                // The four fish-king boards carry last week's top entry directly; the others take
                // entry "1" out of the last-week detail object.
                if (rankType == EN_RANKLSITTYPE.FISHKING_GOLD || rankType == EN_RANKLSITTYPE.FISHKING_DIAMOND ||
                    rankType == EN_RANKLSITTYPE.FISHKING_BOMB || rankType == EN_RANKLSITTYPE.FISHKING_NUCLEAR)
                {
                    lastWeekRank = data.LastWeekRank;
                }
                else
                {
                    lastWeekRank = Utils.GetJson(data.LastWeekDeatil, "1");
                }

                // Defaults here differ from the list: a missing icon becomes 1, a missing name
                // becomes the TEXT_RANK_17 key, and VIP, value and title become 0.
                Data[rankType].lastWeekChampion = new RankItem(Utils.GetInt(lastWeekRank, "uid", -1), Utils.GetInt(lastWeekRank, RankDicInfo[rankType][2], 1),
                    Utils.GetString(lastWeekRank, RankDicInfo[rankType][3], "TEXT_RANK_17"), Utils.GetInt(lastWeekRank, RankDicInfo[rankType][4], 0),
                    Utils.GetLong(lastWeekRank, RankDicInfo[rankType][5], 0), Utils.GetInt(lastWeekRank, RankDicInfo[rankType][6], 0), 
                    Item.CreateItemFromJson(Utils.GetJson(lastWeekRank,"award"),false));
                // The response is called only after a successful parse. A failed parse still
                // leaves the new rankData stored but calls nothing.
                if (response != null)
                {
                    response(Data[rankType].rankData);
                }
            }

        }, true, false, rankType.ToString(), null, 15f))
        {
            if (response != null)
            {
                response(Data[rankType].rankData);
            }
        }
    }


    /// <summary>
    /// 获取消消乐等级排行榜信息
    /// </summary>
    /// <param name="rankType">请求排行榜类型</param>
    public void getPopRankListInfo(EN_RANKLSITTYPE rankType, Action<requestPopRank> response = null, bool RefreshDataNow = false)
    {
        if (!Data.ContainsKey(rankType))
        {
            Data[rankType] = new PlayerRankInfo();
        }

        // The server is asked when rankData is null or RefreshDataNow is set; this method's
        // callback fills popRankData, not rankData.
        if (Data[rankType].rankData == null || RefreshDataNow)
        {
            var jsonData = new JsonObject();
            jsonData["type"] = (int)rankType;
            jsonData["levelID"] = 0;
            // Table, chair and room ids are read from the current GameMgr state at call time.
            jsonData["tableID"] = Singleton<GameMgr>.Instance().TableId;
            jsonData["chairID"] = Singleton<GameMgr>.Instance().Self.ChairId;
            jsonData["roomID"] = Singleton<GameMgr>.Instance().RoomId;

            MonoSingleton<Net>.Instance().Request(RequestPro.eliminationGetRankInfo, jsonData, (json) =>
            {
                Data[rankType].popRankData = new requestPopRank(json);
                if (Data[rankType].popRankData.AnalysisDone)
                {

                    Set_PopPlayerInfo(rankType, response);
                }
            }, false, true, string.Empty, null, 60f);
        }

        //如果没有调用服务器，则从已有的数据中读取
        else
        {
            // When reading from cache, it is rankData's AnalysisDone flag that is checked, and
            // Set_PopPlayerInfo then reports from popRankData.
            var jsonRet = Data[rankType].rankData;
            if (jsonRet.AnalysisDone)
            {
                Set_PopPlayerInfo(rankType, response);
            }
        }
    }

    //设置消消乐本周排行中玩家自己的信息
    void Set_PopPlayerInfo(EN_RANKLSITTYPE rankType,Action<requestPopRank> response = null)
    {
        if (!Data.ContainsKey(rankType))
        {
            Data[rankType] = new PlayerRankInfo();
        }
        var jsonRet = Data[rankType].popRankData;
        // With no pop-rank reply stored, it returns without calling the response.
        if (jsonRet == null)
        {
            return;
        }
        Data[rankType].popRankData = jsonRet;
        // The player's own rank and score come from the SelfRank object, defaulting to -1 and 0
        // when absent.
        Data[rankType].selfRank = Utils.GetInt(jsonRet.SelfRank, "rank", -1);
        Data[rankType].selfScore = Utils.GetULong(jsonRet.SelfRank, "score", 0);
        if (response != null)
        {
            response(jsonRet);
        }
    }


    public void EnterRankingUI()
    {
        // The last seen group data is stored in PlayerPrefs under a key that includes the player's
        // uid, so each account on a device keeps its own value.
        string rankKey = "RankGroupName" + Singleton<GameMgr>.Instance().Self.Uid.ToString();
        MonoSingleton<Net>.Instance().Request(RequestPro.getGroundInfo, new JsonObject(), (data =>
        {
            var d = new getGroundInfo(data);
            // An empty or unknown ground name opens the ranking screen with a generic title key.
            if (string.IsNullOrEmpty(d.name) || !RankNameDic.ContainsKey(d.name))
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RANKING).GetComponent<Ranking>().SetRankingName("TEXT_RANK_TITLE");
            }
            else
            {
                var name = Localization.Get(RankNameDic[d.name]);
                // When the group data differs from the stored value, or nothing is stored (read
                // back as "--"), the intro animation plays and the new value is saved. Later
                // visits with the same data open the ranking screen directly with the group name
                // and id; the intro opens the ranking screen itself when it ends.
                if (d.data != PlayerPrefs.GetString(rankKey, "--"))
                {
                    //排行榜连对本周排行
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RANKINGLIST).GetComponent<RankingList>().SetLastInfo(name, d.id);
                    PlayerPrefs.SetString(rankKey, d.data);
                }
                else
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RANKING).GetComponent<Ranking>().SetRankingName(name + " " + d.id);
                }
            }
            // Set in every branch, after the ranking UI has been opened.
            Singleton<GameMgr>.Instance().Self.LastWeekRankAward = 1;
        }), true, true, string.Empty, null, 60f);
    }


}
