/*
 * Edits the player's guild settings: badge, member level and VIP requirements, and the
 * declaration. The edits go into a separate GuildInfo copy, m_infoModify, and
 * GuildMgr.UpdateGuildInfo receives that copy only on confirm. The copy is rebuilt from
 * SelfGuildInfo each time the view is enabled and whenever UINotify_Update_GuildSelfInfo arrives,
 * so unsent edits are thrown away at those times. Renaming does not use the copy; it posts a
 * notification instead.
 */
using UnityEngine;
using FrameWork;

public class UIGuildSetting : UIPopView
{
    [NguiBufField(0)]
    private Transform m_tfClose;
    [NguiBufField(1)]
    private UISprite m_spBadge;
    [NguiBufField(2)]
    private Transform m_tfBadgeChange;
    [NguiBufField(3)]
    private UILabel m_labName;
    [NguiBufField(4)]
    private Transform m_tfNameChange;
    [NguiBufField(5)]
    private UILabel m_labLevel;
    [NguiBufField(6)]
    private Transform m_tfLevelReduce;
    [NguiBufField(7)]
    private Transform m_tfLevelAdd;
    [NguiBufField(8)]
    private UILabel m_labVip;
    [NguiBufField(9)]
    private Transform m_tfVipReduce;
    [NguiBufField(10)]
    private Transform m_tfVipAdd;
    [NguiBufField(11)]
    private UIInput m_inputDeclaration;
    [NguiBufField(12)]
    private Transform m_tfConfirm;

    /// <summary>
    /// Working copy with only ID, BadgeID, both limits and, at confirm, Declaration set. Name and
    /// other fields stay at their GuildInfo defaults.
    /// </summary>
    private GuildInfo m_infoModify;

    protected override void OnEnable()
    {
        base.OnEnable();
        InitView();
    }

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        Utils.OnClick(m_tfClose, (go) =>
        {
            base.gameObject.SetActive(false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfBadgeChange, (go) =>
        {
            // The badge picker opens with the copy's current badge and reports the choice back
            // through OnBadgeChange.
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIGUILDBADGE).GetComponent<UIGuildBadge>().InitView(m_infoModify.BadgeID, OnBadgeChange);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfNameChange, (go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_GuildModifyName, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfLevelReduce, (go) =>
        {
            // The pre-decrement changes the copy before OnLevelChange clamps it. At 40, pressing
            // add gives 41, which is then reset to 40.
            OnLevelChange(--m_infoModify.MemberLevelLimit);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfLevelAdd, (go) =>
        {
            OnLevelChange(++m_infoModify.MemberLevelLimit);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfVipReduce, (go) =>
        {
            OnVipChange(--m_infoModify.MemberVipLimit);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfVipAdd, (go) =>
        {
            OnVipChange(++m_infoModify.MemberVipLimit);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfConfirm, OnConfirm, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildSelfInfo, this, UpdataUIGuildSetting);
    }
    void UpdataUIGuildSetting(object obj = null)
    {
        InitView();
    }
    /// <summary>
    /// Public and also run on every guild self-info update, so an open dialog always shows the
    /// latest saved values and loses any pending edits.
    /// </summary>
    public void InitView()
    {
        GuildInfo info = Singleton<GuildMgr>.Instance().SelfGuildInfo;
        m_infoModify = new GuildInfo();
        m_infoModify.ID = info.ID;
        m_infoModify.BadgeID = info.BadgeID;
        m_infoModify.MemberLevelLimit = info.MemberLevelLimit;
        m_infoModify.MemberVipLimit = info.MemberVipLimit;
        m_spBadge.spriteName = info.BadgeName;
        m_labName.text = info.Name;
        m_inputDeclaration.value = info.Declaration;
        // Routing the saved limits through the clamp functions also pulls an out-of-range stored
        // value into range in the copy.
        OnLevelChange(m_infoModify.MemberLevelLimit);
        OnVipChange(m_infoModify.MemberVipLimit);
    }

    /// <summary>
    /// The sprite is taken from the badge template, not from BadgeName, because the copy has no
    /// name for a newly picked badge.
    /// </summary>
    private void OnBadgeChange(int id)
    {
        if (id != m_infoModify.BadgeID)
        {
            m_infoModify.BadgeID = id;
            m_spBadge.spriteName = TemplateMgr<GuildBadgeTemplateMgr, GuildBadgeTemplate>.Dic[id].SpriteName;
        }
    }

    /// <summary>
    /// Keeps MemberLevelLimit between GuildConfig.ShowCondition.Level and 40. The value is always
    /// written by the caller first, and these checks only overwrite it when it falls outside the
    /// range.
    /// </summary>
    private void OnLevelChange(int value)
    {
        if (value > 40)
            m_infoModify.MemberLevelLimit = 40;
        if (value < GuildConfig.ShowCondition.Level)
            m_infoModify.MemberLevelLimit = GuildConfig.ShowCondition.Level;
        m_labLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERLEVEL"), m_infoModify.MemberLevelLimit);
    }

    /// <summary>
    /// Same clamp for the VIP requirement, with a range from ShowCondition.VipLevel to 12.
    /// </summary>
    private void OnVipChange(int value)
    {
        if (value > 12)
            m_infoModify.MemberVipLimit = 12;
        if (value < GuildConfig.ShowCondition.VipLevel)
            m_infoModify.MemberVipLimit = GuildConfig.ShowCondition.VipLevel;
        m_labVip.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERVIP"), m_infoModify.MemberVipLimit);
    }
    
    /// <summary>
    /// The declaration is read only at confirm time. If SensitiveWordMgr.CheckString returns true,
    /// a warning pop appears and nothing is sent.
    /// </summary>
    private void OnConfirm(GameObject go)
    {
        m_infoModify.Declaration = m_inputDeclaration.value;
        if (Singleton<SensitiveWordMgr>.Instance().CheckString(m_infoModify.Declaration))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_KEYWORDS");
            return;
        }
        Singleton<GuildMgr>.Instance().UpdateGuildInfo(m_infoModify);
    }
}
