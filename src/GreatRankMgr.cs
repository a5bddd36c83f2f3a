/*
 * Holds the client-side state for the ranking and respect feature and wraps its server requests.
 * Each public request method sends a request through Net. In the callback it parses the reply with
 * the matching message or data type, updates the cached config, board or remaining count, and then
 * calls the caller's action. GetGreatRank must succeed before OnWorship is used, because a
 * successful respect appends to CurGreatRank's record list.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

public class GreatRankMgr : Singleton<GreatRankMgr>
{
    public int WorshipRemainTimes = 0;
    public GreatRankInfo CurGreatRank;
    public GreatRankConfig CurGreatRankConfig;

    /// <summary>
    /// Registers DoLogout with GameMgr when the singleton is first built.
    /// </summary>
    public GreatRankMgr()
    {
        GameMgr.Instance().AddIntoLogoutDelegate(this.DoLogout);
    }

    private void DoLogout()
    {
    }

    /// <summary>
    /// 获取vip用户显示名字
    /// </summary>
    /// <returns>显示名字.</returns>
    public string GetGreatVipName(string uid, string name)
    {
        // When the server switch hides player names, the localized TEXT_PLAYERNICKNAME text is
        // fetched with the uid as its argument instead of returning the nickname.
        if (Singleton<ServerSwitch>.Instance().ShowPlayerName)
        {
            return name;
        }
        else
        {
            return Localization.Get("TEXT_PLAYERNICKNAME", uid);
        }
    }

    //获取大神排行榜配置
    public void GetGreatRankConfig(Action action)
    {
        // The reply is parsed without checking a result code, and action runs after
        // CurGreatRankConfig has been replaced.
        MonoSingleton<Net>.Instance().Request(RequestPro.GetGreatRankConfig, new JsonObject{}, (JsonObject js) => {
            this.CurGreatRankConfig = GreatRankConfig.CreateFromJsonObject(js);
            action();
        });
    }

    //获取live上墙信息
    public void GetWorshipReco(Action<bool, List<WorshipRecordInfo>> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRespectMogulReco, new JsonObject { }, (JsonObject js) => {
            GetWorshipRecoMes mes = new GetWorshipRecoMes(js);
            // On failure only a popup is shown and action is not called, so a caller hears back
            // only on success.
            if (mes.result == 0) {
                action(true, mes.worshipRecordInfolist);
            } else {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(mes.message);
            }
            
        });
    }

    //进行膜拜
    public void OnWorship(string mogulId, int type, Action<bool> action)
    {
        JsonObject jo = new JsonObject();
        jo["mogulId"] = mogulId;
        jo["type"] = type;
        MonoSingleton<Net>.Instance().Request(RequestPro.RespectMogul, jo, (JsonObject js) => {
            OnWorshipMes mes = new OnWorshipMes(js);
            // On success the local counter drops by one and the request's own mogulId and type
            // become today's record, so the UI can update without fetching the board again;
            // CurGreatRank.RemainTimes keeps its old value.
            if (mes.result == 0) {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(mes.award);
                this.WorshipRemainTimes--;
                this.CurGreatRank.TodeyWorshipRecord.Add(TodeyWorshipRecordInfo.CreateFromJsonObject(jo));
                Utils.Notify(UIGameMsgType.UINotify_On_WorshipTimes, true);
                action(true);
            } else {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(mes.message);
                action(false);
            }
        });
    }

    //获取天榜墙信息
    public void GetGreatRank(Action action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetGreatRank, new JsonObject{}, (JsonObject js) => {
            UnityEngine.Debug.Log("GetGreatRank " + js);
            GetGreatRankMes mes = new GetGreatRankMes(js);
            if (mes.result == 0) {
                if (this.CurGreatRank == null) {
                    this.CurGreatRank = new GreatRankInfo();
                }
                this.CurGreatRank = mes.greatRankInfo;
                // WorshipRemainTimes is reset from the fresh board, which replaces any local
                // decrements made by OnWorship.
                WorshipRemainTimes = this.CurGreatRank.RemainTimes;
                action();
            } else {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(mes.message);
            }
        });
    }
}
