/*
 * Holds the state of a card-flipping activity read from server JSON, and sends the activity's flip
 * and refresh requests. Active1026AwardItem wraps one award or card entry. Activity1026Info is
 * used as a singleton and is filled by InitActivity1026Info, which also works out whether every
 * board card is flipped and sets two affordability flags through InitNewDot. RequestFlipCard and
 * RequestRefresh read ActivityID and Uid from the singleton, so it must be initialised first. A
 * successful flip updates LuckyValue, opens the award animation UI and broadcasts
 * UINotify_Activity_Changed; error codes show a popup instead of calling back.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One award or card entry read from a JSON object; the same shape serves the fixed award tiers,
/// the combo award list and the per-position board cards.
/// </summary>
public class Active1026AwardItem
{
    /// <summary>
    /// positionId defaults to -1 for entries not tied to a board slot; the position parser passes
    /// the parsed slot key instead. Each field is read on its own, so a missing key gets whatever
    /// default the Utils getter returns.
    /// </summary>
    public Active1026AwardItem(JsonObject json, int positionId = -1)
    {
        Quality = Utils.GetInt(json, "quality");
        Star = Utils.GetInt(json, "star");
        Name = Utils.GetString(json, "name");
        LuckyValue = Utils.GetString(json, "luckyValue");
        // Award and ComboAward are separate nested item objects, each built through
        // Item.CreateItemFromJson.
        Award = Item.CreateItemFromJson(Utils.GetJson(json, "award"));
        ComboAward = Item.CreateItemFromJson(Utils.GetJson(json, "comboAward"));
        ConmboLuckyValue = Utils.GetString(json, "conmboLuckyValue");
        ComboAwardLevel = Utils.GetInt(json, "comboAwardLevel");
        CardId = Utils.GetString(json, "cardId");
        // In the board parse a false Status clears IsFlipAllCard, so false marks a card that is
        // still unflipped.
        Status = Utils.GetBool(json, "status");
        PositionId = positionId;
    }
    public int Quality { get; set; }
    public int Star { get; set; }
    public string Name { get; set; }
    public string LuckyValue { get; set; }
    public Item Award { get; set; }
    public Item ComboAward { get; set; }
    public string ConmboLuckyValue { get; set; }
    public int ComboAwardLevel { get; set; }
    public string CardId { get; set; }
    public bool Status { get; set; }
    public int PositionId { get; set; }
}
/// <summary>
/// Accessed through Singleton&lt;Activity1026Info&gt;.Instance(); the request methods read
/// ActivityID and Uid from that instance rather than from this.
/// </summary>
public class Activity1026Info : Singleton<Activity1026Info>
{
    public string LogoImage{ get; set;}
    public List<string> Desc{ get; set;}
    //活动时间
    public string ActiveTime{ get; set;}
    //活动id
    public int ActivityID{ get; set;}
    //是否为新的一期（活动结束）
    public int IsNewAct{ get; set;}
    //uid
    public int Uid{ get; set;}
    //排名
    public int Rank{ get; set;}
    //排名奖励
    public Item RankAward{ get; set;}
    //用户自己的信息 等级 
    public int Level{ get; set;}
    //用户自己的信息 vip等级 
    public int VipLevel{ get; set;}
    //已抽卡次数
    public int AlreadyLotteryNum{ get; set;}
    //总共抽卡次数
    public int LotteryTotalNum{ get; set;}
    //奖励记录
    public List<User1026Info> AwardListRecord{ get; set;}
    //剩余抽卡金额 消耗金额与该金额对比决定抽卡数目
    public Item RemainCost{ get; set;}
    //牌位信息
    public List<Active1026AwardItem> Position{ get; set;}
    //翻牌提示次数
    public int RemindNum{ get; set;}
    //幸运值
    public int LuckyValue{ get; set;}
    //翻牌的消耗
    public Item Cost{ get; set;}
    //一键翻牌的消耗
    public Item ContitueCost{ get; set;}
    //玩家达成X次组合数量
    public Dictionary<int, int> ComboPlayerNum{ get; set;}
    /// <summary>
    /// Filled from the top-level luckyList array in array order.
    /// </summary>
    public List<User1026Info> LuckyList{ get; set;}
    //排行榜
    public List<User1026Info> RankArr{ get; set;}
    //一级奖励
    public Active1026AwardItem FirstAward{ get; set;}
    //二级奖励
    public Active1026AwardItem SecondAward{ get; set;}
    //三级奖励
    public List<Active1026AwardItem> ComboAwardList{ get; set;}
    //是否翻完所有牌
    public bool IsFlipAllCard{ get; set;}
    //是否开启一键翻牌的新标识
    public bool OneKeyNewDot{ get; set;}
    //是否开启翻牌的新标识
    public bool OnceKeyNewDot{ get; set;}

    //两次 幸运值差
    public int DiffLuckyValue{ get; set;}

    /// <summary>
    /// Replaces every list and field from the JSON, then calls InitNewDot, then invokes the
    /// optional callback with this instance, which is also returned. Data comes from three levels:
    /// top level (logo, desc, time, id, rankArr, luckyList), "special" (award tiers) and
    /// "selfPageInfo" (the player's own state).
    /// </summary>
    public Activity1026Info InitActivity1026Info(JsonObject json, Action<Activity1026Info> action)
    {
        LogoImage = Utils.GetString(json, "logoImage");
        Desc = new List<string>();
        JsonObject desc = Utils.GetJson(json, "desc");
        // Only the values of the desc object are kept, in the order Utils.ForEach yields them;
        // keys are ignored and each value is cast to string.
        Utils.ForEach(desc, delegate (string k, object v)
        {
            Desc.Add((string)v);
        });
        ActiveTime = Utils.GetString(json, "activityTime");
        ActivityID = Utils.GetInt(json, "activityID");
        ComboAwardList = new List<Active1026AwardItem>();
        JsonObject special = Utils.GetJson(json, "special");
        // The two fixed award tiers are not board cards, so they keep PositionId -1.
        FirstAward = new Active1026AwardItem(Utils.GetJson(special, "oneLevelAward"),-1);
        SecondAward = new Active1026AwardItem(Utils.GetJson(special, "twoLevelAward"),-1);
        JsonArray comboList = Utils.GetArray(special, "comboAwardList");
        // Each array element is cast to JsonObject; an element that is not an object throws
        // InvalidCastException.
        for (int i = 0; i < comboList.Count; i++)
        {
            JsonObject award = (JsonObject)comboList[i];
            ComboAwardList.Add(new Active1026AwardItem(award));
        }

        JsonObject selfSetting = Utils.GetJson(json, "selfPageInfo");
        IsNewAct = Utils.GetInt(selfSetting, "isNew");
        Uid = Utils.GetInt(selfSetting, "uid");
        Rank = Utils.GetInt(selfSetting, "rank");
        RankAward = Item.CreateItemFromJson(Utils.GetJson(selfSetting, "rankAward"));
        Level = Utils.GetInt(selfSetting, "level");
        VipLevel = Utils.GetInt(selfSetting, "vip_level");
        AlreadyLotteryNum = Utils.GetInt(selfSetting, "alreadyLotteryNum");
        LotteryTotalNum = Utils.GetInt(selfSetting, "lotteryTotalNum");
        JsonArray award1026Info = Utils.GetArray(selfSetting, "awardListRecord");
        AwardListRecord = new List<User1026Info>();
        for (int i = 0; i < award1026Info.Count; i++)
        {
            AwardListRecord.Add(new User1026Info((JsonObject)award1026Info[i]));
        }

        RemainCost = Item.CreateItemFromJson(Utils.GetJson(selfSetting, "remainCost"));
        // A missing remainCost is only logged; RemainCost stays null and InitNewDot then leaves
        // both flags false.
        if (RemainCost == null)
        {
            Debug.Log("remainCost null");
        }
        Position = new List<Active1026AwardItem>();
        JsonObject position = Utils.GetJson(selfSetting, "position");
        // IsFlipAllCard starts true and is cleared by any position whose Status is false, so an
        // empty position object leaves it true.
        IsFlipAllCard = true;
        Utils.ForEach(position, delegate(string k, object v) {

            // The slot key is parsed to an int and stored as PositionId, so each card keeps the
            // slot it came from.
            Active1026AwardItem item = new Active1026AwardItem((JsonObject)v, Utils.TryParseInt(k));
            if (!item.Status)
            {
                IsFlipAllCard = false;
            }
            Position.Add(item);
        });

        RemindNum = Utils.GetInt(selfSetting, "remindNum");
        LuckyValue = Utils.GetInt(selfSetting, "luckyValue");
        // Cost is built only when the cost object exists; otherwise an error is logged and Cost is
        // set to null, which keeps OnceKeyNewDot false.
        if (Utils.GetJson(selfSetting, "cost") != null)
        {
            Cost = Item.CreateItemFromJson(Utils.GetJson(selfSetting, "cost"));
            if (Cost == null)
            {
                Debug.Log("Cost:"+ Utils.GetJson(selfSetting, "cost"));
            }
        }
        else
        {
            Debug.LogError("cost is null");
            Cost = null;
        }
        ContitueCost = Item.CreateItemFromJson(Utils.GetJson(selfSetting, "continueCost"));
        ComboPlayerNum = new Dictionary<int, int>();
        JsonObject comboNum = Utils.GetJson(selfSetting, "comboPlayerNum");
        Utils.ForEach(comboNum, delegate (string k, object v) {
            // Keys and values both go through TryParseInt; Dictionary.Add throws ArgumentException
            // if two keys parse to the same number.
            ComboPlayerNum.Add(Utils.TryParseInt(k), Utils.TryParseInt(v));
        });

        JsonArray rankArr = Utils.GetArray(json, "rankArr");
        RankArr = new List<User1026Info>();
        for (int i = 0; i < rankArr.Count; i++)
        {
            RankArr.Add(new User1026Info((JsonObject)rankArr[i]));
        }

        JsonArray luckyList = Utils.GetArray(json, "luckyList");
        LuckyList = new List<User1026Info>();
        for (int i = 0; i < luckyList.Count; i++)
        {
            LuckyList.Add(new User1026Info((JsonObject)luckyList[i]));
        }

        // InitNewDot must run after RemainCost, Cost and ContitueCost are assigned, because it
        // compares them.
        InitNewDot();
        if (action != null)
        {
            action(this);
        }
        return this;
    }

    /// <summary>
    /// Sets OneKeyNewDot when RemainCost.Num covers ContitueCost.Num, and OnceKeyNewDot when it
    /// covers Cost.Num. Example: RemainCost 50, Cost 10, ContitueCost 100 gives OnceKeyNewDot true
    /// and OneKeyNewDot false. A flag stays false when an item it needs is null.
    /// </summary>
    private void InitNewDot()
    {
        OneKeyNewDot = false;

        if (RemainCost != null && ContitueCost != null && RemainCost.Num >= ContitueCost.Num)
        {
            OneKeyNewDot = true;
        }

        OnceKeyNewDot = false;

        // The early return comes after OneKeyNewDot is settled, so a null Cost does not affect
        // that flag.
        if (Cost == null || RemainCost == null)
        {
            return;
        }

        if (RemainCost.Num >= Cost.Num)
        {
            OnceKeyNewDot = true;
        }
    }

    /// <summary>
    /// Sends a rotatingDisk request for one position or for all, depending on isOneKey. The
    /// callback fires only on result 0 and receives the status-3 combo items; the other results
    /// show a popup and the callback never runs.
    /// </summary>
    public void RequestFlipCard(Active1026FlipType isOneKey, int positionId, Action<bool, List<Item>> action)
    {
        JsonObject reqJson = new JsonObject();
        reqJson["activityID"] = Singleton<Activity1026Info>.Instance().ActivityID;
        reqJson["interFace"] = "rotatingDisk";

        JsonObject param = new JsonObject();
        param["uid"] = Singleton<Activity1026Info>.Instance().Uid.ToString();
        // The flip type and positionId are put into the request unchanged.
        param["isContinue"] = isOneKey;
        param["positionId"] = positionId;
        reqJson["param"] = param;
        MonoSingleton<Net>.Instance().Request(RequestPro.ActivityRotatingDisk, reqJson, delegate (JsonObject json)
        {
            switch (Utils.GetInt(json, "result"))
            {
                case 0:
                    JsonObject data = Utils.GetJson(json, "data");

                    JsonObject comboAwardStatus = Utils.GetJson(data, "comboAwardStatus");
                    JsonObject comboList = Utils.GetJson(data, "comboAwardList");
                    JsonArray allSingleAward = Utils.GetArray(data, "allSingleAward");
                    List<Item> awardList = new List<Item>();
                    // The difference is taken before LuckyValue is overwritten. For example, an
                    // old value of 30 and a new value of 45 give DiffLuckyValue 15.
                    DiffLuckyValue = Utils.GetInt(data, "luckyValue") - LuckyValue;
                    LuckyValue = Utils.GetInt(data, "luckyValue");
                    Debug.Log("整个抽奖数据: " + data);
                    Debug.Log("奖励状态comboAwardStatus: " + comboAwardStatus);
                    Debug.Log("奖励弹框呀allSingleAward：" + allSingleAward);
                    Debug.Log("奖励弹框comboAwardList: " +comboList);
                    List<Item> oneList = new List<Item>();
                    List<Item> twoList = new List<Item>();
                    
                    // Each comboAwardStatus entry maps a combo key to a status. Statuses 1, 2 and
                    // 3 route that key's comboAward from comboAwardList into oneList, twoList or
                    // awardList; any other status is skipped.
                    Utils.ForEach(comboAwardStatus, delegate (string k, object v) {
                        int id = Utils.TryParseInt(k);
                        int status = Utils.TryParseInt(v);
                        if (status == 1)
                        {
                            JsonObject temp = Utils.GetJson(Utils.GetJson(comboList, k), "comboAward");

                            oneList.Add(Item.CreateItemFromJson(temp));
                        }
                        if (status == 2)
                        {
                            JsonObject temp = Utils.GetJson(Utils.GetJson(comboList, k), "comboAward");

                            twoList.Add(Item.CreateItemFromJson(temp));
                        }

                        if (status == 3)
                        {
                            JsonObject temp = Utils.GetJson(Utils.GetJson(comboList, k), "comboAward");

                            awardList.Add(Item.CreateItemFromJson(temp));
                        }
                    });
                    //单牌奖励
                    List<Item> singleAwardList = new List<Item>();
                    for (int i = 0; i < allSingleAward.Count; i++)
                    {
                        singleAwardList.Add(Item.CreateItemFromJson((JsonObject)allSingleAward[i]));
                    }
                   

                    // One tag is added per item, in the same order the lists are concatenated
                    // below, so tag i matches merged item i. Combo tiers are tagged 1, 2 and 3,
                    // and single-card awards -1. For example, one tier-1 item, one tier-3 item and
                    // two singles give [1, 3, -1, -1].
                    List<int> cardIndexList = new List<int>();
                    foreach (Item item in oneList)
                    {
                        cardIndexList.Add(1);
                    }

                    foreach (Item item in twoList)
                    {
                        cardIndexList.Add(2);
                    }

                    foreach (Item item in awardList)
                    {
                        cardIndexList.Add(3);
                    }

                    foreach (Item item in singleAwardList)
                    {
                        cardIndexList.Add(-1);
                    }

                    UIGetItemAniFor1026 award = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETITEMANIFOR1026).GetComponent<UIGetItemAniFor1026>();
                    // oneList is extended in place into the combined list. awardList itself is
                    // unchanged, so the callback still gets only status-3 items.
                    oneList.AddRange(twoList);
                    oneList.AddRange(awardList);
                    oneList.AddRange(singleAwardList);
                    // Flipping all cards uses InitAwardInstantly and a single flip uses InitAward.
                    // Both receive the merged list, the tags and localized text formatted with the
                    // new LuckyValue.
                    if (isOneKey == Active1026FlipType.ALL)
                    {
                        award.InitAwardInstantly(oneList, null, null, 2, cardIndexList, string.Format(Localization.Get("TEXT_ACTIEVE_1026_1"), LuckyValue));
                    }
                    else
                    {
                        award.InitAward(oneList, null, null, 2, cardIndexList, string.Format(Localization.Get("TEXT_ACTIEVE_1026_1"), LuckyValue));
                    }

                    action(true, awardList);
                    
                    // The broadcast lets views registered for UINotify_Activity_Changed redraw
                    // after the callback has run.
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Activity_Changed, null);
                    break;
                case -1:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("活动过时");
                    break;
                case -6:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("参数错误");
                    break;
                case -7:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("用户错误");
                    break;
                case -8:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("道具不足");
                    break;
                default:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("翻牌失败");
                    break;
            }
        }, true);
    }

    /// <summary>
    /// Sends refreshCard with ActivityID and Uid. On success the raw data object goes to the
    /// callback without updating this instance, and the activity change is then broadcast.
    /// </summary>
    public void RequestRefresh(Action<bool, JsonObject> action)
    {
        JsonObject reqJson = new JsonObject();
        reqJson["activityID"] = Singleton<Activity1026Info>.Instance().ActivityID;
        reqJson["interFace"] = "refreshCard";

        JsonObject param = new JsonObject();
        param["uid"] = Singleton<Activity1026Info>.Instance().Uid.ToString();
        reqJson["param"] = param;
        MonoSingleton<Net>.Instance().Request(RequestPro.RefreshActivity, reqJson, delegate (JsonObject json)
        {
            switch (Utils.GetInt(json, "result"))
            {
                case 0:
                    JsonObject data = Utils.GetJson(json, "data");
                    action(true, data);
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Activity_Changed, null);
                    break;
                case -1:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("活动过时");
                    break;
                case -6:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("参数错误");
                    break;
                case -7:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("用户错误");
                    break;
                case -8:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("道具不足");
                    break;
                default:
                    // For codes not listed above, the message depends on IsFlipAllCard from the
                    // last parse: while cards remain unflipped, the popup asks the player to flip
                    // them all first.
                    if (!IsFlipAllCard)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("请翻完当前所有牌型");
                    }
                    else
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("刷新失败");
                    }
                    break;
            }
        }, true);
    }

    /// <summary>
    /// Opens the award box UI and passes the four lists through unchanged.
    /// </summary>
    public void CreateAwardBox(List<Item> one, List<Item> two, List<Item> third, List<Item> other)
    {

        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIACTIVE1026AWARD).GetComponent<UIActivity1026Award>().Init(one, two, third, other);
    }

    /// <summary>
    /// Sums Num per ItemTemplateId, then rebuilds items from a templateId-to-count object. Example:
    /// template 5 with 3 and 4, plus template 7 with 1, give {"5":7,"7":1}. The output order
    /// follows CreateItemListFromJson.
    /// </summary>
    private List<Item> MergeProps(List<Item> awardList)
    {
        Dictionary<int, int> map = new Dictionary<int, int>();
        JsonObject thirdAwardObj = new JsonObject();
        for(int i = 0; i < awardList.Count; i++)
        {
            int key = awardList[i].ItemTemplateId;
            if (map.ContainsKey(key))
            {
                map[key] = awardList[i].Num + map[key];
            }
            else
            {
                map.Add(key, awardList[i].Num);
            }
        }
        Utils.ForEach<int, int>(map, delegate (int k, int v)
        {
            thirdAwardObj[k.ToString()] = v;
        });
        List<Item> list = Item.CreateItemListFromJson(thirdAwardObj);
        return list;
    }
}
