/*
 * One row in the mail list. ExchangeTemplateFromServ fills the date, a title chosen by mail type,
 * and read/unread markers. OnEnterEamilView shows the stored mail in the UIEmailContents taken
 * from the parent UIEmail when the row is chosen, and changes the text color.
 */
using UnityEngine;

public class UISingleEmailCard : MonoBehaviour
{
    [SerializeField]
    private UILabel m_labTitle;
    [SerializeField]
    private UILabel m_labDateTime;
    [SerializeField]
    private Transform m_trType;
    [SerializeField]
    private Transform m_trRead;
    [SerializeField]
    private Transform m_trUnRead;
    [SerializeField]
    private EmailMessage m_Em;
    [SerializeField]
    private UIToggle m_togCard;
    private UIEmailContents m_ecContents;

    private void Start()
    {
        m_ecContents = GetComponentInParent<UIEmail>().Contents;
    }

    /// <summary>
    /// The chosen row gets white text and loads its mail into the shared contents panel. Any other
    /// row gets a light blue tint (RGB about 0.68, 0.91, 1).
    /// </summary>
    public void OnEnterEamilView(bool isChoosed)
    {
        if (isChoosed)
        {
            m_ecContents.SetActive(true);
            m_ecContents.SetContent(m_Em.mailId);
            m_labDateTime.color = Color.white;
            m_labTitle.color = Color.white;
        }
        else
        {
            m_labDateTime.color = new Color(0.68235296f, 0.9098039f, 1f);
            m_labTitle.color = new Color(0.68235296f, 0.9098039f, 1f);
        }
    }

    public void ExchangeTemplateFromServ(EmailMessage mail)
    {
        EmailTemplate template = FrameWork.TemplateMgr<EmailTemplateMgr, EmailTemplate>.Dic[mail.typeId];
        m_Em = mail;
        m_togCard.value = false;
        if (m_togCard.value)
        {
            OnEnterEamilView(true);
        }
        m_labDateTime.text = Utils.GetDateTime(mail.createTime);
        // Private messages show the sender's nickname when the server switch ShowLetter is on, and
        // a localized label with the sender's uid when it is off. Other mail shows the template
        // name.
        if (mail.typeId.Equals(UIEmail.PRIVATEMESSAGE_TYPEID))
        {
            if (Singleton<ServerSwitch>.Instance().ShowLetter)
            {
                m_labTitle.text = mail.nickName;
            }
            else
            {
                m_labTitle.text = Localization.Get("TEXT_PLAYERNICKNAME", mail.uid);
            }
        }
        else
        {
            m_labTitle.text = template.Name;
        }
        // Exactly one of the read and unread markers is active.
        m_trUnRead.SetActive(!mail.mailIsRead);
        m_trRead.SetActive(mail.mailIsRead);
    }
}
