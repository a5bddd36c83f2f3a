/*
 * Shows the guild's current level, member cap and experience progress, plus the next level's cap
 * and the item cost to reach it. Levels and costs come from GuildLevelTemplateMgr. The highest
 * level is taken to be the number of templates, and at that level the view shows the full-scale
 * state. The upgrade request passes three checks (max level, enough experience, item cost) and a
 * confirmation. The view redraws when the self-info notification registered in Awake arrives.
 */
using UnityEngine;
using FrameWork;

public class UIGuildUpgrade : UIPopView
{
    [NguiBufField(0)]
    private Transform m_close;
    [NguiBufField(1)]
    private UILabel m_labLevelCurrent;
    [NguiBufField(2)]
    private UILabel m_labLimitCurrent;
    [NguiBufField(3)]
    private UILabel m_labLevelNext;
    [NguiBufField(4)]
    private UILabel m_labLimitNext;
    [NguiBufField(5)]
    private UIProgressBar m_progress;
    [NguiBufField(6)]
    private UILabel m_percent;
    [NguiBufField(7)]
    private UISprite m_spCost;
    [NguiBufField(8)]
    private UILabel m_labCost;
    [NguiBufField(9)]
    private Transform m_confirm;
    [NguiBufField(10)]
    private Transform m_tfNext;
    [NguiBufField(11)]
    private Transform m_tfFullScale;

    /// <summary>
    /// m_level, the experience values and m_cost are cached by UpdateView for OnConfirm, so
    /// OnConfirm checks the values last shown.
    /// </summary>
    private int m_level;
    private int m_levelMax;
    private ulong m_expCurrent;
    private ulong m_expPrevious;
    private ulong m_expUpdate;
    private Item m_cost;
    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        Utils.OnClick(m_close, (go) =>
           {
               Utils.SetActive(this.transform, false);
           }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_confirm, OnConfirm, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildSelfInfo, this, UpdateView);
        // Read once in Awake; the level templates must be loaded before this popup is first
        // created.
        m_levelMax = TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>.Dic.Count;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        this.UpdateView();
    }

    private void UpdateView(object obj = null)
    {
        m_level = Singleton<GuildMgr>.Instance().SelfGuildInfo.Level;
        m_labLevelCurrent.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_LEVEL"), m_level);
        m_labLimitCurrent.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_MEMBERTOPLIMIT"), TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>.Dic[m_level].MemberTopLimit);
        m_expCurrent = Singleton<GuildMgr>.Instance().SelfGuildInfo.Experience;
        // At max level the target is the current level's own experience, so there is never a
        // lookup of a level past the last.
        m_expUpdate = TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>.Dic[m_level == m_levelMax ? m_level : m_level + 1].Experience;
        m_percent.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_UPGRADEPERCENT"), m_expCurrent, m_expUpdate);
        m_expPrevious = TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>.Dic[m_level].Experience;
        // The bar fills between the current level's threshold and the next one. For example, with
        // thresholds 1000 and 3000 and 2000 experience, the bar is at 0.5.
        if (m_expCurrent > m_expUpdate)
            m_progress.value = 1;
        else
            m_progress.value = Mathf.Clamp(1.0f * (m_expCurrent - m_expPrevious) / (m_expUpdate - m_expPrevious), 0, 1);
        Utils.SetActive(m_tfNext, m_level != m_levelMax);
        Utils.SetActive(m_tfFullScale, m_level == m_levelMax);
        if (m_level != m_levelMax)
        {
            m_labLevelNext.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_LEVEL"), m_level + 1);
            m_labLimitNext.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_MEMBERTOPLIMIT"), TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>.Dic[m_level + 1].MemberTopLimit);
            // m_cost is only set below max level; OnConfirm returns at max before it reads it.
            m_cost = TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>.Dic[m_level + 1].CostItem;
            m_spCost.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_cost.ItemTemplateId].Icon;
            m_labCost.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_UPGRADE"), m_cost.Num.ToString());
        }
        else
        {
            // At max level the cost icon is still shown, taken from the current level's cost item,
            // with the "full" text.
            m_spCost.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>.Dic[m_level].CostItem.ItemTemplateId].Icon;
            m_labCost.text = Localization.Get("TEXT_GUILD_VALUE_UPGRADEFULL");
        }
    }
    private void OnConfirm(GameObject go)
    {
        if (m_level == m_levelMax)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_UPGRADE_FULLSCALE");
            return;
        }
        // Experience is checked before items, so a guild short on both gets the experience
        // message.
        if (m_expCurrent < m_expUpdate)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_UPGRADE_NOENOUGH");
            return;
        }
        if (!Utils.CheckCostItem(m_cost.ItemTemplateId, m_cost.Num))
            return;
        Singleton<UIPopsMgr>.Instance().CreateAskPop(string.Format("TIPS_GUILD_UPGRADE"), () =>
        {
            Singleton<GuildMgr>.Instance().UpgradeGuild();
        }, null);
    }
}
