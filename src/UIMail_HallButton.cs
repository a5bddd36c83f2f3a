/*
 * Hall mail button whose Tween child and collider are shown only while there is new mail. On new
 * mail it requests mail data, then a coroutine shows the Light child after the Tween animator's
 * state length. That length, mtime, is read once at load from layer 0's current state.
 */
using System;
using UnityEngine;
using FrameWork;
using System.Collections;

/// <summary>
/// 新大厅邮箱按钮
/// </summary>
public class UIMailHallButton : UIOpenHelper
{
    Transform mMain;
    BoxCollider mbc;
    Animator mAnimator;
    Transform mLight;
    float mtime;

    protected override void Onload()
    {
        mMain = transform.Find("Tween");
        mLight = transform.Find("Light_01");
        mbc = transform.GetComponent<BoxCollider>();
        mAnimator = mMain.GetComponent<Animator>();
        mtime = mAnimator.GetCurrentAnimatorStateInfo(0).length;
        Utils.SetActive(mMain, false);
        Utils.SetActive(mLight, false);
        mbc.enabled = false;
        gameObject.SetActive(Singleton<ServerSwitch>.Instance().OpenEmail);
        if (Singleton<ServerSwitch>.Instance().OpenEmail)
        {
            Utils.Register(FrameWork.UIGameMsgType.UINotify_New_Email, this, OnTipNewEmail);
        }
    }

    void OnEnable()
    {
        OnTipNewEmail(Singleton<EmailMgr>.Instance().HasNew);
    }

    void OnTipNewEmail(object ob)
    {
        bool isNewEmail = Convert.ToBoolean(ob);
        // Cancels a pending delayed light first, so a quick no-mail message is not followed by the
        // light turning back on.
        StopCoroutine("IEDelayHide");
        Utils.SetActive(mMain, isNewEmail);
        mbc.enabled = isNewEmail;
        if (!isNewEmail)
        {
            Utils.SetActive(mLight, false);
        }

        if (isNewEmail)
        {
            Singleton<EmailMgr>.Instance().RequestEmailData();
            StartCoroutine("IEDelayHide");
        }
    }

    IEnumerator IEDelayHide()
    {
        yield return new WaitForSeconds(mtime);
        Utils.SetActive(mLight, true);
    }
}
