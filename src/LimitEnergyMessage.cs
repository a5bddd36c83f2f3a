/*
 * Parses the server JSON for a limited energy exchange into a message object. The object holds
 * three item descriptors, a display string for the activity period, and the current raw and output
 * items. Only CreateFromJsonObject fills the properties; the public constructor leaves them all
 * null.
 */
using System.Text;
using UnityEngine;
using FrameWork;
using SimpleJson;
//extra

public class LimitEnergyMessage
{
    public LimitEnergyMessage()
    {
    }
    public string ActivityTime
    {
        get;
        set;
    }
    public Item CostItem
    {
        get;
        set;
    }
    public Item OutItem
    {
        get;
        set;
    }
    public Item OtherItem
    {
        get;
        set;
    }
    public Item CurrentRawItem
    {
        get;
        set;
    }
    public Item CurrentOutItem
    {
        get;
        set;
    }
    public static LimitEnergyMessage CreateFromJsonObject(JsonObject js)
    {
        LimitEnergyMessage message = new LimitEnergyMessage();
        message.CostItem = Item.CreateItemFromJson(Utils.GetJson(js, "rawItem"), false);
        message.OutItem = Item.CreateItemFromJson(Utils.GetJson(js, "outItem"), false);
        message.OtherItem = Item.CreateItemFromJson(Utils.GetJson(js, "otherItem"), false);
        // beginTime and endTime must be at least 10 characters long, because Substring(0, 10)
        // throws ArgumentOutOfRangeException on anything shorter, including an empty string.
        string begin = Utils.GetString(js, "beginTime", string.Empty).Substring(0, 10);
        string end = Utils.GetString(js, "endTime", string.Empty).Substring(0, 10);
        message.ActivityTime = begin + " 至 " + end;

        // These two are built directly from itemId and num fields, with -1 passed as the fallback,
        // rather than through Item.CreateItemFromJson.
        message.CurrentRawItem = new Item(Utils.GetInt(Utils.GetJson(js, "currentRawItem"),"itemId",-1), Utils.GetInt(Utils.GetJson(js, "currentRawItem"), "num", -1));
        message.CurrentOutItem = new Item(Utils.GetInt(Utils.GetJson(js, "currentOutItem"), "itemId", -1), Utils.GetInt(Utils.GetJson(js, "currentOutItem"), "num", -1));

        return message;
    }
}
