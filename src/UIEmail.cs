/*
 * Shows the mailbox popup with two tabs, system mail and private messages, told apart by the type
 * id PRIVATEMESSAGE_TYPEID. Opening it asks EmailMgr for data and draws from whatever
 * EmailMgr.Data holds at that moment, and the UINotify_Refresh_EmailView message draws again.
 * RefreshUI counts unread and total mail for both tabs on every pass but builds cards only into
 * the grid that is currently active, so the tab toggle handlers decide which list gets cards.
 * Closing raises a voucher notice when EmailMgr flagged one.
 */
using UnityEngine;
using System.Collections.Generic;
using FrameWork;
using System;
public class UIEmail : UIPopView
{
    [SerializeField]
    private Transform m_trDelete;
    [SerializeField]
    private Transform m_trClose;
    [SerializeField]
    private UIGrid m_gdSystemList;
    [SerializeField]
    private UIGrid m_gdPrivateMessageList;
    [SerializeField]
    private Transform m_trSingleCardPrefab;
    [SerializeField]
    private UIEmailContents m_ecContents;
    [SerializeField]
    private UILabel m_labNumFromSystem;
    [SerializeField]
    private UILabel m_labNumFromPrivate;
    [SerializeField]
    private UIToggle m_togSystem;
    [SerializeField]
    private UIToggle m_togPrivateMes;
    [SerializeField]
    private Transform m_trNewPrivate;
    [SerializeField]
    private Transform m_trNewSystem;
    [SerializeField]
    private Transform m_trTipListSystem;
    [SerializeField]
    private Transform m_trTipContentSystem;
    [SerializeField]
    private Transform m_trTipListPrivate;
    [SerializeField]
    private Transform m_trTipContentPrivate;
    [SerializeField]
    private Transform m_trTipSystem;
    [SerializeField]
    private Transform m_trTipPrivate;
    [SerializeField]
    private UIScrollView m_sc;
    /// <summary>
    /// Mail with this type id goes to the private tab; every other type id counts as system mail.
    /// </summary>
    public static readonly int PRIVATEMESSAGE_TYPEID = 70009;
    int unReadNumFromS = 0;
    int sumFromS = 0;
    int unReadNumFromP = 0;
    int sumFromP = 0;
    /// <summary>
    /// One pool feeds both grids, so DestoryAll in RefreshUI clears the cards of both tabs.
    /// </summary>
    Utils.SimplePool<UISingleEmailCard> mPools = null;

    public UIEmailContents Contents { get { return m_ecContents; } }
  
    void Awake()
    {
        mPools = new Utils.SimplePool<UISingleEmailCard>(m_trSingleCardPrefab);

        Utils.OnClick(m_trClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_trDelete, OnOneKeyDelete, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.Register(UIGameMsgType.UINotify_Refresh_EmailView, this, RefreshUI);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The request goes out first, then the pool is cleared and the view drawn from data
        // already held.
        Singleton<EmailMgr>.Instance().RequestEmailData();
        mPools.Clear();
        RefreshUI(null);
    }
    protected override void OnBackEvent(object obj)
    {
        base.OnBackEvent(obj);

        // The voucher notice fires once per close, because the flag is cleared right after.
        if (Singleton<EmailMgr>.Instance().HasVoucher)
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Item_Voucher, null);

        Singleton<EmailMgr>.Instance().HasVoucher = false;

        gameObject.SetActive(false);

        // Only when GameMgr.RoomId is 1100 is the hall mail indicator updated.
        if (Singleton<GameMgr>.Instance().RoomId == 1100)
        {
            IsHideMail();
        }
    }

    /// <summary>
    /// 邮件状态图标隐藏
    /// </summary>
    void IsHideMail()
    {
        Dictionary<int, EmailMessage>.ValueCollection emailDic = Singleton<EmailMgr>.Instance().Data.Values;
        // Stops at the first unread mail; it only ever turns the indicator on, and when all mail
        // is read it leaves it as it is.
        foreach (EmailMessage em in emailDic)
        {
            if (!em.mailIsRead)
            {
                // Uses the first UIMailButtonFromHall found in the scene and shows its first
                // child.
                Utils.SetActive(GameObject.FindObjectOfType<UIMailButtonFromHall>().transform.GetChild(0), true);
                return;
            }
        }
    }
    void OnOneKeyDelete(GameObject obj)
    {
        if (Singleton<EmailMgr>.Instance().IsEmpty)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_MAIL_TO_DEL");
            return;
        }
        // After the delete request the scroll view is reset, and the content pane is hidden if the
        // mail it shows is no longer found by EmailMgr.Check.
        Singleton<EmailMgr>.Instance().RequestGiftOnSure(3, 0);
        m_sc.ResetPosition();
        if (!Singleton<EmailMgr>.Instance().Check(m_ecContents.currentMailId))
        {
            m_ecContents.EnableShow(false);
        }
    }

    //列表排序
    void RefreshUI(object obj = null)
    {
        // Nothing is counted or drawn while the popup is hidden.
        if (!gameObject.activeInHierarchy) return;
        unReadNumFromS = 0;
        sumFromS = 0;
        unReadNumFromP = 0;
        sumFromP = 0;
        mPools.DestoryAll();

        Dictionary<int, EmailMessage>.ValueCollection emailDic = Singleton<EmailMgr>.Instance().Data.Values;

        foreach (EmailMessage em in emailDic)
        {
            if (em.typeId.Equals(PRIVATEMESSAGE_TYPEID))
            {
                if (!em.mailIsRead) { unReadNumFromP++; }
                sumFromP++;
                // Counts always include every mail, but cards are created only for the grid that
                // is active, so the hidden tab gets none.
                if (m_gdPrivateMessageList.gameObject.activeInHierarchy)
                {
                    UISingleEmailCard card = mPools.Create(em.mailId.ToString(), m_gdPrivateMessageList.transform, Vector3.zero, em.mailId.ToString());
                    card.ExchangeTemplateFromServ(em);
                    m_gdPrivateMessageList.Reposition();
                }
            }
            else
            {
                if (!em.mailIsRead) { unReadNumFromS++; }
                sumFromS++;
                if (m_gdSystemList.gameObject.activeInHierarchy)
                {
                    UISingleEmailCard card = mPools.Create(em.mailId.ToString(), m_gdSystemList.transform, Vector3.zero, em.mailId.ToString());
                    card.ExchangeTemplateFromServ(em);
                    m_gdSystemList.Reposition();

                }
            }
        }
        Utils.SetActive(m_trNewPrivate, unReadNumFromP != 0);
        Utils.SetActive(m_trNewSystem, unReadNumFromS != 0);
        // Labels read unread over total, e.g. two unread of five system mails gives "(2/5)".
        m_labNumFromSystem.text = string.Format("({0}/{1})", unReadNumFromS, sumFromS);
        m_labNumFromPrivate.text = string.Format("({0}/{1})", unReadNumFromP, sumFromP);
        // With no mail in a tab its empty-list and empty-content tips show instead.
        Utils.SetActive(m_trTipListSystem, sumFromS == 0);
        Utils.SetActive(m_trTipContentSystem, sumFromS == 0);


        Utils.SetActive(m_trTipContentPrivate, sumFromP == 0);
        Utils.SetActive(m_trTipListPrivate, sumFromP == 0);
        // The content pane tip follows whichever tab's tip root is active, using that tab's total.
        if (m_trTipSystem.gameObject.activeSelf)
        {
            m_ecContents.showTip(sumFromS > 0);
        }
        if (m_trTipPrivate.gameObject.activeSelf)
        {
            m_ecContents.showTip(sumFromP > 0);
        }
    }

    public void OnClickSystemBtn(bool value)
    {
        // The toggle calls back for both checking and unchecking; only the check does work, so one
        // tab switch does not run twice.
        if (!value)
        {
            return;
        }
        ShowSystemPart(value);
        ShowPrivatePart(!value);
        m_ecContents.EnableShow(false);
        m_ecContents.showTip(sumFromS > 0);
        Singleton<EmailMgr>.Instance().RequestEmailData();
        m_sc.ResetPosition();
    }
    public void OnClickPrivateBtn(bool value)
    {
        if (!value)
        {
            return;
        }
        ShowPrivatePart(value);
        ShowSystemPart(!value);
        m_ecContents.EnableShow(false);
        m_ecContents.showTip(sumFromP > 0);
        Singleton<EmailMgr>.Instance().RequestEmailData();
        m_sc.ResetPosition();
    }


    void ShowSystemPart(bool isTrue)
    {
        Utils.SetActive(m_gdSystemList, isTrue);
        Utils.SetActive(m_labNumFromSystem, isTrue);
        Utils.SetActive(m_trTipSystem, isTrue);
        // Asks the grid to lay out again on its next update while the tab is shown.
        m_gdSystemList.repositionNow = isTrue;
    }

    void ShowPrivatePart(bool isTrue)
    {
        Utils.SetActive(m_gdPrivateMessageList, isTrue);
        Utils.SetActive(m_labNumFromPrivate, isTrue);
        Utils.SetActive(m_trTipPrivate, isTrue);
        m_gdPrivateMessageList.repositionNow = isTrue;
    }
}
