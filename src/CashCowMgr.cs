/*
 * Manages state and server calls for the cash-cow tables: background music rotation, gun value
 * changes, sitting down and fetching the table list. The public fields are plain shared state that
 * other code reads and writes. ChangeGunValue and GetChangeTableInfo call their callback only on
 * result 0, and otherwise show a popup instead.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CashCowMgr : Singleton<CashCowMgr>
{
    public int CurGunValue;//当前炮值
    public EN_MUSIC_TYPE BgMusicID;//当前摇钱树背景音乐ID
    public string TableName;//当前桌子名
    public int MinGunValue;
    public int MaxGunValue;
    public int EnterHour;
    public int EnterMinute;
    public bool FishFormStopFire=false;

    public EN_MUSIC_TYPE[] BgMusicList = new EN_MUSIC_TYPE[]
    {
        EN_MUSIC_TYPE.CASH_MUSIC_BACKGROUND_0,
        EN_MUSIC_TYPE.CASH_MUSIC_BACKGROUND_1,
        EN_MUSIC_TYPE.CASH_MUSIC_BACKGROUND_2,
        EN_MUSIC_TYPE.CASH_MUSIC_BACKGROUND_3
    };

    public CashCowMgr()
    {
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(() => { });
    }


    /// <summary>
    /// Picks a random track and recurses while it matches the current one, so each call changes the
    /// music. While BgMusicID still holds the enum's zero value, any pick is accepted.
    /// </summary>
    public void ChangeBgMusic()
    {
        EN_MUSIC_TYPE tempBackGroundMusic;
        tempBackGroundMusic = BgMusicList[UnityEngine.Random.Range(0, 3)];
        if (BgMusicID != 0 && BgMusicID == tempBackGroundMusic)
        {
            ChangeBgMusic();
            return;
        }
        BgMusicID = tempBackGroundMusic;
        MusicMngr.Instance().PlayBGM(BgMusicID, true);
    }
    /// <summary>
    /// On result 0 only the new gun value is handed to at; otherwise the server message is shown
    /// and at is not called.
    /// </summary>
    public void ChangeGunValue(int roomID, int tableID, int changeType, int chairID, System.Action<int> at)
    {
        JsonObject jsPostChangeGunvalue = new JsonObject();
        jsPostChangeGunvalue["roomID"] = roomID;
        jsPostChangeGunvalue["tableID"] = tableID;
        jsPostChangeGunvalue["changeType"] = changeType;
        jsPostChangeGunvalue["chairID"] = chairID;
        MonoSingleton<Net>.Instance().Request(RequestPro.ChangeGunValue, jsPostChangeGunvalue, (JsonObject js) =>
        {
            GetChangGunValue mes = new GetChangGunValue(js);
            if (mes.result == 0)
            {
                at(mes.gunValue);
                return;
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(mes.message);
                return;
            }
        });
    }

    /// <summary>
    /// The sit-down request is deferred until GotoOtherRoom runs its callback. One argument is
    /// tableId / 100 using integer division, so the default 65535 gives 655.
    /// </summary>
    public void RequestSitdown(int tableId = 65535, int chairID = 65535)
    {
        Singleton<RoomMgr>.Instance().GotoOtherRoom(() => { MonoSingleton<NetMgr>.Instance().RequestSitdown(1100, null, tableId, string.Empty, tableId / 100, string.Empty, chairID); });
    }


    public void GetChangeTableInfo(System.Action<Dictionary<int, SelectRoomTableInfo>> at)
    {
        JsonObject jsotID = new JsonObject();
        MonoSingleton<Net>.Instance().Request(RequestPro.GetCashCowTableInfo, jsotID, (JsonObject jsdic) =>
        {
            UnityEngine.Debug.Log("摇钱树 GetChangeTableInfo " + jsdic);
            GetSelectTableInfoMes mes = new GetSelectTableInfoMes(jsdic);
            if (mes.result == 0)
            {
                at(mes.dicTabIdType);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("选桌失败");
            }
        });
    }


}
