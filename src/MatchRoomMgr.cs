/*
 * Wraps the requests for match room 1060 and its ranking, award and compose calls, caching reply
 * data in this singleton's public fields for other code to read. CheckRoomStatus and
 * JustCheckRoomStatu derive ChallengeStatus from RoomInfo in the same way; the first acts on it by
 * seating the player or opening the entry screen, the second only reports it. The daily and weekly
 * rank calls share MatchRankSelfInfo, and each fills only its own fields.
 */
using SimpleJson;
using System;
using System.Collections.Generic;

/// <summary>
/// 核弹赛场管理类
/// </summary>
public class MatchRoomMgr : Singleton<MatchRoomMgr>
{
    public MatchRoomInfo RoomInfo;

    public JsonObject NuclearRankDailyData;

    public List<MatchRoomAward> MatchRoomAwardList;

    public MatchChallengeStatus ChallengeStatus;

    public MatchRoomSelfInfo MatchRankSelfInfo;

    public List<MatchRankPlayerInfo> MatchRoomRankWeekList;

    public List<MatchRankPlayerInfo> MatchRoomRankDayFrontList;

    public List<MatchRankPlayerInfo> MatchRoomRankDayBehindList;

    public string MatchRoomRankDayDate;

    /// <summary>
    /// The registered logout callback returns at once, so logout does not clear the cached match
    /// data here.
    /// </summary>
    public MatchRoomMgr()
    {
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(delegate
        {
            return;
        });
    }

    /// <summary>
    /// 判断是否可以进入比赛场
    /// </summary>
    public void CheckRoomStatus()
    {
        JsonObject request = new JsonObject();
        request["roomID"] = 1060;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetMatchRoomStatus, request, delegate (JsonObject jo)
        {
            GetMatchRoomStatus msg = new GetMatchRoomStatus(jo);
            if (msg.result)
            {
                // Order matters: an active challenge, with both ChallengeTimes and CurrentBullet
                // above zero, wins over a paid entry. Example: ChallengeTimes 2, CurrentBullet 0
                // and JoinCost.Num 10 give Diamond; a null JoinCost or a Num of 0 gives Free.
                if (RoomInfo.ChallengeTimes > 0 && RoomInfo.CurrentBullet > 0)
                {
                    ChallengeStatus = MatchChallengeStatus.OnRacing;
                }
                else if (RoomInfo.JoinCost != null && RoomInfo.JoinCost.Num != 0)
                {
                    ChallengeStatus = MatchChallengeStatus.Diamond;
                }
                else
                {
                    ChallengeStatus = MatchChallengeStatus.Free;
                }

                if (ChallengeStatus == MatchChallengeStatus.OnRacing)
                {
                    // If a game is already running in room 1060 the entry screen is opened. In any
                    // other room the player quits first, and the sit-down in 1060 is requested
                    // from the quit callback.
                    if (Singleton<GameMgr>.Instance().IsPlaying)
                    {
                        if (Singleton<GameMgr>.Instance().RoomId == 1060)
                        {
                            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_NuclearRaceEntry, true);
                        }
                        else
                        {
                            MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(delegate
                            {
                                MonoSingleton<NetMgr>.Instance().RequestSitdown(1060, null);
                            }, true);
                        }
                    }
                    else
                    {
                        MonoSingleton<NetMgr>.Instance().RequestSitdown(1060, null);
                    }
                }
                else
                {
                    Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_NuclearRaceEntry, true);
                }
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(msg.message);
            }
        }, true, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// Classifies the room exactly like CheckRoomStatus and updates ChallengeStatus, but only
    /// reports through at. It passes true for OnRacing and false for Diamond, Free or a failed
    /// reply, with no popup or seating. at is called without a null check.
    /// </summary>
    public void JustCheckRoomStatu(Action<bool> at)
    {
        JsonObject request = new JsonObject();
        request["roomID"] = 1060;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetMatchRoomStatus, request, delegate (JsonObject jo)
        {
            GetMatchRoomStatus msg = new GetMatchRoomStatus(jo);
            if (msg.result)
            {
                if (RoomInfo.ChallengeTimes > 0 && RoomInfo.CurrentBullet > 0)
                {
                    ChallengeStatus = MatchChallengeStatus.OnRacing;
                }
                else if (RoomInfo.JoinCost != null && RoomInfo.JoinCost.Num != 0)
                {
                    ChallengeStatus = MatchChallengeStatus.Diamond;
                }
                else
                {
                    ChallengeStatus = MatchChallengeStatus.Free;
                }
                if (ChallengeStatus == MatchChallengeStatus.OnRacing)
                {
                    at(true);
                }
                else
                {
                    at(false);
                }
            }
            else
            {
                at(false);
            }
        }, true, true, string.Empty, null, 60f);
    }
    /// <summary>
    /// Only checks that the status request succeeded; RoomInfo and ChallengeStatus are not
    /// reclassified here.
    /// </summary>
    public void GetRoomStatus(Action<bool> action = null)
    {
        JsonObject request = new JsonObject();
        request["roomID"] = 1060;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetMatchRoomStatus, request, delegate (JsonObject jo)
        {
            GetMatchRoomStatus msg = new GetMatchRoomStatus(jo);
            // With action null the else branch runs even on success, so a popup with msg.message
            // appears in that case too.
            if (msg.result && action != null)
            {
                action(true);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(msg.message);
            }
        }, true, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// Fills the daily ranking: the front and behind lists, the date, and the day rank and score in
    /// MatchRankSelfInfo.
    /// </summary>
    public void GetNuclearRankDaily(Action<bool> action = null)
    {
        if (!MonoSingleton<Net>.Instance().Request(RequestPro.NuclearMatchRankDaily, new JsonObject(), delegate (JsonObject jo)
        {
            // Created on first use and shared with GetNuclearRankWeekly; only the day fields are
            // copied below, so the week fields stay intact.
            if (MatchRankSelfInfo == null)
            {
                MatchRankSelfInfo = new MatchRoomSelfInfo();
            }
            GetMatchRoomRankDaily msg = new GetMatchRoomRankDaily(jo);
            MatchRoomRankDayFrontList = msg.matchRoomRankDayFrontList;
            MatchRoomRankDayBehindList = msg.matchRoomRankDayBehindList;
            MatchRankSelfInfo.DayRank = msg.matchRankSelfInfo.DayRank;
            MatchRankSelfInfo.DayScore = msg.matchRankSelfInfo.DayScore;
            MatchRoomRankDayDate = msg.matchRoomRankDayDate;
            if (action != null)
            {
                action(true);
            }
        }, true, false, string.Empty, null, 15f) && action != null)
        {
            // When Request returns false, action is invoked right away with true, the same value a
            // reply would give.
            action(true);
        }
    }

    /// <summary>
    /// Weekly counterpart of GetNuclearRankDaily: replaces MatchRoomRankWeekList and writes only
    /// WeekRank and WeekScore into the shared self info.
    /// </summary>
    public void GetNuclearRankWeekly(Action<bool> action = null)
    {
        if (!MonoSingleton<Net>.Instance().Request(RequestPro.NuclearMatchRankWeekly, new JsonObject(), delegate (JsonObject jo)
        {
            if (MatchRankSelfInfo == null)
            {
                MatchRankSelfInfo = new MatchRoomSelfInfo();
            }
            GetMatchRoomRankWeekly msg = new GetMatchRoomRankWeekly(jo);
            MatchRoomRankWeekList = msg.matchRoomRankWeekList;
            MatchRankSelfInfo.WeekRank = msg.matchRankSelfInfo.WeekRank;
            MatchRankSelfInfo.WeekScore = msg.matchRankSelfInfo.WeekScore;
            if (action != null)
            {
                action(true);
            }
        }, true, false, string.Empty, null, 5f) && action != null)
        {
            action(true);
        }
    }

    public void GetNuclearRankAwardList(Action<bool> action = null)
    {
        if (!MonoSingleton<Net>.Instance().Request(RequestPro.NuclearMatchRankAwardList, new JsonObject(), delegate (JsonObject jo)
        {
            GetMatchRoomAwardList msg = new GetMatchRoomAwardList(jo);
            // The cached list is replaced only on result 0, yet action still receives true for any
            // reply.
            if (msg.result == 0)
            {
                MatchRoomAwardList = msg.matchRoomAwardList;
            }
            if (action != null)
            {
                action(true);
            }
        }, true, false, string.Empty, null, 15f) && action != null)
        {
            action(true);
        }
    }

    /// <summary>
    /// Claims one rank award by id; success is read from the raw result field, and msg.award is
    /// passed whatever the result.
    /// </summary>
    public void GetNuclearRankAward(int awardId, Action<bool, Item> action = null)
    {
        JsonObject request = new JsonObject();
        request["id"] = awardId;
        MonoSingleton<Net>.Instance().Request(RequestPro.NuclearMatchGetRankAward, request, delegate (JsonObject jo)
        {
            GetMatchRoomAward msg = new GetMatchRoomAward(jo);
            if (action != null)
            {
                action(Utils.GetInt(jo, "result", -1) == 0, msg.award);
            }
        }, true, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// Sends a compose request for amount and shows the server's message in a popup for success and
    /// failure alike.
    /// </summary>
    public void NuclearCompose(int amount)
    {
        JsonObject request = new JsonObject();
        request["amount"] = amount;
        MonoSingleton<Net>.Instance().Request(RequestPro.NuclearCompose, request, delegate (JsonObject jo)
        {
            NuclearCompose msg = new NuclearCompose(jo);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(msg.message);
        }, true, true, string.Empty, null, 60f);
    }
}
