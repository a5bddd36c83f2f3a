/*
 * Renders one guild member row: portrait, frame, VIP and player level, name, post badge,
 * contribution and online status.
 */
using UnityEngine;

public class UIGuildMemberCard : MonoBehaviour
{
    [NguiBufField(0)]
    private UISprite m_spHeadPortrait;
    [NguiBufField(1)]
    private UISprite m_spHeadFrame;
    [NguiBufField(2)]
    private UILabel m_labVipLevel;
    [NguiBufField(3)]
    private UILabel m_labNickName;
    [NguiBufField(4)]
    private UILabel m_labLevel;
    [NguiBufField(5)]
    private Transform m_tfPresident;
    [NguiBufField(6)]
    private Transform m_tfAdmin;
    [NguiBufField(7)]
    private Transform m_tfMember;
    [NguiBufField(8)]
    private UILabel m_labContribution;
    [NguiBufField(9)]
    private UILabel m_labOnLine;
    [NguiBufField(10)]
    private UILabel m_labLastLogin;

    /// <summary>
    /// Set by InitView and read back by UIGuildMembers to sort the cards and to open the
    /// post-change view for the clicked member.
    /// </summary>
    public GuildMember Data;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    public void InitView(GuildMember member)
    {
        Data = member;
        m_spHeadPortrait.spriteName = member.HeadPortrait;
        m_spHeadFrame.spriteName = member.HeadFrame;
        m_labVipLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERVIP"), member.VipLevel);
        // When the server switch hides real names, the label shows TEXT_PLAYERNICKNAME text
        // formatted with the member's GameID.
        if (Singleton<ServerSwitch>.Instance().ShowPresidentName)
        {
            m_labNickName.text = member.NickName;
        }
        else
        {
            m_labNickName.text = Localization.Get("TEXT_PLAYERNICKNAME", member.GameID);
        }
        
        m_labLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERLEVEL"), member.Level);
        // Each post badge is tested separately, so a post outside the three values shows no badge.
        Utils.SetActive(m_tfPresident, member.Post == GuildPost.President);
        Utils.SetActive(m_tfAdmin, member.Post == GuildPost.Admin);
        Utils.SetActive(m_tfMember, member.Post == GuildPost.Member);
        m_labContribution.text = member.Contribution.ToString();
        // Exactly one of the online and last-login labels is active, and the last-login text is
        // written even when that label is hidden.
        Utils.SetActive(m_labOnLine, member.IsOnline);
        Utils.SetActive(m_labLastLogin, !member.IsOnline);
        m_labLastLogin.text = member.LastLoginTime;
    }
}
