/*
 * Builds an activity model and its per-award entries from a JSON object. The top level supplies
 * the logo path, the rule text (via ActiveMgr.GetRule on "desc"), the time string and the activity
 * id. The "info" sub-object supplies the current award id and its status. Each key of the "awards"
 * object is parsed to an int, and an ActiveInfoItem1013 is built for it. CurAwardId and
 * CurAwardStatus are set before that loop because the loop reads them to choose each entry's
 * status.
 */
using SimpleJson;
using System.Collections.Generic;
using System.Text;

public class ActiveInfo1013
{
    public string HeadTexPath;
    public string ActiveRule;
    public int CurAwardId;
    public int CurAwardStatus;
    public Dictionary<int, ActiveInfoItem1013> Dic1013Info;
    public int ActiveId;

    public string ActiveTime{ get; set; }

    public static ActiveInfo1013 CreateFromJsonObject(JsonObject js)
    {
        ActiveInfo1013 _AcInfoItem = new ActiveInfo1013();
        _AcInfoItem.HeadTexPath = Utils.GetString(js, "logoImage", string.Empty);
        _AcInfoItem.ActiveRule = Singleton<ActiveMgr>.Instance().GetRule(Utils.GetJson(js, "desc"));
        _AcInfoItem.ActiveTime = Utils.GetString(js, "activityTime", string.Empty);
        // Both the id and the status come from the "info" sub-object, with -1 as the default, so
        // they describe a single award: the one the player is currently on.
        _AcInfoItem.CurAwardId = Utils.GetInt(Utils.GetJson(js, "info"), "awardId", -1);
        _AcInfoItem.CurAwardStatus = Utils.GetInt(Utils.GetJson(js, "info"), "status", -1);
        _AcInfoItem.ActiveId = Utils.GetInt(js, "activityID", -1);

        // On a fresh instance this field is null, so this branch runs on every call and always
        // creates a new dictionary.
        if (_AcInfoItem.Dic1013Info == null)
        {
            _AcInfoItem.Dic1013Info = new Dictionary<int, ActiveInfoItem1013>();
        }

        JsonObject AwardInfo = Utils.GetJson(js, "awards");
        Utils.ForEach(AwardInfo, (string k, object v) =>
        {
            int _awardStatus = 0;
            // Only the award whose parsed key equals CurAwardId gets the real status. For example,
            // with awardId 3 and status 2, key "3" gets 2 and key "5" gets 0.
            if (Utils.TryParseInt(k) == _AcInfoItem.CurAwardId)
            {
                _awardStatus = _AcInfoItem.CurAwardStatus;
            }
            ActiveInfoItem1013 _activeInfoItem = ActiveInfoItem1013.CreateFromJsonObject(Utils.TryParseInt(k), Utils.GetJson(AwardInfo, k), _awardStatus);
            // If two keys parse to the same int, the first one enumerated is kept and later ones
            // are dropped instead of throwing from Add.
            if (!_AcInfoItem.Dic1013Info.ContainsKey(Utils.TryParseInt(k)))
            {
                _AcInfoItem.Dic1013Info.Add(Utils.TryParseInt(k), _activeInfoItem);
            }
        });

        return _AcInfoItem;
    }
}

public class ActiveInfoItem1013
{
    //奖励ID
    public int Id;
    //领奖标题
    public string Title { get; set; }

    //物品
    public List<Item> Awards { get; set; }
    //领取状态
    public AwardStatus Status { get; set; }
    //最低VIP等级
    public int MinVipLev { get; set; }

    /// <summary>
    /// The caller supplies id, the parsed award key, and status, which is 0 unless this is the
    /// current award. The JSON object itself gives only the title, the VIP condition and the item
    /// list.
    /// </summary>
    public static ActiveInfoItem1013 CreateFromJsonObject(int id, JsonObject Infojs, int status)
    {
        ActiveInfoItem1013 _AcInfoItem = new ActiveInfoItem1013();
        _AcInfoItem.Title = Utils.GetString(Infojs, "name", string.Empty);
        _AcInfoItem.MinVipLev = Utils.GetInt(Utils.GetJson(Infojs, "condition"), "minvip", -1);
        _AcInfoItem.Awards = Item.CreateItemListFromJson(Utils.GetJson(Infojs, "award"), true);
        _AcInfoItem.Id = id;
        _AcInfoItem.Status = (AwardStatus)status;
        return _AcInfoItem;
    }
}
