/*
 * Plain data classes for activity and message payloads, each built by a static
 * CreateFromJsonObject that reads named keys through Utils with a fallback value. When a key is
 * absent, numeric fields fall back to -1, strings to empty and booleans to false, so -1 separates
 * missing data from a real zero. Several fields take their values from keys with other names, such
 * as msg from "content", errMsg from "message" and remainingTimeSec from "duration" or
 * "remainingTime".
 */
using UnityEngine;

using System.Collections.Generic;
using SimpleJson;
using FrameWork;

public class UpdataVersionInfo
{
    public string msg;
    public string errMsg;
    public bool isleft;

    public static UpdataVersionInfo CreateFromJsonObject(JsonObject jo)
    {
        UpdataVersionInfo info = new UpdataVersionInfo();
        info.msg = Utils.GetString(jo, "content", string.Empty);
        info.errMsg = Utils.GetString(jo, "message", string.Empty);
        info.isleft = Utils.GetBool(jo, "left", false);
        return info;
    }
}

public class FiveBillInfo
{
    public int progress;  //当前切换到了第几个，index
    public int remainingTimeSec;
    public int goodsID;  //当前商品id
    public int price;    //当前商品价格
    public int rtnHf;
    public Item award;

    public static FiveBillInfo CreateFromJsonObject(JsonObject jo)
    {
        FiveBillInfo info = new FiveBillInfo();
        info.progress = Utils.GetInt(jo, "progress", -1);
        // The remaining time is read from the "duration" key here, not from "remainingTime" as in
        // the other classes.
        info.remainingTimeSec = Utils.GetInt(jo, "duration", -1);
        info.goodsID = Utils.GetInt(jo, "goodsID", -1);
        info.price = Utils.GetInt(jo, "price", -1);
        info.rtnHf = Utils.GetInt(jo, "rtnHf", -1);
        // award is built from the "donate" sub-object.
        info.award = Item.CreateItemFromJson(Utils.GetJson(jo, "donate"));
        return info;
    }
}

public class RealBillInfo
{
    public int errCode;
    public string errMsg = string.Empty;

    public static RealBillInfo CreateFromJsonObject(JsonObject jo)
    {
        RealBillInfo info = new RealBillInfo();
        info.errCode = Utils.GetInt(jo, "errCode", -1);
        info.errMsg = Utils.GetString(jo, "errMsg",string.Empty);
        return info;
    }
}

public class SupplyPackageInfo
{
    public bool isFinish;
    public int remainingTimeSec;
    public int step;
    public int goodsID;
    public int price;
    public int orgPrice;
    public bool isFirst;
    public List<Item> awardList;//购买之后得到的物品

    public static SupplyPackageInfo CreateFromJsonObject(JsonObject jo)
    {
        SupplyPackageInfo info = new SupplyPackageInfo();
        // isFinish is true only for the value 1; a missing key yields -1 and therefore false.
        info.isFinish = Utils.GetInt(jo, "isFinish", -1) == 1;
        info.remainingTimeSec = Utils.GetInt(jo, "remainingTime", -1);
        info.step = Utils.GetInt(jo, "step", -1);
        info.goodsID = Utils.GetInt(jo, "goodsID", -1);
        info.price = Utils.GetInt(jo, "price", -1);
        info.orgPrice = Utils.GetInt(jo, "orgPrice", -1);
        info.isFirst = Utils.GetBool(jo, "isFirst", false);
        info.awardList = Item.CreateItemListFromJson(Utils.GetJson(jo, "awardList"));
        return info;
    }
}

public class GMMessageInfo
{
    public int msgID;
    public string msg;
    public List<Item> awardList;
    public string errMsg;
    public bool isleft;

    public static GMMessageInfo CreateFromJsonObject(JsonObject jo)
    {
        GMMessageInfo info = new GMMessageInfo();
        info.msgID = Utils.GetInt(jo, "messageID", -1);
        info.msg = Utils.GetString(jo, "content", string.Empty);
        info.awardList = Item.CreateItemListFromJson(Utils.GetJson(jo, "awards"));
        info.errMsg = Utils.GetString(jo, "message", string.Empty);
        info.isleft = Utils.GetBool(jo, "left", false);
        return info;
    }
}


public class NewPlayAccRechangeInfo
{
    public int isFinish;//活动是否结束
    public int remainingTimeSec;//活动剩余时间
    public int rechargeDays;//已经充值了多少天
    public int passDay;//开启活动到现在已经过了多少天
    public int isRechargeToday;
    public int targetDays;//目标天数
    /// <summary>
    /// This is replaced outright by the "awardDays" array in CreateFromJsonObject.
    /// </summary>
    public List<object> awardDays = new List<object>();//领取奖励天数
    public Item award;//目标奖励
    public List<Item> awardList = new List<Item>();//前端显示

    public static NewPlayAccRechangeInfo CreateFromJsonObject(JsonObject jo)
    {
        NewPlayAccRechangeInfo info = new NewPlayAccRechangeInfo();
        info.isFinish = Utils.GetInt(jo, "isFinish", -1);
        info.remainingTimeSec = Utils.GetInt(jo, "remainingTime", -1);
        info.rechargeDays = Utils.GetInt(jo, "rechargeDays", -1);
        info.passDay = Utils.GetInt(jo, "passDay", -1);
        info.isRechargeToday = Utils.GetInt(jo, "isRechargeToday", -1);
        info.targetDays = Utils.GetInt(jo, "targetDays", -1);
        info.award = Item.CreateItemFromJson(Utils.GetJson(jo, "award"));
        info.awardDays = Utils.GetArray(jo, "awardDays");

        // awardList arrives as an object keyed by day number from "1" to "8". Each key maps to
        // list index key minus one, and the list is padded with nulls up to that index. Example:
        // keys "2" and "5" alone give [null, item2, null, null, item5].
        JsonObject AwardsListss = Utils.GetJson(jo, "awardList");
        Utils.ForEach(AwardsListss, (string k, object v) =>
        {
            int temp = Utils.TryParseInt(k)-1;
            JsonObject itemObj = v as JsonObject;
            // Keys below 1 or above 8, and values that are not JSON objects, are dropped.
            if (temp >= 0 && temp <= 7 && itemObj!=null)
            {
               Item item = Item.CreateItemFromJson(itemObj);
               while (info.awardList.Count <= temp) info.awardList.Add(null);
               info.awardList[temp] = item;
            }
        });
        return info;
    }
}
