/*
 * Shows a short mail tip. Tapping its button opens the email view. Otherwise the tip closes itself
 * on a timer, or at once when the email view is already showing.
 */
using System.Collections;

using UnityEngine;

/// <summary>
/// 领取道具获得信件时，轻提示
/// </summary>
public class UIPopTipMail : UIActionBase
{
        [NguiBufField(new int[] { 0 })]
    Transform m_tf;

        [NguiBufField(new int[] { 1 })]
    Animator m_animator;

         [NguiBufField(new int[] { 2 })]
    Transform m_btnMail;
    float m_upTime ;
    public float m_rt = 4f;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_btnMail, OnOpenMail, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_upTime = m_animator.GetCurrentAnimatorStateInfo(0).length;
    }

    void OnOpenMail(object obj)
    {
        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_EmailView, true);
        OnBackEvent(null);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if(MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIEMAILVIEW))
        {
            OnBackEvent(null);
            return;
        }
        else
        StartCoroutine(PlayAnim());
    }

    IEnumerator PlayAnim()
    {
        // With a 1-second opening clip, the isRotate flag is set at 3 seconds. With the default
        // m_rt of 4, the tip then closes at 7 seconds.
        yield return new WaitForSeconds(m_upTime + 2);
        m_animator.SetBool("isRotate", true);
        yield return new WaitForSeconds(m_rt);
        OnBackEvent(null);
    }
}
