/*
 * Turns server JSON replies into typed message objects. Each constructor passes a message name,
 * the raw object and a colour format string to the NetMessage base, then reads fields through
 * Utils getters that supply defaults for missing keys. Any exception thrown while reading is
 * caught and handed to DoWhenAnalysisError. Fields assigned before the failure keep their values,
 * and later ones keep their type defaults. Reward lists come from JSON objects mapping goods ids
 * to numeric strings. AuthenInfo reuses FuDaiInfo.CreateFromJsonObject to build them.
 */
using System.Collections.Generic;

public class FuDaiInfo : NetMessage
{
    /// <summary>
    /// Per-bag data. Because this is a struct, each assignment copies it along with the references
    /// to its two lists. limitTimes and currentTimes read as -1 when the key is absent.
    /// </summary>
    public struct SingleFuDai
    {
        public int id;
        public bool isOpened;
        public float price;
        public string desc;
        public int limitTimes;
        public int currentTimes;
        public List<Item> awardItems;
        public List<Item> replaceItems;
    }

    public bool isOpened;
    public string beginTime;
    public string endTime;
    public SingleFuDai primary;
    public SingleFuDai high;

    /// <summary>
    /// The goods object is expected under data. Its two bags are looked up by the fixed keys "2001"
    /// and "2002", and the same numbers are written into each bag's id.
    /// </summary>
    public FuDaiInfo(SimpleJson.JsonObject obj) : base("FuDaiInfo", obj, "{0}:<color=darkblue>{1}</color>")
    {
        try
        {
            var dataObj = Utils.GetJson(obj, "data");
            isOpened = Utils.GetBool(dataObj, "isOpened", false);
            // Only the first element of the SwitchReamainTime result is kept. An absent key passes
            // an empty string into that call.
            beginTime = Utils.SwitchReamainTime(Utils.GetString(dataObj, "beginTime", string.Empty))[0];
            endTime = Utils.SwitchReamainTime(Utils.GetString(dataObj, "endTime", string.Empty))[0];

            var goods = Utils.GetJson(dataObj, "goods");
            var primaryObj = Utils.GetJson(goods, "2001");
            var highObj = Utils.GetJson(goods, "2002");

            primary = new SingleFuDai()
            {
                id = 2001,
                isOpened = Utils.GetBool(primaryObj, "isOpened", false),
                price = Utils.GetFloat(primaryObj, "price", 0f),
                desc = Utils.GetString(primaryObj, "desc", string.Empty),
                limitTimes = Utils.GetInt(primaryObj, "limit", -1),
                currentTimes = Utils.GetInt(primaryObj, "times", -1),
                awardItems = CreateListFromJsonObject(Utils.GetJson(primaryObj, "award")),
                replaceItems = CreateListFromJsonObject(Utils.GetJson(primaryObj, "replacement")),
            };

            high = new SingleFuDai()
            {
                id = 2002,
                isOpened = Utils.GetBool(highObj, "isOpened", false),
                price = Utils.GetFloat(highObj, "price", 0f),
                desc = Utils.GetString(highObj, "desc", string.Empty),
                limitTimes = Utils.GetInt(highObj, "limit", -1),
                currentTimes = Utils.GetInt(highObj, "times", -1),
                awardItems = CreateListFromJsonObject(Utils.GetJson(highObj, "award")),
                replaceItems = CreateListFromJsonObject(Utils.GetJson(highObj, "replacement")),
            };
        }
        catch
        {
            DoWhenAnalysisError();
        }
    }

    /// <summary>
    /// A null object yields an empty list, so awardItems and replaceItems are never null after a
    /// successful parse. Otherwise one Item is added per key, in the order Utils.ForEach visits
    /// them.
    /// </summary>
    static List<Item> CreateListFromJsonObject(SimpleJson.JsonObject js)
    {
        if (js == null)
        {
            Debuger.Log("从服务器获取的福袋奖励为空");
            return new List<Item>();
        }

        var ret = new List<Item>();
        Utils.ForEach(js, (k, v) =>
        {
            // The value is read again by key as a string instead of using v. For example, the pair
            // "101":"5" becomes CreateFromJsonObject("101", "5").
            ret.Add(CreateFromJsonObject(k, Utils.GetString(js, k, string.Empty)));
        });

        return ret;
    }

    public static Item CreateFromJsonObject(string goodId, string js)
    {
        // int.Parse throws on an empty or non-numeric string. The exception is not caught here and
        // reaches the calling constructor's catch block.
        return new Item(Utils.TryParseInt(goodId), int.Parse(js));
    }
}

public class RedPacketMissionInfo : NetMessage
{
    public List<int> missionStates;
    public int loginDay;
    public float money;

    public RedPacketMissionInfo(SimpleJson.JsonObject obj) : base("RedPacketMissionInfo", obj, "{0}:<color=darkblue>{1}</color>")
    {
        try
        {
            var dataObj = Utils.GetJson(obj, "data");
            var missionObj = Utils.GetJson(dataObj, "missions");
            loginDay = Utils.GetInt(dataObj, "loginDays", -1);
            money = Utils.GetFloat(dataObj, "luckyMoney", 0f);
            // The list always has four entries in the order of keys "1" to "4", so index 0 holds
            // mission "1". A missing key gives -1 in that slot.
            missionStates = new List<int>();
            missionStates.Add(Utils.GetInt(missionObj, "1", -1));
            missionStates.Add(Utils.GetInt(missionObj, "2", -1));
            missionStates.Add(Utils.GetInt(missionObj, "3", -1));
            missionStates.Add(Utils.GetInt(missionObj, "4", -1));
        }
        catch {
            DoWhenAnalysisError();
        }
    }
}

public class ExchangeInfo : NetMessage
{
    public int result;
    public string name;
    public string phoneNum;
    public string addr;
    public string errMsg;

    public ExchangeInfo(SimpleJson.JsonObject jo) : base("ExchangeInfo", jo, "{0}:<color=darkblue>{1}</color>")
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            // name, phoneNum and addr are set only when result is 0 and data exists. Otherwise
            // they stay null. errMsg is read only when result is non-zero, and a missing result
            // counts as -1.
            if (result == 0)
            {
                var dataObj = Utils.GetJson(jo, "data");

                if (dataObj != null)
                {
                    name = Utils.GetString(dataObj, "name", string.Empty);
                    phoneNum = Utils.GetString(dataObj, "phoneNumber", string.Empty);
                    addr = Utils.GetString(dataObj, "addr", string.Empty);
                }
            }
            else
            {
                errMsg = Utils.GetString(jo, "errMsg", string.Empty);
            }
        }
        catch
        {
            DoWhenAnalysisError();
        }
    }
}

public class AuthenInfo : NetMessage
{
    public int result;
    public string errMsg;
    public List<Item> items;

    public AuthenInfo(SimpleJson.JsonObject obj) : base("AuthenInfo", obj, "{0}:<color=darkblue>{1}</color>")
    {
        try
        {
            result = Utils.GetInt(obj, "result", -1);
            if (result != 0)
            {
                errMsg = Utils.GetString(obj, "errMsg", string.Empty);
            }

            // The award is read whatever the result is, so items is created even when result is
            // non-zero and errMsg is set.
            var awardObj = Utils.GetJson(obj, "award");
            items = new List<Item>();
            Utils.ForEach(awardObj, (k, v) =>
            {
                items.Add(FuDaiInfo.CreateFromJsonObject(k, Utils.GetString(awardObj, k, string.Empty)));
            });
        }
        catch
        {
            DoWhenAnalysisError();
        }
    }
}

public class GetAuthenInfo : NetMessage
{
    public int result;
    public int isCertification;
    public int age;
    public SimpleJson.JsonObject award;

    public GetAuthenInfo(SimpleJson.JsonObject obj) : base("GetAuthenInfo", obj, "{0}:<color=darkblue>{1}</color>")
    {
        try
        {
            result = Utils.GetInt(obj, "result", -1);
            // When result is non-zero, isCertification and age stay 0 and award stays null, not
            // -1. The -1 default applies only to a missing key when result is 0.
            if (result == 0)
            {
                isCertification = Utils.GetInt(obj, "isCertification", -1);
                age = Utils.GetInt(obj, "age", -1);
                award = Utils.GetJson(obj, "award");
            }
        }
        catch
        {
            DoWhenAnalysisError();
        }
    }
}

public class SyncServerTime : NetMessage
{
    public int Hour;
    public int Minute;
    public int Second;
    public int MS;

    public SyncServerTime(SimpleJson.JsonObject obj) : base("SyncServerTime", obj, "{0}:<color=darkblue>{1}</color>")
    {
        try 
        {
            // Each time component is read independently, so a partial reply can mix real values
            // with -1.
            Hour = Utils.GetInt(obj, "h", -1);
            Minute = Utils.GetInt(obj, "m", -1);
            Second = Utils.GetInt(obj, "s", -1);
            MS = Utils.GetInt(obj, "ms", -1);
        }
        catch
        {
            DoWhenAnalysisError();
        }
    }
}
