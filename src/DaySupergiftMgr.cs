/*
 * Holds the daily super gift data fetched from the server and starts purchases of its goods.
 * GetDailyGiftInfo must succeed before BuyDayGift, which reads CurDailyGiftInfo.GoodsList. On
 * logout an empty info with a null GoodsList is swapped in.
 */
using System;
using FrameWork;
using UnityEngine;
using SimpleJson;


public class DaySupergiftMgr : Singleton<DaySupergiftMgr>
{
    public DailyGiftInfo CurDailyGiftInfo;
    public int CloseNum = 2;
    public DaySupergiftMgr()
    {
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(Dologout);
    }
    private void Dologout()
    {
        CurDailyGiftInfo = new DailyGiftInfo();
    }

    /// <summary>
    /// Returns false as soon as any good has times 0 or 1, and true otherwise, including when no
    /// info or list is loaded. Example: times 2, 2 gives true, while 2, 1 gives false.
    /// </summary>
    public bool IsBuyFinshed()
    {
        bool ret = true;
        if (CurDailyGiftInfo == null)
        {
            return ret;
        }
        if (CurDailyGiftInfo.GoodsList == null)
        {
            return ret;
        }
        foreach (DailyGiftGoodInfo v in CurDailyGiftInfo.GoodsList)
        {
            if (v.times == 1 || v.times == 0)
            {
                ret = false;
                return ret;
            }
        }
        return ret;
    }
    /// <summary>
    /// Returns 1 when obj converts to 6 and 2 for any other number. Convert.ToInt32 turns null into
    /// 0, which gives 2.
    /// </summary>
    public int CloseToReachger(object obj)
    {
        if (Convert.ToInt32(obj) == 6)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    #region 请求数据

    public void GetDailyGiftInfo(Action<bool> at)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetDailySuperGiftInfo, new JsonObject(), (JsonObject js) =>
        {
            GetDailyGiftMes mes = new GetDailyGiftMes(js);
            // A non-zero result leaves the cached info unchanged and does not call at.
            if (mes.result == 0)
            {
                if (CurDailyGiftInfo == null)
                {
                    CurDailyGiftInfo = new DailyGiftInfo();
                }
                CurDailyGiftInfo = mes.dailyGiftInfo;
                at(true);
                return;
            }
        });
    }

    public void BuyDayGift(int selectLevel)
    {
        // A selectLevel at or past the end of the list is ignored without feedback.
        if (CurDailyGiftInfo.GoodsList.Count > selectLevel)
        {
            JsonObject js = new JsonObject();
            js["show"] = 1;
            js["goodsType"] = 7;
            js["desc"] = CurDailyGiftInfo.GoodsList[selectLevel].Desc;
            js["price"] = CurDailyGiftInfo.GoodsList[selectLevel].Price;
            js["counts"] = CurDailyGiftInfo.GoodsList[selectLevel].Price;
            // A goods template is built on the fly from the chosen entry and registered under its
            // ID in the goods template dictionary. It is then handed to the recharge flow.
            GoodsTemplate temp = new GoodsTemplate();
            temp.Analysic(CurDailyGiftInfo.GoodsList[selectLevel].GoodsId, js);
            TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic.AddIntoDic(temp.ID, js);
            MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(temp);
        }
    }
}

#endregion
