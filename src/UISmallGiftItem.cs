/*
 * One purchasable gift slot. InitView shows its purchase limit, enables buying while buys remain
 * and lays out its award icons and counts. OnBuy then starts the purchase or shows a popup, and
 * closes the owning popup.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UISmallGiftItem : MonoBehaviour
{
    public Transform m_btnBuy;
    public UILabel m_lbTip;
    public UISprite[] m_spItemIcons;
    public UILabel[] m_lbItemCount;

    GoodsTemplate m_Gt;
    bool m_bEnable;
    UISmallGift m_owner;

    void Awake()
    {
        Utils.OnClick(m_btnBuy, OnBuy);
        // Buying stays disabled until InitView sees buys left.
        m_bEnable = false;
    }

    public void setActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
    public void InitView(JsonObject json, int nGoodsID, UISmallGift owner)
    {
        m_owner = owner;

        if (json != null && json.Count > 0)
        {
            int nLimit = Utils.GetInt(json, "buyTimes", -1);
            int nMax = Utils.GetInt(json, "maxBuyTimes", -1);
            if (nGoodsID == 2003)
            {
                m_lbTip.text = "仅限1次";
            }
            else
            {
                // Shows remaining over maximum. buyTimes 0 with maxBuyTimes 1 gives (1/1) and
                // enables buying, while buyTimes 1 gives (0/1) and disables it. If both fields are
                // missing they default to -1, and buying stays off.
                m_lbTip.text = "每日限购1次" + "(" + (nMax - nLimit) + "/" + nMax + ")";
            } 
            if (nLimit < nMax)
                m_bEnable = true;
            else
                m_bEnable = false;
        }
        else
        {
            // An empty or null entry returns early, so the slot's active state, template and icons
            // stay as they were.
            m_lbTip.text = "每日限购1次" + "(0/1)";
            m_bEnable = false;
            return;
        }


        gameObject.SetActive(true);
        m_Gt = TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[nGoodsID];

        JsonObject itemList = Utils.GetJson(json, "awards");
        for (int i = 0; i < m_lbItemCount.Length; i++ )
        {
            m_lbItemCount[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_spItemIcons.Length; i++)
        {
            m_spItemIcons[i].gameObject.SetActive(false);
        }

        if (itemList != null)
        {
            int index = 0;
            // Awards fill the slots in the JSON's iteration order. Any beyond the label or icon
            // arrays are skipped while index keeps counting.
            Utils.ForEach(itemList, (k, v) =>
            {
                int itemId = Utils.TryParseInt(k);
                int itemCount = Utils.TryParseInt(v);

                // 设置数量
                if (index < m_lbItemCount.Length)
                {
                    m_lbItemCount[index].gameObject.SetActive(true);
                    m_lbItemCount[index].text = itemCount.ToString();
                }

                // 设置图
                if (index < m_spItemIcons.Length)
                {
                    m_spItemIcons[index].gameObject.SetActive(true);
                    Utils.SetIcon(m_spItemIcons[index], itemId, itemCount, -1);
                }

                index++;
            });
        }
    }

    private void OnBuy(object obj)
    {
        // A disabled slot shows the limit popup and returns without closing the owner. The other
        // two cases close it after starting or refusing the purchase.
        if(!m_bEnable)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("一天只能购买一次哦");
            return;
        }
        else if (m_Gt != null)
        {
            MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(m_Gt);
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("配置文件无效");
        }
        m_owner.OnClose(null);
    }
}
