/*
 * Runs a password-change panel that requires a phone number and an SMS code. OnEnable empties
 * every input each time the panel is shown. The code button starts a 60-step countdown and asks
 * Main to send a code. The modify button checks the phone number, passwords and code before asking
 * Main to reset the password. On success a one-button popup appears, and its confirmation records
 * the account again with the phone number and sends the password-modified notification.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UISelfModifyPassWorld : MonoBehaviour
{
    Transform mGetIndentifyCode;//获取验证码
    UILabel mTimeLabel;//获取验证码倒计时
    UISprite mTimeBg;//获取验证码背景
    bool mPlayerBindphone;//是否绑定手机
    UIInput mIndentifyCode;//验证码
    UIInput mPhoneNum;//手机号
    UIInput mPassworld;//密码
    UIInput mSurePassworld;//确认密码
    Transform mBundingBtn;//确定修改
    UIInput mOldPassWord;//老密码
    Transform mModifyPassWord;//修改密码
    Transform mBindOrUnBindPhone;//绑定按钮
    Transform mCancel;//取消
    string mPhoneNumStr = string.Empty;
    /// <summary>
    /// 倒计时
    /// </summary>
    int CD = 60;
    void Awake()
    {
        mPhoneNum = transform.Find("MobileNum").GetComponent<UIInput>();
        mIndentifyCode = transform.Find("IdentifyCode").GetComponent<UIInput>();
        mGetIndentifyCode = transform.Find("IdentifyCode/getIndentifyCode");
        mTimeBg = transform.Find("IdentifyCode/getIndentifyCode").GetComponent<UISprite>();
        mTimeLabel = transform.Find("IdentifyCode/getIndentifyCode/Label").GetComponent<UILabel>();
        mPassworld = transform.Find("PassWord").GetComponent<UIInput>();
        mSurePassworld = transform.Find("IdentifyPassWord").GetComponent<UIInput>();
        mBundingBtn = transform.Find("Modify");
        mOldPassWord = transform.Find("OldPassWord").GetComponent<UIInput>();
        mCancel = transform.Find("Cancel");
        RegisterClick();
    }
    void OnEnable()
    {
        mPhoneNum.value = string.Empty;
        mPassworld.value = string.Empty;
        mSurePassworld.value = string.Empty;
        mOldPassWord.value = string.Empty;
        mIndentifyCode.value = string.Empty;
    }
    void RegisterClick()
    {
        Utils.OnClick(mGetIndentifyCode, OngetCodeFormServer, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mBundingBtn, OnBinding, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mCancel, OnCanelRestPW, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
    //绑定手机
    void OnBinding(object obj)
    {
        if (!SafeUtils.CheckPhone(mPhoneNum.value))
            return;
        // The old password entered is checked against the password of the last login; each failed
        // check returns without sending a request.
        if (!SafeUtils.CheckPwd(Singleton<AccountMgr>.Instance().LastLoginPwd, mOldPassWord,mPassworld, mSurePassworld))
            return;
        if (!SafeUtils.CheckCode(mIndentifyCode))
            return;
        string newsPassworld = mPassworld.value;
        string phoneNum = mPhoneNum.value;
        string indentifyCode = mIndentifyCode.value;
        string oldpw = mOldPassWord.value;
        MonoSingleton<Main>.Instance().PhoneResetPassWord(oldpw, newsPassworld, phoneNum, indentifyCode, delegate
        {
            PopObj popObj = new PopObj();
            popObj.Type = PopType.Button1PopView;
            popObj.TextKey = "TEXT_SAFECENTERCODE_18";
            popObj.CallBack = delegate(object o)
            {
                // The account is added again with an empty password string and the phone number
                // that was submitted.
                Singleton<AccountMgr>.Instance().AddAccount(Singleton<AccountMgr>.Instance().LastLoginAccount, string.Empty, EN_ACCOUNT_TYPE.Account,phoneNum,false);
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Player_ModifyPassWord, null);
            };
            Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
        });
    }
    //获取验证码
    void OngetCodeFormServer(object obj)
    {
        if (!SafeUtils.CheckPhone(mPhoneNum.value))
            return;
        // CDTime is a local captured by the tick delegate, so each press counts down from 60
        // again, independent of the field.
        int CDTime = CD;
        var mWinCodeBoxCollider = mGetIndentifyCode.GetComponent<BoxCollider>();
        // The button's collider stays disabled until the clock's end delegate turns it back on, so
        // the button cannot be pressed again during the countdown.
        mWinCodeBoxCollider.enabled = false;
        mTimeLabel.color = Define.Dark;
        mTimeBg.color = Define.Gray;
        Clock.CreateClock(EN_CLOCK_TYPE.GETPHONECODE04, CD,
           delegate
           {
               // The count is decremented before it is displayed, so the first tick shows 59.
               CDTime--;
               mTimeLabel.color = Define.Dark;
               mTimeBg.color = Define.Gray;
               mTimeLabel.text = string.Format(Localization.Get("TEXT_BIND_03"), CDTime);
           },
           delegate
           {
               mTimeLabel.color = Define.Brown;
               mTimeBg.color = Color.white;
               mTimeLabel.text = "TEXT_BIND_06";
               mWinCodeBoxCollider.enabled = true;
           },
           null, false
           );
        //发送验证码
        MonoSingleton<Main>.Instance().OnSendIdentifyCode(Singleton<GameMgr>.Instance().Self.Uid.ToString(), mPhoneNum.value,2);
    }
    //取消
    void OnCanelRestPW(object obj)
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Close_ModifyPassWord, null);
    }
}
