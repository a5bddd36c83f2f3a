using UnityEngine;
using Xunit;

// Group A, account and session: each job from the program's start, as a person does it.
public class AccountTests
{
    const string Phone = "UI Root/UILogInAndRegisterPhone(Clone)/";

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

    // From the login screen with the agreement accepted: the account button
    static void OpenPhoneView()
    {
        Play.StartToLogin();
        Play.Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Play.Click("UI Root/UILogIn(Clone)/Checkbox");
        Play.Click("UI Root/UILogIn(Clone)/Btn_NormalLogIn");
    }
}
