/*
 * A popup with a tips panel and a second panel where the player enters a phone number to claim
 * phone credit. Info opens the tips panel and prefills the input. The card button switches to the
 * second panel. The OK button checks the number and sends it to the server; on success it hides
 * the five-yuan entry and stops that entry's cooldown clock. A separate button closes this view
 * and opens a view chosen by a configured enum name. The typed number is kept across disables, so
 * reopening the popup shows it again.
 */
using FrameWork;
using SimpleJson;
using System;
using UnityEngine;

public class UIGetJDKA : UIPopView
{
    [SerializeField]
    private Transform tipsPanelCloseBtn;

    [SerializeField]
    private Transform secondPanelCloseBtn;

    [SerializeField]
    private Transform m_KeFuBtn;

    [SerializeField]
    private Transform m_JDKaBtn;

    [SerializeField]
    private Transform m_OkBtn;

    [SerializeField]
    private UIInput _inputIphone;

    [SerializeField]
    private Transform tipsPanel;

    [SerializeField]
    private Transform secondPanel;

    [SerializeField]
    private UIGrid grid;

    /// <summary>
    /// An entered number must be exactly this many characters long.
    /// </summary>
    private const int phoneCodeLength = 11;

    /// <summary>
    /// This name is parsed into EN_UI_TYPE ignoring case. It must name a member, or Enum.Parse
    /// throws.
    /// </summary>
    [SerializeField]
    private string UIName = "UIUSERFEEDBACK";

    private string phoneNum = string.Empty;

    private void Awake()
    {
        Utils.OnClick(tipsPanelCloseBtn, new UIEventListener.VoidDelegate(OnCloseTipsPanel), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(secondPanelCloseBtn, new UIEventListener.VoidDelegate(OnCloseTipsPanel), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_KeFuBtn, new UIEventListener.VoidDelegate(OnClickKeFuBtn), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_JDKaBtn, new UIEventListener.VoidDelegate(OnClickJDKBtn), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_OkBtn, new UIEventListener.VoidDelegate(OnClickOkBtn), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void Info(string playerPhone)
    {
        Utils.SetActive(tipsPanel, true);
        Utils.SetActive(secondPanel, false);
        // The customer-service button is hidden whenever the VersionSwitch flag read here is set.
        Utils.SetActive(m_KeFuBtn, !Singleton<VersionSwitch>.Instance().IsXiaoMi);
        // An empty or "-1" phone keeps the previous phoneNum, such as the value typed before the
        // last disable.
        if (playerPhone != string.Empty && playerPhone != "-1")
        {
            phoneNum = playerPhone;
        }
        _inputIphone.value = phoneNum;
        grid.Reposition();
    }

    private void OnClickKeFuBtn(UnityEngine.Object obj)
    {
        Utils.SetActive(this.transform, false);
        MonoSingleton<UIMgr>.Instance().CreateUI((EN_UI_TYPE)Enum.Parse(typeof(EN_UI_TYPE), UIName, true));//强转换之后才能创建获取
    }

    private void OnClickJDKBtn(UnityEngine.Object obj)
    {
        Utils.SetActive(tipsPanel, false);
        Utils.SetActive(secondPanel, true);
    }

    private void OnClickOkBtn(UnityEngine.Object obj)
    {
        // An empty input falls back to the stored number.
        string n = _inputIphone.value == string.Empty ? phoneNum : _inputIphone.value;
        // The length is checked first and the format second, and each failure shows its own error
        // text key.
        if (string.IsNullOrEmpty(n) || n.Length != phoneCodeLength)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PHONE_ERROR_01");
            return;
        }

        if (!Utils.checkMobliePhoneV1(n))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PHONE_ERROR_02");
            return;
        }

        JsonObject jo = new JsonObject();
        jo["phoneNumber"] = n;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetFiveHfFromJDKM, jo, delegate(JsonObject js)
        {
            // Success needs both result 0 in the reply and errCode 0 in its data, and a missing
            // field reads as -1. A data error shows the server's errMsg, while a non-zero result
            // shows nothing here.
            if (Utils.GetInt(js, "result", -1) == 0)
            {
                JsonObject j = Utils.GetJson(js, "data");
                if (Utils.GetInt(j, "errCode", -1) == 0)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_JDKA_GETSUCCESS");
                    Utils.Notify(UIGameMsgType.UINotify_hideFiveYuan, null);
                    Clock.StopClock(EN_CLOCK_TYPE.FIVEYUANCDTIME);
                    Utils.SetActive(this.transform, false);
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(Utils.GetString(j, "errMsg", string.Empty));
                }
            }
        }, true, true, string.Empty, null, 60f);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Saves the input when the popup is disabled so Info can refill it next time.
        phoneNum = _inputIphone.value;
    }

    public void OnCloseTipsPanel(UnityEngine.Object obj)
    {
        base.OnBackEvent(obj);
    }
}
