/*
 * Data classes for the daily super gift. DailyGiftInfo holds the activity window with its open
 * flag and formatted start and end times. DailyGiftGoodInfo describes each good on offer: its
 * price, times value, three reward lists and description.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class DailyGiftInfo
{
    public bool IsOpen;
    public string StartTime = string.Empty;
    public string EndTime = string.Empty;
    public List<DailyGiftGoodInfo> GoodsList;

    public static DailyGiftInfo CreateFromJsonObject(JsonObject js)
    {
        DailyGiftInfo info = new DailyGiftInfo();
        info.IsOpen = Utils.GetBool(js, "isOpened");
        // The times arrive as long values and are converted into display strings here.
        info.StartTime = Utils.FormatSystemTime(Utils.ParseDateTime(Utils.GetLong(js, "beginTime")));
        info.EndTime = Utils.FormatSystemTime(Utils.ParseDateTime(Utils.GetLong(js, "endTime")));
        info.GoodsList = DailyGiftGoodInfo.CreateListFromJsonObject(Utils.GetJson(js, "goods"));
        return info;
    }
}
public class DailyGiftGoodInfo
{
    public int GoodsId;
    public int Price;
    public int times;
    public List<Item> FirstItem;
    public List<Item> SecongItem;
    public List<Item> ExtroItem;
    public string Desc;

    public static DailyGiftGoodInfo CreateFromJsonObject(int goodId, JsonObject js)
    {
        DailyGiftGoodInfo info = new DailyGiftGoodInfo();
        info.GoodsId = goodId;
        info.Price = Utils.GetInt(js, "price");
        info.times = Utils.GetInt(js, "times");
        info.FirstItem = Item.CreateItemListFromJson(Utils.GetJson(js, "first"));
        info.SecongItem = Item.CreateItemListFromJson(Utils.GetJson(js, "second"));
        info.ExtroItem = Item.CreateItemListFromJson(Utils.GetJson(js, "ex"));
        info.Desc = Utils.GetString(js, "desc");
        return info;
    }

    /// <summary>
    /// The "goods" object is keyed by goods id. Each key is parsed to an int, and its value object
    /// becomes one entry, in the order Utils.ForEach yields them.
    /// </summary>
    public static List<DailyGiftGoodInfo> CreateListFromJsonObject(JsonObject js)
    {
        List<DailyGiftGoodInfo> ret = new List<DailyGiftGoodInfo>();
        Utils.ForEach(js, (string k, object v) =>
        {
            ret.Add(CreateFromJsonObject(Utils.TryParseInt(k), Utils.GetJson(js, k)));
        });
        return ret;
    }
}
