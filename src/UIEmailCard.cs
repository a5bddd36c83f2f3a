/*
 * Renders one mail row. Awake looks up the child widgets by fixed paths and wires a click,
 * ExchangeTemplateFromServ fills them from an EmailMessage and its EmailTemplate, and a click
 * sends that mail's id in UINotify_Open_EmailTextView.
 */
using UnityEngine;
using FrameWork;
using System;

public class UIEmailCard : MonoBehaviour
{
    private UILabel m_iconLabel;
    private UISprite m_mailIcon;
    private UILabel m_titleLab;
    private UILabel m_tsLab;
    private EmailMessage m_Em;
    private Transform m_unRead;
    private Transform m_readed;

    void Awake()
    {
        m_iconLabel = transform.Find("IconLabel").GetComponent<UILabel>();
        m_titleLab = transform.Find("TitleLab").GetComponent<UILabel>();
        m_mailIcon = transform.Find("Mail").GetComponent<UISprite>();
        m_tsLab = transform.Find("Days").GetComponent<UILabel>();
        m_unRead = transform.Find("TF_States/UnRead");
        m_readed = transform.Find("TF_States/Read");

        Utils.OnClickNoScale(transform, OnEnterEamilView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
  
    /// <summary>
    /// 对内容 解析
    /// </summary>
    public void ExchangeTemplateFromServ( EmailMessage mail)
    {

        EmailTemplate emailTemplate = TemplateMgr<EmailTemplateMgr, EmailTemplate>.Dic[mail.typeId];
        m_Em = mail;
        // Unread mail shows its remaining time from leftSeconds; read mail shows effectiveDays
        // through the TEXT_FOMAT_TIME_05 text.
        if (!mail.mailIsRead)
        {
            m_tsLab.text = Utils.EmailFomatTime(mail.leftSeconds);
        }
        else
        {
            m_tsLab.text = Localization.Get("TEXT_FOMAT_TIME_05", mail.effectiveDays);

        }

        m_iconLabel.text = emailTemplate.Name;
        Utils.SetActive(m_unRead, !mail.mailIsRead);
        Utils.SetActive(m_readed, mail.mailIsRead);
      
        string rank = mail.rank.ToString();
        // The template name's "number" is replaced by the rank and "gameName" by the room name,
        // e.g. "Rank number in gameName" with rank 3 becomes "Rank 3 in" followed by the room
        // name.
        string TitleContent = emailTemplate.Name.Replace("number",rank);
        string GameName = mail.roomName;
        string HData = TitleContent.Replace("gameName", GameName);
        m_titleLab.text = HData;
    }
  
   
    void OnEnterEamilView(GameObject obj)
    {
        // Needs ExchangeTemplateFromServ to have run first, since it reads m_Em.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_EmailTextView, m_Em.mailId);
    }
    void UpdateTime()
    {
        // Under 60 seconds left, the card asks for its mail to be deleted, using its GameObject
        // name parsed as an int as the id; otherwise it cancels any pending UpdateTime invoke.
        if (m_Em.leftSeconds < 60)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Force_DeleteEmail, Utils.TryParseInt(gameObject.name));
        }
        else
        {
            CancelInvoke("UpdateTime");
        }
    }
    void OnDisable()
    {
        // Cancels any pending UpdateTime invoke when the card is disabled.
        CancelInvoke("UpdateTime");
    }

}
