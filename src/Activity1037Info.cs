/*
 * Holds the client state of activity 1037 as a singleton read by the forge, rank and exchange
 * views. InitActivity1037Info fills every field from the activity JSON, rebuilds both rank lists
 * and the new-dot flags, then hands itself to the callback. Later server responses patch single
 * fields and call UpdateRank and UpdateNewDot directly. Missing numeric fields default to -1 and
 * missing strings to empty.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class Activity1037Info : Singleton<Activity1037Info>
{
    /// <summary>
    /// Replaced by new lists in UpdateRank; Activity1037RankItem reads entries by position.
    /// </summary>
    public List<Rank1037Info> ShieldRankList;
    public List<Rank1037Info> SpearRankList;

    public Activity1037Info()
    {
    }

    public string LogoImage { get; set; }

    public List<string> Desc { get; set; }
    public string ActiveTime { get; set; }
    public int MySpearRanking { get; set; }
    public int MySpearPoint { get; set; }
    public int MyShieldRanking { get; set; }
    public int MyShieldPoint { get; set; }
    public int MyStone { get; set; }
    public string Exchange { get; set; }
    /// <summary>
    /// Kept as text and parsed where needed, both for forge cost and for the batch dot check.
    /// </summary>
    public string Batch { get; set; }
    public string LastSpearWinner { get; set; }
    public string LastShieldWinner { get; set; }
    public int ActivityID { get; set; }
    public int IsNewAct { get; set; }
    public int GetPoint { get; set; }
    public int GetGold { get; set; }

    /// <summary>
    /// Two flags: [0] true when MyStone is at least 1, [1] true when MyStone is at least the parsed
    /// Batch.
    /// </summary>
    public List<bool> NewDotList { get; set; }

    public Activity1037Info InitActivity1037Info(JsonObject json, Action<Activity1037Info> action)
    {
        LogoImage = Utils.GetString(json, "logoImage", string.Empty);
        // Desc is a new list on each call, so repeated inits do not append to old entries.
        Desc = new List<string>();
        var desc = Utils.GetJson(json, "desc");
        Utils.ForEach(desc, (k, v) => { Desc.Add((string) v); });
        ActiveTime = Utils.GetString(json, "activeTime", string.Empty);
        MySpearRanking = Utils.GetInt(json, "mySpearRanking", -1);
        MySpearPoint = Utils.GetInt(json, "mySpearPoint", -1);
        MyShieldRanking = Utils.GetInt(json, "myShieldRanking", -1);
        MyShieldPoint = Utils.GetInt(json, "myShieldPoint", -1);
        MyStone = Utils.GetInt(json, "myStone", -1);
        Exchange = Utils.GetString(json, "exchange", string.Empty);
        Batch = Utils.GetString(json, "batch", string.Empty);
        LastShieldWinner = Utils.GetString(json, "lastShieldWinner", string.Empty);
        LastSpearWinner = Utils.GetString(json, "lastSpearWinner", string.Empty);
        ActivityID = Utils.GetInt(json, "activityID", -1);
        IsNewAct = Utils.GetInt(json, "isNewAct", -1);
        UpdateRank(json);
        InitNewDot();

        // The callback runs synchronously, after all fields, rank lists and flags are set.
        action?.Invoke(this);
        return this;
    }

    private void InitNewDot()
    {
        // Built fresh each call. With MyStone 3 and Batch "10" the result is [true, false]; with
        // MyStone 10 it is [true, true].
        NewDotList = new List<bool>() {false, false};
        if (MyStone >= 1)
        {
            NewDotList[0] = true;
        }

        if (MyStone >= Utils.TryParseInt(Batch))
        {
            NewDotList[1] = true;
        }
    }

    public void UpdateNewDot()
    {
        InitNewDot();
    }

    /// <summary>
    /// Replaces both lists with entries parsed from shieldRankLst and spearRankLst, keeping array
    /// order; each array element is cast to JsonObject, which throws if it is not one.
    /// </summary>
    public void UpdateRank(JsonObject json)
    {
        ShieldRankList = new List<Rank1037Info>();
        SpearRankList = new List<Rank1037Info>();

        var shieldLst = Utils.GetArray(json, "shieldRankLst");
        ShieldRankList = new List<Rank1037Info>();
        SpearRankList = new List<Rank1037Info>();
        for (var i = 0; i < shieldLst.Count; i++)
        {
            var shieldItem = (JsonObject) shieldLst[i];
            var shieldRankItem = new Rank1037Info(shieldItem, Rank1037Type.SHIELD);
            ShieldRankList.Add(shieldRankItem);
        }

        var spearLst = Utils.GetArray(json, "spearRankLst");
        for (var i = 0; i < spearLst.Count; i++)
        {
            var spearItem = (JsonObject) spearLst[i];
            var spearRankItem = new Rank1037Info(spearItem, Rank1037Type.SPEAR);
            SpearRankList.Add(spearRankItem);
        }
    }
}
