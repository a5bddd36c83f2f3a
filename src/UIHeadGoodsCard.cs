/*
 * Shop card for a goods item that shows a head icon with a duration, the item amount and the
 * price. Set fills these in, and ResertInitGoldMessage chooses which bonus tip and which reference
 * price (m_labVirPrice) to show. That refresh also runs on recharge-success and exchange-item
 * notifications, so the bonus text follows purchases. Clicking the card starts the purchase of the
 * stored goods.
 */
using UnityEngine;
using FrameWork;

public class UIHeadGoodsCard : MonoBehaviour
{
    [SerializeField]
    UISprite m_spHeadIcon;
    [SerializeField]
    UILabel m_labHeadTime;
    [SerializeField]
    UISprite m_spItemIcon;
    [SerializeField]
    UILabel m_labItemNum;
    [SerializeField]
    UILabel m_labCostMoney;
    [SerializeField]
    Transform m_tfPresent;
    [SerializeField]
    UILabel m_labVirPrice;
    [SerializeField]
    UILabel m_labLongDes;
    [SerializeField]
    UILabel m_labShortDes;
    [SerializeField]
    Transform m_tfLongTip;
    [SerializeField]
    Transform m_tfShortTip;

    GoodsTemplate mGt;
    FrameWork.Player player = Singleton<GameMgr>.Instance().Self;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(transform, OnClickButton, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.Register(UIGameMsgType.UINotify_Recharge_Sucess, this, ResertInitGoldMessage);
        Utils.Register(UIGameMsgType.UINotify_Update_ExchangeItem, this, ResertInitGoldMessage);
    }

    private void OnClickButton(GameObject button)
    {
        if (mGt != null)
        {
            MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(mGt);
        }
    }

    public void Set(GoodsTemplate template)
    {
        mGt = template;
        m_spHeadIcon.spriteName = Utils.GetFaceId(21);
        m_labHeadTime.text = template.HeadIconTime;
        Utils.SetIcon(m_spItemIcon, new Item(mGt.ItemId, mGt.BaseNum));
        m_spItemIcon.MakePixelPerfect();
        // The amount is abbreviated with a 10000 threshold.
        m_labItemNum.text = string.Format(Localization.Get("TEXT_XNUM_01"), Utils.SwitchMoneyNumbers(mGt.BaseNum, 10000));
        m_labCostMoney.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_05"), mGt.Price.ToString());
        ResertInitGoldMessage();
    }

    void ResertInitGoldMessage(object o = null)
    {
        // Nothing happens until Set has stored a template, so notifications that arrive earlier
        // are ignored.
        if (mGt != null)
        {
            // A bonus exists when QunRealNums exceeds BaseNum; for example, 120 against 100 gives
            // a bonus of 20.
            bool presentActive = mGt.QunRealNums - mGt.BaseNum > 0 ? true : false;
            Utils.SetActive(m_tfPresent, presentActive);
            // The long tip is shown only on the welfare channel, and the short tip only off it.
            Utils.SetActive(m_tfLongTip, MonoSingleton<RechargeCommonApi>.Instance().isWelfareChannel);
            Utils.SetActive(m_tfShortTip, !MonoSingleton<RechargeCommonApi>.Instance().isWelfareChannel);
            if (MonoSingleton<RechargeCommonApi>.Instance().isWelfareChannel)
            {
                if (presentActive)
                {
                    m_labVirPrice.text = mGt.VirPrice.ToString();
                    int nums = mGt.QunRealNums - mGt.BaseNum;
                    // The text lists the extra amount, the item name, and VirPrice minus Price as
                    // extra noble experience. For example, VirPrice 30 and Price 25 gives 5.
                    string msg = string.Format("加赠{0}{1}和{2}点贵族经验", Utils.SwitchMoneyNumbers(nums, 10000), TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mGt.ItemId].Name, mGt.VirPrice - mGt.Price);
                    m_labLongDes.text = msg;
                }
            }
            else
            {
                // First-charge doubling applies when the goods ID is not a key in GoodsJson and
                // the template allows doubling. It takes priority over the regular bonus.
                if (!MonoSingleton<RechargeCommonApi>.Instance().GoodsJson.ContainsKey(mGt.ID.ToString()) && mGt.IsDoubleInFirstCharge)
                {
                    m_labShortDes.text = string.Format("首充加赠{0}", Utils.SwitchMoneyNumbers(mGt.BaseNum, 10000));
                    // The reference price is double the real price, so 6 becomes 12.
                    m_labVirPrice.text = (mGt.Price * 2).ToString();
                }
                else if (presentActive)
                {
                    // Scales the price by RealNums/BaseNum using float division; for example,
                    // price 6, base 100 and real 150 gives 9.
                    m_labVirPrice.text = mGt.Price / (float)mGt.BaseNum * mGt.RealNums + "";
                    m_labShortDes.text = string.Format("加赠{0}", Utils.SwitchMoneyNumbers(mGt.RealNums - mGt.BaseNum, 10000));
                }
            }
        }
    }
}
