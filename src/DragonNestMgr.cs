/*
 * Holds the client-side state of a dragon nest room and wraps the server requests that fill it.
 * Creating a room stores the invite code. Joining in JoinRoom mode copies the server's table,
 * progress, status, prize and timer values into the public fields and then asks to sit down.
 * CheckSelf mode only reports whether a room is finished, which GetSelfCreateNest uses to filter
 * the player's own room. Rank data is cached on first fetch, updated in place afterwards and
 * dropped on logout.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

public class DragonNestMgr : Singleton<DragonNestMgr>
{
    private DragonBombTemplate m_curDragonStatus;

    /// <summary>
    /// Null until the first PushRankData and again after logout, so readers of DragonNestRankData
    /// must allow null.
    /// </summary>
    private DragonNest.DragonNestRankData m_dragonNestRankData;
    public float Caijin;
    public int CaijinItem;
    public int CurStatusHp;
    public int CurLeftTime;
    //房间信息
    public List<DragonNestCountInfo> DragonNestCountInfo;
    public DragonNestCountInfo SelfCountInfo;
    public List<Item> OwnerAward;
    public DragonSyncInfo DragonSyn;
    //龙的进度
    public long FromStateTime;

    public DateTime SitDownSendTime;

    public DragonNestMgr()
    {
        // OnLogout is registered here, so the rank cache is cleared whenever GameMgr runs its
        // logout delegates.
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(OnLogout);
    }

    private void OnLogout()
    {
        m_dragonNestRankData = null;
    }

    public void OnNestEntry()
    {
        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_DragonNestEntry, true);
    }

    //邀请码
    public string InviteCode { get; set; }

    //房间号
    public int NestRoomId { get; set; }

    //房间类型  初级 中级 高级
    public DragonNestType NestRoomType { get; set; }

    public string GameFrameId { get; set; }

    //桌子号
    public int TabelId { get; set; }


    public DragonProgress CurDragonProgress { get; set; }

    public DragonBombTemplate CurDragonStatus
    {
        get { return m_curDragonStatus; }
        set { m_curDragonStatus = value; }
    }

    public DragonNest.DragonNestRankData DragonNestRankData
    {
        get { return m_dragonNestRankData; }
    }

    public void RequestDragonNestRankData(int uid, Action callback)
    {
        JsonObject o = new JsonObject();
        o["uid"] = uid;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetDragonNestRank, o,
            (JsonObject _o) =>
            {
                getDragonNestRank res = new getDragonNestRank(_o);
                PushRankData(res);
                callback();
            });
    }

    public void PushRankData(getDragonNestRank data)
    {
        // The first response builds the cache and later ones update that same object, so
        // references already handed out keep seeing new data.
        if (m_dragonNestRankData == null)
        {
            m_dragonNestRankData = new DragonNest.DragonNestRankData(data);
        }
        else
        {
            m_dragonNestRankData.Update(data);
        }
    }

    public void OnRequestCreateRoom(DragonNestType _type, Action<string, int> action)
    {
        JsonObject o = new JsonObject();
        o["nestType"] = (int)_type;

        MonoSingleton<Net>.Instance().Request(RequestPro.CreateDragonNestTable, o,
            js =>
            {
                CreateDragonNestTable res = new CreateDragonNestTable(js);
                // Only a zero result counts as success: the invite code is kept and the caller
                // gets it with the seconds left. Any other result shows the server's message and
                // action is not called.
                if (res.result == 0)
                {
                    InviteCode = res.inviteCode;
                    if (action != null)
                    {
                        action(res.inviteCode, res.leftSecond);
                    }
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(res.message);
                }
            });
    }

    public void CheckLimit(string tableId, DragonNestType _type, CheckRoomMeth met, Action<bool> action = null)
    {
        // The join request is sent only when RoomMgr's limit check for the dragon nest room type
        // passes; otherwise nothing is sent and action is never called.
        if (Singleton<RoomMgr>.Instance().CheckRoomLimits(FrameWork.GameType.DragonNest_Room, true))
        {
            OnRequestJoinRoom(tableId, _type, met, action);
        }
    }

    public void OnRequestJoinRoom(string tableId, DragonNestType _type, CheckRoomMeth met, Action<bool> action = null)
    {
        JsonObject o = new JsonObject();
        o["code"] = tableId;
        o["nestType"] = _type;
        MonoSingleton<Net>.Instance().Request(RequestPro.CheckDragonNestCode, o,
            js =>
            {
                VerifyDragonInviteCode res = new VerifyDragonInviteCode(js);
                // In CheckSelf mode the callback gets true when the room's challenge is over, and
                // also for any nonzero result, so a failed check counts as a finished room.
                if (met == CheckRoomMeth.CheckSelf)
                {
                    if (res.result == 0)
                    {
                        if (action != null)
                        {
                            action(res.isFinished == DragonNestStatus.Challenged);
                        }
                    }
                    else if (action != null)
                    {
                        action(true);
                    }
                }
                else if (met == CheckRoomMeth.JoinRoom)
                {
                    // Only a successful check on a room still being challenged joins it. The
                    // invite code stored is the one the player passed in, and the table and frame
                    // ids copied here are the ones RequestSitdown receives.
                    if (res.result == 0 && res.isFinished == DragonNestStatus.Challenging)
                    {
                        GameFrameId = res.gameFrameId;
                        TabelId = res.tableID;
                        CurDragonProgress = res._dragonProgress;
                        CurDragonStatus = res._dragonStatus;
                        Caijin = res.gold;
                        CaijinItem = res.goldItem;
                        CurLeftTime = res.leftSecond;
                        CurStatusHp = res.curHp;
                        NestRoomId = res.nestNum;
                        InviteCode = tableId;
                        NestRoomType = _type;
                        MonoSingleton<NetMgr>.Instance().RequestSitdown(1080, null, TabelId, GameFrameId, -1, string.Empty, 65535);
                    }
                    else if (res.result == 0 && res.isFinished == DragonNestStatus.Challenged)
                    {
                        // A room whose challenge is over gets a fixed notice instead of a join;
                        // any other failure shows the server's message.
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("该房间已结束挑战");
                    }
                    else
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop(res.message);
                    }
                }
            });
    }
    //获取在线的房间
    public void GetPublicTableInfo(Action<List<DragonNestInfo>> action = null)
    {
        JsonObject o = new JsonObject();
        MonoSingleton<Net>.Instance().Request(RequestPro.GetPublicNestInfo, o,
            js =>
            {
                GetDragonNestTableInfo res = new GetDragonNestTableInfo(js);
                if (res.result == 0)
                {
                    if (action != null)
                    {
                        action(res.NestInfoList);
                    }
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(res.message);
                }
            });
    }
    //创建的房间
    public void GetSelfCreateNest(Action<bool, SelfDragonNestInfo> action = null)
    {
        JsonObject o = new JsonObject();
        MonoSingleton<Net>.Instance().Request(RequestPro.GetSelfCreateNest, o,
            js =>
            {
                GetSelfNestInfo res = new GetSelfNestInfo(js);
                // The player's own room is checked again through OnRequestJoinRoom in CheckSelf
                // mode. Action gets (true, info) only when the room is unfinished, and (false,
                // null) when it is finished or when either request fails.
                if (res.result == 0)
                {
                    //发送网络消息 判断房间是否已经结束
                    OnRequestJoinRoom(res.selfNestInfo.Code.ToString(), res.selfNestInfo.nestType, CheckRoomMeth.CheckSelf, isFish =>
                    {
                        if (action != null)
                        {
                            if (!isFish)
                            {
                                action(true, res.selfNestInfo);
                            }
                            else
                            {
                                action(false, null);
                            }
                        }
                    });
                }
                else if (action != null)
                {
                    action(false, null);
                }
            });
    }

    //改变龙的进度
    public void ChangeDragonProgress()
    {
        // The effect change runs first, then LastAttack sends the fish out and DestroyArmor starts
        // the second-stage transform. The bullet clear is sent for every progress value.
        EffectMngr.Instance().ChangeDragonProgress();
        if (DragonNestMgr.Instance().CurDragonProgress == DragonProgress.LastAttack)
        {
            //鱼游走
            Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Fish_Swim_Out, null);
        }
        else if (DragonNestMgr.Instance().CurDragonProgress == DragonProgress.DestroyArmor)
        {
            //二阶变形
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Dragon_Transit, null);
        }
        //清除所有的子弹
        Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Clear_Bullet, null);
    }

    /// <summary>
    /// Returns the seconds left in a window of about 9.6, where the elapsed part is fromStateTime
    /// integer-divided by 1000 plus Utils.DataDiff from SitDownSendTime to now. Example: 3700 and a
    /// difference of 2 give 3+2=5, below 9.5, so the result is 9.6-2-3=4.6. A difference of 7 gives
    /// 10, and the result is 0.
    /// </summary>
    public float CheckOverTime(long fromStateTime, DateTime SitDownSendTime)
    {
        // DestroyArmor with status template 1 returns 0 at once, and CurDragonStatus must be
        // non-null whenever progress is DestroyArmor.
        if (DragonNestMgr.Instance().CurDragonProgress == DragonProgress.DestroyArmor &&
            DragonNestMgr.Instance().CurDragonStatus.TemplateId == 1)
        {
            return 0f;
        }
        // Because the cut-off 9.5 is below 9.6, any positive result is more than 0.1.
        if (fromStateTime / 1000 + Utils.DataDiff(SitDownSendTime, DateTime.Now) >= 9.5f)
        {
            return 0f;
        }
        return 9.6f - Utils.DataDiff(SitDownSendTime, DateTime.Now) - (int)(fromStateTime / 1000);
    }
}
