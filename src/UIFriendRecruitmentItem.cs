/*
 * Fills one purchase-record row from the item template: icon, a name whose format depends on
 * TemplateId, cost and time.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UIRecardItem : MonoBehaviour 
{
    [NguiBufField(0)]
    UISprite m_spIcon;
    [NguiBufField(1)]
    UILabel m_labTime;
    [NguiBufField(2)]
    UILabel m_labName;
    [NguiBufField(3)]
    UILabel m_labNum;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    /// <summary>
    /// If the template is missing, the method returns before touching any label.
    /// </summary>
    public void InitData(FriendsRecruitmentData.Recard data) 
    {
        ItemTemplate item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[data.itemId];
        if(item == null) return;
        // TemplateId 100 shows amount, unit, item name and a localized suffix chosen by exchange
        // type. For example, itemNum 50 with HFQuan gives "50元" + name + the TEXT_EXCHANGE_HFQUAN
        // text.
        if (item.TemplateId == 100)
        {
            string temp = data.excType == ExchangeType.HFQuan ? "TEXT_EXCHANGE_HFQUAN" : "TEXT_EXCHANGE_CARD";
            m_labName.text = string.Format("{0}元{1}{2}", data.itemNum, item.Name, Localization.Get(temp));
        }
        else if(item.TemplateId == 1001)
        {
            m_labName.text = Utils.FormartGoldNum(data.itemNum) + item.Name;
        }
        else 
        {
            m_labName.text = item.Name;
        }
        m_labNum.text = data.costNum.ToString();
        m_labTime.text = data.time;
        m_spIcon.spriteName = item.Icon;
    }
}
