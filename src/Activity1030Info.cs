/*
 * Holds one activity's state as a shared singleton and fills it from a server JSON object.
 * InitActivity1030Info overwrites every field, builds Desc, RankList and Mission from scratch,
 * then hands the filled instance to an optional callback before returning it. The mission and rank
 * panels read Mission and RankList straight from this instance, and these lists are only assigned
 * in this method, so it must have run first.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

public class Activity1030Info : Singleton<Activity1030Info>
{
    public Activity1030Info()
    {

    }

    public int LogoImage { get; set; }
    public List<string> Desc { get; set; }
    public string ActiveTime { get; set; }
    public int ActivityID { get; set; }
    public int IsNewAct { get; set; }
    public List<Rank1030Info> RankList { get; set; }
    public int AwardPool { get; set; }
    public int SelfRank { get; set; }
    public int Score { get; set; }
    public List<Mission1030Info> Mission { get; set; }
    public int RemindStatus { get; set; }

    public Activity1030Info InitActivity1030Info(JsonObject json, Action<Activity1030Info> action)
    {
        this.LogoImage = Utils.GetInt(json, "logoImage", -1);
        this.Desc = new List<string>();
        JsonObject json1 = Utils.GetJson(json, "desc");
        // Collects each value of the "desc" object in enumeration order; a value that is not a
        // string throws on the cast.
        Utils.ForEach(json1, (k, v) => {
            this.Desc.Add((string)v);
        });
        this.ActiveTime = Utils.GetString(json, "activeTime");
        this.ActivityID = Utils.GetInt(json, "activityID", -1);
        this.IsNewAct = Utils.GetInt(json, "isNewAct", -1);
        this.AwardPool = Utils.GetInt(json, "awardPool", -1);
        this.SelfRank = Utils.GetInt(json, "selfRank", -1);
        this.Score = Utils.GetInt(json, "score", -1);
        this.RemindStatus = Utils.GetInt(json, "remindStatus", -1);
        JsonArray rankJsonArray = Utils.GetArray(json, "rankList");
        JsonArray mission = Utils.GetArray(json, "mission");
        RankList = new List<Rank1030Info>();
        Mission = new List<Mission1030Info>();

        for (int i = 0; i < rankJsonArray.Count; i++)
        {
            // Each entry must be a JSON object or the cast throws; its array position i becomes
            // the entry's Id.
            JsonObject resultJson = (JsonObject)rankJsonArray[i];
            Rank1030Info result = new Rank1030Info(resultJson, i);
            RankList.Add(result);
        }

        for (int i = 0; i < mission.Count; i++)
        {
            JsonObject resultJson = (JsonObject)mission[i];
            Mission1030Info result = new Mission1030Info(resultJson, i);
            Mission.Add(result);
        }


        // The callback runs synchronously, after all lists are filled.
        if (action != null)
            action(this);

        return this;
    }
}
