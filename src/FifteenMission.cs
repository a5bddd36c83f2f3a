/*
 * Parses the fifteen-day mission state from server JSON: login and level progress for each
 * mission, and the reward fetch info with its remaining time and next step. Missing status and
 * progress fields default to -1, and the mission dictionary is keyed by the numeric form of each
 * JSON key.
 */
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using FrameWork;

public class FifteenHfMissionProgress
{
    public int ID;
    public int CurLoginSatus; //登录状态
    public int CurLevelSatus; //关卡状态
    public int CurLoginDayPro; //当前登录天数
    public int CurLevelPro; //当前过关数

    public FifteenMissionStatus Status;

    public static FifteenHfMissionProgress CreateFromJsonObject(int id,JsonObject js)
    {
        return new FifteenHfMissionProgress()
            {
                ID = id,
                CurLoginSatus = Utils.GetInt(js, "status_login", -1),
                CurLevelSatus = Utils.GetInt(js, "status_level", -1),
                CurLevelPro = Utils.GetInt(js, "progress_level", -1),
                CurLoginDayPro = Utils.GetInt(js, "progress_login", -1),
                Status = (FifteenMissionStatus)Utils.GetInt(js, "status", -1)
            };
    }

    public static Dictionary<int, FifteenHfMissionProgress> CreateListFromJson(JsonObject js)
    {
        var ret = new Dictionary<int, FifteenHfMissionProgress>();
        // Each top-level key is parsed as the mission id, and its value object becomes one
        // progress entry. When two keys parse to the same id, the first one visited is kept.
        Utils.ForEach(js,(k,v)=>
            {
                var obj = CreateFromJsonObject(Utils.TryParseInt(k), Utils.GetJson(js, k));
                if (!ret.ContainsKey(Utils.TryParseInt(k)))
                    ret.Add(Utils.TryParseInt(k), obj);
            });

        return ret;
    }
}

public class FetchHfInfo
{
    public Item award;//奖励
    public int leftTime;//剩余领奖时间
    public FifteenMissionStatus status; //领取奖励的状态
    public int Next;

    public static FetchHfInfo CreateFromJsonObject(JsonObject jo)
    {
        // Converts disPlayTime from milliseconds by integer division, so 90500 becomes 90 seconds
        // and a missing value (-1) becomes 0.
        return new FetchHfInfo()
        {
            leftTime = Utils.GetInt(jo,"disPlayTime",-1)/1000,
            award = Item.CreateItemFromJson(Utils.GetJson(jo, "award"), false),
            status = (FifteenMissionStatus)Utils.GetInt(jo, "status", -1),
            Next = Utils.GetInt(jo, "next", -1)
        };
    }
}
