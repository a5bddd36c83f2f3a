/*
 * Form for founding a guild, with a name, a badge, minimum level and VIP limits for members, and
 * the cost shown. InitView starts a fresh GuildInfo that every control edits in place. The badge
 * button opens the badge popup with OnBadgeChange as its callback. The raise and lower buttons
 * change a limit first, then let OnLevelChange or OnVipChange pull it back into range and refresh
 * the label. Confirm validates the name step by step and, after a confirmation dialog, passes the
 * info to GuildMgr.CreateMine.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// UI界面鸭
///
/// </summary>
public class UIGuildCreate : MonoBehaviour 
{
    [NguiBufField(0)] Transform m_tfConfirm;
    [NguiBufField(1)] UISprite m_tfBadgeIcon;
    [NguiBufField(2)] Transform m_tfBadgeChange;

    [NguiBufField(3)] UIInput m_inputName;
    [NguiBufField(4)] UILabel m_labLevel;
    [NguiBufField(5)] Transform m_tfLevelLowers;
    [NguiBufField(6)] Transform m_tfLevelRaise;
    [NguiBufField(7)] UILabel m_labVip;
    [NguiBufField(8)] Transform m_tfVipLowers;
    [NguiBufField(9)] Transform m_tfVipLRaise;

    [NguiBufField(10)] UISprite m_spCost;
    [NguiBufField(11)] UILabel m_labCost;

    GuildInfo m_info;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // 给界面上按钮绑定对应的执行函数
        Utils.OnClick(m_tfBadgeChange,
            delegate {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIGUILDBADGE).GetComponent<UIGuildBadge>()
                .InitView(m_info.BadgeID, OnBadgeChange);
            });

        // Example: at a level limit of 40, raise makes it 41 and OnLevelChange sets it back to 40.
        // Lowering below the show-condition level is undone the same way.
        Utils.OnClick(m_tfLevelLowers, delegate { OnLevelChange(--m_info.MemberLevelLimit); });
        Utils.OnClick(m_tfLevelRaise, delegate { OnLevelChange(++m_info.MemberLevelLimit); });
        Utils.OnClick(m_tfVipLowers, delegate { OnVipChange(--m_info.MemberVipLimit); });
        Utils.OnClick(m_tfVipLRaise, delegate { OnVipChange(++m_info.MemberVipLimit); });

        Utils.OnClick(m_tfConfirm, OnConfirm);
    }

    /// <summary>
    /// 初始化界面，准备创建公会
    /// </summary>
    public void InitView()
    {
        // 创建联盟信息
        m_info = new GuildInfo();

        m_info.BadgeID = 1;
        // Limits start at the lowest values that OnLevelChange and OnVipChange allow.
        m_info.MemberLevelLimit = GuildConfig.ShowCondition.Level;
        m_info.MemberVipLimit = GuildConfig.ShowCondition.VipLevel;
        m_tfBadgeIcon.spriteName = TemplateMgr<GuildBadgeTemplateMgr , GuildBadgeTemplate>.Dic[1].SpriteName;

        OnLevelChange(m_info.MemberLevelLimit);
        OnVipChange(m_info.MemberVipLimit);

        m_spCost.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[GuildConfig.CreateCost.ItemTemplateId].Icon;

        m_inputName.value = string.Empty;

        m_labCost.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_CREATE"), GuildConfig.CreateCost.Num);
    }

    private void OnBadgeChange(int id)
    {
        m_tfBadgeIcon.spriteName = TemplateMgr<GuildBadgeTemplateMgr, GuildBadgeTemplate>.Dic[id].SpriteName;
        m_info.BadgeID = id;
    }

    private void OnLevelChange(int value)
    {
        // The caller has already changed the field, so only out-of-range values are written back.
        // The range is the show-condition level up to 40.
        if (value > 40) m_info.MemberLevelLimit = 40;
        if (value < GuildConfig.ShowCondition.Level) m_info.MemberLevelLimit = GuildConfig.ShowCondition.Level;
        m_labLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERLEVEL"), m_info.MemberLevelLimit);
    }

    private void OnVipChange(int value)
    {
        // The VIP limit range is the show-condition VIP level up to 12.
        if (value > 12) m_info.MemberVipLimit = 12;
        if (value < GuildConfig.ShowCondition.VipLevel) m_info.MemberVipLimit = GuildConfig.ShowCondition.VipLevel;
        m_labVip.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERVIP"), m_info.MemberVipLimit);
    }

    private void OnConfirm(GameObject go)
    {
        // 判断联盟的信息是否正常
        m_info.Name = m_inputName.value;
        // The empty case is checked before the short case, so each gets its own popup. Valid names
        // have 2 to 6 characters.
        var length = m_info.Name.Length;

        // 名称为空
        if (length == 0)
        {
            UIPopsMgr.Instance().CreateNormalPop("POPS_GUILD_CREATE_01");
            return;
        }

        // 名称太短
        if (length < 2)
        {
            UIPopsMgr.Instance().CreateNormalPop("POPS_GUILD_CREATE_02");
            return;
        }

        // 名称太长
        if (length > 6)
        {
            UIPopsMgr.Instance().CreateNormalPop("POPS_GUILD_CREATE_03");
            return;
        }

        // 匹配敏感词
        if (SensitiveWordMgr.Instance().CheckString(m_info.Name))
        {
            UIPopsMgr.Instance().CreateNormalPop("TEXT_KEYWORDS");
            // A name with a sensitive word is cleared from both the info and the input field.
            m_info.Name=string.Empty;
            m_inputName.value=string.Empty;
            return;
        }

        // final check
        if (!GuildMgr.Instance().CheckCreateCondition()) return;

        // 创建联盟
        UIPopsMgr.Instance().CreateAskPop("TIPS_GUILD_CREATE", delegate {
            // Creation is sent only after the player confirms. CheckCreateCondition has already
            // run before the dialog opens.
            GuildMgr.Instance().CreateMine(m_info);
        });
    }
}
