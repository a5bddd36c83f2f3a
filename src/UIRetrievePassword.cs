/*
 * Resets a forgotten password using an SMS code sent to the phone number bound to the account. The
 * login screen calls Init with the account name and phone number. The code button starts a
 * countdown of CD ticks and requests the SMS, and the confirm button validates the inputs and
 * submits the new password.
 */
using UnityEngine;
using FrameWork;

public class UIRetrievePassword : MonoBehaviour
{
    /// <summary>
    /// These NguiBufField indices are read by NguiBuf.DeSerilize in Awake; the button and its
    /// background sprite share index 5.
    /// </summary>
    [NguiBufField(new int[] { 0 })]
    private UILabel mPhoneNum;
	[NguiBufField(new int[] { 1 })]
	private UIInput mIdentifyCode;
	[NguiBufField(new int[] { 2 })]
	private UIInput mNewPassword;
	[NguiBufField(new int[] { 3 })]
	private UIInput mNewPasswordCheck;
	[NguiBufField(new int[] { 4 })]
	private Transform mConfirm;
	[NguiBufField(new int[] { 5 })]
	private Transform mGetIndentifyCode;
	[NguiBufField(new int[] { 5 })]
	private UISprite mGetIndentifyCodeBg;
	[NguiBufField(new int[] { 6 })]
	private UILabel mGetIndentifyCodeLabel;
    //定义 当前验证码倒计时数
	private int CD = 60;
	//登录的帐号
	private string mAccountName = string.Empty;
	//Awake
	private void Awake()
	{
		// The tagged fields are assigned nowhere else in this class, so this call must come before
		// the OnClick bindings that use them.
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		Utils.OnClick(mGetIndentifyCode, GetIndentifyCode, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(mConfirm, ResetPassWord, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	private void OnEnable()
	{
	    // The three inputs are cleared on every show; the phone label keeps whatever Init last
	    // set.
	    mIdentifyCode.value = string.Empty;
        mNewPassword.value = string.Empty;
	    mNewPasswordCheck.value = string.Empty;
	}

	//OnDisable
	private void OnDisable()
	{
	}

	//接收登录界面发送的帐号 和 绑定的手机号
	public void Init(string accountName, string bindPhoneNum)
	{
	    // Stored for the SMS request and the password reset.
	    mAccountName = accountName;
		mPhoneNum.text = bindPhoneNum;
	}

	//获取验证码
	private void GetIndentifyCode(object obj)
	{
		// CDTime is a local copy captured by the tick callback; with CD 60 the label counts 59, 58
		// and so on. The button's collider stays off until the finish callback turns it back on.
		int CDTime = CD;
		mGetIndentifyCode.GetComponent<BoxCollider>().enabled = false;
		mGetIndentifyCodeLabel.color = Define.Dark;  
		mGetIndentifyCodeBg.color = Define.Gray;
		Clock.CreateClock(EN_CLOCK_TYPE.GETPHONECODE04, CD, (Clock p) =>
		{
			CDTime--;
			mGetIndentifyCodeLabel.color = Define.Dark;
			mGetIndentifyCodeBg.color = Define.Gray;
			mGetIndentifyCodeLabel.text = string.Format(Localization.Get("TEXT_BIND_03"), CDTime);
		}, (Clock p) =>
		{
			mGetIndentifyCodeLabel.color = Define.Brown;
			mGetIndentifyCodeBg.color = Color.white;
			mGetIndentifyCodeLabel.text = "TEXT_BIND_06";
			mGetIndentifyCode.GetComponent<BoxCollider>().enabled = true; //按钮可点击
        });
        // The SMS request is sent right after the countdown starts, using the stored account name.
        Main.Instance().SmsServiceNew(mAccountName, 3);
	}

	//提交重置密码
	private void ResetPassWord(object obj){
		//验证是否输入合规范的验证码
        if (!SafeUtils.CheckCode(mIdentifyCode))
        {
            // If the code fails the check, nothing is submitted.
            return;
        }

        //检测新密码是否为空和格式的验证
        if (!SafeUtils.CheckPwd(string.Empty, null, mNewPassword, mNewPasswordCheck))
        {
            return;
        }

		// On success, the parent panel is hidden and a one-button popup appears. Its callback
		// re-adds LastLoginAccount with an empty password and the phone number shown.
		Main.Instance().ForgetPassword(mAccountName, mNewPassword.value, mIdentifyCode.value, ()=>
		{
		    Utils.SetActive(transform.parent, false);
		    PopObj _obj = new PopObj()
		    {
				Type = PopType.Button1PopView,
		        TextKey = "TEXT_SAFECENTERCODE_16",
                CallBack = (o) =>
                {
                    Singleton<AccountMgr>.Instance().AddAccount(Singleton < AccountMgr>.Instance().LastLoginAccount, string.Empty, EN_ACCOUNT_TYPE.Account, mPhoneNum.text);
                }
		    };
		    Singleton<UIPopsMgr>.Instance().CreatePop(_obj);
		});
	}
}
