/*
 * Fills one row of the score ranking from a RankListItem: fishing area, rank text and rank icon,
 * avatar, VIP level, nickname, today's and total score, and the award amount and icon. Binding
 * always hides the not-ranked text and re-shows the VIP and nickname labels, so a row always
 * displays as a ranked player after Init.
 */
using UnityEngine;

public class UIActiveFishScoreRank0Item : MonoBehaviour
{
    [SerializeField]
    private UILabel m_labFishArea;  //渔场类型
    [SerializeField]
    private UILabel m_labRank;//排行
    [SerializeField]
    private UISprite m_spRankIcon;//排名图标
    [SerializeField]
    private UISprite m_spPlayerIocn;//玩家头像
    [SerializeField]
    private UILabel m_labVip;//VIP等级
    [SerializeField]
    private UILabel m_labAchieve;//玩家昵称
    [SerializeField]
    private UILabel m_labScoreToday;//今日积分
    [SerializeField]
    private UILabel m_labScoreTotal;//总积分
    [SerializeField]
    private UILabel m_labAward;//奖励石头
    [SerializeField]
    private UISprite m_spAward;//Icon
    [SerializeField]
    private Transform m_trSamplePlayer;//未上榜文本

    public void Init(ActiveInfo1029.RankListItem item)
    {
        m_labFishArea.text = item.groundID;
        m_labRank.text = item.rank.ToString();
        // The icon name is built from the rank number, e.g. rank 2 gives "PHB_Zi2"; a matching
        // sprite must exist for each rank shown.
        m_spRankIcon.spriteName = "PHB_Zi" + item.rank;
        Utils.SetActive(m_trSamplePlayer, false);

        // The avatar sprite name is "TouXiang_" followed by the face id.
        m_spPlayerIocn.spriteName = "TouXiang_" + item.faceID;
        Utils.SetActive(m_labVip.transform, true);
        m_labVip.text = Localization.Get("TEXT_ACTIVEMYSTERY_TIP7") + item.vip.ToString();
        Utils.SetActive(m_labAchieve.transform, true);

        m_labAchieve.text = item.nickName.ToString();
        m_labScoreToday.text = Localization.Get("TEXT_ACTIEVEFISHSCORE_TIP0") + item.dailyScore;
        m_labScoreTotal.text = Localization.Get("TEXT_ACTIEVEFISHSCORE_TIP1") + item.totalScore;
        // The award amount is formatted by FormartGoldNum, and the icon comes from the same award
        // item.
        m_labAward.text = Utils.FormartGoldNum(item.award.Num);
        Utils.SetIcon(m_spAward, item.award);
    }
}
