/*
 * Shows one row of the 1016 exchange list, and defines the ConditionItem data behind it. A row
 * reads its description, egg name and icon, and ConditionItem from the Activity1016Info singleton
 * by index. It shows one of three button states based on the condition's Status and lays out
 * pooled MaterialItem children. A click runs OnGain: status 0 opens a prompt, and status 1 sends
 * an exchange request. A successful exchange updates the singleton and broadcasts
 * UINotify_Activity_Changed, which makes every row re-run Init with its stored index.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Activity1016RankItem : MonoBehaviour
{
    [SerializeField]
    private UILabel mEggName;
    [SerializeField]
    private Transform mMaterialItem;
    [SerializeField]
    private UISprite mEggIcon;
    [SerializeField]
    private Transform mGainStatus;
    [SerializeField]
    private Transform mUnGainStatus;
    [SerializeField]
    private Transform mGoFinishedStatus;
    [SerializeField]
    private UILabel mGainLb;
    [SerializeField]
    private UILabel mLimitNum;
    [SerializeField]
    private UIGrid mMaterialGrid;
    [SerializeField]
    private UILabel mItemDesc;
    [SerializeField]
    private Transform m_tfNew;

    /// <summary>
    /// These lists are indexed by the row id, so Init supports ids 0 to 3; a larger id throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private List<string> mEggNameList = new List<string> { "青铜蛋", "白银蛋", "黄金蛋", "钻石蛋" };
    private List<string> mEggIconNameList = new List<string> { "icon_egg_00", "icon_egg_01", "icon_egg_02", "icon_egg_03" };

    /// <summary>
    /// Parsed from ConditionItem.ConditionId in Init and sent as "id" in the exchange request.
    /// </summary>
    int conditionId;

    Utils.SimplePool<MaterialItem> mMaterialItemPool;

    private int itemIndex;
    /// <summary>
    /// Copy of the shown condition's Status; OnGain branches on it.
    /// </summary>
    private int m_status;

    private void Awake()
    {
        // One handler serves both buttons; mUnGainStatus gets no click handler.
        UIEventListener.VoidDelegate onGain = OnGain;
        Utils.OnClick(mGainStatus, onGain, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mGoFinishedStatus, onGain, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        mMaterialItemPool = new Utils.SimplePool<MaterialItem>(mMaterialItem);

        // The row redraws on every activity change, using the index saved by the last Init.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Activity_Changed, this, RefreshView);
    }
    private void OnGain(GameObject go)
    {
        switch (m_status)
        {
            case 0:
                PopObj obj = new PopObj();
                obj.Type = PopType.Button2PopView;
                obj.TextKey = "TEXT_ACTIEVE_1016_TIP01";
                obj.okKey = "TEXT_ACTIEVE_1016_TIP02";
                // Confirming the prompt calls RoomMgr.OnQuickStartWithMem.
                obj.CallBack = delegate (object o)
                {
                    Singleton<RoomMgr>.Instance().OnQuickStartWithMem();
                };
                Singleton<UIPopsMgr>.Instance().CreateActivePop(obj);
                break;
            case 1:
                JsonObject reqJson = new JsonObject();
                reqJson["activityID"] = Singleton<Activity1016Info>.Instance().ActivityID;
                reqJson["interFace"] = "exchange";

                JsonObject param = new JsonObject();
                param["uid"] = Singleton<GameMgr>.Instance().Self.Uid.ToString();
                param["id"] = conditionId;

                reqJson["param"] = param;
                // On result 0 the conditions, exchange total, held materials and award are
                // replaced from the response data. The award popup is then shown, and the
                // broadcast makes every row, this one included, re-run Init.
                MonoSingleton<Net>.Instance().Request(RequestPro.gainActivityAward, reqJson, delegate (JsonObject resp)
                {
                    switch (Utils.GetInt(resp, "result"))
                    {
                        case  0:
                            JsonObject json = Utils.GetJson(resp, "data");
                            Singleton<Activity1016Info>.Instance().UpdateConditionList(json);
                            Singleton<Activity1016Info>.Instance().ExchangeTotalNum = Utils.GetInt(json, "exchangeTotalNum");
                            Singleton<Activity1016Info>.Instance().MaterialInfo = new List<Item>();
                            Singleton<Activity1016Info>.Instance().MaterialInfo = Item.CreateItemListFromJson(Utils.GetJson(json, "materialInfo"));
                            Singleton<Activity1016Info>.Instance().Award = Item.CreateItemListFromJson(Utils.GetJson(json, "award"));
                            Singleton<UIPopsMgr>.Instance().CreateAwardPop(Singleton<Activity1016Info>.Instance().Award);
                            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Activity_Changed, null);
                            break;

                        case -1:
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("活动过时");
                            break;

                        case -5:
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("抽奖次数不足");
                            break;
                        case -6:
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("活动参数错误");
                            break;
                        case -7:
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("用户错误");
                            break;
                        default:
                            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_7");
                            break;
                    }
                }, true);
                break;
            default:
                break;
        }
    }

    private void RefreshView(object obj)
    {
        Init(itemIndex);
    }

    /// <summary>
    /// id indexes the description list, the egg lists and ConditionList in parallel. Init hides the
    /// New marker and all three state nodes, then shows one node: status 0 shows the go-finish
    /// button, 1 the gain button plus New marker, and 2 the unclaimable node. Any other status
    /// leaves them all hidden.
    /// </summary>
    public void Init(int id)
    {
        itemIndex = id;
        mItemDesc.text = Singleton<Activity1016Info>.Instance().MyExchangeDescList[id];
        mEggName.text = mEggNameList[id];
        mEggIcon.spriteName = mEggIconNameList[id];
        ConditionItem cItem = Singleton<Activity1016Info>.Instance().ConditionList[id];

        conditionId = Utils.TryParseInt(cItem.ConditionId);
        // The remaining count uses a different color tag when it is zero or less.
        if (cItem.RemainTimes > 0)
        {
            mLimitNum.text = "[2567B7FF]剩余可兑 [00C500FF]" + cItem.RemainTimes;
        }
        else
        {
            mLimitNum.text = "[2567B7FF]剩余可兑 [C80100FF]" + cItem.RemainTimes;
        }

        Utils.SetActive(m_tfNew, false);
        Utils.SetActive(mGainStatus, false);
        Utils.SetActive(mGoFinishedStatus, false);
        Utils.SetActive(mUnGainStatus, false);

        m_status = cItem.Status;

        if (m_status == 0)
        {
            Utils.SetActive(mGoFinishedStatus, true);
        }
        else if (m_status == 1)
        {
            Utils.SetActive(mGainStatus, true);
            Utils.SetActive(m_tfNew, true);
        }
        else if (m_status == 2)
        {
            Utils.SetActive(mUnGainStatus, true);
        }

        // The pool is cleared before rebuilding so materials from the previous draw do not remain;
        // each material gets pool index and name i.
        mMaterialItemPool.DestoryAll();

        for (int i = 0; i < cItem.MaterialList.Count; ++i)
        {
            Item mItem = cItem.MaterialList[i];
            var materialItem = mMaterialItemPool.Create(i, mMaterialGrid.transform, Vector3.zero, i.ToString());
            // A plus sign follows every material but the last, so three materials show as A + B +
            // C.
            materialItem.SetMaterialItem(mItem, i == cItem.MaterialList.Count - 1 ? false : true);
            Utils.SetActive(materialItem.transform, true);
        }
        mMaterialGrid.Reposition();
    }
}

public class ConditionItem
{
    /// <summary>
    /// ConditionId comes from the caller, not from the JSON object.
    /// </summary>
    public ConditionItem(JsonObject json, string conditionId)
    {
        MaterialList = new List<Item>();
        JsonObject material = Utils.GetJson(json, "material");
        // The empty list made above is replaced by the result of CreateItemListFromJson.
        MaterialList = Item.CreateItemListFromJson(material);
        RemainTimes = Utils.GetInt(json, "remainTimes");
        ExchangeNumLimit = Utils.GetInt(json, "exchangeNumLimit");
        Status = Utils.GetInt(json, "status");
        ConditionId = conditionId;
    }

    public List<Item> MaterialList { get; set; }
    public int RemainTimes { get; set; }
    public int ExchangeNumLimit { get; set; }
    public int Status { get; set; }
    public string ConditionId { get; set; }
}
