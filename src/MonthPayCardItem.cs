/*
 * Drives one subscription-card entry in a card list. It fills a grid with the card's reward icons,
 * shows the remaining days, and switches one button between purchase mode and daily-claim mode.
 * InitItem uses the grid and labels that Awake looks up, so it has to run after Awake. It rebuilds
 * the rewards and then calls IntLocationText. A click either starts a goods purchase or requests
 * the day's award. After a successful claim, refreshData re-fetches card info, broadcasts a
 * welfare-status change and re-runs IntLocationText, so the button reflects the new state.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using FrameWork;
using SimpleJson;

/// <summary>
/// 公司接口定的MonthType 0 不显示 1周卡 2月卡 3终身卡
/// </summary>
public class MonthCardType
{
    public const Int32 NONE = 0;
    public const Int32 WEEK = 1;
    public const Int32 MONTH = 2;
    public const Int32 YEAR = 3;
    /// <summary>
    /// Indexed by the type constants above, so types[WEEK] is the second entry and index 0 pairs
    /// with NONE.
    /// </summary>
    public static String[] types = new [] { "none", "50000", "50001", "50002" };
}

public class MonthPayCardItem : MonoBehaviour
{
    private UIPart self;
    private UILabel mEndTime;
    private Transform mBuyBtn;
    private UILabel mBtnName;

    private UIScrollView mScroll;
    private UIGrid mGrid;
    public GameObject mItem;
    private MonthCardTemplate mMonthTm;
    private GoodsTemplate mGoodTemplate;
    private int mType;
    private Boolean mIsFrist;

    /// <summary>
    /// True means a click buys or renews; false means a click claims the daily award. It stays true
    /// until IntLocationText decides otherwise, and only IntLocationText sets it.
    /// </summary>
    private bool mBtnTypeIsBuy = true;
    UIPanel mPanel;
    UIPanel mAwardPanel;
    int mImroValue = 6;

    void Awake()
    {
        self = GetComponent<UIPart>();
        mEndTime = self.Get<UILabel>(2);
        mBuyBtn = self.Get(3);
        mBtnName = self.Get<UILabel>(4);
        mScroll = self.Get<UIScrollView>(5);
        mGrid = self.Get<UIGrid>(6);

        mPanel = transform.GetComponent<UIPanel>();
        mAwardPanel = mScroll.GetComponent<UIPanel>();
        InitLisnter();
    }

    public void InitItem(GoodsTemplate template, Int32 type, Boolean isFirst = false)
    {
        mGoodTemplate = template;
        mIsFrist = isFirst;
        mType = type;
        // Clears icons from any earlier InitItem call so that re-initialising does not stack
        // rewards.
        Utils.DestoryAllChild(mGrid.transform);

        // The card record is looked up with the same ID as the goods template passed in.
        mMonthTm = TemplateMgr<MonthCardTemplateMgr, MonthCardTemplate>.Dic[template.ID];

        // Reward keys are item IDs stored as strings. They are parsed to ints first, so the loop
        // below can pass the ID to the icon and look the count back up through ToString. For
        // example, key "1001" with value "5" yields an icon for item 1001 with count 5.
        int[] awardKeyArry = new int[mMonthTm.AwardJson.Keys.Count];
        Int32 i = 0;
        foreach (String key in mMonthTm.AwardJson.Keys)
        {
            awardKeyArry[i] = Utils.TryParseInt(key);
            i++;
        }

        //添加item
        for (int j = 0; j < mMonthTm.AwardJson.Count; j++)
        {
            Transform itemTm = Object.Instantiate(mItem).transform;
            itemTm.parent = mGrid.transform;
            // Icons are scaled to 65% before the grid lays them out.
            itemTm.localScale = new Vector3(0.65f, 0.65f, 1);
            itemTm.GetComponent<UINewItemIcon>().Set(awardKeyArry[j], Utils.TryParseInt(mMonthTm.AwardJson[awardKeyArry[j].ToString()]));
            // Reposition runs on every pass, so the grid is laid out again after each added icon.
            mGrid.GetComponent<UIGrid>().Reposition();
        }
        IntLocationText();
    }

    public void IntLocationText()
    {
        // The card manager is indexed by card type. Null means there is no record for this type,
        // which is shown as 0 days with the buy label.
        if (Singleton<MonthCardMgr>.Instance()[mType] != null)
        {
            // Negative remaining days are clamped to 0 for display.
            mEndTime.text = string.Format("{0}", Singleton<MonthCardMgr>.Instance()[mType].reMainDays <= 0 ? 0 : Singleton<MonthCardMgr>.Instance()[mType].reMainDays);//********天到期
            // When isGainAward is true the button becomes a claim button, whatever the number of
            // days left.
            if (Singleton<MonthCardMgr>.Instance()[mType].isGainAward)
            {
                mBtnTypeIsBuy = false;
                mBtnName.text = "TEXT_ONLINE_02"; //"领取"
            }
            else
            {
                mBtnTypeIsBuy = true;
                // With days left the label offers renewal, otherwise a fresh purchase; both still
                // go through the purchase path.
                if (Singleton<MonthCardMgr>.Instance()[mType].reMainDays > 0)
                {
                    mBtnName.text = "TEXT_MONTHCARD_01"; // "续时"
                }
                else
                {
                    mBtnName.text = "TEXT_MONTHCARD_02"; // "购买"
                }
            }
        }
        else
        {
            mEndTime.text = "0";//********天到期
            mBtnTypeIsBuy = true;
            mBtnName.text = "TEXT_MONTHCARD_02"; // "购买"
        }
    }

    public void InitLisnter()
    {
        Utils.OnClick(mBuyBtn, BuyMonthCard, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void BuyMonthCard(GameObject obj)
    {
        if (mBtnTypeIsBuy)
        {
            // The purchase uses the goods-table entry for the stored template's ID.
            MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[mGoodTemplate.ID]);
        }
        else
        {
            GetDailyAward();
        }
    }

    private void GetDailyAward()
    {
        Debuger.Log("GetDailyAward");
        // The ID sent here is parsed from this GameObject's name, which UIMonthCard sets to the
        // goods template ID; it is not mType.
        Singleton<MonthCardMgr>.Instance().GainAward(Utils.TryParseInt(transform.name), (data) =>
        {
            // An empty response produces no popup and no refresh.
            if (data.Length <= 0) return;
            getMotnthCardAward awarN = new getMotnthCardAward((JsonObject)data[0]);
            // Only a parsed response with result 1 counts as success; anything else shows the
            // failure popup.
            if (awarN.AnalysisDone && awarN.result == 1)
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(awarN.Awards, null);
                refreshData();
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_GET_FAIL");
            }
        });
    }

    private void refreshData()
    {
        MonoSingleton<NetMgr>.Instance().ReqeustGetPlayerMonthCardInfo((js) =>
        {
            GetMonthCard loginMonthCardMsg = new GetMonthCard(js);
            // The notify and the label refresh happen only when the response parsed;
            // IntLocationText then re-reads the card manager.
            if (loginMonthCardMsg.AnalysisDone)
            {
                Utils.Notify(UIGameMsgType.UINotify_Change_Welfare_Status, null);
                IntLocationText();
            }
        });
    }
}
