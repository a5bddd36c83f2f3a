/*
 * Builds one mail entry from server JSON in three parts: header fields from the top level, body
 * fields from "mailParams", and attachment info from its "goods" object. When LAUGUAGEFILE is
 * anything other than "Language_zh", the room name, achievement name and description are replaced
 * with localized text. leftSeconds is computed on every read, from effectiveDays and the args
 * parsed out of createTime.
 */
using SimpleJson;
using FrameWork;

//邮箱数据
public class EmailMessage
{
    public int mailId;  //邮件id
    public bool mailIsRead; //邮件是否已读
    public int haveGoods;  //邮件是否有附件
    public int typeId; //邮件类型
    public string createTime;  //邮件创建时间
    public string[] args; //（服务器端传过来的邮件创建的时间，邮件创建的时间距现在经过的总共秒数）
    /// <summary>
    /// Days are converted to seconds, args[1] is added, and Clock.GetCurrenSeconds is subtracted.
    /// For example, 7 days with args[1] "1000" and a clock of 500 gives 604800 + 1000 − 500 =
    /// 605300. If effectiveDays fell back to -1, the days term becomes −86400. Convert.ToInt32
    /// throws when args[1] is not numeric.
    /// </summary>
    public int leftSeconds //邮件距离失效时间
    {
        get
        {
            int costSeconds = effectiveDays * 24 * 3600 + System.Convert.ToInt32(args[1]);
            return costSeconds - (int)Clock.GetCurrenSeconds;
        }
    }
    public int effectiveDays; //邮件有效时间（天）
    //以上是Header
    //获取Body的Header首部数据

    public int rank;
    public string roomName;
    public string nickName;
    public string propName;
    public string propNums;
    public string desc;
    public string achievementName; //成就名称
    public ulong score;  //起始得分（包括发送邮件那天的得分）
    public string code;
    public ulong totalFishScore;  //总计得分（包括发送邮件那天的得分）
    public string rate;  //获取话费券与金币的兑换比例
    public string uid;  //用于判断是否有用战绩号 暂存uid

    //以上是Body部分


    //邮件附件信息
    public JsonObject goodsObj;


    //构造函数
    public EmailMessage(JsonObject data)
    {
        // Missing integer keys fall back to -1, except rank, which falls back to 1.
        typeId = Utils.GetInt(data, "mailType", -1);
        mailId = Utils.GetInt(data, "id", -1);
        createTime = Utils.GetString(data, "createTime");
        args = Utils.SwitchReamainTime(Utils.GetString(data, "createTime"));
        effectiveDays = Utils.GetInt(data, "effectiveDays", -1);

        haveGoods = Utils.GetInt(data, "haveGoods", -1);
        mailIsRead = Utils.GetBool(data, "isReadBefore");

        JsonObject bodyInfo = Utils.GetJson(data, "mailParams");
        goodsObj = Utils.GetJson(bodyInfo, "goods");

        desc = Utils.GetString(bodyInfo, "des");
        score = Utils.GetULong(bodyInfo, "score");
        code = Utils.GetString(bodyInfo, "code");
        rank = Utils.GetInt(bodyInfo, "rank", 1);
        totalFishScore = Utils.GetULong(bodyInfo, "totalFishScore");
        rate = Utils.GetString(bodyInfo, "rate");
        uid = Utils.GetString(bodyInfo, "uid");

        propNums = string.Empty;
        propName = string.Empty;

        // LAUGUAGEFILE is set from config by Define.ReadDefineConfigAndSetting. Under the Chinese
        // language file, the server's strings are used as they are.
        if (Define.LAUGUAGEFILE == "Language_zh")
        {
            roomName = Utils.GetString(bodyInfo, "gameName");
            achievementName = Utils.GetString(bodyInfo, "achievementName");
        }
        else
        {
            // foreignName is used when it is non-empty; otherwise gameName is used.
            roomName = !string.IsNullOrEmpty(Utils.GetString(bodyInfo, "foreignName")) ? Utils.GetString(bodyInfo, "foreignName") : Utils.GetString(bodyInfo, "gameName");
            // The achievement name comes from the local template table only when achievementID is
            // present and known there. Otherwise the server's achievementName is used.
            if (bodyInfo.ContainsKey("achievementID") && TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic.CheckID(Utils.GetInt(bodyInfo, "achievementID", -1)))
            {
                achievementName = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[Utils.GetInt(bodyInfo, "achievementID", -1)].Name;
            }
            else
            {
                achievementName = Utils.GetString(bodyInfo, "achievementName");
            }
        }
        nickName = Utils.GetString(bodyInfo, "nickName");

        // The localized template for languageKey has each {i} replaced by languageData[i], and
        // null entries are left in place. Leftover {0} to {3} are then erased. For example, "Won
        // {0} in {1}" with ["100", null] becomes "Won 100 in ". The result overrides desc taken
        // from "des".
        if (Define.LAUGUAGEFILE != "Language_zh")
        {
            string key = Utils.GetString(bodyInfo, "languageKey");
            if (!string.IsNullOrEmpty(key))
            {
                JsonArray languageArray = Utils.GetArray(bodyInfo, "languageData");
                string text = Localization.Get(key);
                for (int i = 0; i < languageArray.Count; i++)
                {
                    if (languageArray[i] == null)
                    {
                        continue;
                    }
                    text = text.Replace("{" + i + "}", languageArray[i].ToString());
                }
                for (int j = 0; j < 4; j++)
                {
                    text = text.Replace("{" + j + "}", string.Empty);
                }
                desc = text;
            }
        }

        // Each goods key is an item template id and each value is a count. Only items whose
        // IsExist is true are recorded. Each match overwrites propNums and propName, so with
        // several goods only one name and count remain.
        foreach (var key in goodsObj.Keys)
        {
            Item item = new Item(Utils.TryParseInt(key), Utils.TryParseInt(goodsObj[key.ToString()]));
            if (item.IsExist)
            {
                ItemTemplate itemTemplate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[item.ItemTemplateId];
                propNums = item.Num.ToString();
                propName = itemTemplate.Name;
            }
        }
    }


    public override string ToString()
    {
        return string.Format("mailid:" + mailId + "-typeid:" + typeId + "-effectiveDay:" + effectiveDays + "-haveGoods:" + haveGoods);
    }
}
