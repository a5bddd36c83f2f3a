/*
 * Keeps the player's month card states keyed by card type name and claims card awards. IsGained
 * scans the known types for an award flag, and its setter raises the welfare status notification.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
using FrameWork;

public class MonthCardInfo 
{
    public bool isGainAward= false;
    public int reMainDays = 0;
    public MonthCardInfo(JsonObject js)
    {
        // A missing isGainAward counts as true and a missing remainDays counts as 0.
        this.isGainAward = js.ContainsKey("isGainAward") ? System.Convert.ToBoolean(js["isGainAward"]) : true;
        this.reMainDays = js.ContainsKey("remainDays") ? Utils.TryParseInt(js["remainDays"]) : 0;
    }
}

public class MonthCardMgr : Singleton<MonthCardMgr> 
{
    private Dictionary<string, MonthCardInfo> mDic = new Dictionary<string, MonthCardInfo>(); 
    private bool mIsGainAward=false;//领奖按钮红点
    private bool isGainAward = false;
    public Dictionary<string, MonthCardInfo> MonthDic 
    {
        get { return mDic; }
        set { mDic = value;}
    }
    /// <summary>
    /// The getter recomputes on each read from the singleton's mDic and caches the result in the
    /// field. It is true if any stored card type has isGainAward set; types absent from mDic are
    /// skipped.
    /// </summary>
    public bool IsGained 
    {
        get 
        { 
            bool isGainAward = false;
            foreach (string item in MonthCardType.types)
	        {
                if (!Singleton<MonthCardMgr>.Instance().mDic.ContainsKey(item)) //不包含当前月卡
                     continue;
                if (Singleton<MonthCardMgr>.Instance().MonthDic[item].isGainAward) 
                {
                    isGainAward = true;
                    break;  
                }
	        }
            return this.isGainAward = isGainAward;
        }
        set 
        {
            this.isGainAward = value;
            Utils.Notify(UIGameMsgType.UINotify_Change_Welfare_Status, null);
        }
    }
    public MonthCardInfo this[int type] 
    {
        get 
        {
            // Maps the index through MonthCardType.types and returns null when that card isn't
            // stored.
            return mDic.ContainsKey(MonthCardType.types[type]) ? mDic[MonthCardType.types[type]] : null;
        }
    }
    public void GainAward(int cardType, UIRequestDeleg deleg = null)
    {
        Debuger.Log("cardType==="+cardType);
        JsonObject jo = new JsonObject();
        jo["cardType"] = cardType;
        MonoSingleton<Net>.Instance().Request(RequestPro.getMonthCardAward, jo, delegate(JsonObject data) 
        {
            if (deleg != null)
            {
                deleg(data);
            }
        });
    }
}
