/*
 * Runs the security-center popup, which switches between sub-panels: the tourist guide, the
 * account summary, bind, unbind, password change with or without a bound phone, and password
 * retrieval. Awake resolves every widget. Init, which needs those fields, registers notifications,
 * builds the bind-reward icons and wires the buttons. Outside the login scene, OnEnable calls
 * InitView. InitView clears all inputs and picks the tourist or account panel from the last-login
 * account's bound phone and account type. Every successful bind, unbind or password change sends a
 * notification routed to OnActionSuccess. That handler re-runs InitView, so the popup always
 * returns to its top-level panel showing fresh account data.
 */
using FrameWork;
using UnityEngine;
using Color = FrameWork.Define;

public class UISafeCenterView : UIPopView {
    //新手账号引导界面
    private UnityEngine.Transform mToutistTF;
    /// <summary>
    /// 正常状态界面
    /// </summary>
    private UnityEngine.Transform mAccountTF;
    /// <summary>
    /// 账号界面的标题
    /// </summary>
    private UILabel mAccountTFTitle;
    private UnityEngine.Transform mAccountModifyWordBtn;
    private UnityEngine.Transform mAccountPhoneBindBtn;
    private UILabel mAccountModifyLabel;
    private UILabel mAccountPhoneBindBLabel;
    /// <summary>
    /// 修改密码界面
    /// </summary>
    private UnityEngine.Transform mModifyPassWordTF;

    private UnityEngine.Transform mRetrievePassword;
    /// <summary>
    /// 手机解绑界面
    /// </summary>
    private UnityEngine.Transform mUnBindTF;
    private UILabel mUnBindTFTitle;
    private UIInput mUnBindTfIdentifyCode;
    private UILabel mUnBindDes;
    private UnityEngine.Transform mUnBindCancel;
    private UnityEngine.Transform mUnBindModify;
    private UnityEngine.Transform mUnBindGetCode;
    private UILabel mUnBindTimeLb;
    private UISprite mUnBindTimeBg;
    private UnityEngine.Transform mUnBindTFIdentifyCodebtn;

    /// <summary>
    /// 绑定界面
    /// </summary>
    private UnityEngine.Transform mBindTF;
    private UnityEngine.Transform mBindTFIdentifyCodebtn;
    private UIInput mBindTFIdentifyCode;
    private UIInput mBindTFMobileNum;
    private UnityEngine.Transform mBindTFCancel;
    private UnityEngine.Transform mBindTFModify;
    private UISprite mBindCodeBg;
    private UILabel mBindCodeLb;

    /// <summary>
    /// 未绑定手机修改密码界面
    /// </summary>
    private UnityEngine.Transform mUnPhoneTF;
    private UIInput mUnPhoneOldPW;
    private UIInput mUnPhoneNEWPW;
    private UIInput mUnPhoneSureNewPW;
    private UnityEngine.Transform mUnPhoneCancel;
    private UnityEngine.Transform mUnPhoneSure;

    //礼物展示
    public UnityEngine.Transform itemIcon;
    private UnityEngine.Transform mItemShow;
    private Utils.SimplePool<UIItemIcon> mpool;
    private UIGrid mItemGrid;
    private UnityEngine.Transform mClose;
    private bool mPlayerBindphone;
    /// <summary>
    /// Countdown length passed to Clock, and the starting value of each countdown's local counter.
    /// </summary>
    private int CD = 60;
    private EN_LABELTYPE mCurLabelType; //当前标签状态记录
    private static System.Action sCachedAction;
    private static NotifyCallBack sCachedCallBack;

    /// <summary>
    /// Most lookups are relative to a sub-panel transform, so the sub-panel names must exist before
    /// their children can be found.
    /// </summary>
    void Awake() {
        this.mToutistTF = this.transform.Find("Tourist");
        // The pool is built from the public itemIcon template. No code here assigns that field, so
        // it has to be set from outside before Awake runs.
        this.mpool = new Utils.SimplePool<UIItemIcon> (this.itemIcon);
        this.mAccountTF = this.transform.Find("Account");
        this.mAccountTFTitle = this.mAccountTF.Find("Title").GetComponent<UILabel>();
        this.mAccountModifyWordBtn = this.mAccountTF.Find("ModifyPassWord");
        this.mAccountPhoneBindBtn = this.mAccountTF.Find("PhoneNum");
        this.mAccountModifyLabel = this.mAccountModifyWordBtn.Find("Label").GetComponent<UILabel>();
        this.mAccountPhoneBindBLabel = this.mAccountPhoneBindBtn.Find("Label").GetComponent<UILabel>();
        this.mItemShow = this.mAccountTF.Find("Award");
        this.mItemGrid = this.mAccountTF.Find("Award/Sprite").GetComponent<UIGrid>();
        this.mUnBindTF = this.transform.Find("UnBind");
        this.mUnBindTFTitle = this.mUnBindTF.Find("Title").GetComponent<UILabel>();
        this.mUnBindTfIdentifyCode = this.mUnBindTF.Find("IdentifyCode").GetComponent<UIInput>();
        this.mUnBindDes = this.mUnBindTF.Find("Des").GetComponent<UILabel>();
        this.mUnBindModify = this.mUnBindTF.Find("Modify");
        this.mUnBindCancel = this.mUnBindTF.Find("Cancel");
        this.mUnBindTimeLb = this.mUnBindTfIdentifyCode.transform.Find("getIndentifyCode/Label").GetComponent<UILabel>();
        this.mUnBindTimeBg = this.mUnBindTfIdentifyCode.transform.Find("getIndentifyCode").GetComponent<UISprite>();
        this.mUnBindTFIdentifyCodebtn = this.mUnBindTfIdentifyCode.transform.Find("getIndentifyCode");
        this.mBindTF = this.transform.Find("Bind");
		this.mBindTFIdentifyCode = this.mBindTF.Find ("IdentifyCode").GetComponent<UIInput> ();
        this.mBindTFModify = this.mBindTF.Find("Modify");
        this.mBindTFCancel = this.mBindTF.Find("Cancel");
        this.mBindTFMobileNum = this.mBindTF.Find("MobileNum").GetComponent<UIInput>();
        this.mBindTFIdentifyCodebtn = this.mBindTF.Find("IdentifyCode/getIndentifyCode");
        this.mBindCodeBg = this.mBindTFIdentifyCodebtn.GetComponent<UISprite>();
        this.mBindCodeLb = this.mBindTFIdentifyCodebtn.Find("Label").GetComponent<UILabel>();

        this.mUnPhoneTF = this.transform.Find("UnPhoneModifyPassWord");
        this.mUnPhoneOldPW = this.transform.Find("UnPhoneModifyPassWord/OldPassWord").GetComponent<UIInput>();
        this.mUnPhoneNEWPW = this.transform.Find("UnPhoneModifyPassWord/PassWord").GetComponent<UIInput>();
        this.mUnPhoneSureNewPW = this.transform.Find("UnPhoneModifyPassWord/IdentifyPassWord").GetComponent<UIInput>();
        this.mUnPhoneCancel = this.transform.Find("UnPhoneModifyPassWord/Cancel");
        this.mUnPhoneSure = this.transform.Find("UnPhoneModifyPassWord/Modify");

        this.mModifyPassWordTF = this.transform.Find("ModifyPassWord");
        this.mRetrievePassword = this.transform.Find("RetrievePassword");
        this.mClose = this.transform.Find("Top/cancel");
    }

    /// <summary>
    /// Steps run in this order, using fields resolved in Awake. Nothing guards against a second
    /// call, which would register the notifications, create the reward icons and wire the buttons
    /// again.
    /// </summary>
    public void Init() {
        this.RegisterNotify();
        this.InitAwardItem();
        this.RegisterLisenter();
    }

    /// <summary>
    /// Shows the retrieval panel and hands the account name and bound phone to its
    /// UIRetrievePassword. It also rebinds the close button to hide this object.
    /// </summary>
    public void InitRetrievePassWord(string accountName, string bindPhoneNum) {
        Utils.SetActive(this.mRetrievePassword, true);
        this.mRetrievePassword.GetComponent<UIRetrievePassword>().Init(accountName, bindPhoneNum);

        Utils.OnClick(this.mClose, o =>{
            this.gameObject.SetActive(false);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
    /// <summary>
    /// 获得奖励的
    /// </summary>
    private void InitAwardItem() {
        // Only the first award template is read. Its items are shown only when its KeyWords equal
        // "bindPhone", and an item whose IsExist is false gets no icon.
        AwardTemplate template = TemplateMgr<AwardTemplateMgr, AwardTemplate>.Dic[0];
        if (template.KeyWords == "bindPhone") {
            template.items.ForEach(i => {
                if (i.IsExist) {
                    this.mpool.Create(i.ItemTemplateId.ToString(), this.mItemGrid.transform, UnityEngine.Vector3.zero).Set(i, true);
                }
            });
            // Reposition runs once, after every icon is parented under the grid at the origin, so
            // the grid lays them all out together.
            this.mItemGrid.Reposition();
        }
    }



    //UI激活调用次函数
    protected override void OnEnable() {
        base.OnEnable();
        // In the login scene the panels are left as they are rather than reset by InitView.
        if (GameMgr.Instance().CurScene == EN_SCENE_TYPE.LOGIN) {
            return;
        }
        this.InitView();
    }

    private void RegisterLisenter() {
        // Closing only deactivates the object. The next activation calls OnEnable, which rebuilds
        // the view.
        Utils.OnClick(this.mClose, o => {
            this.gameObject.SetActive(false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mAccountModifyWordBtn, this.OnAccountModifyPW, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mAccountPhoneBindBtn, this.OnAccountPhoneBindOrUnBind, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mUnBindCancel, this.OnUnBindCancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mUnBindModify, this.OnUnBind, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mUnBindTFIdentifyCodebtn, this.OnUnBindCodeFormServer, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mBindTFCancel, this.OnBindCancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mBindTFModify, this.OnBindModify, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mBindTFIdentifyCodebtn, this.OngetCodeFormServer, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mUnPhoneCancel, this.UnPhoneCancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mUnPhoneSure, this.UnPhoneSure, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// Requests a code for the number typed in the bind panel. It follows the same
    /// lock-and-countdown pattern as the tourist panel, using the GETPHONECODE02 clock type.
    /// </summary>
    private void OngetCodeFormServer(object obj) {
        if (!SafeUtils.CheckPhone(this.mBindTFMobileNum.value)) {
            return;
        }

        int CDTime = this.CD;
        this.mBindTFIdentifyCodebtn.GetComponent<BoxCollider>().enabled = false;
        this.mBindCodeLb.color = Color.Dark;
        this.mBindCodeBg.color = Color.Gray;

        Clock.CreateClock(EN_CLOCK_TYPE.GETPHONECODE02, this.CD, p => {
            CDTime--;
            this.mBindCodeLb.text = string.Format(Localization.Get("TEXT_BIND_03"), CDTime);
            this.mBindCodeLb.color = Color.Dark;
            this.mBindCodeBg.color = Color.Gray;
        }, p => {
            this.mBindCodeLb.color = Color.Brown;
            this.mBindCodeBg.color = UnityEngine.Color.white;
            this.mBindCodeLb.text = "TEXT_BIND_06";
            this.mBindTFIdentifyCodebtn.GetComponent<BoxCollider>().enabled = true;
        });
        Main.Instance().OnSendIdentifyCode(GameMgr.Instance().Self.Uid.ToString(), this.mBindTFMobileNum.value, 0);
    }

    /// <summary>
    /// The number comes from the last-login account's stored BindPhone, not from an input. If that
    /// stored number fails CheckPhone, the phone error popup appears and no code is requested.
    /// </summary>
    private void OnUnBindCodeFormServer(object obj) {
        if (!SafeUtils.CheckPhone(AccountMgr.Instance().GetAccoutInfo(AccountMgr.Instance().LastLoginAccount).BindPhone)) {
            return;
        }

        int CDTime = this.CD;
        this.mUnBindTFIdentifyCodebtn.GetComponent<BoxCollider>().enabled = false;
        this.mUnBindTimeLb.color = Color.Dark;
        this.mUnBindTimeBg.color = Color.Gray;

        Clock.CreateClock(EN_CLOCK_TYPE.GETPHONECODE03, this.CD, p => {
            CDTime--;
            this.mUnBindTimeLb.text = string.Format(Localization.Get("TEXT_BIND_03"), CDTime);
            this.mUnBindTimeLb.color = Color.Dark;
            this.mUnBindTimeBg.color = Color.Gray;
        }, p => {
            this.mUnBindTimeLb.color = Color.Brown;
            this.mUnBindTimeBg.color = UnityEngine.Color.white;
            this.mUnBindTimeLb.text = "TEXT_BIND_06";
            this.mUnBindTFIdentifyCodebtn.GetComponent<BoxCollider>().enabled = true;
        });
        Main.Instance().OnSendIdentifyCode(GameMgr.Instance().Self.Uid.ToString(),
            AccountMgr.Instance().GetAccoutInfo(AccountMgr.Instance().LastLoginAccount).BindPhone, 1);
    }

    /// <summary>
    /// Only the code input is checked here. The phone to unbind is read from the stored account
    /// info.
    /// </summary>
    private void OnUnBind(object obj) {
        if (!SafeUtils.CheckCode(this.mUnBindTfIdentifyCode)) {
            return;
        }
        string phoneNum = AccountMgr.Instance().GetAccoutInfo(AccountMgr.Instance().LastLoginAccount).BindPhone;
        string verificationCode = this.mUnBindTfIdentifyCode.value;

        Main.Instance().UNBindPhone(phoneNum, verificationCode, () => {
            PopObj popObj = new PopObj();
            popObj.Type = PopType.Button1PopView;
            popObj.TextKey = "TEXT_SAFECENTERCODE_17";
            popObj.CallBack = o => {
                // Re-saving the account with an empty phone clears its stored binding. The
                // UnBindPhone notification then reaches OnActionSuccess, which rebuilds the view.
                AccountMgr.Instance().AddAccount(AccountMgr.Instance().LastLoginAccount, AccountMgr.Instance().LastLoginPwd, AccountMgr.Instance().LastLoginType, string.Empty);
                GameMgr.Instance().Notify(UIGameMsgType.UINotify_Player_UnBindPhone);
            };
            UIPopsMgr.Instance().CreatePop(popObj);
        });
    }

    /// <summary>
    /// With a bound phone the plain modify-password panel opens. Without one, the panel that asks
    /// for the old password opens instead.
    /// </summary>
    private void OnAccountModifyPW(object obj) {
        Utils.SetActive(this.mAccountTF, false);
        if (!string.IsNullOrEmpty(AccountMgr.Instance().GetAccoutInfo(AccountMgr.Instance().LastLoginAccount).BindPhone)) {
            Utils.SetActive(this.mModifyPassWordTF, true);
        }
        else
        {
            Utils.SetActive(this.mUnPhoneTF, true);
        }
    }

    /// <summary>
    /// Without a bound phone the bind panel opens. With one, the unbind panel opens and its
    /// masked-number title is filled in.
    /// </summary>
    private void OnAccountPhoneBindOrUnBind(object obj) {
        Utils.SetActive(this.mAccountTF, false);
        if (string.IsNullOrEmpty(AccountMgr.Instance().GetAccoutInfo(AccountMgr.Instance().LastLoginAccount).BindPhone)) {
            Utils.SetActive(this.mBindTF, true);
        }
        else {
            Utils.SetActive(this.mUnBindTF, true);
            this.InitUnBindView();
        }
    }

    private void InitUnBindView() {
        this.mUnBindTFTitle.text = string.Format(Localization.Get("CecurityCenter18"),
            this.replacePhoneNum(AccountMgr.Instance().GetAccoutInfo(AccountMgr.Instance().LastLoginAccount).BindPhone));
        this.mUnBindDes.text = Localization.Get("CecurityCenter14");
    }

    private void OnUnBindCancel(object obj) {
        Utils.SetActive(this.mUnBindTF, false);
        Utils.SetActive(this.mAccountTF, true);
    }

    private void OnBindCancel(object obj) {
        Utils.SetActive(this.mBindTF, false);
        Utils.SetActive(this.mAccountTF, true);
    }

    private void UnPhoneCancel(object obj) {
        Utils.SetActive(this.mUnPhoneTF, false);
        Utils.SetActive(this.mAccountTF, true);
    }

    /// <summary>
    /// Only the phone is validated before sending. The request uses the last-login account name and
    /// password together with the typed phone and code.
    /// </summary>
    private void OnBindModify(object obj) {
        if (!SafeUtils.CheckPhone(this.mBindTFMobileNum.value)) {
            return;
        }

        // The account panel stays hidden and the bind panel visible while the request is pending.
        Utils.SetActive(this.mAccountTF, false);
        Utils.SetActive(this.mBindTF, true);

        string account = AccountMgr.Instance().LastLoginAccount;
        string pw = AccountMgr.Instance().LastLoginPwd;
        string phoneNum = this.mBindTFMobileNum.value;
        string verifycationCode = this.mBindTFIdentifyCode.value;

        Main.Instance().OnBindPhone(EN_BINDTYPE.HASACCOUNTBIND,account, pw, phoneNum, verifycationCode, islogined=> {
            PopObj popObj = new PopObj();
            popObj.Type = PopType.Button1PopView;
            popObj.TextKey = string.Format(Localization.Get("CecurityCenter19"), account);
            popObj.CallBack = o => {
                // Once the popup's button callback runs, the account is stored with its password
                // and new phone. The BindPhone notification then refreshes this view through
                // OnActionSuccess.
                AccountMgr.Instance().AddAccount(account, pw, EN_ACCOUNT_TYPE.Account, phoneNum);
                GameMgr.Instance().Notify(UIGameMsgType.UINotify_Player_BindPhone);
                if (!islogined) {
                        UIPopsMgr.Instance().CreateNormalPop("BindingPhone01");
                }
            };
            UIPopsMgr.Instance().CreatePop(popObj);
        });
    }

    private void UnPhoneSure(object obj) {
        // LastLoginPwd is the current password. When it is empty, CheckPwd skips both the
        // old-password match and the same-as-old check.
        if (!SafeUtils.CheckPwd(AccountMgr.Instance().LastLoginPwd, this.mUnPhoneOldPW, this.mUnPhoneNEWPW, this.mUnPhoneSureNewPW)) {
            return;
        }

        string oldpwd = this.mUnPhoneOldPW.value;
        string pw = this.mUnPhoneNEWPW.value;

        Main.Instance().AccountResetPassWord(oldpwd, pw, () => {
            PopObj popObj = new PopObj();
            popObj.Type = PopType.Button1PopView;
            popObj.TextKey = "TEXT_SAFECENTERCODE_18";
            popObj.CallBack = o => {
                // The account is re-saved with an empty password and empty phone. The
                // ModifyPassWord notification then triggers InitView.
                AccountMgr.Instance().AddAccount(AccountMgr.Instance().LastLoginAccount, string.Empty, AccountMgr.Instance().LastLoginType, string.Empty);
                GameMgr.Instance().Notify(UIGameMsgType.UINotify_Player_ModifyPassWord);
                this.mUnPhoneSureNewPW.value = string.Empty;
                this.mUnPhoneNEWPW.value = string.Empty;
                this.mUnPhoneOldPW.value = string.Empty;
            };
            UIPopsMgr.Instance().CreatePop(popObj);
        });
    }


    /// <summary>
    /// All four messages share one handler, so a bind, unbind, password change or close of the
    /// modify-password panel resets the view the same way.
    /// </summary>
    private void RegisterNotify() {
        GameMgr.Instance().Register(UIGameMsgType.UINotify_Player_BindPhone, this, new NotifyCallBack(this.OnActionSuccess));
        GameMgr.Instance().Register(UIGameMsgType.UINotify_Player_ModifyPassWord, this, new NotifyCallBack(this.OnActionSuccess));
        GameMgr.Instance().Register(UIGameMsgType.UINotify_Close_ModifyPassWord, this, new NotifyCallBack(this.OnActionSuccess));
        GameMgr.Instance().Register(UIGameMsgType.UINotify_Player_UnBindPhone, this, new NotifyCallBack(this.OnActionSuccess));
    }


    /// <summary>
    /// Clears every input first, so no typed value survives a refresh.
    /// </summary>
    private void InitView() {
        this.mUnBindTfIdentifyCode.value = string.Empty;
        this.mBindTFIdentifyCode.value = string.Empty;
        this.mBindTFMobileNum.value = string.Empty;
        this.mUnPhoneOldPW.value = string.Empty;
        this.mUnPhoneNEWPW.value = string.Empty;
        this.mUnPhoneSureNewPW.value = string.Empty;
        string account = AccountMgr.Instance().LastLoginAccount;
        string pw = AccountMgr.Instance().LastLoginPwd;
        string phoneNum = AccountMgr.Instance().GetAccoutInfo(account).BindPhone;

        // A device-id account with no bound phone gets the tourist panel. Every other account,
        // bound or not, gets the account summary.
        if (string.IsNullOrEmpty(phoneNum)) {
            if (AccountMgr.Instance().GetAccoutInfo(account).AccountType == EN_ACCOUNT_TYPE.DeviceId) {
                Utils.SetActive(mToutistTF, true);
                Utils.SetActive(mAccountTF, false);
            }
            else {
                Utils.SetActive(mToutistTF, false);
                Utils.SetActive (mAccountTF, true);
                this.SetAccountViewInfo();
            }
        }
        else {
            Utils.SetActive(mToutistTF, false);
            Utils.SetActive (mAccountTF, true);
            this.SetAccountViewInfo();
        }

        // Whichever branch ran, the four action sub-panels are hidden, which returns the popup to
        // its top level. The retrieval panel is not touched here.
        Utils.SetActive(this.mUnBindTF, false);
        Utils.SetActive(this.mBindTF, false);
        Utils.SetActive(this.mUnPhoneTF, false);
        Utils.SetActive(this.mModifyPassWordTF, false);
    }

    /// <summary>
    /// A bound account's title uses CecurityCenter17 with the nickname and masked phone, and its
    /// button shows TEXT_BIND_04. An unbound account uses CecurityCenter15 with the nickname only,
    /// and its button shows TEXT_BIND_05.
    /// </summary>
    private void SetAccountViewInfo() {
        if (!string.IsNullOrEmpty(AccountMgr.Instance().GetAccoutInfo(AccountMgr.Instance().LastLoginAccount).BindPhone)) {
            this.mAccountTFTitle.text = string.Format(Localization.Get("CecurityCenter17"), GameMgr.Instance().Self.NickName,
                this.replacePhoneNum(AccountMgr.Instance().GetAccoutInfo(AccountMgr.Instance().LastLoginAccount).BindPhone));
            this.mAccountPhoneBindBLabel.text = "TEXT_BIND_04";
        }
        else {
            this.mAccountTFTitle.text = string.Format(Localization.Get("CecurityCenter15"), GameMgr.Instance().Self.NickName);
            this.mAccountPhoneBindBLabel.text = "TEXT_BIND_05";
        }

        // The reward strip stays visible only while Main reports that no phone has ever been
        // bound.
        Utils.SetActive(this.mItemShow, !Main.Instance().isEverBindPhone);
    }

    /// <summary>
    /// Masks the middle four digits of the first run of eleven digits: "12345678901" becomes
    /// "123****8901". A string with no such run comes back unchanged.
    /// </summary>
    private string replacePhoneNum(string num) {
        return System.Text.RegularExpressions.Regex.Replace(num, @"(\d{3})\d{4}(\d{4})", "$1****$2");
    }

    private void OnActionSuccess(object obj) {
        this.InitView();
    }

    private enum EN_LABELTYPE  {
        PHONENUM,
        IDENTIFYCODE,
        ACCOUNT,
        PASSWORD,
        SUREPASSWORD,
    }
}
