/*
 * Shows one guild in the apply list with its badge, level, name, president and member count. When
 * clicked, it broadcasts its GuildInfo on the recommend update message so the list can show that
 * guild's details. InitView copies each text into the matching Active label, so both label sets
 * show the same values.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 联盟列表的卡片鸭
///
/// </summary>
public class UIGuildApplyCard : MonoBehaviour 
{
    [NguiBufField(0)] UISprite m_spBadge;
    [NguiBufField(1)] UILabel m_labLevel;
    [NguiBufField(2)] UILabel m_labName;
    [NguiBufField(3)] UILabel m_labPresident;
    [NguiBufField(4)] UILabel m_labMember;

    [NguiBufField(5)] UILabel m_labNameActive;
    [NguiBufField(6)] UILabel m_labPresidentActive;
    [NguiBufField(7)] UILabel m_labMemberActive;

    public GuildInfo Data;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // 给界面上按钮绑定对应的执行函数
        Utils.OnClick(transform, delegate { Utils.Notify(UIGameMsgType.UINotify_Update_GuildRecommend, Data); });
    }

    /// <summary>
    /// 刷新视图呀
    /// </summary>
    public void InitView(GuildInfo info)
    {
        Data = info;
        m_spBadge.spriteName = info.BadgeName;
        m_labLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_LEVEL"), info.Level);

        // With the server switch off, real names are replaced by localized text built from the
        // guild ID and the president's GameID.
        if (ServerSwitch.Instance().ShowPresidentName)
        {
            m_labName.text = info.Name;
            m_labPresident.text = info.President.NickName;
        }
        else
        {
            m_labName.text = Localization.Get("TEXT_GUILDNICKNAME", info.ID);
            m_labPresident.text = Localization.Get("TEXT_PLAYERNICKNAME", info.President.GameID); ;
        }

        // The member label is filled from the member count and its upper limit, for example 12 of
        // 30.
        m_labMember.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_MEMBERS"), info.MemberNumber, info.MemberTopLimit);

        m_labNameActive.text = m_labName.text;
        m_labPresidentActive.text = m_labPresident.text;
        m_labMemberActive.text = m_labMember.text;
    }
}
