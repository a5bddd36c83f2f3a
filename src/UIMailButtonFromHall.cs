/*
 * Hall mail button that hides itself and shows a separate animated entry object while new mail is
 * flagged. It listens for new-mail notifications, and only when the server switch OpenEmail is on.
 * It always listens for mailbox refresh notifications. EnableButton reverses the swap.
 */
using System.Collections;
using UnityEngine;
using static Utils;

public class UIMailButtonFromHall : UIOpenHelper
{
    [SerializeField]
    private Transform m_tr;
    [SerializeField]
    private UISprite m_spEmail;
    [SerializeField]
    private GameObject m_objEnterMailPre;
    private GameObject m_objEnterMail;

    protected override void Onload()
    {
        m_tr.OnClick(OpenMail);
        if (Singleton<ServerSwitch>.Instance().OpenEmail)
        {
            Utils.Register(FrameWork.UIGameMsgType.UINotify_New_Email, this, OnTipNewEmail);
        }
        // A refresh notification may carry a non-boolean payload; Convert.ToBoolean turns null
        // into false, which shows the plain button.
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Refresh_EmailView, this, OnTipNewEmail);
    }

    private void OnEnable()
    {
        OnTipNewEmail(Singleton<EmailMgr>.Instance().HasNew);
    }

    private void OpenMail(GameObject obj = null)
    {
        // Sends the switch-to-mail-view notification with true and hides the button.
        Utils.Notify(Utils.ParseEnum(UIGameMsgType, FrameWork.UIGameMsgType.UINotify_Switch_EmailView), true);
        m_tr.SetActive(false);
    }

    private void OnTipNewEmail(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // True hides the button and shows the entry object. The object is instantiated under the
        // first UIRoot the first time, and reactivated after that. False only shows the button.
        bool flag = System.Convert.ToBoolean(obj);
        m_tr.SetActive(!flag);
        if (flag)
        {
            if ((bool)m_objEnterMail)
            {
                m_objEnterMail.SetActive(true);
                return;
            }
            m_objEnterMail = Instantiate(m_objEnterMailPre, UIRoot.list[0].transform);
        }
    }

    /// <summary>
    /// The entry object must have been created by OnTipNewEmail before this is called.
    /// </summary>
    public void EnableButton()
    {
        m_objEnterMail.SetActive(false);
        m_tr.SetActive(true);
    }

    /// <summary>
    /// Cycles the sprite through frames 01 to 06: i goes 1 to 6, and at 7 it is set back to 1. Each
    /// frame waits five times the current frame's deltaTime.
    /// </summary>
    private IEnumerator Flying()
    {
        int i = 0;
        while (true)
        {
            int num;
            i = (num = i + 1);
            if (num > 6)
            {
                i = 1;
            }
            m_spEmail.spriteName = string.Format("icon_youxiang_ani0{0}", i);
            yield return new WaitForSeconds(Time.deltaTime * 5f);
        }
    }
}
