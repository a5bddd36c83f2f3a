/*
 * Drives the nine-grid treasure tower mode in room 1090: it fetches rankings and the player's own
 * tower info, claims layer awards, invites others and seats the player at a table. The sit-down
 * methods record table and frame ids in SelfNineInfo and set IsRoomOwener, and InviteOther reads
 * those ids back, so SelfNineInfo must be set before inviting. RequestSitdownOwn in turn needs
 * NineTowerInfoSelf from GetNineTwSelfInfo. Logout only clears IsRoomOwener.
 */
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 九宫格宝箱管理类
/// </summary>
public class NineTowerMgr : Singleton<NineTowerMgr>
{

    public NineTowerSelfInfo NineTowerInfoSelf;

    //桌子信息
    public bool IsRoomOwener = false;

    public NineRoomInfo SelfNineInfo;

    public NineTowerMgr()
    {
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(new Action(DoLogout));
    }


    private void DoLogout() {

        IsRoomOwener = false;
    }

    /// <summary>
    /// 九宫格排名
    /// </summary>
    public void GetNineTwRank(Action<Dictionary<int, NineTowerRankItem>, NineTowerRankItem> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetNineTwRank, new JsonObject(), delegate (JsonObject js)
        {
            GetNineTwRankMes msg = new GetNineTwRankMes(js);
            if (msg.result == 0)
            {
                // action is called without a null check and only on result 0; other results show
                // the message instead.
                action(msg.NineTowerRankList, msg.NineTowerRankSelf);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(msg.message);
            }
        });
    }

    public void InviteOther(string OtherUid)
    {
        JsonObject js = new JsonObject();
        // The invited player's uid goes under the key inviter, together with the table and frame
        // ids of the player's current table.
        js["inviter"] = OtherUid;
        js["roomID"] = 1090;
        js["tableID"] = SelfNineInfo.TableId;
        js["gameFrameId"] = SelfNineInfo.GameFrameId;
        MonoSingleton<Net>.Instance().Request(RequestPro.NineInviteOther, js, delegate (JsonObject _js)
        {
            NineInviteMes msg = new NineInviteMes(_js);
            if (msg.result != 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(msg.message);
            }
        });
    }


    /// <summary>
    /// 获得某个宝箱的宝箱奖励
    /// </summary>
    public void GetLayerAward(int layer, Action at)
    {
        JsonObject request = new JsonObject();
        request["layer"] = layer;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetNineTwAward, request, delegate (JsonObject js)
        {
            GetNineAwardMes msg = new GetNineAwardMes(js);
            if (msg.result == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(msg.award);
                // at runs only after a successful claim, once the award popup is created.
                at();
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(msg.message);
            }
        });
    }

    /// <summary>
    /// 根据信息表开始游戏
    /// </summary>
    public void RequestSitdownOwnFromMes(NineRoomInviteInfo _nineInvite)
    {
        // Joins an invited table as a guest: ownership is cleared, and the inviter's table and
        // frame ids are stored so later invites point at the same table.
        if (SelfNineInfo == null)
            SelfNineInfo = new NineRoomInfo();

        IsRoomOwener = false;
        SelfNineInfo.TableId = _nineInvite.TableId;
        SelfNineInfo.GameFrameId = _nineInvite.GameFrameId;

        MonoSingleton<NetMgr>.Instance().RequestSitdown(1090, null, _nineInvite.TableId, _nineInvite.GameFrameId, -1, _nineInvite.Uid);
    }

    public void RequestSitdownOwn()
    {
        IsRoomOwener = true;
        if (SelfNineInfo == null)
            SelfNineInfo = new NineRoomInfo();
        // With tableID -1 the plain sit-down is used and SelfNineInfo keeps whatever ids it held.
        // Otherwise the stored table and frame are recorded and reused. NineTowerInfoSelf must
        // already be loaded.
        if (Singleton<NineTowerMgr>.Instance().NineTowerInfoSelf.tableID != -1)
        {
            SelfNineInfo.TableId = Singleton<NineTowerMgr>.Instance().NineTowerInfoSelf.tableID;
            SelfNineInfo.GameFrameId = Singleton<NineTowerMgr>.Instance().NineTowerInfoSelf.gameFrameId;
            MonoSingleton<NetMgr>.Instance().RequestSitdown(1090, null, Singleton<NineTowerMgr>.Instance().NineTowerInfoSelf.tableID, Singleton<NineTowerMgr>.Instance().NineTowerInfoSelf.gameFrameId);
        }
        else
            MonoSingleton<NetMgr>.Instance().RequestSitdown(1090);
    }

    public void GetNineTwSelfInfo(Action action = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetNineTwRankSelfInfo, new JsonObject(), delegate (JsonObject js)
        {
            GetNineTwSelfMes msg = new GetNineTwSelfMes(js);
            if (msg.result == 0)
            {
                // The self info is replaced only on result 0, and action runs only then.
                NineTowerInfoSelf = msg.NineTowerSelf;
                if (action != null)
                {
                    action();
                }
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(msg.message);
            }
        });
    }
}
