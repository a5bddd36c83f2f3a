/*
 * Holds client state for the nuclear-war game mode and wraps its server requests. The gun level
 * arrives through RefreshGunInfo or a successful NuclearWarUpdate, and the GunLevel setter raises
 * a level-up notice only when the level rises. The gun value helpers read the gun template table
 * at that level. For a random seat, RequestSitdown asks the server for a table, refreshes the
 * table-type map through GetChangeTableInfo and only then sits down. The conversion and
 * limit-energy requests share one pattern: on a zero result the callback runs, otherwise the
 * server message is shown as a popup.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class NuclearWarMgr : Singleton<NuclearWarMgr>
{
    private int m_gunLevel;

    public System.Random random;
    public DateTime Time1;
    public Dictionary<int, int[]> tablePeoDic;
    public Dictionary<int, SelectRoomTableInfo> m_dicTabAngType;
    /// <summary>
    /// Controls the failure popup in GetLimitEnergyMes; it is set true on construction and again on
    /// every logout through the delegate registered below.
    /// </summary>
    public bool OpenLimitEnergy;
    public NuclearWarMgr()
    {
        OpenLimitEnergy = true;
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(delegate
        {
            OpenLimitEnergy = true;
        });
    }
    public int GunLevel
    {
        get { return m_gunLevel; }
        // Equal values return early, so a repeated server push does not notify. The level-up
        // notice goes out only when the new value is higher, so a drop (for example to -1 from
        // RefreshGunInfo) changes the level silently.
        set {
            if (m_gunLevel == value)
            {
                return;
            }
            bool flag = m_gunLevel < value;
            m_gunLevel = value;
            if (flag)
            {
                Utils.Notify(UIGameMsgType.UINotify_On_NuclearGunLevelUp);
            }
        }
    }

    /// <summary>
    /// The template count is treated as the top level, so levels are assumed to run from 1 without
    /// gaps: with 10 templates, level 10 or above counts as max.
    /// </summary>
    public bool IsMaxLevel { get { return GunLevel >= TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic.Count; } }

    public void RefreshGunInfo(JsonObject jo)
    {
        // A missing key yields -1, which goes through the setter like any other value.
        GunLevel = Utils.GetInt(jo, "6601", -1);
    }

    public int GetGunValueMax()
    {
        return TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[GunLevel, 1].PowerMultiply;
    }
    public int GetGunValueNext()
    {
        // At max level there is no next template, so the current level's value is returned instead
        // of indexing past the table.
        int gunLv = IsMaxLevel ? GunLevel : GunLevel + 1;
        return TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[gunLv, 1].PowerMultiply;
    }

    /// <summary>
    /// 核弹模式随机入场请求
    /// </summary>
    /// <param name="tableId"></param>
    /// <param name="chairID"></param>
    public void RequestSitdown(int tableId = 65535, int chairID = 65535)
    {
        // 65535 is the default meaning no table was chosen, in which case the server picks one.
        if (tableId == 65535)
        {
            MonoSingleton<Net>.Instance().Request(RequestPro.SelectRandomNuclearRoom, new JsonObject(), delegate (JsonObject jo) {
                GetRandZone result = new GetRandZone(jo);
                if (result.result == 0)
                {
                    // The table-type map is refreshed before sitting down, and the sit-down
                    // request runs only if that refresh succeeds.
                    Singleton<NuclearWarMgr>.Instance().GetChangeTableInfo(delegate ()
                    {
                        // The room id is the table id divided by 100 using integer division, so
                        // table 1203 sits in room 12.
                        MonoSingleton<NetMgr>.Instance().RequestSitdown((int)GameType.NuclearWar, null, result.tableId, string.Empty, result.tableId / 100, string.Empty, chairID);
                   });
                }
                else {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(result.message);
                }
                    
            });
        }
        else
        {
            MonoSingleton<NetMgr>.Instance().RequestSitdown((int)GameType.NuclearWar, null, tableId, string.Empty, tableId / 100, string.Empty, chairID);
        }
    }
    //子弹能量互转
    public void NuclearWarConvert(ConvertType cType, Action<bool> action)
    {
        JsonObject data = new JsonObject();
        data["type"] = (int)cType;
        // This overload always converts one unit; the overload below takes the amount. On failure
        // the callback is not invoked and only a popup is shown.
        data["amount"] = 1;
        MonoSingleton<Net>.Instance().Request(RequestPro.NuclearWarConvert, data, delegate (JsonObject js)
        {
            GetNuclearWarConvert result = new GetNuclearWarConvert(js);
            if (result.result == 0)
            {
                action(true);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(result.message);
            }

           
           
        });
    }
    //子弹能量互转
    public void NuclearWarConvert(ConvertType cType,long amount, Action<bool> action)
    {
        JsonObject data = new JsonObject();
        data["type"] = (int)cType;
        data["amount"] = amount;
        MonoSingleton<Net>.Instance().Request(RequestPro.NuclearWarConvert, data, delegate (JsonObject js)
        {
            GetNuclearWarConvert result = new GetNuclearWarConvert(js);
            if (result.result == 0)
            {
                action(true);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(result.message);
            }

            
        });
    }
    public int GetNeedStoneNum(int nsmall, int nLarge)
    {
        int num = 0;
        // Sums the stones for every level above nsmall up to and including nLarge. From 3 to 5
        // this adds levels 4 and 5; if nLarge is not above nsmall, the result is 0.
        for (int i = nsmall+1; i <= nLarge; i++)
        {
            num += TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[i].StrongStoneNum;
        }
        return num;
    }

    public void NuclearWarUpdate(int currLv, int nextLv,JsonObject costItem, Action<bool> action)
    {
        JsonObject data = new JsonObject();
        data["currLv"] = currLv;
        data["nextLv"] = nextLv;
        data["costItem"] = costItem;
        MonoSingleton<Net>.Instance().Request(RequestPro.NuclearWarUpdate, data, delegate (JsonObject js)
        {
            GetNuclearWarUpdate result = new GetNuclearWarUpdate(js);
            if (result.result == 0)
            {
                // The level reported by the server is applied rather than nextLv. Setting it fires
                // the level-up notice before the callback runs.
                Singleton<NuclearWarMgr>.Instance().GunLevel = result.curNuclearGunLevel;
                action(true);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(result.message);
            }
        });
    }
    //获取消息主界面
    public void GetLimitEnergyMes(Action<bool, LimitEnergyMessage> action,int _type = 0)
    {
        JsonObject data = new JsonObject();
        // Type 1 adds a method field and is parsed as a limit-energy action result; any other type
        // fetches the main message.
        if (_type == 1)
        {
            data["method"] = _type;
        }
        MonoSingleton<Net>.Instance().Request(RequestPro.LimitEnergy, data, delegate (JsonObject js)
        {
            if (_type == 1)
            {
                GetLimitEnergyResult result = new GetLimitEnergyResult(js);
                if (result.result == 0)
                {
                    action(true, null);
                }
                else
                {
                    // On this path a failure shows the popup but never calls the callback, unlike
                    // the message path below.
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(result.message);
                }
            }
            else
            {
                GetLimitEnergyMessage result = new GetLimitEnergyMessage(js);
                if (result.result != 0)
                {
                    // The popup is suppressed while OpenLimitEnergy is false, but the callback
                    // still receives false and null.
                    if (OpenLimitEnergy)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop(result.message);
                    }
                    action(false, null);
                }
                else
                {
                    action(true, result.limitEnergyMessage);
                }
            }

            
        });
    }
    public void GetChangeTableInfo(Action action = null)
    {
        // random and tablePeoDic are created lazily on first use and kept afterwards.
        if (this.random == null)
        {
            this.random = new System.Random();
        }
        if (this.tablePeoDic == null)
        {
            this.tablePeoDic = new Dictionary<int, int[]>();
        }
        JsonObject data = new JsonObject();
        MonoSingleton<Net>.Instance().Request(RequestPro.GetNuclearTableInfo, data, delegate (JsonObject js)
        {
            GetNuclearWarTableInfo result = new GetNuclearWarTableInfo(js);
            if (result.result == 0)
            {
                if (this.m_dicTabAngType == null)
                {
                    this.m_dicTabAngType = new Dictionary<int, SelectRoomTableInfo>();
                }
                // The server's map replaces the stored one whole, so entries from earlier calls do
                // not survive.
                this.m_dicTabAngType = result.dicTabIdType;
                if (action != null)
                { 
                    action();
                }
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("选桌失败");
            }
           

           
        });
    }
    //复活药水互转
    public void LimitEnergyConvert(Action<bool, Item, Item, Item> action, int _type)
    {
        JsonObject data = new JsonObject();
        // Sends the same LimitEnergy request as GetLimitEnergyMes with type 1, but reads the award
        // and item fields and passes them to the callback. A failure only shows a popup.
        data["method"] = _type;
        MonoSingleton<Net>.Instance().Request(RequestPro.LimitEnergy, data, delegate (JsonObject js)
        {
            GetLimitEnergyResult result = new GetLimitEnergyResult(js);
            if (result.result == 0)
            {
                action(true, result.award, result.rawItem, result.outLineItem);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(result.message);
            }

           
        });
    }
    /// <summary>
    /// 子弹能量互转类型
    /// </summary>
    public enum ConvertType
    {
        /// <summary>
        /// These values are sent as the type field of the conversion request.
        /// </summary>
        BulletToEnergy = 1,
        EnergyToBullet = 2,
        UnDefined=3,
    }



}
