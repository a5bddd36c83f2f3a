/*
 * Runs the account window, which has a login tab and a register tab. Awake looks up each control
 * by child path, wires the buttons, registers DelAccount for the UINotify_Del_Account message and
 * builds the saved-account list for the last quick-login type. The current account type decides
 * which saved accounts AccountMgr returns into m_CurrentAccoutList. UpdateScrollList rebuilds the
 * dropdown from that list, prefills the inputs with its first entry and resizes the frame. Each
 * list item is named after its AccountMgr index, which selection and deletion parse back; deletion
 * keeps that index until a confirm popup sends the message that reaches DelAccount.
 */
using FrameWork;
using System.Collections.Generic;
using UnityEngine;

internal class UILogInAndRegister : UIPopView
{
    //关闭窗口按钮
    private Transform m_closeBtn;
    //登录toggle
    private Transform m_toggleLogin;
    private Transform m_btn_login;
    private Transform m_accountLabel;
    private Transform m_passWordLabel;
    private Transform m_listBtn;
    private Transform m_acountList;
    private Transform m_acountListGrid;
    private Transform m_accountItemPrefab;
    private Transform[] _listItem;//实际的帐号物体


    //注册toggle
    private Transform m_toggleRegister;
    private Transform m_RegisterAcountLable;
    private Transform m_RegisterPassWordLable;
    private Transform m_RegisterSureButton;
    private Transform m_ForgetPassword;

    //0 手机号 1 昵称
    private Transform m_LoginTypeBtn;
    private UILabel m_LoginTypeLabel;
    private UILabel m_AccountDes;
    /// <summary>
    /// AccountMgr indices of the accounts shown for the current type, in the order AccountMgr
    /// returns them; replaced on each SetAccountType call.
    /// </summary>
    private List<int> m_CurrentAccoutList = new List<int>();
    /// <summary>
    /// SetAccountType handles None, Account, NickName and DeviceId; None and any other value become
    /// Account.
    /// </summary>
    private EN_ACCOUNT_TYPE m_CurrentAccountType;

    /// <summary>
    /// Last selected AccountMgr index; reset to 0 whenever the list is destroyed.
    /// </summary>
    private int m_selectIndex;
    /// <summary>
    /// AccountMgr index of the item whose delete button was pressed, kept until the confirm popup
    /// leads to DelAccount.
    /// </summary>
    private int m_willDelIndex;


    /// <summary>
    /// Each path must match the prefab hierarchy, since later lookups chain off earlier results
    /// such as m_toggleLogin and m_accountLabel.
    /// </summary>
    void Awake()
    {
        //控件初始化
        m_closeBtn = this.transform.Find("Btn_Close");
        m_toggleLogin = this.transform.Find("Toggle_NormalLogIn");
        m_btn_login = m_toggleLogin.transform.Find("Btn_Login");
        m_accountLabel = m_toggleLogin.transform.Find("AccountLabel");
        m_passWordLabel = m_toggleLogin.transform.Find("PassWordLabel");
        m_listBtn = m_accountLabel.transform.Find("ListButton");
        m_acountList = m_toggleLogin.transform.Find("ListContainer");
        m_acountListGrid = m_toggleLogin.transform.Find("ListContainer/ScrollList/UIGrid");
        m_LoginTypeBtn = m_accountLabel.transform.Find("change");
        m_AccountDes = m_accountLabel.transform.Find("Des").GetComponent<UILabel>();
        m_LoginTypeLabel = m_LoginTypeBtn.transform.Find("Label").GetComponent<UILabel>();

        m_toggleRegister = this.transform.Find("Toggle_Register");
        m_RegisterAcountLable = m_toggleRegister.transform.Find("AccountLabel");
        m_RegisterPassWordLable = m_toggleRegister.transform.Find("PassWordLabel");
        m_RegisterSureButton = m_toggleRegister.transform.Find("Btn_Register");

        m_accountItemPrefab = transform.Find("Go/AccountListItem");
        m_ForgetPassword = m_passWordLabel.transform.Find("ForgetPassword");

        //事件注册
        Utils.OnClick(m_ForgetPassword, OnForgetPassword, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_RegisterSureButton, OnNormalRegist, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_listBtn, OnOpenOrCloseList, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btn_login, OnLogin, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_closeBtn, OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_LoginTypeBtn, OnChanegLoginType, EN_MUSIC_TYPE.MUSIC_001_BUTTON);


        //注册账号输入框切换
        m_accountLabel.GetComponent<UIInput>().selectOnTab = m_passWordLabel.gameObject;
        m_passWordLabel.GetComponent<UIInput>().selectOnTab = m_accountLabel.gameObject;
        // DelAccount runs only when this message arrives, and OnDelAccount's confirm callback is
        // what sends it.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Del_Account, this, DelAccount);
        // The window opens on the type of the last quick login; SetAccountType normalises it and
        // loads the matching accounts before the list is built.
        m_CurrentAccountType = Singleton<AccountMgr>.Instance().LastQuickLoginType;
        SetAccountType();
        UpdateScrollList();
    }

    /// <summary>
    /// Normalises m_CurrentAccountType and reloads m_CurrentAccoutList. None and unknown types
    /// become Account, and DeviceId stays DeviceId; these load Account plus DeviceId entries with
    /// the phone-number labels. Only NickName loads NickName entries alone.
    /// </summary>
    void SetAccountType()
    {
        if (m_CurrentAccountType == EN_ACCOUNT_TYPE.None)
        {
            m_CurrentAccountType = EN_ACCOUNT_TYPE.Account;
            m_CurrentAccoutList = Singleton<AccountMgr>.Instance().GetAccountListFormType(new EN_ACCOUNT_TYPE[] { EN_ACCOUNT_TYPE.Account, EN_ACCOUNT_TYPE.DeviceId });
            m_LoginTypeLabel.text = "TEXT_UILOGINANDRE_01"; //手机号
            m_AccountDes.text = "TEXT_UILOGINANDRE_02"; //请输入您的手机号
        }
        else if (m_CurrentAccountType == EN_ACCOUNT_TYPE.NickName)
        {
            m_CurrentAccoutList = Singleton<AccountMgr>.Instance().GetAccountListFormType(new EN_ACCOUNT_TYPE[] { EN_ACCOUNT_TYPE.NickName });
            m_CurrentAccountType = EN_ACCOUNT_TYPE.NickName;
            m_LoginTypeLabel.text = "TEXT_UILOGINANDRE_03"; //昵称
            // In nickname mode the description label gets the same key that phone mode puts on the
            // type button.
            m_AccountDes.text = "TEXT_UILOGINANDRE_01";
        }
        else if (m_CurrentAccountType == EN_ACCOUNT_TYPE.DeviceId)
        {
            m_CurrentAccountType = EN_ACCOUNT_TYPE.DeviceId;
            m_CurrentAccoutList = Singleton<AccountMgr>.Instance().GetAccountListFormType(new EN_ACCOUNT_TYPE[] { EN_ACCOUNT_TYPE.Account, EN_ACCOUNT_TYPE.DeviceId });
            m_LoginTypeLabel.text = "TEXT_UILOGINANDRE_01"; //手机号
            m_AccountDes.text = "TEXT_UILOGINANDRE_02"; //请输入您的手机号
        }
        else
        {
            m_CurrentAccountType = EN_ACCOUNT_TYPE.Account;
            m_CurrentAccoutList = Singleton<AccountMgr>.Instance().GetAccountListFormType(new EN_ACCOUNT_TYPE[] { EN_ACCOUNT_TYPE.Account, EN_ACCOUNT_TYPE.DeviceId });
            m_LoginTypeLabel.text = "TEXT_UILOGINANDRE_01"; //手机号
            m_AccountDes.text = "TEXT_UILOGINANDRE_02"; //请输入您的手机号
        }
    }

    /// <summary>
    /// If the dropdown was left open the whole list is rebuilt; otherwise only the inputs are
    /// refilled from the first account of the current type.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        bool isListNactive = m_acountList.gameObject.activeSelf;
        if (isListNactive)
        {
            UpdateScrollList();
        }
        else
        {
            UpdateAccount();
        }
    }

    /// <summary>
    /// Deletes the index saved by OnDelAccount and rebuilds the list; the message payload is not
    /// used. When AccountMgr has no accounts left at all, the dropdown closes and both inputs are
    /// cleared.
    /// </summary>
    private void DelAccount(object obj)
    {
        Singleton<AccountMgr>.Instance().Delete(m_willDelIndex);
        ResizeList();
        UpdateScrollList();
        if (Singleton<AccountMgr>.Instance().GetAccountNum <= 0)
        {
            m_acountList.gameObject.SetActive(false);
            m_accountLabel.GetComponent<UIInput>().value = string.Empty;
            m_passWordLabel.GetComponent<UIInput>().value = string.Empty;
        }
    }

    /// <summary>
    /// Account and password are validated first; the register request is sent only from the
    /// agreement popup's callback, with the values captured at click time.
    /// </summary>
    private void OnNormalRegist(GameObject button)
    {
        string accountvalue = m_RegisterAcountLable.GetComponent<UIInput>().value;
        string passwordvalue = m_RegisterPassWordLable.GetComponent<UIInput>().value;

        if (!AccountMgr.CheckAccount(accountvalue, true))
        {
            return;
        }
        if (!AccountMgr.CheckPassWord(passwordvalue, true))
        {
            return;
        }

        Singleton<UIPopsMgr>.Instance().CreateUserAgreement(UIUserAgreement.InitType.WHEN_REGISTER, () =>
          {
              Main.Instance().OnCTSNormalRegister(accountvalue, passwordvalue);
          });
    }

    private void OnLogin(GameObject button)
    {
        string acountvalue = m_accountLabel.GetComponent<UIInput>().value;
        string password = m_passWordLabel.GetComponent<UIInput>().value;
        // The account must be 5 to 50 characters long: a 4-character name shows Tip_Account_Lenth
        // and stops. When CheckPassWord fails, nothing more happens in this handler.
        if (string.Empty == acountvalue)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Account_Null");
        }
        else if (acountvalue.Length < 5 || acountvalue.Length > 50)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Account_Lenth");
        }
        else if (AccountMgr.CheckPassWord(m_passWordLabel.GetComponent<UIInput>().value, true))
        {
            // If the agreement is unticked, the login is deferred to the agreement popup's
            // callback rather than refused.
            if (Singleton<AccountMgr>.Instance().IsUserAgreementChecked)
            {
                OnRequestLogin(acountvalue, password);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateUserAgreement(UIUserAgreement.InitType.WHEN_LOGIN, () =>
                {
                    OnRequestLogin(acountvalue, password);
                });
            }
        }
    }

    /// <summary>
    /// Sends the login, shows the loading scene at progress 0 and hides this window.
    /// </summary>
    void OnRequestLogin(string acountvalue, string password)
    {
        Main.Instance().OnCTSLogin(acountvalue, password, false);
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>().SetPress(0);
        this.transform.gameObject.SetActive(false);
    }


    /// <summary>
    /// Rotate turns the arrow 180 degrees about the z axis, so each call flips it. The arrow
    /// matches the list state only while each show or hide of the list comes with one rotation.
    /// </summary>
    public void CloseList()
    {
        m_acountList.gameObject.SetActive(false);
        m_passWordLabel.gameObject.SetActive(true);
        m_listBtn.Rotate(new Vector3(0f, 0f, -90f), 180f);
        UpdateScrollList();
    }
    private void OnOpenOrCloseList(GameObject button)
    {
        bool listActive = m_acountList.gameObject.activeSelf;
        m_acountList.gameObject.SetActive(!listActive);
        m_listBtn.Rotate(new Vector3(0f, 0f, -90f), 180f);
        UpdateScrollList();
    }


    /// <summary>
    /// i is captured by the lambda and counts positions 0, 1, 2 in order, while v is the AccountMgr
    /// index; initListItem gets both.
    /// </summary>
    private void UpdateScrollList()
    {
        //1.重置帐号列表
        DestroyList();
        //2.更新帐号输入框
        UpdateAccount();
        //3.重新设置List大小
        ResizeList();
        //4.初始化List Items
        int i = 0;
        m_CurrentAccoutList.ForEach((int v) =>
       {
           int index = v;
           initListItem(index, i++);
       });
    }

    private void initListItem(int index, int transIndex)
    {
        var _item = Instantiate(m_accountItemPrefab, Vector3.zero, Quaternion.identity);
        _item.parent = m_acountListGrid;
        _item.localScale = Vector3.one;
        // With two or more accounts y = 40 - (transIndex - 1) * 70, so positions 0, 1 and 2 land
        // at y 110, 40 and -30; a single account sits at y 0.
        _item.localPosition = new Vector3(0f, m_CurrentAccoutList.Count >= 3 ? 40 - (transIndex - 1) * 70 : m_CurrentAccoutList.Count == 2 ? 40 - (transIndex - 1) * 70 : 0, 0f);
        // The name carries the AccountMgr index, which OnSelectAccount and OnDelAccount read back
        // with Convert.ToInt32.
        _item.name = index.ToString();
        _item.Find("Label").GetComponent<UILabel>().text = Singleton<AccountMgr>.Instance().Get(index).Account;
        UIEventListener.Get(_item.Find("disButton").gameObject).onClick = OnDelAccount;
        UIEventListener.Get(_item.gameObject).onClickNoChangeScare = OnSelectAccount;
    }

    private void OnDelAccount(GameObject obj)
    {
        // The delete button's parent is the list item, whose name is the account index.
        m_willDelIndex = System.Convert.ToInt32(obj.transform.parent.name);
        var popObj = new PopObj
        {
            Type = FrameWork.PopType.Button2PopView,
            TextKey = "TEXT_DELETE_ACCOUNT",
            CallBack = (object o) =>
            {
                // Confirming goes through GameMgr to DelAccount, which reads m_willDelIndex at
                // that moment.
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Del_Account, null);
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_DelAccount_Success");
            },
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
    }

    private void OnSelectAccount(GameObject obj)
    {
        m_selectIndex = System.Convert.ToInt32(obj.name);
        if (m_selectIndex == (Singleton<AccountMgr>.Instance().GetAccountNum + 1))
        {
        }
        else
        {
            // Fills both inputs from the chosen account and closes the dropdown; the resize then
            // drops the frame to the 78 height used while the list is hidden.
            m_accountLabel.GetComponent<UIInput>().value = Singleton<AccountMgr>.Instance().Get(m_selectIndex).Account;
            m_passWordLabel.GetComponent<UIInput>().value = Singleton<AccountMgr>.Instance().Get(m_selectIndex).Password;
            m_acountList.gameObject.SetActive(false);
            m_accountLabel.gameObject.SetActive(true);
            m_passWordLabel.gameObject.SetActive(true);
            ResizeList();
        }
    }

    /// <summary>
    /// Hidden list: frame height 78. Open: (count + 1) * 78 while that is under 300, else 300; two
    /// accounts give 300 - 156 - 78 = 66 &gt; 0, so 234 with clip height 144, and three give -12,
    /// so 300 with 210. The panel's y is -(GetAccountNum - 1) * 15, floored at -45, and counts
    /// every saved account rather than the filtered list: two give -15, five give -45.
    /// </summary>
    private void ResizeList()
    {
        //第一参数锚点高度：78，第二参数，窗口高度：300
        int refreshHeight = !m_acountList.gameObject.activeSelf ? 78 : ((300 - (m_CurrentAccoutList.Count) * 78 - 78) > 0 ? m_CurrentAccoutList.Count * 78 + 78 : 300);
        //实际帐号名背景框条高度
        m_accountLabel.GetComponent<UISprite>().height = refreshHeight;
        //实际滑动框高度
        m_acountList.Find("ScrollList").GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 550, refreshHeight - 90);
        //实际滑动框整体偏移
        m_acountList.Find("ScrollList").localPosition = new Vector3(-20, Mathf.Max(-45, -(Singleton<AccountMgr>.Instance().GetAccountNum - 1) * 15));
        //实际滑动框内部window偏移
        m_acountList.Find("ScrollList").GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount does not shrink during the loop
    /// and each old child is visited once.
    /// </summary>
    private void DestroyList()
    {
        for (int i = 0; i < m_acountListGrid.childCount; i++)
        {
            GameObject.DestroyObject(m_acountListGrid.GetChild(i).gameObject);
        }
        m_selectIndex = 0;
    }

    /// <summary>
    /// Calls SetAccountType again so the list is current, then fills the inputs from the first
    /// account of the current type, or empties them when there is none.
    /// </summary>
    private void UpdateAccount()
    {
        SetAccountType();
        if (m_CurrentAccoutList.Count > 0)
        {
            m_accountLabel.GetComponent<UIInput>().value = Singleton<AccountMgr>.Instance().Get(m_CurrentAccoutList[0]).Account;
            m_passWordLabel.GetComponent<UIInput>().value = Singleton<AccountMgr>.Instance().Get(m_CurrentAccoutList[0]).Password;
        }
        else
        {
            m_accountLabel.GetComponent<UIInput>().value = string.Empty;
            m_passWordLabel.GetComponent<UIInput>().value = string.Empty;
        }
    }

    /// <summary>
    /// Hides this window and recreates the first login screen through UIMgr's GetHpUI lookup.
    /// </summary>
    private void OnClose(GameObject btn)
    {
        this.transform.gameObject.SetActive(false);
        MonoSingleton<UIMgr>.Instance().CreateUI(MonoSingleton<UIMgr>.Instance().GetHpUI("UILOGIN"));
    }

    //0 手机号 1 昵称
    private void OnChanegLoginType(object obj)
    {
        // Switches between nickname and the phone-number group: None, Account and DeviceId go to
        // NickName, and NickName goes to Account. The list and inputs are then rebuilt for the new
        // type.
        if (m_CurrentAccountType == EN_ACCOUNT_TYPE.None)
        {
            m_CurrentAccountType = EN_ACCOUNT_TYPE.NickName;
        }
        else if (m_CurrentAccountType == EN_ACCOUNT_TYPE.NickName)
        {
            m_CurrentAccountType = EN_ACCOUNT_TYPE.Account;
        }
        else if (m_CurrentAccountType == EN_ACCOUNT_TYPE.DeviceId || m_CurrentAccountType == EN_ACCOUNT_TYPE.Account)
        {
            m_CurrentAccountType = EN_ACCOUNT_TYPE.NickName;
        }
        SetAccountType();
        UpdateScrollList();
    }

    /// <summary>
    /// Looks up the phone tied to the typed account. With a number, the safe-center window opens in
    /// password-retrieval mode; otherwise a one-button popup shows the localized text followed by
    /// Define.EXTENDINFO.
    /// </summary>
    private void OnForgetPassword(GameObject obj)
    {
        string accountName = m_accountLabel.GetComponent<UIInput>().value;
        Main.Instance().CheckPhone(accountName, (phoneNum) =>
        {
            if (!string.IsNullOrEmpty(phoneNum))
            {
                //打开找回
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISAFECENTER).GetComponent<UISafeCenterView>().InitRetrievePassWord(accountName, phoneNum);

            }
            else
            {


                //打开查询
                var popObj = new PopObj
                {
                    Type = FrameWork.PopType.Button1PopView,
                    TextKey = Localization.Get("TEXT_SAFECENTERCODE_15") + Define.EXTENDINFO
                };
                Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
            }
        });
    }
}
