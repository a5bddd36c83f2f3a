/*
 * Draws one row of a fish king ranking with the order number (or a localized not-listed text),
 * avatar and frame, VIP level, name, score and the award for that rank. NguiBuf fills the tagged
 * fields by their index at the start of every InitView call, before any of them is used. An award
 * with template 1001 goes to the gold label, 2001 to the diamond label, and any other ID to an
 * item icon with a count. A missing or zero award hides all three.
 */
using FrameWork;
using UnityEngine;

public class UIFishKingRankItem : MonoBehaviour
{
    [NguiBufField(0)]
    private UILabel m_labOrder;
    [NguiBufField(1)]
    private UILabel m_labOrderSp;
    [NguiBufField(2)]
    private UISprite m_spOrder;
    [NguiBufField(3)]
    private UISprite m_spHeadPortait;
    [NguiBufField(4)]
    private UISprite m_spHeadFrame;
    [NguiBufField(5)]
    private UILabel m_labVipLevel;
    [NguiBufField(6)]
    private UILabel m_labName;
    [NguiBufField(7)]
    private UILabel m_labScore;
    [NguiBufField(8)]
    private UILabel m_labGold;
    [NguiBufField(9)]
    private UILabel m_labRate;
    [NguiBufField(10)]
    private UISprite m_spProp;
    [NguiBufField(11)]
    private UILabel m_labNum;
    [NguiBufField(12)]
    private UILabel m_labDiamond;
    public void InitView(RankItem item, int index, bool isGoldRank)
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        // An index below 1 means the player is not ranked. Ranks 1 to 3 use the second label plus
        // a PHB_Zi sprite; for example, index 2 shows m_labOrderSp and sprite PHB_Zi2. Index 0 and
        // indexes of 4 and above use the plain label.
        m_labOrder.text = index < 1 ? Localization.Get("Not_on_the_list") : index.ToString();
        m_labOrderSp.text = m_labOrder.text;
        Utils.SetActive(m_labOrder, index < 1 || index > 3);
        Utils.SetActive(m_labOrderSp, index > 0 && index < 4);
        if (index > 0 && index < 4)
        {
            m_spOrder.spriteName = string.Format("PHB_Zi{0}", index);
        }
        m_spHeadPortait.spriteName = Utils.GetFaceId(item.Icon);
        m_spHeadFrame.spriteName = Utils.GetHeadFrame(item.Title);
        m_labVipLevel.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_10"), item.Vip);
        // Utils.CheckTextVip decides between the real name and a localized nickname built from the
        // UID.
        if (Utils.CheckTextVip())
        {
            m_labName.text = item.Name;
        }
        else
        {
            m_labName.text = Localization.Get("TEXT_PLAYERNICKNAME", item.UID);
        }

        m_labScore.text = Utils.NumberNormalize(item.ItemNum);
        // The rate label is visible only on the gold ranking; on other rankings its text is left
        // as it was.
        Utils.SetActive(m_labRate.transform, isGoldRank);
        if (item.Award != null && item.Award.Num > 0)
        {
            Utils.SetActive(m_labGold.transform, item.Award.ItemTemplateId == 1001);
            Utils.SetActive(m_labDiamond.transform, item.Award.ItemTemplateId == 2001);
            Utils.SetActive(m_spProp.transform, item.Award.ItemTemplateId != 1001 && item.Award.ItemTemplateId != 2001);
            if (isGoldRank)
            {
                var template = CaiJinTemplateMgr.Dic[1009];
                // Only ranks 1 to 3 get a rate, read from keys "1-1", "2-2" and "3-3" and scaled
                // by 100, so 0.25 shows as "25%". Ranks 4 to 10 and index 0 keep val at 0 and get
                // an empty label.
                if (template != null && index < 11)
                {
                    var val = 0f;
                    if (index == 1)
                    {
                        val = template.AwardRate["1-1"] * 100;
                    }
                    else if (index == 2)
                    {
                        val = template.AwardRate["2-2"] * 100;
                    }
                    else if (index == 3)
                    {
                        val = template.AwardRate["3-3"] * 100;
                    }

                    m_labRate.text = val == 0 ? string.Empty : string.Format("{0}%", val);
                }
                else
                {
                    m_labRate.text = string.Empty;
                }
            }

            switch (item.Award.ItemTemplateId)
            {
                case 1001:
                    m_labGold.text = item.Award.Num <= 0 ? "-" : Utils.FormartGoldNum(item.Award.Num);
                    break;
                case 2001:
                    m_labDiamond.text = item.Award.Num <= 0 ? "-" : item.Award.Num.ToString();
                    break;
                default:
                    var t = ItemTemplateMgr.Dic[item.Award.ItemTemplateId];
                    if (t != null)
                    {
                        m_spProp.spriteName = t.Icon;
                    }

                    // The sprite is resized to 60 by 60 after its name changes.
                    Utils.ResizeSprit(m_spProp, 60, 60);
                    m_labNum.text = item.Award.Num.ToString();
                    break;
            }
        }
        else
        {
            Utils.SetActive(m_labGold.transform, false);
            Utils.SetActive(m_spProp.transform, false);
            Utils.SetActive(m_labDiamond.transform, false);
        }
    }
}
