/*
 * Holds two UIEmailContent panes, one for private messages and one for all other mail. For a
 * chosen mail it shows only the matching pane and fills it. A tip list is shown only when neither
 * pane is active.
 */
using UnityEngine;

public class UIEmailContents : MonoBehaviour
{
    [SerializeField]
    private UIEmailContent m_ecSystem;
    [SerializeField]
    private UIEmailContent m_ecPrivate;
    [SerializeField]
    private Transform m_trTipSelList;
    public int currentMailId;

    public enum TYPE
    {
        SYSTEM,
        PRIVATE
    }

    /// <summary>
    /// The mail's typeId picks the pane. Only typeId equal to UIEmail.PRIVATEMESSAGE_TYPEID counts
    /// as PRIVATE; every other value goes to the system pane.
    /// </summary>
    public void SetContent(int mailId)
    {
        EmailMessage emailMessage = Singleton<EmailMgr>.Instance().Get(mailId);
        int typeId = emailMessage.typeId;
        m_trTipSelList.SetActive(false);
        if (typeId.Equals(UIEmail.PRIVATEMESSAGE_TYPEID))
        {
            m_ecPrivate.SetActive(true);
            m_ecSystem.SetActive(false);
            m_ecPrivate.SetContent(emailMessage.mailId, TYPE.PRIVATE);
        }
        else
        {
            m_ecPrivate.SetActive(false);
            m_ecSystem.SetActive(true);
            m_ecSystem.SetContent(emailMessage.mailId, TYPE.SYSTEM);
        }
    }

    public void EnableShow(bool isTrue)
    {
        m_ecSystem.SetActive(isTrue);
        m_ecPrivate.SetActive(isTrue);
    }

    /// <summary>
    /// Hiding always works. Showing only takes effect when both panes are inactive, so a mail that
    /// is open keeps the tip hidden.
    /// </summary>
    public void showTip(bool isShowTip)
    {
        if (!isShowTip)
        {
            m_trTipSelList.SetActive(false);
            return;
        }
        if (!m_ecPrivate.gameObject.activeSelf && !m_ecSystem.gameObject.activeSelf)
        {
            m_trTipSelList.SetActive(true);
        }
    }
}
