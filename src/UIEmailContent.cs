/*
 * Shows one mail inside the mailbox panel: its title, its body text and, for system mail, its
 * attached items with a button to claim them. SetContent looks the mail up in EmailMgr and its
 * EmailTemplate by typeId, fills the award grid through SetAward, and fills the text through
 * SetText. Both click handlers act on m_mailId, so SetContent must have run first. Requests sent
 * here only go to EmailMgr and do not change the view beyond swapping the two buttons.
 */
using FrameWork;
using System;
using UnityEngine;
using static Utils;

public class UIEmailContent : UIView
{
    [SerializeField]
    private UILabel m_labTitle;
    [SerializeField]
    private UISprite m_spBtnBg;
    [SerializeField]
    private UILabel m_labAwardTitle;
    [SerializeField]
    private UILabel m_labContent;
    [SerializeField]
    private Transform m_trAwards;
    [SerializeField]
    private Transform m_trGetAward;
    [SerializeField]
    private Transform m_trAlreadyGet;
    [SerializeField]
    private UILabel m_labAlreadyGet;
    [SerializeField]
    private UISprite m_spBg;
    /// <summary>
    /// Pool of item icons, built in Awake from the UI prefab that UIMgr loads, and cleared on each
    /// SetAward.
    /// </summary>
    private SimplePool<UIItemIcon> mPools;
    /// <summary>
    /// Stays -1 until SetContent accepts a mail; the click handlers check this id with
    /// EmailMgr.Check before using it.
    /// </summary>
    private int m_mailId = -1;

    public int MailId => m_mailId;

    protected override void Awake()
    {
        mPools = new SimplePool<UIItemIcon>(MonoSingleton<UIMgr>.Instance().LoadUI(EN_UI_TYPE.UIITEMICON, false).transform);
        if (m_trGetAward != null)
        {
            m_trGetAward.OnClick(this.OnClickGetAward);
        }
        if (m_trAlreadyGet != null)
        {
            m_trAlreadyGet.OnClick(this.OnClickGet);
        }
    }

    /// <summary>
    /// The award area is switched on before the id check, so an unknown id returns with it visible
    /// and the old mail id kept. For SYSTEM mail with haveGoods 0 the area is hidden again; PRIVATE
    /// mail never reaches SetAward. The last step sends the code-1 request at once for unread mail
    /// without goods, the same request OnClickGet sends.
    /// </summary>
    public void SetContent(int mailId, UIEmailContents.TYPE type)
    {
        EnableShow(true);
        if (!Singleton<EmailMgr>.Instance().Check(mailId))
        {
            return;
        }
        EmailMessage email = Singleton<EmailMgr>.Instance().Get(mailId);
        m_mailId = mailId;
        EmailTemplate emailTemplate = TemplateMgr<EmailTemplateMgr, EmailTemplate>.Dic[email.typeId];
        if (type.Equals(UIEmailContents.TYPE.SYSTEM))
        {
            if (email.haveGoods.Equals(0))
            {
                m_labAlreadyGet.text = Localization.Get("TEXT_ANNOUNCEMENT_CONFIRM");
                EnableShow(false);
            }
            else
            {
                m_labAlreadyGet.text = Localization.Get("TEXT_EUQIPGOW_04");
                SetAward(emailTemplate, email);
            }
        }
        SetText(emailTemplate, email, type);
        if (!email.mailIsRead && email.haveGoods.Equals(0))
        {
            OnClickGet();
        }
    }

    /// <summary>
    /// Every part is null-checked, so a prefab can leave any of these references unassigned.
    /// </summary>
    private void EnableShow(bool isActive)
    {
        if (m_trAwards != null)
        {
            m_trAwards.SetActive(isActive);
        }
        if (m_trGetAward != null)
        {
            m_trGetAward.SetActive(isActive);
        }
        if (m_trAlreadyGet != null)
        {
            m_trAwards.SetActive(isActive);
        }
        if (m_spBg != null)
        {
            m_spBg.SetActive(isActive);
        }
        if (m_labAwardTitle != null)
        {
            m_labAwardTitle.SetActive(isActive);
        }
        if (m_spBtnBg != null)
        {
            m_spBtnBg.SetActive(isActive);
        }
    }

    /// <summary>
    /// PRIVATE mail shows mail.code as its body. Other mail shows desc, or the template text with
    /// placeholders filled when desc is empty.
    /// </summary>
    private void SetText(EmailTemplate template, EmailMessage mail, UIEmailContents.TYPE type)
    {
        if (m_labTitle != null)
        {
            m_labTitle.text = template.Name;
        }
        string arg = mail.rank.ToString();
        string roomName = mail.roomName;
        string text = string.Empty;
        if (type.Equals(UIEmailContents.TYPE.PRIVATE))
        {
            text = mail.code;
        }
        else if (mail.desc.Equals(string.Empty))
        {
            text = template.Desc;
            text = text.Replace("gameName", mail.roomName);
            text = text.Replace("number", mail.rank.ToString());
            text = text.Replace("nickName", mail.nickName);
            text = text.Replace("time", mail.args[2]);
            text = text.Replace("propNumber", mail.propNums);
            text = text.Replace("propName", mail.propName);
            text = text.Replace("achievement", mail.achievementName);
            text = text.Replace("score", mail.score.FormartGoldNum());
            text = text.Replace("code", mail.code);
            text = text.Replace("totalFishScore", mail.totalFishScore.FormartGoldNum());
            text = text.Replace("rate", mail.rate);
        }
        else
        {
            text = mail.desc;
        }
        // With a title label present, the text goes through the UIEmailCopy on the content label,
        // which sets the label text and prepares copying. That component must exist there.
        if (m_labTitle == null)
        {
            m_labContent.text = text;
        }
        else
        {
            m_labContent.GetComponent<UIEmailCopy>().Info(text, m_labContent);
        }
    }

    /// <summary>
    /// The claim button shows only for unread mail with goods; otherwise the already-claimed button
    /// shows. Icons are drawn at 0.8 scale and only for items whose IsExist is true. The grid is
    /// repositioned after every icon has been added.
    /// </summary>
    private void SetAward(EmailTemplate template, EmailMessage mail)
    {
        mPools.DestoryAll();
        var allAward = Item.CreateItemListFromJson(mail.goodsObj, false);
        ShowGetAwardButton(!mail.mailIsRead && mail.haveGoods != 0);
        foreach (Item item in allAward)
        {
            if (item.IsExist)
            {
                UIItemIcon award = mPools.Create(item.ItemTemplateId.ToString(), m_trAwards, Vector3.zero, item.ItemTemplateId.ToString());
                award.Set(item, true);
                award.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            }
        }
        m_trAwards.GetComponent<UIGrid>().Reposition();
    }

    private void ShowGetAwardButton(bool isShow)
    {
        m_trGetAward.SetActive(isShow);
        m_trAlreadyGet.SetActive(!isShow);
    }

    /// <summary>
    /// Unread mail only. The button is swapped before the request goes out, so a second click finds
    /// only the other button.
    /// </summary>
    private void OnClickGetAward(GameObject obj)
    {
        if (!Singleton<EmailMgr>.Instance().Check(m_mailId))
        {
            return;
        }
        EmailMessage email = Singleton<EmailMgr>.Instance().Data[m_mailId];
        if (email.mailIsRead)
        {
            return;
        }
        ShowGetAwardButton(false);
        Singleton<EmailMgr>.Instance().RequestGiftOnSure(0, email.mailId);
    }

    /// <summary>
    /// Sends request code 1 for the current mail. It is called by the already-claimed button and by
    /// SetContent, which passes no GameObject.
    /// </summary>
    private void OnClickGet(GameObject obj = null)
    {
        if (!Singleton<EmailMgr>.Instance().Check(m_mailId))
        {
            return;
        }
        EmailMessage email = Singleton<EmailMgr>.Instance().Data[m_mailId];
        Singleton<EmailMgr>.Instance().RequestGiftOnSure(1, email.mailId);
    }
}
