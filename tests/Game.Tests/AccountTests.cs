using SimpleJson;
using UnityEngine;
using Xunit;

// Group A, account and session: each job from the program's start, as a person does it.
public class AccountTests
{
    const string Phone = "UI Root/UILogInAndRegisterPhone(Clone)/";
    const string Account = "UI Root/UILogInAndRegister(Clone)/";
    const string Tip = "UI Root/NormalPop(Clone)/label";

    // Job 3: with the phone register switched off (CDN version switch), the account button opens the account view;
    // a new account is registered, confirmed in the user agreement, and logs into the hall
    [Fact]
    public void AccountRegister_RegistersAndLogsIntoTheHall()
    {
        OpenAccountView();
        Play.Type(Account + "Toggle_Register/AccountLabel", "player01");
        Play.Type(Account + "Toggle_Register/PassWordLabel", "abc123");
        Play.Click(Account + "Toggle_Register/Btn_Register");
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf5");
        Play.RunUntil(() => Play.Label("UI Root/MainViewV1(Clone)/Money/Label") == "10.0万");
        Assert.Equal("player01", Singleton<AccountMgr>.Instance().LastLoginAccount);
    }

    // Job 3: the login checks the account and password before asking, and shows the web server's refusal
    [Fact]
    public void AccountLogin_ChecksTheInput_AndShowsTheServersRefusal()
    {
        OpenAccountView();
        Play.Type(Account + "Toggle_NormalLogIn/AccountLabel", "abc");
        Play.Type(Account + "Toggle_NormalLogIn/PassWordLabel", "abc123");
        Play.Click(Account + "Toggle_NormalLogIn/Btn_Login");
        Assert.Equal("Tip_Account_Lenth", Play.Label(Tip));

        Play.Type(Account + "Toggle_NormalLogIn/AccountLabel", "player01");
        Play.Type(Account + "Toggle_NormalLogIn/PassWordLabel", "abc");
        Play.Click(Account + "Toggle_NormalLogIn/Btn_Login");
        Assert.Equal("Tip_Password_Lenth", Play.Label(Tip));

        Play.Serve("{\"http\": {\"/Newlogin\": {\"result\": 2}}}");
        Play.Type(Account + "Toggle_NormalLogIn/PassWordLabel", "wrong1");
        Play.Click(Account + "Toggle_NormalLogIn/Btn_Login");
        Play.RunUntil(() => Play.Label(Tip) == "Account_Pwd_NoMatch");
        Assert.Equal(GameStatus.GameStatus_AccountUnLogin, MonoSingleton<Main>.Instance().GameStatus);
        Assert.NotNull(GameObject.Find("UI Root/UILogIn(Clone)/Btn_NormalLogIn"));     // back at the login buttons
    }

    // Job 4: the account button opens the phone view; a code is sent by SMS, the registration is confirmed in the
    // user agreement, then the new account logs in and reaches the hall
    [Fact]
    public void PhoneRegister_SendsTheCode_RegistersAndLogsIntoTheHall()
    {
        OpenPhoneView();
        Play.Type(Phone + "m_registerAcountInput", "13800000000");
        Play.Click(Phone + "m_messageCodeBtn");
        Play.RunUntil(() => Play.Label("UI Root/NormalPop(Clone)/label") == "TEXT_SAFECENTERCODE_07");
        Play.Type(Phone + "m_messageCodeInput", "1234");
        Play.Type(Phone + "m_registerPasswordInput", "abc123");
        Play.Click(Phone + "m_registerSureButton");
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf5");
        Play.RunUntil(() => Play.Label("UI Root/MainViewV1(Clone)/Money/Label") == "10.0万");
        Assert.Equal("13800000000", Singleton<AccountMgr>.Instance().LastLoginAccount);
    }

    // Job 6: "forgot password" in the phone view finds the account's bound phone and opens the retrieval page; a code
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
        Play.Type(Retrieve + "NewPasswordCheck", "new124");
        Play.Click(Retrieve + "Confirm");
        Assert.Equal("CecurityCenter13", Play.Label(Tip));      // the two passwords differ
        Play.Type(Retrieve + "NewPasswordCheck", "new123");
        Play.Click(Retrieve + "Confirm");
        Play.RunUntil(() => Play.Label("UI Root/OneButtonPop(Clone)/Frame/TipText") == "TEXT_SAFECENTERCODE_16");
    }

    static void OpenAccountView()
    {
        Play.StartToLogin();
        Singleton<VersionSwitch>.Instance().SetVersionSwitch((JsonObject)SimpleJson.SimpleJson.DeserializeObject("{\"ShowPhoneRegister\":false}"));
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Play.Click("UI Root/UILogIn(Clone)/Checkbox");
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
