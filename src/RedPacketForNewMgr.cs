/*
 * Runs the new-player red-packet countdown and reports mission progress to the server. Refresh
 * broadcasts the fetched mission data and starts a clock for the table-entry target minus the
 * seconds already played, which are saved per uid in PlayerPrefs. Each tick saves the elapsed time
 * and reports the login-time mission once that target is passed. On expiry the complete mission is
 * reported, and every report leads to a fresh data request.
 */
using System;
using FrameWork;
using SimpleJson;
using UnityEngine;

[Serializable]
public class RedPacketForNewMgr : Singleton<RedPacketForNewMgr>
{
    private int leftSecond;

    private int currentMissioIndex = -1;

    /// <summary>
    /// Starts true and is cleared once the login-time mission is reported, so that report goes out
    /// only once per instance.
    /// </summary>
    private bool iscomplete = true;

    public int CurrentMissionIndex { get { return currentMissioIndex; } }

    public int LeftTime { get { return leftSecond; } }

    public int CurrentFinishMission { get; set; }

    private void StartClock(int alreadyTime)
    {
        if (!Clock.CheckClock(EN_CLOCK_TYPE.REDPACKETFORNEW))
        {
            // A 30 minute target with 600 seconds already played leaves a 1200 second clock. If
            // the target is already reached, no clock starts, and an existing clock is left
            // running.
            int second = TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[(int)MissionKind.EnterTable].timeTarget * 60 - alreadyTime;
            if (second <= 0)
            {
                return;
            }
            Clock.CreateClock(EN_CLOCK_TYPE.REDPACKETFORNEW, (int)(TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[(int)MissionKind.EnterTable].timeTarget * 60 - alreadyTime), CounterAction, DoneAction);
        }
    }

    public void RequestMissionData()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketData, null, Refresh);
    }

    public void ModifyMissionState(int missionIndex)
    {
        JsonObject reqParams = new JsonObject();
        reqParams["mission"] = missionIndex;

        MonoSingleton<Net>.Instance().Request(RequestPro.ModifyRedPacketMissionState, reqParams, ModifyResult);
    }

    void ModifyResult(JsonObject obj)
    {
        // Mission data is fetched again whatever the server answered.
        RequestMissionData();
    }

    void Refresh(JsonObject obj)
    {
        RedPacketMissionInfo redPacketInfo = new RedPacketMissionInfo(obj);
        StartClock2(redPacketInfo);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_RedPacketForNewbee, redPacketInfo);
    }

    private void StartClock2(RedPacketMissionInfo info)
    {
        int alreadytime = PlayerPrefs.GetInt("RedPacketLoginTime" + Singleton<GameMgr>.Instance().Self.Uid);
        StartClock(alreadytime);
    }

    private void CounterAction(Clock clock)
    {
        leftSecond = clock.leftSecond;
        // Elapsed seconds are the total minus the seconds left. With 1800 total and a 5 minute
        // login target, the report fires once fewer than 1500 seconds remain.
        if (iscomplete && TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[(int)MissionKind.EnterTable].timeTarget * 60 - leftSecond > TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[(int)MissionKind.LoginTime].timeTarget * 60)
        {
            iscomplete = false;
            ModifyMissionState((int)MissionKind.LoginTime);
        }
        if (Singleton<GameMgr>.Instance().Self != null)
        {
            // Saving the elapsed time on each tick lets a restart resume the countdown rather than
            // begin again.
            PlayerPrefs.SetInt("RedPacketLoginTime" + Singleton<GameMgr>.Instance().Self.Uid, 
                TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[(int)MissionKind.EnterTable].timeTarget * 60 - leftSecond);
        }
        Utils.Notify(UIGameMsgType.UINotify_Refresh_RedPacketForNewbeeCounter, leftSecond);
    }

    private void DoneAction(Clock clock)
    {
        ModifyMissionState((int)MissionKind.Compelete);
        Clock.StopClock(EN_CLOCK_TYPE.REDPACKETFORNEW);
        RequestMissionData();
    }
}
