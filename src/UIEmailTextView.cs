/*
 * Popup that shows a single mail: a title, a scrolling body and attached items.
 * ExchangeTemplateFromServ resolves the mail and its template and fills the popup. The only button
 * closes the popup and, for unread mail, sends a request whose code depends on whether the mail
 * has goods. OnEnable saves the scroll view position and OnDisable restores it, so scrolling is
 * undone each time the popup closes.
 */
using FrameWork;
using System;
using UnityEngine;
using static Utils;

public class UIEmailTextView : UIPopView
{
    private Transform m_menghui;
    private UILabel m_tilte;
    private UILabel m_text;
    private Transform m_button;
    private UILabel m_Btnlab;
    private UISprite m_icon;
    private UILabel m_count;
    private Transform m_line;
    public Transform m_awardPrefab;
    private Transform m_award;
    private Transform m_content;
    private UIScrollView m_scroll;
    private Transform m_scrollView;
    private Transform m_ContentLab;
    private UILabel m_labState;
    private int m_MailId;
    private int m_strLength;
    private float m_height;
    private Vector3 pos;
    private SimplePool<UIItemIcon> mPools;

    private EmailMessage m_mail;

    private void Awake()
    {
        m_menghui = transform.Find("BgFarme/menghui");
        m_button = transform.Find("GetButton");
        m_Btnlab = transform.Find("GetButton/Label").GetComponent<UILabel>();
        m_tilte = transform.Find("BgFarme/TopSprite/Title").GetComponent<UILabel>();
        m_text = transform.Find("Scroll View/content").GetComponent<UILabel>();
        m_scroll = transform.Find("Scroll View").GetComponent<UIScrollView>();
        m_scrollView = transform.Find("Scroll View");
        m_content = transform.Find("Scroll View/content");
        m_award = transform.Find("AwardFrame/Grid");
        m_line = transform.Find("BgFarme/Line");
        m_ContentLab = transform.Find("Scroll View/content");
        mPools = new SimplePool<UIItemIcon>(m_awardPrefab);
        m_button.OnClick(OnCloseCurrentView);
    }

    /// <summary>
    /// The popup closes first, and mail data is requested again even when the mail was already
    /// read. For unread mail the code is (haveGoods + 1) % 2: haveGoods 0 gives 1, haveGoods 1
    /// gives 0. These are the same codes UIEmailContent uses for confirming and for claiming.
    /// </summary>
    private void OnCloseCurrentView(GameObject obj)
    {
        OnBackEvent(obj);
        if (!Singleton<EmailMgr>.Instance().Check(m_MailId))
        {
            return;
        }
        EmailMessage email = Singleton<EmailMgr>.Instance().Data[m_MailId];
        Singleton<EmailMgr>.Instance().RequestEmailData();
        if (!email.mailIsRead)
        {
            Singleton<EmailMgr>.Instance().RequestGiftOnSure((email.haveGoods + 1) % 2, email.mailId);
        }
    }

    private void OpenEmailText(EmailTemplate template, EmailMessage mail)
    {
        SetText(template, mail);
        SetAward(template, mail);
    }

    private void SetText(EmailTemplate template, EmailMessage mail)
    {
        // The label is re-parented under the scroll view at unit scale before its size is read.
        m_ContentLab.parent = m_scrollView;
        m_ContentLab.localScale = Vector3.one;
        // These strings are shown as they are; they are not passed through Localization here.
        if (mail.haveGoods == 0)
        {
            m_Btnlab.text = "Ensure";
        }
        else if (!mail.mailIsRead)
        {
            m_Btnlab.text = "GainAward";
        }
        else
        {
            m_Btnlab.text = "TEXT_PACKET_01";
        }
        // Only "number" and "gameName" are replaced in the title.
        string rank = mail.rank.ToString();
        string tilte = template.Name.Replace("number", rank);
        string roomName = mail.roomName;
        string tilte1 = tilte.Replace("gameName", roomName);
        this.m_tilte.text = tilte1;

        if (mail.desc != string.Empty)
        {
            // The body is followed by a newline, a run of spaces and args[0], which puts args[0]
            // on a line of its own.
            m_ContentLab.GetComponent<UILabel>().text = mail.desc + "\n                                                       " + mail.args[0];
            m_strLength = mail.desc.Length;
            Debuger.Log("desc=" + mail.desc.Length);
        }
        else
        {
            var desc = template.Desc;
            Debuger.Log(desc);
            desc = desc.Replace("gameName", mail.roomName);
            desc = desc.Replace("number", mail.rank.ToString());
            desc = desc.Replace("nickName", mail.nickName);
            desc = desc.Replace("time", mail.args[2]);
            desc = desc.Replace("propNumber", mail.propNums);
            desc = desc.Replace("propName", mail.propName);
            desc = desc.Replace("achievement", mail.achievementName);
            desc = desc.Replace("score", mail.score.FormartGoldNum());
            desc = desc.Replace("code", mail.code);
            desc = desc.Replace("totalFishScore", mail.totalFishScore.FormartGoldNum());
            desc = desc.Replace("rate", mail.rate);
            m_ContentLab.GetComponent<UILabel>().text = desc + "\n                                                        " + mail.args[0];
            m_strLength = desc.Length;
        }
        // The label's center is placed half its height below y = 70. A height of 200 gives y =
        // -30, so the top edge sits at 70 whatever the length.
        m_height = m_ContentLab.GetComponent<UILabel>().localSize.y;
        m_ContentLab.localPosition = new Vector3(10f, -m_height / 2f + 70f, 0f);
        m_ContentLab.gameObject.SetActive(true);

        // Scrolling is decided by character count, not by measured height: more than 90 characters
        // of body text, not counting the args[0] line, enables it.
        if (m_strLength > 90)
        {
            m_scroll.enabled = true;
        }
        else
        {
            m_scroll.enabled = false;
        }
    }

    /// <summary>
    /// The divider line is switched on in both branches. Icons come from the pool, built from
    /// m_awardPrefab, and only items with IsExist true get one.
    /// </summary>
    private void SetAward(EmailTemplate template, EmailMessage mail)
    {
        mPools.DestoryAll();
        var allAward = Item.CreateItemListFromJson(mail.goodsObj, false);
        if (allAward.Count == 0)
        {
            m_line.gameObject.SetActive(true);
            return;
        }
        m_line.gameObject.SetActive(true);
        allAward.ForEach((Item it) =>
        {
            if (it.IsExist)
            {
                UIItemIcon uIItemIcon = mPools.Create(it.ItemTemplateId.ToString(), m_award, Vector3.zero, it.ItemTemplateId.ToString());
                uIItemIcon.Set(it, true);
            }
        });
        m_award.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// -1 means take EmailMgr.GetNewId. An id that EmailMgr.Check rejects closes the popup at once;
    /// m_MailId is still stored, and the button handler checks it again.
    /// </summary>
    public void ExchangeTemplateFromServ(int mailId)
    {
        if (mailId == -1)
        {
            mailId = Singleton<EmailMgr>.Instance().GetNewId;
        }
        m_MailId = mailId;
        if (!Singleton<EmailMgr>.Instance().Check(mailId))
        {
            OnBackEvent(null);
            return;
        }
        EmailMessage email = Singleton<EmailMgr>.Instance().Get(mailId);
        EmailTemplate emailTemplate = TemplateMgr<EmailTemplateMgr, EmailTemplate>.Dic[email.typeId];
        OpenEmailText(emailTemplate, email);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        pos = m_scrollView.localPosition;
    }

    /// <summary>
    /// Tells listeners that no new-mail alert should show, then runs the base close.
    /// </summary>
    protected override void OnBackEvent(object obj)
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_New_Email, false);
        base.OnBackEvent(obj);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        m_ContentLab.gameObject.SetActive(false);
        m_scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
        m_scrollView.localPosition = pos;
    }
}
