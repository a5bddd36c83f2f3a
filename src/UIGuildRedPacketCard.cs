/*
 * Fills one red-packet ranking row with the rank, the member's name or a placeholder, and the
 * member's RedPacketPiece score. Ranks 1 to 3 also show the rank sprite.
 */
using UnityEngine;

public class UIGuildRedPacketCard : MonoBehaviour
{
    [NguiBufField(0)]
    private UILabel m_labNumber;
    [NguiBufField(1)]
    private UISprite m_spNumber;
    [NguiBufField(2)]
    private UILabel m_labName;
    [NguiBufField(3)]
    private UILabel m_labScore;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
    }

    public void InitView(int number, GuildMember member)
    {
        m_labNumber.text = number.ToString();
        m_spNumber.spriteName = string.Format("PHB_Zi{0}", number);
        Utils.SetActive(m_spNumber, number < 4);
        // The same ShowPresidentName switch as the pool view decides between the nickname and a
        // localized placeholder built from GameID.
        if (Singleton<ServerSwitch>.Instance().ShowPresidentName)
        {
            m_labName.text = member.NickName;
        }
        else
        {
            m_labName.text = Localization.Get("TEXT_PLAYERNICKNAME", member.GameID);
        }
        m_labScore.text = member.RedPacketPiece.ToString();
    }
}
