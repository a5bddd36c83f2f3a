/*
 * Drives the tourist panel that binds a phone number to a new account. Awake resolves child
 * widgets by fixed paths and wires the two buttons. OnEnable clears every input, so each
 * activation starts from a blank form. The code button validates the phone, locks itself behind a
 * countdown and asks Main to send a code. The bind button runs the SafeUtils and AccountMgr checks
 * in order. It then passes the captured values to Main.OnBindPhone, whose callback shows a
 * confirmation popup that stores the account and broadcasts the bind.
 */
using FrameWork;
using UnityEngine;
using Color = FrameWork.Define;

public class UISafeCenterTourist : UnityEngine.MonoBehaviour {
    private UnityEngine.Transform mGetIndentifyCode;
    private UILabel mTimeLabel;
    private UISprite mTimeBg;
    private int CD = 60;
    private bool mPlayerBindphone;
    private UIInput mIndentifyCode;
    private UIInput mPhoneNum;
    private UIInput mAccount;
    private UIInput mPassworld;
    private UIInput mSurePassworld;
    private UnityEngine.Transform mBundingBtn;
    private UILabel mAccountLabel;
    private UnityEngine.Transform mModifyPassWord;
    private string mPhoneNumStr = string.Empty;


    public UISafeCenterTourist() {}

    /// <summary>
    /// Unity runs Awake before the first OnEnable, so these fields are set before OnEnable clears
    /// them. A renamed child in the prefab makes Find return null here.
    /// </summary>
    void Awake() {
        this.mPhoneNum = this.transform.Find("MobileNum").GetComponent<UIInput>();
        this.mIndentifyCode = this.transform.Find("IdentifyCode").GetComponent<UIInput>();
        this.mGetIndentifyCode = this.transform.Find("IdentifyCode/getIndentifyCode");
        this.mTimeBg = this.transform.Find("IdentifyCode/getIndentifyCode").GetComponent<UISprite>();
        this.mTimeLabel = this.transform.Find("IdentifyCode/getIndentifyCode/Label").GetComponent<UILabel>();
        this.mAccount = this.transform.Find("Account").GetComponent<UIInput>();
        this.mPassworld = this.transform.Find("PassWord").GetComponent<UIInput>();
        this.mSurePassworld = this.transform.Find("IdentifyPassWord").GetComponent<UIInput>();
        this.mBundingBtn = this.transform.Find("Bunding");
        this.RegisterClick();
    }

    private void OnEnable() {
        this.mIndentifyCode.value = string.Empty;
        this.mPhoneNum.value = string.Empty;
        this.mAccount.value = string.Empty;
        this.mPassworld.value = string.Empty;
        this.mSurePassworld.value = string.Empty;
    }

    private void RegisterClick() {
        Utils.OnClick(this.mGetIndentifyCode, new UIEventListener.VoidDelegate(this.OngetCodeFormServer), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mBundingBtn, new UIEventListener.VoidDelegate(this.OnBinding), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// Checks run in the order phone, code, account, password. Each failed check shows its own
    /// popup and returns, so only the first problem is reported.
    /// </summary>
    private void OnBinding(object obj) {
        if (!SafeUtils.CheckPhone(this.mPhoneNum.value)) {
            return;
        }

        if (!SafeUtils.CheckCode(this.mIndentifyCode)) {
            return;
        }

        if (!AccountMgr.CheckAccount(this.mAccount.value, true)) {
            return;
        }

        // An empty current password and a null old-password input make CheckPwd test only the new
        // password and its confirmation.
        if (!SafeUtils.CheckPwd(string.Empty, null, this.mPassworld, this.mSurePassworld)) {
            return;
        }

        // The values are copied into locals so the callback uses exactly what was submitted,
        // whatever the inputs hold later.
        string Account = this.mAccount.value;
        string password = this.mPassworld.value;
        string phoneNum = this.mPhoneNum.value;
        string verificationCode = this.mIndentifyCode.value;

        Main.Instance().OnBindPhone(EN_BINDTYPE.TOURISTBIND,Account, password, phoneNum, verificationCode,
            islogined =>{
                PopObj popObj = new PopObj();
                popObj.Type = PopType.Button1PopView;
                popObj.TextKey = string.Format(Localization.Get("CecurityCenter19"), Account);
                // Only when the popup's button callback runs is the account stored locally, with
                // an empty password and the bound phone. The bind notification is then sent, and
                // when islogined is false a further BindingPhone01 popup follows.
                popObj.CallBack = o => {
                    AccountMgr.Instance().AddAccount(Account, string.Empty, EN_ACCOUNT_TYPE.Account, phoneNum);
                    GameMgr.Instance().Notify(UIGameMsgType.UINotify_Player_BindPhone);
                    if (!islogined) {
                        UIPopsMgr.Instance().CreateNormalPop("BindingPhone01");
                    }
                };
                UIPopsMgr.Instance().CreatePop(popObj);
            }
        );
    }

    /// <summary>
    /// Disabling the collider blocks repeat requests until the clock's second callback turns it
    /// back on.
    /// </summary>
    private void OngetCodeFormServer(object obj) {
        if (!SafeUtils.CheckPhone(this.mPhoneNum.value)) {
            return;
        }

        // A local copy is used so every request restarts from CD (60) and the field itself never
        // changes. The first tick decrements it to 59 and shows 59 in the TEXT_BIND_03 text.
        int CDTime = this.CD;
        this.mGetIndentifyCode.GetComponent<BoxCollider>().enabled = false;
        this.mTimeLabel.color = Color.Dark;
        this.mTimeBg.color = Color.Gray;


        Clock.CreateClock(EN_CLOCK_TYPE.GETPHONECODE01, this.CD, p => {
            CDTime--;
            this.mTimeLabel.text = string.Format(Localization.Get("TEXT_BIND_03"), CDTime);
            this.mTimeLabel.color = Color.Dark;
            this.mTimeBg.color = Color.Gray;
        }, p => {
            this.mTimeLabel.color = Color.Brown;
            this.mTimeBg.color = UnityEngine.Color.white;
            this.mTimeLabel.text = "TEXT_BIND_06";
            this.mGetIndentifyCode.GetComponent<BoxCollider>().enabled = true;
        });
        // The bind forms pass 0 as the last argument, and the unbind form in the security-center
        // view passes 1.
        Main.Instance().OnSendIdentifyCode(GameMgr.Instance().Self.Uid.ToString(), this.mPhoneNum.GetComponent<UIInput>().value, 0);
    }
}
