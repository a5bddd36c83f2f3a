/*
 * Fills a guild information widget from a GuildInfo. InitView binds its fields each time it is
 * called and then null-checks every widget. This lets the same component sit on layouts that
 * contain only some of the labels and sprites. Two server switches govern the display. One
 * replaces real guild and president names with localized text built from the numeric id, and the
 * other hides the declaration.
 */
using UnityEngine;

public class UIGuildInfo : MonoBehaviour
{
    [NguiBufField(0)]
    private UILabel m_labID;
    [NguiBufField(1)]
    private UILabel m_labName;
    [NguiBufField(2)]
    private UISprite m_spBadge;
    [NguiBufField(3)]
    private UILabel m_labLevel;
    [NguiBufField(4)]
    private UILabel m_labExperience;
    [NguiBufField(5)]
    private UILabel m_labLevelLimit;
    [NguiBufField(6)]
    private UILabel m_labVipLimit;
    [NguiBufField(7)]
    private UILabel m_labDeclaration;
    [NguiBufField(8)]
    private UILabel m_labPresidentName;
    [NguiBufField(9)]
    private UISprite m_spPresidentIcon;
    [NguiBufField(10)]
    private UILabel m_labPresidentVipLevel;
    [NguiBufField(11)]
    private UISprite m_spPresidentHeadFrame;

    public void InitView(GuildInfo info)
    {
        // There is no Awake here, so each InitView call binds the fields itself before using them.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        if (m_labID != null)
        {
            m_labID.text = info.ID.ToString();
        }
        if (m_labName != null)
        {
            if (Singleton<ServerSwitch>.Instance().ShowPresidentName)
            {
                m_labName.text = info.Name;
            }
            else
            {
                // With names hidden, the label shows localized TEXT_GUILDNICKNAME text formatted
                // with the guild ID instead of the guild name.
                m_labName.text = Localization.Get("TEXT_GUILDNICKNAME", info.ID);
            }
        }
        if (m_spBadge != null)
        {
            m_spBadge.spriteName = info.BadgeName;
        }
        if (m_labLevel != null)
        {
            m_labLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_LEVEL"), info.Level.ToString());
        }
        if (m_labExperience != null)
        {
            m_labExperience.text = info.Experience.ToString();
        }
        if (m_labLevelLimit != null)
        {
            m_labLevelLimit.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERLEVEL"), info.MemberLevelLimit.ToString());
        }
        if (m_labVipLimit != null)
        {
            m_labVipLimit.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERVIP"), info.MemberVipLimit.ToString());
        }
        if (m_labDeclaration != null)
        {
            // The declaration text is written even while the switch keeps the label hidden.
            Utils.SetActive(m_labDeclaration, Singleton<ServerSwitch>.Instance().OpenGuildDec);
            m_labDeclaration.text = info.Declaration;
        }
        if (m_labPresidentName != null)
        {
            if (Singleton<ServerSwitch>.Instance().ShowPresidentName)
            {
                m_labPresidentName.text = info.President.NickName;
            }
            else
            {
                m_labPresidentName.text = Localization.Get("TEXT_PLAYERNICKNAME", info.President.GameID);
            }
        }
        if (m_spPresidentIcon != null)
        {
            m_spPresidentIcon.spriteName = info.President.HeadPortrait;
        }
        if (m_labPresidentVipLevel != null)
        {
            // A VIP level of 0 hides the label and leaves its old text; e.g. level 3 shows the
            // label, formatted with the TEXT_GUILD_VALUE_USERVIP template.
            Utils.SetActive(m_labPresidentVipLevel, info.President.VipLevel > 0);
            if (info.President.VipLevel > 0)
            {
                m_labPresidentVipLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERVIP"), info.President.VipLevel.ToString());
            }
        }
        if (m_spPresidentHeadFrame != null)
        {
            // A null or empty head frame hides the sprite rather than assigning an empty sprite
            // name.
            Utils.SetActive(m_spPresidentHeadFrame, !string.IsNullOrEmpty(info.President.HeadFrame));
            if (!string.IsNullOrEmpty(info.President.HeadFrame))
            {
                m_spPresidentHeadFrame.spriteName = info.President.HeadFrame;
            }
        }
    }

}
