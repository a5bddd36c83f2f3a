/*
 * Tracks fish-king event state for the current room and polls the server on timers. GetNextTime
 * and GetCurrentInfo each request again when their clock ends, so one call keeps a chain going
 * while the server reports leftSecond > 0. GetCurrentInfo also switches the background music to
 * the event track and restores m_preBG when the event ends, and GetGoldAward stores the award and
 * may show the info panel. InitData runs at construction and on logout to reset the alive flag, id
 * and fish type.
 */
using System;
using UnityEngine;
using FrameWork;
using SimpleJson;
public class FishKingMgr : Singleton<FishKingMgr>
{
    /// <summary>
    /// Music that was playing before the event track started, restored when the event ends.
    /// </summary>
    public EN_MUSIC_TYPE m_preBG;
    FishType m_currentFishType;
    public int CurFishKingId;
    public FishKingMgr()
    {
        InitData();
        GameMgr.Instance().AddIntoLogoutDelegate(InitData);
    }
    public void InitData()
    {
        IsAlive = false;
        CurFishKingId = -1;
        CurrentFishType = FishType.Fish_TYPE_NONE;
    }
    public Item SingleAward { get; set; }
    public FishKingRoomInfo CurrentInfo { get; set; }
    public FishType CurrentFishType
    {
        get { return m_currentFishType; }
        set
        {
            // Assigns only when the value differs; no other effect is triggered.
            if (m_currentFishType != value)
            {
                m_currentFishType = value;
            }
        }
    }
    public bool IsAlive { get; set; }
    public void GetNextTime()
    {
        JsonObject data = new JsonObject();
        // roomID stays -1 for any room kind other than regular or invite rooms.
        int roomId = -1;
        switch (GameMgr.Instance().RoomKindId)
        {
            case GameType.Regular_Room:
            case GameType.Inivite_Room:
                roomId = GameMgr.Instance().RoomId;
                break;
        }
        data["roomID"] = roomId;
        MonoSingleton<Net>.Instance().Request(RequestPro.FishKingNextTime, data,
            js =>
            {
                FishKingNextTime rep = new FishKingNextTime(js);
                // A leftSecond of zero or less creates no clock, which ends the polling chain;
                // extra is set after creation so the clock carries the name.
                if (rep.leftSecond > 0)
                {
                    Clock.CreateClock(EN_CLOCK_TYPE.FISHKINGNEXT, rep.leftSecond, null, (Clock over) =>
                    {
                        GetNextTime();
                    }, null, false);
                    Clock.GetClock(EN_CLOCK_TYPE.FISHKINGNEXT).extra = rep.name;
                }
            }, isUIMsg: true);
    }
    public void GetGoldAward(bool isGetReward, Action<bool> action = null)
    {
        JsonObject data = new JsonObject();
        data["isGetReward"] = isGetReward;
        MonoSingleton<Net>.Instance().Request(RequestPro.FishKingGetAward, data,
            js =>
            {
                FishKingGetAward rep = new FishKingGetAward(js);
                // Results 0 and 1 both store the award; when only querying, result 1 shows the
                // panel in award mode, and when claiming, action gets true only for result 0.
                if (rep.result == 0 || rep.result == 1)
                {
                    SingleAward = rep.award;
                }
                if (!isGetReward)
                {
                    if (rep.result == 1)
                    {
                        //领取定时宝箱奖励
                        ShowCurrentInfo(FishType.FishKing_Gold, true);
                    }
                }
                else
                {
                    if (action != null)
                    {
                        action(rep.result == 0);
                    }

                }

            }, isUIMsg: true);
    }
    public void GetCurrentInfo(FishType fishType, Action action = null)
    {
        JsonObject data = new JsonObject();
        data["fishType"] = (int)fishType;
        MonoSingleton<Net>.Instance().Request(RequestPro.FishKingRoomInfo, data,
            js =>
            {
                CurrentInfo = new FishKingRoomInfo(js);
                // CurrentInfo is replaced on every response; the clock's callback polls again
                // without the caller's action.
                if (CurrentInfo.leftSecond > 0)
                {
                    Clock.CreateClock(EN_CLOCK_TYPE.FISHKINGCURRENT, CurrentInfo.leftSecond, null, (Clock over) =>
                    {
                        GetCurrentInfo(fishType);
                    }, null, false);
                    // The panel uses CurrentFishType, not the fishType parameter of this request.
                    ShowCurrentInfo(CurrentFishType);
                    // m_preBG is saved only when the event track is not already the previous one,
                    // so repeated polls do not overwrite it with event music.
                    if (MusicMngr.Instance().PreBG != EN_MUSIC_TYPE.MUSIC_BG_NUCLEARWAR)
                    {
                        m_preBG = MusicMngr.Instance().PreBG;
                        MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_NUCLEARWAR, true);
                    }
                }
                else
                {
                    Clock.StopClock(EN_CLOCK_TYPE.FISHKINGCURRENT);
                    // If no event was seen since construction, m_preBG holds the enum's default
                    // value.
                    MusicMngr.Instance().PlayBGM(m_preBG, true);
                }
                if (action != null)
                {
                    action();
                }
            }, isUIMsg: true);
    }
    void ShowCurrentInfo(FishType fishType, bool isGetAward = false)
    {
        // The panel is shown only while playing in a regular or invite room.
        if (!GameMgr.Instance().IsPlaying || (GameMgr.Instance().RoomKindId != GameType.Regular_Room && GameMgr.Instance().RoomKindId != GameType.Inivite_Room)) return;
        UIMgr.Instance().CreateUI(EN_UI_TYPE.UIFISHKINGROOMINFO).GetComponent<UIFishKingRoomInfo>().InitView(fishType, isGetAward);
    }

}
