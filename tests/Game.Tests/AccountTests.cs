using UnityEngine;
using Xunit;

// Account and session: each job from the program's start, as a person does it.
public class AccountTests
{
    /// <summary>
    /// Instantiated copies carry Unity's "(Clone)" suffix, so these paths only match views made
    /// from prefabs at run time.
    /// </summary>
    const string Phone = "UI Root/UILogInAndRegisterPhone(Clone)/";
    const string Account = "UI Root/UILogInAndRegister(Clone)/";
    const string Tip = "UI Root/NormalPop(Clone)/label";

    // With the phone register switched off (the CDN's version switch), the account button opens the account view;
    // a new account is registered, confirmed in the user agreement, and logs into the hall
    [Fact]
    public void AccountRegister_RegistersAndLogsIntoTheHall()
    {
        OpenAccountView();
        Play.Type(Account + "Toggle_Register/AccountLabel", "player01");
        Play.Type(Account + "Toggle_Register/PassWordLabel", "abc123");
        Play.Click(Account + "Toggle_Register/Btn_Register");
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf5");
        // The register and login answer over several frames, so the hall's money label is waited
        // for rather than read at once.
        Play.RunUntil(() => Play.Label("UI Root/MainViewV1(Clone)/Money/Label") == "10.0万");
        // Proves that the account typed above, not some earlier one, is the one recorded.
        Assert.Equal("player01", Singleton<AccountMgr>.Instance().LastLoginAccount);
    }

    // The login checks the account and password before asking, and shows the web server's refusal
    [Fact]
    public void AccountLogin_ChecksTheInput_AndShowsTheServersRefusal()
    {
        OpenAccountView();
        // A three-letter account with a six-character password, so the tip can only come from the
        // account.
        Play.Type(Account + "Toggle_NormalLogIn/AccountLabel", "abc");
        Play.Type(Account + "Toggle_NormalLogIn/PassWordLabel", "abc123");
        Play.Click(Account + "Toggle_NormalLogIn/Btn_Login");
        // Read straight after the click: the input check answers before any request is sent.
        Assert.Equal("Tip_Account_Lenth", Play.Label(Tip));

        Play.Type(Account + "Toggle_NormalLogIn/AccountLabel", "player01");
        // The account is now valid, so this tip comes from the password alone.
        Play.Type(Account + "Toggle_NormalLogIn/PassWordLabel", "abc");
        Play.Click(Account + "Toggle_NormalLogIn/Btn_Login");
        Assert.Equal("Tip_Password_Lenth", Play.Label(Tip));

        // The reply is set before the click, so the login request that follows gets the refusal
        // (result 2).
        Play.Serve("{\"http\": {\"/Newlogin\": {\"result\": 2}}}");
        // The account "player01" is still typed from the step before; only the password changes.
        Play.Type(Account + "Toggle_NormalLogIn/PassWordLabel", "wrong1");
        Play.Click(Account + "Toggle_NormalLogIn/Btn_Login");
        Play.RunUntil(() => Play.Label(Tip) == "Account_Pwd_NoMatch");
        Assert.Equal(GameStatus.GameStatus_AccountUnLogin, MonoSingleton<Main>.Instance().GameStatus);
        Assert.NotNull(GameObject.Find("UI Root/UILogIn(Clone)/Btn_NormalLogIn"));     // back at the login buttons
    }

    // The login-type switch goes from the default account type to nickname login
    [Fact]
    public void AccountLogin_TypeSwitchGoesToNicknameLogin()
    {
        OpenAccountView();
        // The "change" child under the account field is the type switch; its label shows the type
        // now chosen.
        Play.Click(Account + "Toggle_NormalLogIn/AccountLabel/change");
        Assert.Equal("TEXT_UILOGINANDRE_03", Play.Label(Account + "Toggle_NormalLogIn/AccountLabel/change/Label"));
    }

    // The phone view's account login refuses a too short account without logging in
    [Fact]
    public void PhoneViewLogin_RefusesATooShortAccount()
    {
        OpenPhoneView();
        Play.Type(Phone + "m_accountInput", "abc");
        Play.Type(Phone + "m_passwordInput", "abc123");
        Play.Click(Phone + "m_loginBtn");
        // The phone view shows Tip_Account_Null for a too-short account, not the account view's
        // Tip_Account_Lenth.
        Assert.Equal("Tip_Account_Null", Play.Label(Tip));
        Assert.NotNull(GameObject.Find(Phone + "m_loginBtn"));                   // still in the view
        Assert.Equal(GameStatus.GameStatus_AccountUnLogin, MonoSingleton<Main>.Instance().GameStatus);
    }

    // The launch reads the local settings (DefineConfig get=true: no CDN download), goes Loading -> Login and
    // shows the version and channel there
    [Fact]
    public void Launch_TakesTheLocalSettings_SkipsTheCdn_AndOpensTheLogin()
    {
        Play.StartToLogin();
        Assert.True(FrameWork.Define.ReadLocalCDN);
        // Both labels come from the local settings; changing the shipped version or channel breaks
        // these checks.
        Assert.Equal("版本:2.0.19", Play.Label("UI Root/UILoginView/info/VersionLb"));
        Assert.Equal("3", Play.Label("UI Root/UILoginView/info/ChannelLb"));
        Assert.NotNull(GameObject.Find("UI Root/UILogIn(Clone)/Btn_QuickLogIn"));
    }

    // With the settings' get=false the start reads the CDN's version.txt; an update there (hotFix type 1) shows
    // the update board
    [Fact]
    public void Launch_FromTheCdn_ShowsTheUpdateBoard()
    {
        Play.Boot(CdnVersion("\"hotFix\": {\"type\": 1, \"content\": \"2.0.20 已发布\"}"), true);
        Play.RunUntil(() => Play.Label("UI Root/UINoticeVersionBoard(Clone)/Frame/ScrollView/Content") == "2.0.20 已发布");
    }

    // The hot-fix (its address from the settings, as shipped) downloads its list and files: the agreement shows
    // the downloaded text, and the hall's labels the texts of the downloaded language table
    [Fact]
    public void HotFix_DownloadsTheAgreementAndTheLanguageTable()
    {
        Play.StartToLogin();
        // The agreement open at the start is accepted first, then reopened from the login to read
        // its downloaded text.
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Play.Click("UI Root/UILogIn(Clone)/Btn_Open");
        Assert.StartsWith("用户协议（热更新）", Play.Label("UI Root/UIUserAgreement(Clone)/baseTf4"));
        Play.Click("UI Root/UILogIn(Clone)/Checkbox");
        Play.Click("UI Root/UILogIn(Clone)/Btn_QuickLogIn");
        // This label only reads so once the downloaded language table is in use.
        Play.RunUntil(() => Play.Label("UI Root/MainViewV1(Clone)/Btn_LevelAward/name") == "6级礼包");
    }

    // A new version announced by the game server (onUpdateVersion) pops the update notice in the hall
    [Fact]
    public void UpdateNotice_FromTheServerShowsInTheHall()
    {
        Play.StartToHall(Play.PushesInTheHall("[{\"route\": \"onUpdateVersion\", \"body\": {\"content\": \"2.0.20 已发布\"}}]"));
        Play.RunUntil(() => Play.Label("UI Root/UINoticeUpdata(Clone)/Frame/ScrollView/Content") == "2.0.20 已发布");
        Play.Click("UI Root/UINoticeUpdata(Clone)/Frame/OkBt");
        Assert.Null(GameObject.Find("UI Root/UINoticeUpdata(Clone)"));
    }

    // The account button opens the phone view; a code is sent by SMS, the registration is confirmed in the
    // user agreement, then the new account logs in and reaches the hall
    [Fact]
    public void PhoneRegister_SendsTheCode_RegistersAndLogsIntoTheHall()
    {
        OpenPhoneView();
        Play.Type(Phone + "m_registerAcountInput", "13800000000");
        Play.Click(Phone + "m_messageCodeBtn");
        // Waited for because the code request is answered after some frames.
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "TEXT_SAFECENTERCODE_07");
        Play.Type(Phone + "m_messageCodeInput", "1234");
        Play.Type(Phone + "m_registerPasswordInput", "abc123");
        Play.Click(Phone + "m_registerSureButton");
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf5");
        Play.RunUntil(() => Play.Label("UI Root/MainViewV1(Clone)/Money/Label") == "10.0万");
        Assert.Equal("13800000000", Singleton<AccountMgr>.Instance().LastLoginAccount);
    }

    // "Forgot password" in the phone view finds the account's bound phone and opens the retrieval page; a code
    // is sent by SMS and the new password is set
    [Fact]
    public void ForgotPassword_SendsTheCode_AndSetsTheNewPassword()
    {
        const string Retrieve = "UI Root/UISafeCenter(Clone)/RetrievePassword/";
        OpenPhoneView();
        Play.Type(Phone + "m_accountInput", "player01");
        Play.Click(Phone + "m_forgetPassword");
        Play.RunUntil(() => Play.Label(Retrieve + "PhoneNum") == "13800000000");
        Play.Click(Retrieve + "GetIdentifyCode");
        Play.RunUntil(() => Play.Label(Tip) == "TEXT_SAFECENTERCODE_07");
        Play.Type(Retrieve + "IdentifyCode", "1234");
        Play.Type(Retrieve + "NewPassword", "new123");
        // The confirmation differs from the new password on purpose, to get the mismatch tip
        // first.
        Play.Type(Retrieve + "NewPasswordCheck", "new124");
        Play.Click(Retrieve + "Confirm");
        Assert.Equal("CecurityCenter13", Play.Label(Tip));      // the two passwords differ
        Play.Type(Retrieve + "NewPasswordCheck", "new123");
        Play.Click(Retrieve + "Confirm");
        Play.RunUntil(() => Play.Label("UI Root/OneButtonPop(Clone)/Frame/TipText") == "TEXT_SAFECENTERCODE_16");
    }

    // The login asks for the agreement until it is accepted; the agreement reads page by page, the privacy
    // text opens from the login; accepting is kept
    [Fact]
    public void Agreement_IsAskedUntilAccepted_ReadsPageByPage_AndIsKept()
    {
        const string Agreement = "UI Root/UIUserAgreement(Clone)/";
        Play.StartToLogin();
        Play.Click("UI Root/UILogIn(Clone)/Btn_Open");
        Assert.StartsWith("用户协议", Play.Label(Agreement + "baseTf4"));
        Play.Click(Agreement + "baseTf9/Box");                                  // next page
        Assert.Contains("一、账号", Play.Label(Agreement + "baseTf4"));
        // One "next" reaches the end, so the agreement has exactly two pages here.
        Assert.Null(GameObject.Find(Agreement + "baseTf9"));                    // the last page
        Play.Click("UI Root/UILogIn(Clone)/Btn_OpenPrivacy1");
        Assert.StartsWith("隐私政策", Play.Label("UI Root/UIAgreementMsgPop(Clone)/baseTf2"));
        Play.Click("UI Root/UIAgreementMsgPop(Clone)/baseTf1");

        Play.Click("UI Root/UILogIn(Clone)/Checkbox");
        Play.Click("UI Root/UILogIn(Clone)/Btn_QuickLogIn");                   // not yet accepted: asked again
        Assert.NotNull(GameObject.Find(Agreement + "baseTf1"));
        Play.Click(Agreement + "baseTf10");
        Assert.Null(GameObject.Find("UI Root/UIUserAgreement(Clone)"));
        // OneDay holds the acceptance; 1 once it is accepted.
        Assert.Equal(1, PlayerPrefs.GetInt("OneDay"));
        Play.Click("UI Root/UILogIn(Clone)/Btn_QuickLogIn");
        Play.RunUntil(() => Play.Label("UI Root/MainViewV1(Clone)/Money/Label") == "10.0万");
    }

    // A desktop build has no QQ or WeChat sign-in; the SDK sign-in answers "not signed in" (its code 1, as the
    // native side sends it), which leaves the player at the login
    [Fact]
    public void SdkLogin_NoQQOrWeChatOnTheDesktop_AndNotSignedInStaysAtTheLogin()
    {
        Play.StartToLogin();
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Assert.Null(GameObject.Find("UI Root/UILogIn(Clone)/Btn_QQLogIn"));
        Assert.Null(GameObject.Find("UI Root/UILogIn(Clone)/Btn_WechatlLogIn"));

        SDKManager sdk = MonoSingleton<SDKManager>.Instance();
        // The desktop build shows no SDK buttons, so the mode is set and the login called
        // directly.
        sdk.loginMode = LoginMode.SDKLogin;
        sdk.Login();
        sdk.LoginResult("{\"code\":1}");
        // One frame runs before the checks, so anything the result sets off in the next frame is
        // seen too.
        Engine.RunFrame();
        Assert.Equal(GameStatus.GameStatus_AccountUnLogin, MonoSingleton<Main>.Instance().GameStatus);
        Assert.NotNull(GameObject.Find("UI Root/UILogIn(Clone)/Btn_QuickLogIn"));
        // Uid 0: no player was taken on.
        Assert.Equal(0, MonoSingleton<Main>.Instance().Uid);
    }

    // The server goes away in the hall: the reconnecting tip counts down and retries; a server back within the
    // countdown is re-entered (reconnectEntry), the tip goes and the hall stays; one that stays down ends in a pop
    [Fact]
    public void Reconnect_RetriesWithinTheCountdown_ThenGivesUp()
    {
        const string Reconnecting = "UI Root/ReconnectingTip(Clone)";
        Play.StartToHall();
        // The server stays down until the countdown shows 54, so at least one retry fails before
        // it comes back.
        Play.RestartServer(() => Play.Label(Reconnecting + "/tip/time") == "54");     // down past the first retry
        Play.RunUntil(() => GameObject.Find(Reconnecting) == null);
        Assert.Equal(GameStatus.GameStatus_Reconnected, MonoSingleton<Main>.Instance().GameStatus);
        Assert.Equal("10.0万", Play.Label("UI Root/MainViewV1(Clone)/Money/Label"));

        // This time the server stays down until the failure pop shows, so the countdown runs out.
        Play.RestartServer(() => Play.Label("UI Root/OneButtonPop(Clone)/Frame/TipText") == "GameStatus_ReconnectFailed");
    }

    // The server kicks the player out of the hall (onKickByServer): a tip, then back to the login
    [Fact]
    public void Kick_ShowsWhy_AndReturnsToTheLogin()
    {
        // Code -44 is the one shown as Kicked_OfflineByGM.
        Play.StartToHall(Play.PushesInTheHall("[{\"route\": \"onKickByServer\", \"body\": {\"code\": -44}}]"));
        Play.RunUntil(() => Play.Label("UI Root/OneButtonPop(Clone)/Frame/TipText") == "Kicked_OfflineByGM");
        Assert.Equal(GameStatus.GameStatus_Kicked, MonoSingleton<Main>.Instance().GameStatus);
        Play.Click("UI Root/OneButtonPop(Clone)/Frame/ensure");
        Play.RunUntil(() => GameObject.Find("UI Root/UILogIn(Clone)/Btn_QuickLogIn") != null);
        // Back at the login, no player of the hall remains.
        Assert.Null(Singleton<GameMgr>.Instance().Self);
    }

    // During maintenance the login shows the bulletin board with the server's times and text
    [Fact]
    public void Maintenance_ShowsTheBulletinBoard()
    {
        Play.StartToLogin();
        // Served before the login; isWhiteList 0 keeps the account out and the board shows
        // instead.
        Play.Serve("{\"http\": {\"/Newlogin\": {\"result\": 10, \"maintenanceInfo\": {\"isWhiteList\": 0, \"maintenanceType\": 3, \"openTime\": \"2030/01/01 10:00\", \"closeTime\": \"2030/01/01 12:00\", \"content\": \"例行维护两小时\"}}}}");
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Play.Click("UI Root/UILogIn(Clone)/Checkbox");
        Play.Click("UI Root/UILogIn(Clone)/Btn_QuickLogIn");
        Play.RunUntil(() => GameObject.Find("UI Root/UIBulletinBoard(Clone)") != null);
        // The title is checked apart from the served content, which only fills the scroll view.
        Assert.Equal("例行维护", Play.Label("UI Root/UIBulletinBoard(Clone)/Frame/Title/Label"));
        Assert.Equal("例行维护两小时", Play.Label("UI Root/UIBulletinBoard(Clone)/Frame/ScrollView/Content"));
        Assert.Equal(GameStatus.GameStatus_AccountUnLogin, MonoSingleton<Main>.Instance().GameStatus);
    }

    // A frozen account gets the restore panel at login; restoring asks the server (SetAccountFreeze)
    [Fact]
    public void FrozenAccount_IsRestoredFromThePanel()
    {
        Play.StartToLogin();
        // A newEntry result of 16 is what opens the restore panel; served before the login so the
        // entry gets it.
        Play.Serve("{\"routes\": {\"connector.entryHandler.newEntry\": {\"body\": {\"result\": 16}}}}");
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Play.Click("UI Root/UILogIn(Clone)/Checkbox");
        Play.Click("UI Root/UILogIn(Clone)/Btn_QuickLogIn");
        Play.RunUntil(() => GameObject.Find("UI Root/UIRestoreUidPanel(Clone)") != null);
        Engine.RunFrame();                                                      // the panel starts
        Play.Click("UI Root/UIRestoreUidPanel(Clone)/Delete/ConfirmBtn");
        Play.RunUntil(() => Play.Label(Tip) == "恢复成功");
        Assert.Null(GameObject.Find("UI Root/UIRestoreUidPanel(Clone)"));
    }

    // The back key in the hall asks to log out, then the login shows; the back key there asks to quit
    [Fact]
    public void BackKey_LogsOutOfTheHall_ThenQuitsFromTheLogin()
    {
        Play.StartToHall();
        // At most five presses: each closes one pop-up the hall opened, until the logout question
        // shows; with more pop-ups than that, the next check fails.
        for (int i = 0; i < 5 && GameObject.Find("UI Root/TwoButtonPopView(Clone)") == null; i++)
            PressBack();                                                        // first the pop-ups close
        Assert.Equal("TEXT_LOGOUT", Play.Label("UI Root/TwoButtonPopView(Clone)/TweenRoot/TipMsg"));
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        Play.RunUntil(() => GameObject.Find("UI Root/UILogIn(Clone)/Btn_QuickLogIn") != null);
        Assert.Equal(GameStatus.GameStatus_AccountUnLogin, MonoSingleton<Main>.Instance().GameStatus);
        Assert.Null(Singleton<GameMgr>.Instance().Self);

        PressBack();
        Assert.Equal("TEXT_LEAVE_GAME", Play.Label("UI Root/TwoButtonPopView(Clone)/TweenRoot/TipMsg"));
        Play.Click("UI Root/TwoButtonPopView(Clone)/TweenRoot/Ensure");
        // Only the quit request is checked; the test run itself carries on.
        Assert.True(Application.quitRequested);
    }

    // The host's key command: the key held for a frame, then let go
    static void PressBack()
    {
        Play.Command("key Escape");
    }

    // The CDN's version.txt (read at the start with the settings' get=false): the login at the stand-in, and more
    static string CdnVersion(string more)
    {
        return "{\"http\": {\"/ConfigurationFiles/version/version.txt\": {\"ip\": \"$host:$port\", " + more + "}}}";
    }

    static void OpenAccountView()
    {
        Play.StartToLogin(CdnVersion("\"versionSwitch\": {\"ShowPhoneRegister\": false}"), true);
        // baseTf10 accepts the agreement and the checkbox is ticked; both are needed, since the
        // quick login asks for the agreement again with only the checkbox ticked (see the
        // agreement test).
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Play.Click("UI Root/UILogIn(Clone)/Checkbox");
        // With the version switch off, this is the same button that opens the phone view in
        // OpenPhoneView.
        Play.Click("UI Root/UILogIn(Clone)/Btn_NormalLogIn");
    }

    // From the login screen with the agreement accepted: the account button
    static void OpenPhoneView()
    {
        Play.StartToLogin();
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Play.Click("UI Root/UILogIn(Clone)/Checkbox");
        Play.Click("UI Root/UILogIn(Clone)/Btn_NormalLogIn");
    }
}
