/*
 * Fills one top-three row from a RankItem: face icon, VIP text and formatted value. The name is
 * either the real name or a UID-based text, chosen by Utils.CheckTextVip. The title comes from the
 * achievement template, and the jackpot share from the CaiJin template of the given type.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 排行榜奢华三甲：前三名的头像、称号、昵称、数值和彩金
/// </summary>
public class UIRankTitleItem : MonoBehaviour
{
    private UISprite m_iconImage;//玩家头像
    private UISprite m_achievePicture;//头框
    private UILabel m_title;//称号
    private UILabel m_name;//玩家昵称
    private UILabel m_vip;//玩家vip
    private UILabel m_itemNum;//数值
    private UILabel m_caiJinAward;//彩金

    void Awake()
    {
        m_iconImage = transform.Find("IconImage").GetComponent<UISprite>();
        m_achievePicture = transform.Find("AchievePicture").GetComponent<UISprite>();
        m_title = transform.Find("Title").GetComponent<UILabel>();
        m_name = transform.Find("Name").GetComponent<UILabel>();
        m_vip = transform.Find("VIP").GetComponent<UILabel>();
        m_itemNum = transform.Find("ItemNum").GetComponent<UILabel>();
        m_caiJinAward = transform.Find("CaiJinAward").GetComponent<UILabel>();
    }

    public void CheckActive(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>
    /// 第 index+1 名
    /// </summary>
    public void Init(int index, RankItem rankData, int type, ulong awardPoolValue)
    {
        m_iconImage.spriteName = Utils.GetFaceId(rankData.Icon);
        m_vip.text = Localization.Get("TEXT_CHARGESUCCESS_10", rankData.Vip);
        m_name.text = Utils.CheckTextVip() ? rankData.Name : Localization.Get("TEXT_PLAYERNICKNAME", rankData.UID);
        m_itemNum.text = Utils.NumberNormalize(rankData.ItemNum);

        // When the lookup yields null, the frame is hidden and the no-title text is shown instead
        // of a name.
        AchieveTemplate achieveTemplate = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[rankData.Title];
        Utils.SetActive(m_achievePicture, achieveTemplate != null);
        m_title.text = achieveTemplate == null ? Localization.Get("TEXT_RANK_NO_TITLE") : achieveTemplate.Name;
        if (achieveTemplate != null)
            m_achievePicture.spriteName = achieveTemplate.iconName;

        CaiJinTemplate cjd = TemplateMgr<CaiJinTemplateMgr, CaiJinTemplate>.Dic[type];
        // The key repeats the rank on both sides: index 0 gives "1-1" and index 2 gives "3-3".
        string rateKey = string.Format("{0}-{0}", index + 1);
        // The award is the pool times this rank's rate, floored: a pool of 1000000 at rate 0.05
        // gives 50000. With no template, or no key for this rank, the row shows --.
        m_caiJinAward.text = (cjd == null || !cjd.AwardRate.ContainsKey(rateKey)) ? "--" : Utils.NumberNormalize(Mathf.FloorToInt(awardPoolValue * cjd.AwardRate[rateKey]));
    }
}
