/*
 * Keeps the player's mission list in a dictionary keyed by mission id, along with a separately
 * tracked rookie mission, and applies server responses and pushes to them. GetMissionList first
 * asks the server whether the player is a newcomer, then fetches all missions, rebuilds the
 * dictionary through Refresh, and then requests the current rookie mission. ChangeMissionStatus
 * applies status and progress pushes and raises UI notifications through GameMgr. GainAward claims
 * a reward, and GetCurRookieMisionAward uses it to move the rookie mission on to its next
 * template.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class MissionMgr : GameData<MissionMgr, int, Mission>
{
    public Mission CurRookieMission;

    public Mission CurRealTimeMission;

    public bool IsXinShou
    {
        get;
        private set;
    }

    public bool hasVouncherInXinShouAwards
    {
        get;
        private set;
    }

    public List<Item> XinShouAwards
    {
        get;
        private set;
    }

    public void GetMissionList(int uid, UIRequestDeleg deleg = null)
    {
        JsonObject msg = new JsonObject();
        msg["uid"] = uid;
        Net net = MonoSingleton<Net>.Instance();

        // The mission list is only requested inside the newcomer response, so IsXinShou and
        // XinShouAwards are already set when deleg runs. The newcomer request body is empty; only
        // the mission list request carries the uid.
        net.Request(RequestPro.isXinShou, new JsonObject(), delegate(JsonObject res) {
            Debuger.Log(RequestPro.isXinShou + " => " + res);
            int result = Utils.GetInt(res, "result", -1);

            IsXinShou = result == 1;

            // Both values are reset on every call, so an earlier newcomer award list does not
            // carry over when the player is no longer a newcomer.
            hasVouncherInXinShouAwards = false;
            XinShouAwards = null;

            if (IsXinShou)
            {
                XinShouAwards = Item.CreateItemListFromJson(Utils.GetJson(res, "award"), false);
                foreach (var item in XinShouAwards)
                {
                    if (item.ItemTemplateId == 8201)
                    {
                        hasVouncherInXinShouAwards = true;
                        break;
                    }
                }
            }

            // deleg is called right after the rookie request is issued, not from that request's
            // callback, so CurRookieMission may not be updated yet when deleg runs.
            MonoSingleton<Net>.Instance().Request(RequestPro.getAllMissions, msg, delegate (JsonObject data) {
                Refresh(data);
                GetRookieMission();
                if(deleg != null)
                {
                    deleg();
                }
            });
        });
    }

    /// <summary>
    /// Counts only daily and achievement missions, so other stored missions do not add to the
    /// total.
    /// </summary>
    public override int Count
    {
        get
        {
            int count = 0;
            foreach (Mission mission in data.Values)
            {
                if (mission.Template.Type == MissionType.DAILY_MISSION || mission.Template.Type == MissionType.ACHIEVE_MISSION)
                    count++;
            }
            return count;
        }
    }

    public override void Refresh(JsonObject missions)
    {
        Debuger.Log("getAllMissions:<color=darkblue>" + missions.ToString() + "</color>");

        // The dictionary is cleared before the empty check, so an empty response leaves no stale
        // missions behind.
        DeleteAll();
        if (missions.Count <= 0)
        {
            Debuger.LogError(string.Format("the mission list {0} is empty !!", missions));
            return;
        }

        Utils.ForEach(missions, delegate(string k, object v)
        {
            int missionId = int.Parse(k);
            MissionTemplate mtemp = TemplateMgr<MissionTemplateMgr, MissionTemplate>.Dic[missionId];
            if (mtemp != null && !data.ContainsKey(missionId) && missionId != 20007) //排除赢奖券
            {
                JsonObject mission = Utils.GetJson(missions, k);
                // This return leaves only the current lambda, so an entry missing status or
                // progress is skipped and the loop carries on with the next key.
                if (!(mission.ContainsKey("status") && mission.ContainsKey("progress")))
                    return;
                Mission tempMission = new Mission(missionId);
                tempMission.Status = (MissionStatus)Utils.GetInt(mission, "status");
                tempMission.Progress = Utils.GetInt(mission, "progress");
                Add(missionId, tempMission);
            }
        });
    }

    private void GetRookieMission()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.getRookieMissionId, null, delegate (JsonObject res) {
            NGUIDebug.Log(("获取新手任务:" + res));
            Debuger.Log(RequestPro.getRookieMissionId + " " + res);
            // A missing id defaults to -1, and CheckID then decides whether a rookie mission
            // exists at all.
            int missionId = Utils.GetInt(res, "rookieMissionId", -1);
            if (TemplateMgr<MissionTemplateMgr, MissionTemplate>.Dic.CheckID(missionId))
            {
                CurRookieMission = new Mission(missionId);
                // When the nested mission object lacks values, progress defaults to 0 and status
                // to 1.
                CurRookieMission.Progress = Utils.GetInt(Utils.GetJson(res, "mission"), "progress", 0);
                CurRookieMission.Status = (MissionStatus)Utils.GetInt(Utils.GetJson(res, "mission"), "status", 1);
            }
            else
            {
                CurRookieMission = null;
            }
        });
    }

    public void GetCurRookieMisionAward(Action<bool> at)
    {
        // With no rookie mission the callback is never invoked, so callers get neither true nor
        // false.
        if (CurRookieMission == null)
            return;
        GainAward(CurRookieMission.Id, delegate (object[] data) {
            if (data.Length <= 0)
                return;
            MissionStatus result = (MissionStatus)Utils.GetInt((JsonObject)data[0], "result", -1);
            // A result of FINISHED or 0 counts as a successful claim; any other value, or a
            // template with no next step, ends in clearing the rookie mission and at(false).
            if ((result == MissionStatus.FINISHED || (int)result == 0))
            {
                List<Item> oldItemList = CurRookieMission.Template.Awards;
                EffectMngr.Instance().PopListAward(oldItemList, 0.8f, new Vector3(0, 222, 0), Singleton<GameMgr>.Instance().UIPlayerList[Singleton<GameMgr>.Instance().Self.ChairId].PosBattrey, 1f);
                if ( CurRookieMission.Template.Next > 0 )
                {
                    MissionTemplate mt = TemplateMgr<MissionTemplateMgr, MissionTemplate>.Dic[CurRookieMission.Template.Next];
                    if ( mt != null )
                    {
                        // The follow-up mission starts at progress 0 with the default status of a
                        // new Mission.
                        CurRookieMission = new Mission(mt.TemplateId);
                        CurRookieMission.Progress = 0;
                        at(true);
                        return;
                    }
                }
            }
            CurRookieMission = null;
            at(false);
        });
    }

    /// <summary>
    /// Only missions already in the dictionary are replaced, so this call cannot add new ids.
    /// </summary>
    public void SetMissionStatus(Mission mission)
    {
        if (!Check(mission.Id))
            return;
        data[mission.Id] = mission;
        if (mission.Status == MissionStatus.FINISHED)
        {
            // A finished mission has its progress raised to the template's target value, so the
            // progress display reads as complete.
            data[mission.Id].Progress = TemplateMgr<MissionTemplateMgr, MissionTemplate>.Dic[mission.Id].Progress;
        }
    }

    /// <summary>
    /// Counts finished missions whose type is one of those passed. For example,
    /// GetFinishedMissionNum(MissionType.DAILY_MISSION) counts only finished daily missions, and a
    /// call with no types returns 0, because IndexOf on an empty array gives -1.
    /// </summary>
    public int GetFinishedMissionNum(params MissionType[] mt)
    {
        int num = 0;
        foreach (KeyValuePair<int, Mission> val in data)
        {

            if (val.Value.Status == MissionStatus.FINISHED && Array.IndexOf(mt, val.Value.Template.Type) >= 0)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// deleg receives the raw response as its only argument, which is why callers read data[0] as a
    /// JsonObject.
    /// </summary>
    public void GainAward(int missionId, UIRequestDeleg deleg = null)
    {
        JsonObject request = new JsonObject();
        request["missionId"] = missionId;
        MonoSingleton<Net>.Instance().Request(RequestPro.getMissionAward, request,
            delegate (JsonObject data)
            {
                NGUIDebug.Log("获取任务奖励:" + data);
                if (deleg != null)
                {
                    deleg(data);
                }
            }
        );
    }

    public void ChangeMissionStatus(JsonObject mission_msg)
    {
        GameMgr gm = Singleton<GameMgr>.Instance();
        if (!mission_msg.ContainsKey("id"))
        {
            Debuger.LogError(string.Format("the msg from server  is null !!: {0}", mission_msg));
            return;
        }
        NGUIDebug.Log("任务状态发生改变:" + mission_msg);
        int mid = Utils.GetInt(mission_msg, "id", -1);
        MissionTemplate mt = TemplateMgr<MissionTemplateMgr, MissionTemplate>.Dic[mid];
        // -1 marks a field missing from the push; such fields are left untouched below.
        int status = Utils.GetInt(mission_msg, "status", -1);
        int progress = Utils.GetInt(mission_msg, "progress", -1);
        if (mt == null)
            return;
        // Rookie missions are kept outside the dictionary: each push replaces CurRookieMission
        // with a new Mission, and any field not sent keeps that object's defaults.
        if (mt.Type == MissionType.ROOKIE_MISSION)
        {
            CurRookieMission = new Mission(mid);
            if (status >= 0)
                CurRookieMission.Status = (MissionStatus)status;
            if (progress >= 0)
                CurRookieMission.Progress = progress;
            gm.Notify(UIGameMsgType.UINotify_Change_Mission_Status, CurRookieMission);
            gm.Notify(UIGameMsgType.UINotify_Change_Mission_Progress, CurRookieMission);
            return;
        }
        if (Check(mid))
        {
            if (status >= 0)
                data[mid].Status = (MissionStatus)status;
            if (progress >= 0)
                data[mid].Progress = progress;
            // The finished check runs after both updates, so it sees the status just applied.
            if (data[mid].Status == MissionStatus.FINISHED)
            {
                gm.Notify(UIGameMsgType.UINotify_Fresh_Mission_Status, data[mid]);
                // The in-game tip title is shown only while a game is in play; kind 0 selects the
                // mission tip.
                if (Singleton<GameMgr>.Instance().IsPlaying)
                {
                    JsonObject jo = new JsonObject();
                    jo["kind"] = 0;// 任务提示类型
                    jo["missionTip"] = string.Format(Localization.Get("Finished_Mission_color"), data[mid].Template.Name);
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_MissTitle, jo);
                }
            }
            // Status and progress notifications are sent for every known mission, whether or not
            // it has finished.
            gm.Notify(UIGameMsgType.UINotify_Change_Mission_Status, data[mid]);
            gm.Notify(UIGameMsgType.UINotify_Change_Mission_Progress, data[mid]);
        }
    }

    void OnTipMissionFinished(string name)
    {
        PopObj obj;
        obj = new PopObj();
        obj.Type = PopType.NormalPopView;
        obj.TextKey = "Finished_Mission";
        obj.args = new[] { name };
        Singleton<UIPopsMgr>.Instance().OnFinishMission(obj);
    }
}
