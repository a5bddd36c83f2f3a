/*
 * Drives the main screen's top bar and three activity buttons: new-player recharge, five-yuan bill
 * and supply package. Awake binds fields, registers message and click handlers, then sends one
 * server check per button through ActivityGiftMgr. Each reply shows or hides its button and
 * broadcasts UINotify_Refresh_Grid with 1 so the surrounding layout can reflow. The bill and
 * supply checks start a Clock when time remains: its ticks arrive through UINotify_Fresh_Time and
 * its end hides the button. m_tweenSwitch and m_isTopPop carry the panel's expanded and pop-up
 * state between handlers.
 */
using System.Collections.Generic;
using UnityEngine;

using FrameWork;
using SimpleJson;
public class UIMainViewV3 : MonoBehaviour {
    /// <summary>
    /// Captured once, when the component is constructed and before Awake runs, so every later label
    /// refresh reads this same Player object.
    /// </summary>
    private Player m_player = Singleton<GameMgr>.Instance().Self;
    /// <summary>
    /// Awake calls NguiBuf.Instance.DeSerilize first, ahead of any code that reads the fields
    /// marked NguiBufField.
    /// </summary>
    [NguiBufField]
    private Transform m_tfBackground;
    [NguiBufField]
    private TweenPosition m_twFreeIconPopTween;
    [NguiBufField]
    private UILabel m_labMoney;
    [NguiBufField]
    private UILabel m_labDiamond;
    [NguiBufField]
    private Transform m_turnBack;
    [NguiBufField]
    private UILabel m_labFatigue;
    [NguiBufField]
    private Transform _btnNewPlayAccRechange;
    [NguiBufField]
    private Transform _btnFiveYuanBill;
    [NguiBufField]
    private Transform _btnSupply;

#region	(必要的变量成员放到这里.)
    /// <summary>
    /// 触摸背景区域，可以收起弹出
    /// </summary>
    private Transform _btnTouchInter;
    /// <summary>
    /// Holds the last successful bill reply, and is null whenever the button is hidden; the click
    /// path in checkFiveYuanBillInfo opens a window from it.
    /// </summary>
    private FiveBillInfo _fiveBillInfo;
    /// <summary>
    /// Passed as-is to the supply window, so it is null when the last check found no open package.
    /// </summary>
    private SupplyPackageInfo _supplyInfo;
    private UILabel _supplyCDTime;
    #endregion
    /// <summary>
    /// Every entry is played forward or in reverse together in OnSwitchTween.
    /// </summary>
    public TweenPosition [] tps;
    /// <summary>
    /// Starts false (collapsed). Awake uses it for the turn-back button, and OnEnable broadcasts a
    /// collapse while it stays false.
    /// </summary>
    private bool m_tweenSwitch;
    /// <summary>
    /// True while the "more" pop-up is open. OnMorePop toggles it and OnSwitchTween resets it.
    /// </summary>
    private bool m_isTopPop = false;
    public Transform BagPostion;

    void Awake(){
		NguiBuf.Instance.DeSerilize(this,gameObject);
        m_isTopPop = false;
        InitPlayerMsg();
        m_turnBack.gameObject.SetActive(m_tweenSwitch);
        // Looked up by child name rather than bound by NguiBuf.
        _btnTouchInter = transform.Find("TouchIntercept");

        Utils.Register(UIGameMsgType.UINotify_Do_MainView_Tweeen, this, OnSwitchTween);
        Utils.Register(UIGameMsgType.UINotify_Change_Money, this, OnChangeMoney);
        Utils.Register(UIGameMsgType.UINotify_Change_Diamond, this, OnChangeDiamond);
        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeInfo);
        // The same message gets two handlers: one refreshes the labels and the other re-queries
        // the new-player recharge state.
        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeRedTip);
        Utils.Register(UIGameMsgType.UINotify_RefreshNewPlayAccRedTip, this, onSetNewPlayAccRedTip);
        Utils.Register(UIGameMsgType.UINotify_hideNewPlayAccRechange, this, onHideNewPlayAccRechange);
        Utils.Register(UIGameMsgType.UINotify_hideFiveYuan, this, onHideFiveYuanBill);
        Utils.Register(UIGameMsgType.UINotify_Show_SupplyBtn, this, onShowSupplyBtn);
        Utils.Register(UIGameMsgType.UINotify_MainViewPopReturn, this, onMainViewPopReturn);

        Utils.OnClick(_btnNewPlayAccRechange,onNewPlayAccRechange,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnFiveYuanBill, onFiveYuanBill, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnSupply, onSupplyGift, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnTouchInter, OnTouchInter, EN_MUSIC_TYPE.MUSIC_001_BUTTON);//点击返回

        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UINEWPLAYGUIDE).GetComponent<UINewPlayGuide>().InitAlpha();
        // _btnSupply must have a child named "cdTime" carrying a UILabel, or this chained call
        // throws.
        _supplyCDTime = _btnSupply.Find("cdTime").GetComponent<UILabel>();

        // Initial checks. The bill check passes false, so no window opens on startup.
        checkNewPlayAccRechangeInfo();
        checkFiveYuanBillInfo(false);
        checkSupplyInfo();
        // The activity button is hidden while the server's green mode is on.
        Utils.SetActive(m_activityBtn, !Singleton<ServerSwitch>.Instance().OpenGreenMode);
    }

    public void onMainViewPopReturn(object obj)
    {
        // Since OnMorePop only toggles, the guard makes this a one-way close: true becomes false,
        // and a closed pop-up stays closed.
        if (m_isTopPop)
        {
            OnMorePop();
        }
    }
    /// <summary>
    /// 用于返回主界面的响应
    /// </summary>
    /// <param name="obj"></param>
    public void OnTouchInter (GameObject obj = null)
    {
        // Broadcast instead of a direct call, so this view's own onMainViewPopReturn and any other
        // listener each handle the return.
        Utils.Notify(UIGameMsgType.UINotify_MainViewPopReturn, null);
    }
    public void onNewPlayAccRechange(GameObject obj = null)
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject["type"] = 1;
        jsonObject["getDay"] = 0;
        Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(jsonObject, delegate (GetNewPlayAccRechangeInfo res)
        {
            if (res == null)
            {
                return;
            }
            if (res.result == 0)
            {
                // Opens the window only for the isFinish values that checkNewPlayAccRechangeInfo
                // does not hide the button for (anything but 2 and 3).
                if ((res.newPlayAccRechangeInfo.isFinish != 3) && (res.newPlayAccRechangeInfo.isFinish != 2))
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NEWPLAYACCRECHARGE).GetComponent<UINewPlayAccRecharge>().initView(res.newPlayAccRechangeInfo);
                }
            }
        });
    }
    public void checkNewPlayAccRechangeInfo()
    {
        // Replies are skipped while the view is inactive; they resume on the next trigger, such as
        // UINotify_Change_Info.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        JsonObject jsonObject = new JsonObject();
        jsonObject["type"] = 1;
        jsonObject["getDay"] = 0;
        Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(jsonObject, delegate (GetNewPlayAccRechangeInfo res)
        {
            if (res == null)
            {
                return;
            }
            Clock.StopClock(EN_CLOCK_TYPE.NEWPLAYACCRECHANGECDTIME);
            if (res.result == 0)
            {
                if ((res.newPlayAccRechangeInfo.isFinish == 2) || (res.newPlayAccRechangeInfo.isFinish == 3))
                {
                    // Unity's overloaded equality makes this true when the component was destroyed
                    // before the reply arrived.
                    if (null == this)
                    {
                        return;
                    }
                    Utils.SetActive(_btnNewPlayAccRechange, false);
                    Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
                    return;
                }
                // awardDays is passed as an object; onSetNewPlayAccRedTip requires it to be a
                // List<object>.
                onSetNewPlayAccRedTip(res.newPlayAccRechangeInfo.awardDays);
                Utils.SetActive(_btnNewPlayAccRechange, true);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
            }
            else
            {
                Utils.SetActive(_btnNewPlayAccRechange, false);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
            }
        });
    }
    public void onHideNewPlayAccRechange(object obj)
    {
        Utils.SetActive(_btnNewPlayAccRechange, false);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
    }
    public void onSetNewPlayAccRedTip(object obj)
    {
        if (null == this)
        {
            return;
        }

        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        // The "new" dot shows as soon as any entry parses to 1. For example, [0, 1, 0] shows it at
        // index 1 and returns, while [0, 0] or an empty list hides it.
        List<object> list = obj as List<object>;
        for (int i = 0; i < list.Count; i++)
        {
            if (Utils.TryParseInt(list[i]) == 1)
            {
                Utils.SetActive(_btnNewPlayAccRechange.Find("new"), true);
                return;
            }
        }
        Utils.SetActive(_btnNewPlayAccRechange.Find("new"), false);
    }
    void onFiveYuanBill(GameObject obj = null)
    {
        // A click reruns the full check with true, so the window opens from fresh server data
        // rather than from the cached _fiveBillInfo.
        checkFiveYuanBillInfo(true);
    }
    public void checkFiveYuanBillInfo(bool isClickBtn)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        JsonObject jsonObject = new JsonObject();
        jsonObject["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        Singleton<ActivityGiftMgr>.Instance().requestGetFiveYuanBill(jsonObject, delegate (GetFiveBillInfo res)
        {
            if (res == null)
            {
                return;
            }
            Clock.StopClock(EN_CLOCK_TYPE.FIVEYUANCDTIME);
            if (res.result == 0)
            {
                // A progress of 0 hides the button and clears the cache; any other value shows it.
                if (res.fiveBillInfo.progress == 0)
                {
                    _fiveBillInfo = null;
                    Utils.SetActive(_btnFiveYuanBill, false);
                    Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
                    return;
                }
                _fiveBillInfo = res.fiveBillInfo;
                Utils.SetActive(_btnFiveYuanBill, true);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
                if (res.fiveBillInfo.remainingTimeSec > 0)
                {
                    Clock.CreateClock(EN_CLOCK_TYPE.FIVEYUANCDTIME, res.fiveBillInfo.remainingTimeSec, null, onFiveYuanTimeOver, null, false);
                    // A tick handler is registered each time a clock is created; it filters ticks
                    // by clock key.
                    Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, onRefreshFiveYuanTime);
                }
            }
            else
            {
                _fiveBillInfo = null;
                Utils.SetActive(_btnFiveYuanBill, false);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
            }
            // Runs after the visibility update, so it uses this reply. A failed reply or a
            // progress of 0 leaves _fiveBillInfo null and opens nothing. Progress values other
            // than 1, 2 and 3 also open nothing.
            if (isClickBtn)
            {
                if (_fiveBillInfo == null)
                {
                    return;
                }
                if (_fiveBillInfo.progress == 1)
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.FIVEYUANBILL).GetComponent<UIFiveYuanBill>().initView(_fiveBillInfo);
                }
                else if (_fiveBillInfo.progress == 2)
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETPHONEBILL).GetComponent<UIGetPhoneBill>().initView(0);
                }
                else if (_fiveBillInfo.progress == 3)
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETJDKA).GetComponent<UIGetJDKA>().Info(string.Empty);
                }
            }
        });
    }
    public void onHideFiveYuanBill(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        Utils.SetActive(_btnFiveYuanBill, false);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
    }
    void onRefreshFiveYuanTime(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        Clock clock = (Clock)obj;
        // UINotify_Fresh_Time carries ticks for every clock, including the supply countdown, so
        // only this bill clock's key is handled.
        if (clock.Key != EN_CLOCK_TYPE.FIVEYUANCDTIME)
        {
            return;
        }
        if (clock.leftSecond >= 0)
        {
            // The seconds are forwarded as their own message rather than written to a label here.
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_fiveYuanCDTime, clock.leftSecond);
        }
    }
    void onFiveYuanTimeOver(object obj)
    {
        // The button is hidden first. The follow-up request has an empty callback, so its reply
        // changes nothing here, and the button stays hidden until a later check.
        onHideFiveYuanBill(obj);
        JsonObject jsonObject = new JsonObject();
        jsonObject["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        Singleton<ActivityGiftMgr>.Instance().requestGetFiveYuanBill(jsonObject, delegate (GetFiveBillInfo res)
        {
        });
    }
    void onSupplyGift(GameObject obj = null)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SUPPLYGIFTBAG).GetComponent<UISupplyGiftBag>().initView(_supplyInfo);
    }
    /// <summary>
    /// 检查补给包是否需要出现
    /// </summary>
    public void checkSupplyInfo()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        JsonObject jsonObject = new JsonObject();
        jsonObject["type"] = 0;
        jsonObject["step"] = 1;
        Singleton<ActivityGiftMgr>.Instance().requestGetSupplyPackage(jsonObject, delegate (GetSupplyPackageInfo res)
        {
            if (res == null)
            {
                return;
            }
            Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
            // Shown only when the request succeeded and the package is not finished; otherwise the
            // button is hidden and _supplyInfo is cleared.
            if (res.result == 0 && !res.supplyInfo.isFinish)
            {
                Utils.SetActive(_btnSupply, true);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
                _supplyInfo = res.supplyInfo;
                if (res.supplyInfo.remainingTimeSec > 0)
                {
                    Clock.CreateClock(EN_CLOCK_TYPE.SUPPLYCDTIME, res.supplyInfo.remainingTimeSec, null, onSupplyTimeOver, null, false);
                    Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, onRefreshSupplyTime);
                }
            }
            else
            {
                Utils.SetActive(_btnSupply, false);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
                _supplyInfo = null;
            }
        });
    }
    void onRefreshSupplyTime(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        Clock clock = (Clock)obj;
        // Shares UINotify_Fresh_Time with the bill clock, hence the key filter.
        if (clock.Key != EN_CLOCK_TYPE.SUPPLYCDTIME)
        {
            return;
        }
        if (clock.leftSecond >= 0)
        {
            _supplyCDTime.text = Utils.FomatTime(clock.leftSecond, true);
        }
    }
    void onSupplyTimeOver(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        Utils.SetActive(_btnSupply, false);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
    }
    void onShowSupplyBtn(object obj)
    {
        // A non-null obj must be a bool. Null hides the button. In both cases the countdown clock
        // is stopped, so the cdTime label stops updating.
        Utils.SetActive(_btnSupply, obj != null && (bool)obj);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
        Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
    }

    /// <summary>
    /// 弹出更多
    /// </summary>
    void OnMorePop(GameObject obj = null)
    {
        m_isTopPop = !m_isTopPop;
    }
    void OnChangeMoney(object obj)
    {
        m_labMoney.text = Utils.FormartGoldNum(m_player.Money);
    }
    void OnChangeDiamond(object obj)
    {
        m_labDiamond.text = Utils.FormartGoldNum(m_player.Diamond);
    }
    /// <summary>
    /// Skipped while inactive. OnEnable does not call InitPlayerMsg, so the labels keep the values
    /// they had before the view was deactivated.
    /// </summary>
    void OnChangeInfo(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        InitPlayerMsg();

    }

    void OnChangeRedTip(object obj)
    {
        checkNewPlayAccRechangeInfo();
    }

    void InitPlayerMsg()
    {
        m_labMoney.text = Utils.FormartGoldNum(m_player.Money);
        m_labDiamond.text = Utils.FormartGoldNum(m_player.Diamond);
        m_labFatigue.text = m_player.Fatigue.ToString();
    }

    void OnEnable()
    {
        // While collapsed, enabling broadcasts false so that OnSwitchTween here and in other
        // listeners returns to the collapsed layout.
        if (!m_tweenSwitch)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, false);
        }
        Utils.SetActive(m_trGMButton, Singleton<GMMessageMgr>.Instance().isShowBtn);
    }
    void OnSwitchTween(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // A null payload is ignored; otherwise it must be a bool.
        if (obj == null)
        {
            return;
        }
        m_tweenSwitch = (bool)obj;
        Utils.SetActive(m_tfBackground, m_tweenSwitch);
        m_turnBack.gameObject.SetActive(m_tweenSwitch);
        if (m_tweenSwitch)
        {
            // true plays every tween in tps forward and false plays them in reverse. The free-icon
            // tween is always reversed and the pop-up is closed, whichever direction is chosen.
            Utils.ForEach(tps.Length, i => { tps[i].PlayForward(); });
        }
        else
        {
            Utils.ForEach(tps.Length, i => { tps[i].PlayReverse(); });
        }
        m_twFreeIconPopTween.PlayReverse();
        m_isTopPop = false;
    }

    void OnOpenRoomList(object obj)
    {
        Utils.SetActive(m_tfBackground, true);
    }

    /// <summary>
    /// These two are assigned through the Inspector rather than by NguiBuf.
    /// </summary>
    [SerializeField]
    Transform m_trGMButton;
    [SerializeField]
    Transform m_activityBtn;
    public void PLayGMShow()
    {
        Utils.SetActive(m_trGMButton, true);
        // The GM button must carry a UIGMMessageBtn; it is made visible before its animation
        // starts.
        m_trGMButton.GetComponent<UIGMMessageBtn>().MoveAnimate();
    }
}
