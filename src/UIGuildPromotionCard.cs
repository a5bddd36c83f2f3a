/*
 * Fills one row of the promotion leaderboard from a rank number and a GuildInfo. Ranks 1 to 3 also
 * show a rank sprite whose name is built from the number.
 */
using UnityEngine;

public class UIGuildPromotionCard : MonoBehaviour
{
    [NguiBufField(0)]
    private UILabel m_labNumber;
    [NguiBufField(1)]
    private UISprite m_spNumber;
    [NguiBufField(2)]
    private UISprite m_spBadge;
    [NguiBufField(3)]
    private UILabel m_labLevel;
    [NguiBufField(4)]
    private UILabel m_labName;
    [NguiBufField(5)]
    private UILabel m_labPresident;
    [NguiBufField(6)]
    private UILabel m_labMember;
    [NguiBufField(7)]
    private UILabel m_labActive;
    /// <summary>
    /// Data is never assigned here; InitView works only from its info argument.
    /// </summary>
    public GuildInfo Data;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
    }

    public void InitView(int number, GuildInfo info)
    {
        m_labNumber.text = number.ToString();
        // The sprite name is always built, for example "PHB_Zi2" for rank 2, but the sprite is
        // only shown for ranks below 4.
        m_spNumber.spriteName = string.Format("PHB_Zi{0}", number);
        Utils.SetActive(m_spNumber, number < 4);
        m_spBadge.spriteName = info.BadgeName;
        m_labLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_LEVEL"), info.Level);
        // The president label is written only when CheckTextVip passes, so in the other branch it
        // keeps whatever text it had before.
        if (Utils.CheckTextVip())
        {
            m_labName.text = info.Name;
            m_labPresident.text = info.President.NickName;
        }
        else
            m_labName.text = Localization.Get(string.Empty);
        m_labMember.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_MEMBERS"), info.MemberNumber, info.MemberTopLimit);
        m_labActive.text = info.ActiveValue.ToString();
    }
}
