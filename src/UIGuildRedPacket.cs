/*
 * Shows the guild red-packet pool, the player's red-packet standing and the member ranking, and
 * lets the player put in red-packet items. Opening the view reads the bag count of item 4701. It
 * then requests the red-packet info, and only inside that callback requests the ranking, so the
 * two server calls always run in that order. After a successful pour the whole view reloads with
 * isCache set to false.
 */
using System;
using UnityEngine;
using FrameWork;

public class UIGuildRedPacket : UIPopView
{
    [NguiBufField(0)]
    private Transform m_btnClose;
    [NguiBufField(1)]
    private UILabel m_labCurrentTotal;
    [NguiBufField(2)]
    private UILabel m_labCurrentScore;
    [NguiBufField(3)]
    private UILabel m_labCurrentRank;
    [NguiBufField(5)]
    private UILabel m_labPreviousAward;
    [NguiBufField(6)]
    private UILabel m_labPreviousName;
    [NguiBufField(7)]
    private Transform m_btnInjecte;
    [NguiBufField(8)]
    private UILabel m_labInjecte;
    [NguiBufField(9)]
    private UIScrollView m_scrollview;
    [NguiBufField(10)]
    private UIGrid m_grid;
    [NguiBufField(11)]
    private Transform m_tfPlayerCard;
    //UIGuildRedPackage_deBtn开启规则描述
    [NguiBufField(12)]
    private Transform m_tfRedPackageDesBtn;

    /// <summary>
    /// Ranking cards cloned from m_tfPlayerCard; they are cleared before each ranking request.
    /// </summary>
    private Utils.SimplePool<UIGuildRedPacketCard> m_pool;
    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        Utils.OnClick(m_btnClose, (go) =>
        {
            Utils.SetActive(this.transform, false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnInjecte, OnRedPacketPour, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_pool = new Utils.SimplePool<UIGuildRedPacketCard>(m_tfPlayerCard);
        Utils.OnClick(m_tfRedPackageDesBtn, go =>
        {
            Singleton<UIPopsMgr>.Instance().ShowRuleDescribe("TEXT_RULE_TITEL_02", "TEXT_RULE_CONTENT_02");
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        this.UpdateView();
    }

    /// <summary>
    /// isCache goes unchanged to both GetRedPacketInfo and GetRedPacketRanking.
    /// </summary>
    private void UpdateView(bool isCache = true)
    {
        int currentRedPacket = Singleton<Bag>.Instance().GetItemNum(4701);
        // With zero items the button shows a localized "none" text; otherwise the count is put
        // into the pour text.
        m_labInjecte.text = currentRedPacket == 0 ?
             Localization.Get("TEXT_GUILD_VALUE_REDPACKETNONE") :
             string.Format(Localization.Get("TEXT_GUILD_VALUE_REDPACKETPOUR"), currentRedPacket);
        Singleton<GuildMgr>.Instance().GetRedPacketInfo(res =>
        {
            // The current total and the cap for the guild's level are both multiplied by 1000
            // before FormartGoldNum, while previousAward below is formatted as it comes.
            m_labCurrentTotal.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_REDPACKETPOOL"),
                Utils.FormartGoldNum(res.currentTotal * 1000),
                Utils.FormartGoldNum(TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>.Dic[Singleton<GuildMgr>.Instance().SelfGuildInfo.Level, 1].RedPacketTopLimit * 1000));
            m_labCurrentScore.text = res.currentScore.ToString();
            // A rank of 0 means the player is unranked and shows the localized no-ranking text.
            m_labCurrentRank.text = res.currentRank == 0 ? Localization.Get("TEXT_GUILD_VALUE_NORANKING") : res.currentRank.ToString();
            m_labPreviousAward.text = Utils.FormartGoldNum(res.previousAward);
            // The ShowPresidentName server switch chooses between the real name and a localized
            // placeholder built from the uid.
            m_labPreviousName.text = Singleton<ServerSwitch>.Instance().ShowPresidentName ? res.previousName : Localization.Get("TEXT_PLAYERNICKNAME", res.uid);

            // Cards are cleared before the ranking request is sent, so the list is empty until
            // that callback fills it again.
            m_pool.DestoryAll();
            Singleton<GuildMgr>.Instance().GetRedPacketRanking(list =>
            {
                foreach (GuildMember g in list)
                {
                    // Each card's number is its 1-based position in the returned list.
                    int index = list.IndexOf(g) + 1;
                    UIGuildRedPacketCard card = m_pool.Create(index, m_grid.transform, Vector3.zero, index.ToString());
                    card.InitView(index, g);
                }
                m_grid.Reposition();
                m_scrollview.ResetPosition();
            }, isCache);
        }, isCache);
    }

    /// <summary>
    /// The bag count is read again at click time instead of reusing the label text, so the zero
    /// check uses the current inventory.
    /// </summary>
    private void OnRedPacketPour(GameObject go)
    {
        int currentRedPacket = Singleton<Bag>.Instance().GetItemNum(4701);
        if (currentRedPacket == 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_REDPACKET_01");
            return;
        }
        // Only a confirmed pour reaches GuildMgr, and its completion reloads both info and ranking
        // with isCache set to false.
        Singleton<UIPopsMgr>.Instance().CreateAskPop("TIPS_GUILD_REDPACKETPOUR", () => { Singleton<GuildMgr>.Instance().RedPacketPour(() => { UpdateView(false); }); }, null);
    }
}
