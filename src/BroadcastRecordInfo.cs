/*
 * Turns broadcast record JSON into BroadcastItem objects, either one at a time or for a whole
 * array.
 */
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class BroadcastItem {
    public int playerIcon;
    public string playerUid = string.Empty;
    public int vipLevel;
    public string nickName = string.Empty;
    public List<Item> Award;
    public int loopType = -1;
    public int fishType;
    public int Title;
    public string content = string.Empty;

    public static BroadcastItem CreateFromJsonObject(JsonObject js) {
        BroadcastItem item = new BroadcastItem();
        item.playerIcon = Utils.GetInt(js, "faceID");
        item.playerUid = Utils.GetString(js, "uid");
        item.vipLevel = Utils.GetInt(js, "vip_level");
        item.nickName = Utils.GetString(js, "nickName");
        item.Award = Item.CreateItemListFromJson(Utils.GetJson(js, "award"));
        item.loopType = Utils.GetInt(js, "loopType");
        item.fishType = Utils.GetInt(js, "fishType");
        // Title holds the "achievementID" value.
        item.Title = Utils.GetInt(js, "achievementID");
        item.content = Utils.GetString(js, "content");
        return item;
    }

    /// <summary>
    /// Each array element is serialised back to text and parsed again as a JsonObject, so every
    /// element must be a JSON object. The items keep the array order.
    /// </summary>
    public static List<BroadcastItem> CreateListFromJsonObject(JsonArray js) {
        List<BroadcastItem> ret = new List<BroadcastItem>();
        js.ForEach((item) => {
            JsonObject childjs = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
            ret.Add(CreateFromJsonObject(childjs));
        });
        return ret;
    }
}
