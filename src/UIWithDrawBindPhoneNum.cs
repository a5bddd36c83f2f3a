/*
 * Collects a phone number entered twice and, when valid and matching, sends it to the server to
 * bind for withdrawal. It then opens the withdraw description view and always closes this
 * phone-number view once validation passes.
 */
using System;
using SimpleJson;
using UnityEngine;

public class UIWithDrawBindPhoneNum : UIPopView
{
    [SerializeField]
    Transform m_trAffirmBtn;

    [SerializeField]
    UIInput m_iptFirst;

    [SerializeField]
    UIInput m_iptAgain;

    [SerializeField]
    Transform m_trCloseBtn;

    private void Start()
    {
        Utils.OnClick(m_trAffirmBtn, Affirm, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_trCloseBtn, OnBackEvent);
    }

    /// <summary>
    /// 确认回调
    /// </summary>
    void Affirm(object obj = null)
    {
        // If the first input fails SafeUtils.CheckPhone, the method returns early and the view
        // stays open; the second input is not checked on its own.
        print("affirm");

        ///校验
        if (!SafeUtils.CheckPhone(m_iptFirst.value)) return;

        if (Judge())
        {
            ///提交服务器提现，绑定手机号码
            JsonObject json = new JsonObject();
            // The second input's value is sent; Judge has just confirmed it equals the first.
            json[MessageKey.mobileNumber] = m_iptAgain.value;
      

            MonoSingleton<Net>.Instance().Request(RequestPro.SetRedPacketForNewBindPhoneNum, json, (response) => {
                int requestResult = Utils.GetInt(response, MessageKey.result, -1);
                if (!requestResult.Equals(0))
                {
                    Debuger.LogError("bind phone num to serve fail!");
                }

            }, true, true, string.Empty, null, 60);

            // The description view opens right away; a failed bind is only logged in the response
            // callback.
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIWITHDRAWDESC);
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SAME_PHONE");
        }
        // Runs after both the match and mismatch branches, so a mismatch shows the pop-up and also
        // closes this view.
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIWITHDRAWPHONENUMBER);
    }

    bool Judge()
    {
        return m_iptFirst.value == m_iptAgain.value ? true : false;
    }
}
