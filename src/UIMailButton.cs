/*
 * Keeps the mail button's "new" marker in line with EmailMgr.HasNew on load, on enable, and on
 * new-mail or mail-view refresh messages. The whole button is hidden when ServerSwitch.OpenEmail
 * is off.
 */
using System;
using UnityEngine;
using FrameWork;

/// <summary>
/// 邮件按钮
/// </summary>
public class UIMailButton : UIOpenHelper
{
    Transform mNew;

    protected override void Onload()
    {
        mNew = transform.Find("new");
        Utils.SetActive(mNew,Singleton<EmailMgr>.Instance().HasNew);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_New_Email, this, OnTipNewEmail);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Refresh_EmailView, this, (o) => { OnEnable(); });
        gameObject.SetActive(Singleton<ServerSwitch>.Instance().OpenEmail);
    }

    void OnTipNewEmail(object ob)
    {
        // A true payload triggers RequestEmailData before the marker is reread from HasNew.
        bool isNewEmail = Convert.ToBoolean(ob);
        if(isNewEmail)
        {
            Singleton<EmailMgr>.Instance().RequestEmailData();
        }
        mNew.gameObject.SetActive(Singleton<EmailMgr>.Instance().HasNew);
    }

    void OnEnable()
    {
        mNew.gameObject.SetActive(Singleton<EmailMgr>.Instance().HasNew);
    }
}
