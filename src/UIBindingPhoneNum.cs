/*
 * Runs the phone binding form. Sending a code stores the phone number and password, requests a
 * code, and starts a countdown that locks the send button; confirming sends the same stored values
 * with the entered code. Cancel clears the inputs, resets the countdown and hides the form. The
 * click handlers and the TimerTask coroutine share m_state, m_countdown and m_time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;



[AddComponentMenu("Game/UIBindingPhoneNum")]
public class UIBindingPhoneNum : MonoBehaviour
{
    Transform m_transform;

    UIInput m_phoneNum;
    UIInput m_password;
    UIInput m_verificationCode;
    Transform m_sendCode;
    UILabel m_sendText;
    GameObject m_ensure;
    GameObject m_cancel;

    public Transform m_tips;    //绑定提示板
    /// <summary>
    /// Seconds left before a new code may be requested; reset to 60 after expiry or cancel.
    /// </summary>
    public int m_countdown = 60;
    float m_time;               //时间

    VerState m_state;

    string m_phoneNums;
    /// <summary>
    /// Stored at send time, so OnBinding uses these values even if the inputs are edited afterward.
    /// </summary>
    string m_passwords;


    void Awake()
    {
        m_transform = transform;

        m_phoneNum = m_transform.Find("PhoneNum/num").GetComponent<UIInput>();
        m_password = m_transform.Find("PassWord/num").GetComponent<UIInput>();
        m_verificationCode = m_transform.Find("VerificationCode/num").GetComponent<UIInput>();
        m_sendCode = m_transform.Find("SendCode");
        m_sendText = m_sendCode.Find("Label").GetComponent<UILabel>();
        m_ensure = m_transform.Find("Ensure").gameObject;
        m_cancel = m_transform.Find("Cancel").gameObject;

        Listener();
    }


    #region 事件监听
    private void Listener()
    {
        UIEventListener.Get(m_sendCode.gameObject).onClick = OnSendCode;
        UIEventListener.Get(m_ensure).onClick = OnBinding;
        UIEventListener.Get(m_cancel).onClick = OnCancel;
    }
    private void OnSendCode(GameObject send)
    {
        m_phoneNums = m_phoneNum.value;
        m_passwords = m_password.value;
        // If the phone field still shows its placeholder or the password is under six characters,
        // nothing is sent and no timer starts.
        if (m_phoneNums == m_phoneNum.defaultText)
            return;
        if (m_passwords.Length < 6)
            return;

        MonoSingleton<NetMgr>.Instance().RequestSendCode(m_phoneNums, m_passwords);

        m_state = VerState.Sent;
        OnChangeButtonState(m_state);
        StartCoroutine(TimerTask());
    }

    private void OnBinding(GameObject send)
    {
        // The code input must differ from its placeholder; the phone number and password come from
        // the last OnSendCode.
        if (m_verificationCode.value == m_verificationCode.defaultText)
            return;

        MonoSingleton<NetMgr>.Instance().RequestBindingPhoneNum(m_phoneNums, m_passwords, m_verificationCode.value);
    }
    private void OnCancel(GameObject send)
    {
        ResetView();
        gameObject.SetActive(false);
    }
    void ResetView()
    {
        m_phoneNum.value = string.Empty;
        m_password.value = string.Empty;
        m_verificationCode.value = string.Empty;
        m_state = VerState.None;
        m_time = 0;
        m_countdown = 60;
        OnChangeButtonState(m_state);
    }

    #endregion


    /// <summary>
    /// 改变状态显示
    /// </summary>
    /// <param name="state"></param>
    private void OnChangeButtonState(VerState state)
    {
        BoxCollider boxCollider = m_sendCode.GetComponent<BoxCollider>();
        switch (state)
        {
            case VerState.None:
                m_sendText.text = "TEXT_BIND_01";
                boxCollider.enabled = true;
                break;
            case VerState.OverTime:
                m_sendText.text = "TEXT_BIND_02";
                boxCollider.enabled = true;
                break;
            case VerState.Sent:
                // Disabling the collider blocks a second send while the countdown runs.
                if (boxCollider.enabled)
                    boxCollider.enabled = false;
                m_sendText.text = string.Format("{0}s", m_countdown);
                break;
        }
    }

    IEnumerator TimerTask()
    {
        // Loops once per frame while the state is Sent. m_time adds up frame time, and each full
        // second lowers m_countdown by one, so 60 seconds pass before OverTime enables sending
        // again. Cancel sets the state to None, which ends the loop on its next pass.
        while (m_state == VerState.Sent)
        {
            if (m_countdown <= 0)
            {
                m_state = VerState.OverTime;
                m_time = 0;
                StopCoroutine("TimerTask");
                OnChangeButtonState(m_state);
                m_countdown = 60;
                break;
            }
            else
            {
                m_time += Time.deltaTime;
                if (m_time >= 1)
                {
                    m_countdown--;
                    m_sendText.text = string.Format("{0}s", m_countdown);
                    m_time = 0;
                }
            }
            yield return new WaitForEndOfFrame();
        }

    }


}
