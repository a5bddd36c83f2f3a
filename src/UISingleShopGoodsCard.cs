/*
 * Drives one shop card that shows either an exchange entry (MallTemplate) or a purchasable goods
 * entry (GoodsTemplate). Each Set overload stores one and clears the other, so a card represents a
 * single template at a time. Awake resolves the child widgets from the UIPart, wires the buy
 * button, and subscribes ResertInitGoldMessage to recharge-success and exchange-update messages.
 * ResertInitGoldMessage chooses which limit, bonus, promotion and hot widgets are visible from the
 * stored template and, for goods, from whether the goods ID is already a key in
 * RechargeCommonApi.GoodsJson. A buy click sends goods to BeforeBuyGoods and exchange entries to
 * ExchangeShop.StartExchange.
 */
using UnityEngine;
using FrameWork;
public class UISingleShopGoodsCard : MonoBehaviour
{
    private UIPart self;
    /// <summary>
    /// Taken from GameMgr when the component is constructed; OnClickButton reads its Diamond
    /// balance.
    /// </summary>
    private Player player = GameMgr.Instance().Self;
    private Transform mDonate;
    private UILabel mDanateNum;
    private UILabel mDonateInfoTitle;
    private Transform mDonateFirstTime;
    private Transform mPromotionBg;
    private Transform mHot;
    private UILabel mCostNum;
    private UISprite mCostIcon;
    private MallTemplate mMt;
    private GoodsTemplate mGt;
    private Transform mBuyButton;
    private UILabel mName;
    private Transform mExchange;
    private UILabel mExchageLimit;
    private UILabel mExchangeServerLimit;
    private UIItemIcon mItem;
    private UISprite m_exchange_CostIcon;
    private UILabel m_exchange_CostNum;

    /// <summary>
    /// Widgets are fetched by UISingleShopGoodsCardPart index, so the UIPart's entries must line up
    /// with that enum.
    /// </summary>
    private void Awake()
    {
        self = GetComponent<UIPart>();
        mItem = self.Get<UIItemIcon>((int)UISingleShopGoodsCardPart.ItemIcon);
        mDonate = self.Get((int)UISingleShopGoodsCardPart.Promotion);
        mDanateNum = self.Get<UILabel>((int)UISingleShopGoodsCardPart.PromotionNum);
        mDonateFirstTime = self.Get((int)UISingleShopGoodsCardPart.Firsttime);
        mPromotionBg = self.Get((int)UISingleShopGoodsCardPart.promotionBg);

        mHot = self.Get((int)UISingleShopGoodsCardPart.HotTag);
        mCostNum = self.Get<UILabel>((int)UISingleShopGoodsCardPart.CostPrice);
        mCostIcon = self.Get<UISprite>((int)UISingleShopGoodsCardPart.CostIcon);
        m_exchange_CostIcon = self.Get<UISprite>((int)UISingleShopGoodsCardPart.SkillBagCostIcon);
        mBuyButton = self.Get((int)UISingleShopGoodsCardPart.BuyButton);
        mName = self.Get<UILabel>((int)UISingleShopGoodsCardPart.ItemName);
        mDonateInfoTitle = self.Get<UILabel>((int)UISingleShopGoodsCardPart.donateInfo);
        mExchange = self.Get((int)UISingleShopGoodsCardPart.exchangeLimit);
        mExchageLimit = self.Get<UILabel>((int)UISingleShopGoodsCardPart.UserLimit);
        mExchangeServerLimit = self.Get<UILabel>((int)UISingleShopGoodsCardPart.ServerLimit);
        m_exchange_CostNum = self.Get<UILabel>((int)UISingleShopGoodsCardPart.SkillBagCostNum);
        Utils.OnClick(mBuyButton, OnClickButton, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Both notifications rerun the layout against whichever template is currently stored.
        Utils.Register(UIGameMsgType.UINotify_Recharge_Sucess, this, ResertInitGoldMessage);
        Utils.Register(UIGameMsgType.UINotify_Update_ExchangeItem, this, ResertInitGoldMessage);
    }

    private void OnClickButton(GameObject button)
    {
        // With no network the purchase is blocked unless SDKManager.IsTest is set.
        if (Application.internetReachability == NetworkReachability.NotReachable && !SDKManager.Instance().IsTest)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_NET");
            return;
        }
        if (mGt != null)
        {
            // MallItemType 0 is checked locally against the diamond balance, e.g. 50 diamonds
            // against Price 60 opens the not-enough popup. Any other type goes straight to
            // BeforeBuyGoods.
            if (mGt.MallItemType == 0)
            {
                if (player.Diamond >= (ulong)mGt.Price)
                {
                    MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(mGt);
                }
                else
                {
                    //宝石不足
                    PopObj mPopObj = new PopObj();
                    mPopObj.Type = PopType.Button2PopView;
                    mPopObj.TextKey = "TEXT_NOENOUGHT_GEM";
                    // Confirming the popup asks for the recharge view with CHARGE_TYPE.Diamod.
                    mPopObj.CallBack = (object o) => 
                    {
                        Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Diamod);
                    };
                    Singleton<UIPopsMgr>.Instance().CreatePop(mPopObj);
                }
            }
            else
            {
                //其他商店
                MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(mGt);
            }
        }
        // Set clears the other template, so at most one of the two branches runs per click.
        if (mMt != null)
        {
            Singleton<ExchangeShop>.Instance().StartExchange(mMt);
        }
    }

    /// <summary>
    /// Exchange entry: the cost count is written to both cost labels, and the goods icon is built
    /// here with showBg passed through.
    /// </summary>
    public void Set(MallTemplate template, bool showBg = false)
    {
        mMt = template;
        mGt = null;
        m_exchange_CostNum.text = mMt.CostItemNums.ToString();
        mCostNum.text = mMt.CostItemNums.ToString();
        m_exchange_CostIcon.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mMt.CostItemId].Icon;
        mCostIcon.SetActive(true);
        mCostIcon.SetIcon(mMt.CostItemId, 1, 40);

        mName.text = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mMt.GoodsItemId].Name;
        string numStr = string.Empty;
        // Type 1 shows "x" plus the abbreviated count; any other type formats the count into
        // TEXT_CHARGESUCCESS_11.
        if (mMt.Type != 1)
        {
            numStr = string.Format(Localization.Get("TEXT_CHARGESUCCESS_11"), Utils.SwitchMoneyNumbers(mMt.GoodsItemNums));
        }
        else
        {
            numStr = "x" + Utils.SwitchMoneyNumbers(mMt.GoodsItemNums);
        }
        mItem.Set(new Item(mMt.GoodsItemId, mMt.GoodsItemNums), numStr, showBg);
        ResertInitGoldMessage();
    }

    public void Set(GoodsTemplate template)
    {
        mGt = template;
        mMt = null;
        // MallItemType 0 shows the icon of item 2001 and formats Price with TEXT_CHARGESUCCESS_09.
        // Other types hide the cost icon and use TEXT_CHARGESUCCESS_05.
        if (mGt.MallItemType == 0)
        {
            mCostIcon.SetActive(true);
            mCostIcon.SetIcon(2001, 1, 60);
            mCostNum.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_09"), mGt.Price);
        }
        else
        {
            mCostIcon.SetActive(false);
            mCostNum.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_05"), mGt.Price.ToString());
        }
        mName.text = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mGt.ItemId].Name;
        // This overload does not fill mItem itself; the call below does, and only while GoodsJson
        // is not null.
        ResertInitGoldMessage();
    }

    /// <summary>
    /// For a MallTemplate only TabId 1 gets the limit texts. Because mGt is null for exchange
    /// entries, the last else then hides the hot, promotion and donate widgets for every exchange
    /// card.
    /// </summary>
    private void ResertInitGoldMessage(object o = null)
    {
        if (mMt != null && mMt.TabId == 1)
        {
            mHot.SetActive(false);
            mPromotionBg.SetActive(false);
            mDonate.SetActive(false);
            mExchange.SetActive(true);
            mCostNum.SetActive(false);

            string limit = string.Empty;
            // A closed exchange uses EXCHANGECOUNT_003, and a Limit of zero or less uses
            // EXCHANGECOUNT_002. Otherwise LeftLimit and Limit fill EXCHANGECOUNT_001, e.g. 2 and
            // 5.
            if (!mMt.OpenExchange)
            {
                limit = Localization.Get("EXCHANGECOUNT_003");
            }
            else
            {
                if (mMt.Limit <= 0)
                {
                    limit = Localization.Get("EXCHANGECOUNT_002");
                }
                else
                {
                    limit = string.Format(Localization.Get("EXCHANGECOUNT_001"), mMt.LeftLimit, mMt.Limit);
                }
            }
            mExchageLimit.text = limit;

            if (!mMt.OpenExchange)
            {
                mExchangeServerLimit.text = Localization.Get("EXCHANGECOUNT_005");
            }
            else
            {
                // MaxServerLimit at or below 0 uses EXCHANGECOUNT_007. A positive max with
                // ServerLimit at or below 0 uses EXCHANGECOUNT_004, e.g. max 100 with 0 left.
                // Otherwise ServerLimit fills EXCHANGECOUNT_006.
                if (mMt.MaxServerLimit <= 0)
                {
                    mExchangeServerLimit.text = Localization.Get("EXCHANGECOUNT_007");
                }
                else
                {
                    if (mMt.ServerLimit <= 0 && mMt.MaxServerLimit > 0)
                    {
                        mExchangeServerLimit.text = Localization.Get("EXCHANGECOUNT_004");
                    }
                    else
                    {
                        mExchangeServerLimit.text = string.Format(Localization.Get("EXCHANGECOUNT_006"), mMt.ServerLimit);
                    }
                }
            }

        }

        // Until GoodsJson is loaded, goods cards fall to the last else: badges are hidden and the
        // item icon is not filled.
        if (mGt != null && MonoSingleton<RechargeCommonApi>.Instance().GoodsJson != null)
        {
            mExchange.SetActive(false);
            // The key string itself is assigned as text, without Localization.Get.
            mDonateInfoTitle.text = "TEXT_CHARGEVIEW_09";
            // An ID not yet present as a key in GoodsJson takes the first-charge path.
            if (!MonoSingleton<RechargeCommonApi>.Instance().GoodsJson.ContainsKey(mGt.ID.ToString()))
            {
                //首次充值商品
                if (mGt.IsDoubleInFirstCharge)
                {
                    mPromotionBg.SetActive(true);
                    mDonate.SetActive(true);
                    mHot.SetActive(false);
                    mDonateFirstTime.SetActive(true);
                    // With first-charge doubling, the bonus badge shows BaseNum and the first-time
                    // mark, and the hot tag is hidden.
                    mDanateNum.text = Utils.SwitchMoneyNumbers(mGt.BaseNum);
                    mItem.Set(new Item(mGt.ItemId, mGt.BaseNum), "x" + Utils.SwitchMoneyNumbers(mGt.BaseNum), false);
                }

                else
                {
                    mItem.Set(new Item(mGt.ItemId, mGt.BaseNum), "x" + Utils.SwitchMoneyNumbers(mGt.BaseNum), false);
                    // The bonus is RealNums minus BaseNum, e.g. 120 and 100 show 20. A result of
                    // zero or less hides the bonus badge.
                    if (mGt.RealNums - mGt.BaseNum > 0)
                    {
                        mDonate.SetActive(true);
                        mDanateNum.text = Utils.SwitchMoneyNumbers(mGt.RealNums - mGt.BaseNum);
                        mDonateFirstTime.gameObject.SetActive(false);
                    }
                    else
                        mDonate.SetActive(false);

                    // A PromotationType above 0 shows only the hot tag; the promotion background
                    // stays hidden either way.
                    if (mGt.PromotationType <= 0)
                    {
                        mHot.SetActive(false);
                        mPromotionBg.SetActive(false);
                    }
                    else
                    {
                        mPromotionBg.SetActive(false);
                        mHot.SetActive(true);
                    }
                }
            }
            else
            {
                // IDs already in GoodsJson get the same layout as the non-doubled first-charge
                // branch: base count, RealNums bonus and hot tag.
                mItem.Set(new Item(mGt.ItemId, mGt.BaseNum), "x" + Utils.SwitchMoneyNumbers(mGt.BaseNum), false);
                if (mGt.RealNums - mGt.BaseNum > 0)
                {
                    mDonate.SetActive(true);
                    mDanateNum.text = Utils.SwitchMoneyNumbers(mGt.RealNums - mGt.BaseNum);
                    mDonateFirstTime.gameObject.SetActive(false);
                }
                else
                {
                    mDonate.SetActive(false);
                }

                //特价商品
                if (mGt.PromotationType <= 0)
                {
                    mHot.SetActive(false);
                    mPromotionBg.SetActive(false);
                }
                else
                {
                    mPromotionBg.SetActive(false);
                    mHot.SetActive(true);
                }
            }
        }
        else
        {
            mHot.SetActive(false);
            mPromotionBg.SetActive(false);
            mDonate.SetActive(false);
        }
    }
}
