/*
 * Mailbox list popup. Each time it is enabled, and on each refresh notification, it rebuilds one
 * pooled card per mail in EmailMgr's sorted data. It also registers for forced-delete and refresh
 * notifications. Bulk actions and forced deletes are sent as EmailMgr requests, and an animated
 * empty-mailbox dialog shows when there is no mail.
 */
using FrameWork;
using UnityEngine;
using static Utils;

public class UIEmailView : UIPopView
{
    public Transform m_mailCard;
    private UILabel m_BottomLab;
    private Transform m_delete;
    private Transform m_closeBtn;
    private Transform m_get;
    private Transform m_dialog;
    private Transform m_lab;
    private UIGrid m_Grid;
    private UIScrollView m_sv;
    private Transform m_tipClone;
    private Vector3 pos;
    private Vector3 _Mrypos;
    private SimplePool<UIEmailCard> mPools;

    private void Awake()
    {
        m_sv = transform.Find("EmailCenterScroll").GetComponent<UIScrollView>();
        m_Grid = transform.Find("EmailCenterScroll/Grid").GetComponent<UIGrid>();
        // Each grid reposition resets the scroll view, so the list returns to its start after a
        // rebuild.
        m_Grid.onReposition = delegate
        {
            m_sv.ResetPosition();
        };
        m_lab = transform.Find("BgFrame/MessageStatus");
        m_delete = transform.Find("BottomFrame/onkeyDelete");
        m_get = transform.Find("BottomFrame/onkeyGet");
        m_closeBtn = transform.Find("BottomFrame/closeBtn");
        m_dialog = transform.Find("MRYVIEW");
        mPools = new SimplePool<UIEmailCard>(m_mailCard);
        m_closeBtn.OnClick(OnBackEvent);
        m_delete.OnClick(OnKeyDelete);
        m_get.OnClick(OnKeyGet);
        Utils.Register(UIGameMsgType.UINotify_Force_DeleteEmail, this, ForeceDeleteEmail);
        Utils.Register(UIGameMsgType.UINotify_Refresh_EmailView, this, OnRefreshUI);
    }

    /// <summary>
    /// It returns while the view is inactive, so refreshes that arrive while it is hidden are
    /// dropped; OnEnable rebuilds anyway. The pool is cleared first so that cards are not
    /// duplicated. The list is sorted before the enumeration, and the grid is repositioned after
    /// each card.
    /// </summary>
    private void OnRefreshUI(object obj = null)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        mPools.DestoryAll();
        Singleton<EmailMgr>.Instance().Sort();
        foreach (EmailMessage emailMessage in Singleton<EmailMgr>.Instance().Data.Values)
        {
            InitViewFromTemplate(emailMessage);
        }
        OnDialog();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        OnDialog();
        OnRefreshUI();
    }

    /// <summary>
    /// The voucher notification goes out at most once, and only when EmailMgr has flagged one; the
    /// flag is then cleared. The view hides itself and clears the new-mail alert before the base
    /// close.
    /// </summary>
    protected override void OnBackEvent(object obj)
    {
        if (Singleton<EmailMgr>.Instance().HasVoucher)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Item_Voucher, null);
        }
        Singleton<EmailMgr>.Instance().HasVoucher = false;
        gameObject.SetActive(false);
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_New_Email, false);
        base.OnBackEvent(obj);
    }

    private void InitViewFromTemplate(EmailMessage em)
    {
        UIEmailCard uIEmailCard = mPools.Create(em.mailId.ToString(), m_Grid.transform, Vector3.zero, em.mailId.ToString());
        uIEmailCard.ExchangeTemplateFromServ(em);
        m_Grid.Reposition();
    }

    /// <summary>
    /// Request code 3 with mail id 0, sent only when there is some mail. The get-all handler below
    /// sends code 2 and shows the same popup key when the mailbox is empty.
    /// </summary>
    private void OnKeyDelete(GameObject obj)
    {
        if (Singleton<EmailMgr>.Instance().IsEmpty)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_MAIL_TO_DEL");
            return;
        }
        Singleton<EmailMgr>.Instance().RequestGiftOnSure(3, 0);
    }

    private void OnKeyGet(GameObject obj)
    {
        if (Singleton<EmailMgr>.Instance().IsEmpty)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_MAIL_TO_DEL");
            return;
        }
        Singleton<EmailMgr>.Instance().RequestGiftOnSure(2, 0);
    }

    /// <summary>
    /// On an empty mailbox it saves the dialog's current position and replays its tween from the
    /// start. With mail present it moves the dialog back to the saved position and hides it, which
    /// undoes any tween movement.
    /// </summary>
    private void OnDialog(object obj = null)
    {
        if (!Singleton<EmailMgr>.Instance().IsEmpty)
        {
            m_dialog.localPosition = _Mrypos;
            m_dialog.gameObject.SetActive(false);
        }
        else
        {
            _Mrypos = m_dialog.localPosition;
            TweenPosition gameObject = m_dialog.gameObject.GetComponent<TweenPosition>();
            gameObject.ResetToBeginning();
            gameObject.PlayForward();
            m_dialog.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The payload must be a boxed int key present in EmailMgr.Data; null is ignored. It sends the
    /// same code-1 request as UIEmailContent.OnClickGet.
    /// </summary>
    private void ForeceDeleteEmail(object obj)
    {
        if (obj == null)
        {
            return;
        }
        int key = (int)obj;
        EmailMessage emailMessage = Singleton<EmailMgr>.Instance().Data[key];
        Singleton<EmailMgr>.Instance().RequestGiftOnSure(1, emailMessage.mailId);
    }
}
