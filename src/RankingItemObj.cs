/*
 * Fills one row of a leaderboard list with a player's rank, avatar, VIP text, name, achievement
 * title and ranked value. Awake caches the child widgets by fixed child paths, OnEnable resets
 * their drawing depths, and SetItemInfo writes the data. The short SetItemInfo overload takes a
 * zero-based list index and a RankItem, then forwards to the long overload with the index turned
 * into a one-based rank. Each call changes only what its branches touch, so anything a branch
 * skips keeps the value from an earlier call.
 */
using UnityEngine;

public class RankingItemObj : MonoBehaviour
{
    private UISprite m_rankImage;//排名图标
    private UILabel m_rankNum;//排名数字
    private UISprite m_iconImage;//玩家头像
    private UILabel m_vip;//玩家vip
    private UILabel m_name;//玩家昵称
    private UILabel m_title;//称号
    private UILabel m_itemNum;//道具/积分/勋章/经验 数值
    private UISprite m_itemImage;//道具/勋章图片
    private UISprite m_achieveIcon;//玩家成就头像
    private UILabel m_NoRank;//排名50名之外的显示标识
    private UISprite m_selfBg;
    private UISprite m_selfIcon;

    private UISprite m_AchievePicture;//头框

    private UILabel m_noAchieve;

    /// <summary>
    /// Every path below must exist and carry the named component; a missing child makes Find return
    /// null, and the GetComponent call then throws. The achievement face icon is nested under the
    /// avatar.
    /// </summary>
    void Awake()
    {
        m_rankImage = transform.Find("RankImage").GetComponent<UISprite>();
        m_rankNum = transform.Find("RankNum").GetComponent<UILabel>();
        m_iconImage = transform.Find("IconImage").GetComponent<UISprite>();
        m_achieveIcon = transform.Find("IconImage/AchieveIcon").GetComponent<UISprite>();
        m_vip = transform.Find("VIP").GetComponent<UILabel>();
        m_name = transform.Find("Name").GetComponent<UILabel>();
        m_title = transform.Find("Title").GetComponent<UILabel>();
        m_itemNum = transform.Find("ItemNum").GetComponent<UILabel>();
        m_itemImage = transform.Find("ItemImage").GetComponent<UISprite>();
        m_NoRank = transform.Find("NoRank").GetComponent<UILabel>();
        m_selfBg = transform.Find("Bg").GetComponent<UISprite>();
        m_selfIcon = transform.Find("SelfIcon").GetComponent<UISprite>();

        m_AchievePicture = transform.Find("AchievePicture").GetComponent<UISprite>();

        m_noAchieve = transform.Find("noAchieveIcon").GetComponent<UILabel>();
    }

    /// <summary>
    /// Runs each time the row becomes active: the rank number at depth 11 draws above the text
    /// labels at 10, which draw above the icons at 2.
    /// </summary>
    void OnEnable()
    {
        m_rankImage.GetComponent<UIWidget>().depth = 2;
        m_rankNum.GetComponent<UIWidget>().depth = 11;
        m_iconImage.GetComponent<UIWidget>().depth = 2;
        m_vip.GetComponent<UIWidget>().depth = 10;
        m_name.GetComponent<UIWidget>().depth = 10;
        m_title.GetComponent<UIWidget>().depth = 10;
        m_itemNum.GetComponent<UIWidget>().depth = 10;
        m_itemImage.GetComponent<UIWidget>().depth = 2;
    }

    /// <summary>
    /// 设置需要显示的Item的详细信息
    /// </summary>
    /// <param name="rankN">数据位置</param>
    /// <param name="rankData">数据内容</param>
    /// <param name="type">排行榜类型</param>
    /// <param name="isSelf">是否是自己</param>
    public void SetItemInfo(int rankN, RankItem rankData, int type, bool isSelf = false)
    {
        // rankN is a zero-based position, so list index 0 becomes rank 1. The UID, icon, VIP,
        // name, title and value are taken straight from the RankItem.
        SetItemInfo(rankData.UID, rankN + 1, rankData.Icon, rankData.Vip, rankData.Name, rankData.Title, rankData.ItemNum, type, isSelf);
    }

    /// <summary>
    /// 设置需要显示的Item的详细信息
    /// </summary>
    /// <param name="rankNum">排名</param>
    /// <param name="faceID">玩家面部ID</param>
    /// <param name="vip">玩家vip等级</param>
    /// <param name="name">玩家昵称</param>
    /// <param name="title">称号</param>
    /// <param name="itemNum">道具/积分/勋章/经验 数值</param>
    /// <param name="rankType">排行榜类型</param>
    /// <param name="isSelf">是否是自己</param>
    public void SetItemInfo(int uid, int rankNum, int faceID, int vip, string name, int title, long itemNum, int rankType, bool isSelf = false)
    {
        // Only decides whether the small icon next to the value shows. The medal board shows the
        // XunZhang sprite, boards 1 and 4 and unknown types hide it, and board 3 leaves it as a
        // previous call set it.
        switch (rankType)
        {
            case (int)EN_RANKLSITTYPE.RANKBUTTON1://充值
                Utils.SetActive<UISprite>(m_itemImage, false);
                //itemnum是充值金额
                break;
            case (int)EN_RANKLSITTYPE.RANKBUTTON2://勋章
                Utils.SetActive<UISprite>(m_itemImage, true);
                m_itemImage.spriteName = "XunZhang";
                break;
            case (int)EN_RANKLSITTYPE.RANKBUTTON3://金币
                break;
            case (int)EN_RANKLSITTYPE.RANKBUTTON4://等级
                Utils.SetActive<UISprite>(m_itemImage, false);
                break;
            default:
                Utils.SetActive<UISprite>(m_itemImage, false);
                break;
        }

        // Ranks below 0 or above 50 blank the number and show the out-of-list marker instead; for
        // example, rank 51 shows the marker and rank 7 shows "7".
        if (rankNum < 0 || rankNum > 50)
        {
            m_rankNum.text = string.Empty;
            Utils.SetActive<UILabel>(m_NoRank, true);
        }
        else
        {
            m_rankNum.text = rankNum.ToString();
            Utils.SetActive<UILabel>(m_NoRank, false);
        }

        // Only ranks 1 to 3 get a place sprite behind the number. Every other rank hides the rank
        // image but leaves the number label's active state alone.
        if (rankNum >= 1 && rankNum <= 3)
        {
            m_rankImage.gameObject.SetActive(true);
            m_rankNum.gameObject.SetActive(true);
            if (rankNum == 1)
            {
                m_rankImage.spriteName = "PHB_Zi1";
            }
            else if (rankNum == 2)
            {
                m_rankImage.spriteName = "PHB_Zi2";
            }
            else if (rankNum == 3)
            {
                m_rankImage.spriteName = "PHB_Zi3";
            }
        }
        else
        {
            m_rankImage.gameObject.SetActive(false);
        }
        Utils.SetActive<UISprite>(m_selfBg, isSelf);
        Utils.SetActive<UISprite>(m_selfIcon, isSelf);
        // The avatar sprite name comes from Utils.GetFaceId, and the VIP level is formatted into a
        // localized template.
        m_iconImage.spriteName = Utils.GetFaceId(faceID);
        m_vip.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_10"), vip);
        // When Utils.CheckTextVip is false, the real nickname is replaced by a localized
        // placeholder built from the uid.
        if (Utils.CheckTextVip())
        {
            m_name.text = name;
        }
        else
        {
            m_name.text = Localization.Get("TEXT_PLAYERNICKNAME", uid);
        }
        // The default title is the localization key string itself, and it is written to the label
        // as is when no achievement template matches.
        string tit = "TEXT_RANK_NO_TITLE";
        // A null template means the title id has no achievement, so the face icon and frame are
        // hidden and the no-achievement label is shown.
        var achieveTemplate = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[title];
        if (achieveTemplate == null)
        {
            Utils.SetActive<UISprite>(m_achieveIcon, false);
            Utils.SetActive<UILabel>(m_noAchieve, true);
            Utils.SetActive<UISprite>(m_AchievePicture, false);
        }
        else
        {
            Utils.SetActive<UISprite>(m_achieveIcon, true);
            Utils.SetActive<UISprite>(m_AchievePicture, true);
            tit = achieveTemplate.Name;
            m_achieveIcon.spriteName = achieveTemplate.FaceIcon;
            m_AchievePicture.spriteName = achieveTemplate.iconName;
        }
        m_title.text = tit;
        // The value is first written in shortened form by Utils.NumberNormalize. Rank type 4 then
        // overwrites it with the raw number, so an itemNum of 35 shows as "Lv.35".
        m_itemNum.text = Utils.NumberNormalize(itemNum);

        if (rankType == 4)
        {
            m_itemNum.text = string.Format("Lv.{0}", itemNum);

        }

    }
}
