/*
 * Panel where the player enters a phone number to claim a phone-bill reward. onGet checks that the
 * number has 11 characters and passes Utils.checkMobliePhoneV1. It then sends the number with the
 * uid to one of two endpoints chosen by type, and hides itself without waiting for the reply. The
 * reply's errCode picks a message. Success also hides the five-yuan panel and stops its countdown,
 * and most failures open the UIGetJDKA panel with the same number.
 */
using UnityEngine;
using UIGameMsg = FrameWork.UIGameMsgType;


public class UIGetPhoneBill : UIActionBase
{

    [SerializeField]
    Transform _btnClose;

    [SerializeField]
    Transform _btnGet;

    [SerializeField]
    UIInput _inputIphone;


	/// <summary>
	/// 正确的手机号码的位数
	/// </summary>
    const int phoneCodeLength = 11;

    /// <summary>
    /// 话费类型
    /// </summary>
    int type = 0;
    private void Awake()
    {
        Utils.OnClick(_btnClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnGet, onGet, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
    }
    /// <summary>
    /// Any nonzero type switches the request to GetFiveHfFromJDKM and stays in effect until the
    /// next call.
    /// </summary>
    public void initView(int type = 0)
    {
        this.type = type;
    }
    public void onGet(Object obj)
    {
        UIPopsMgr uiPopsMgr = Singleton<UIPopsMgr>.Instance();
        string phoneStr = _inputIphone.value;

        // Length is checked first, so an empty or wrong-length entry gets its own message before
        // the format check.
        if (string.IsNullOrEmpty(phoneStr) || phoneStr.Length != UIGetPhoneBill.phoneCodeLength)
        {
            

            uiPopsMgr.CreateNormalPop("TEXT_PHONE_ERROR_01");

            return;
        }

        if (!Utils.checkMobliePhoneV1(phoneStr))
        {
            uiPopsMgr.CreateNormalPop("TEXT_PHONE_ERROR_02");

            return;
        }
        SimpleJson.JsonObject jo = new SimpleJson.JsonObject();
        jo["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        jo["phoneNumber"] = phoneStr;
        string url = RequestPro.RequestGetRealHf;
        if (type != 0)
        {
            url = RequestPro.GetFiveHfFromJDKM;
        }
        // The reply handler uses uiPopsMgr and phoneStr captured here, not this panel, which is
        // already hidden by then.
        MonoSingleton<Net>.Instance().Request(url, jo, delegate (SimpleJson.JsonObject js)
        {
            Debug.LogError("RequestGetRealHf:"+js.ToString());
            GetRealBillInfo getRealBillInfo = new GetRealBillInfo(js);
            // A nonzero outer result shows the same message as errCode 9999 and opens no follow-up
            // panel.
            if (getRealBillInfo.result == 0)
            {
                // Only errCode 1 counts as success.
                if (getRealBillInfo.realBillInfo.errCode == 1)
                {                   
                    uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_SUCC");
                    //隐藏五元话费面板
                    Utils.Notify(UIGameMsg.UINotify_hideFiveYuan, null);

                    //停整5元话费领奖等待倒计时
                    Clock.StopClock(EN_CLOCK_TYPE.FIVEYUANCDTIME);
                }
                else if (getRealBillInfo.realBillInfo.errCode == 331)
                {
                    uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_FAILE01");
                }
                else if (getRealBillInfo.realBillInfo.errCode == 321)
                {
                    uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_FAILE02");
                }
                else if (getRealBillInfo.realBillInfo.errCode == 319)
                {
                    uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_FAILE03");
                }
                else if (getRealBillInfo.realBillInfo.errCode == 11)
                {
                    uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_FAILE04");
                }
                else if (getRealBillInfo.realBillInfo.errCode == 9999)
                {
                    uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_FAILE05");
                }
                else if (getRealBillInfo.realBillInfo.errCode == 8)
                {
                    uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_FAILE06");
                }
                else if (getRealBillInfo.realBillInfo.errCode == 9)
                {
                    uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_FAILE07");
                }
                else if (getRealBillInfo.realBillInfo.errCode == 10)
                {
                    uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_FAILE08");
                }

                // Every errCode other than 1 and 10 opens UIGetJDKA, including codes with no
                // message above.
                if (getRealBillInfo.realBillInfo.errCode != 1 && getRealBillInfo.realBillInfo.errCode != 10)
                {
                    UIGetJDKA ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETJDKA).GetComponent<UIGetJDKA>();

                    ui.Info(phoneStr);
                }
            }
            else
            {
                uiPopsMgr.CreateNormalPop("TEXT_GETREALPHONEBILL_FAILE05");
            }
        }, true, true);
        // Runs as soon as the request is sent, before any reply arrives.
        Utils.SetActive(transform, false);
    }
}
