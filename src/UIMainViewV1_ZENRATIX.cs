/*
 * Runs the main-menu screen. Awake binds its widgets, registers handlers for game messages and
 * button clicks, then asks the server which offer buttons to show. Labels and popups are updated
 * from notifications such as money, diamond, info, tween switch, supply button and email. After
 * the new-player, five-yuan or supply button is shown or hidden, the code sends
 * UINotify_Refresh_Grid with 1. Shared flags m_tweenSwitch and m_isTopPop record the slide-in
 * layout and the open "more" popup. EN_CLOCK_TYPE clocks drive countdowns: five-yuan clock ticks
 * are re-sent as UINotify_fiveYuanCDTime and written into the label by refreshCDTime.
 */
using System;
using UnityEngine;
using FrameWork;

public class UIMainViewV1ZENRATIX : MonoBehaviour 
{
    [NguiBufField(0)]
    private Transform m_MorePopBtn;
    [NguiBufField(1)]
    private Transform m_MorePopBtnSp;
    [NguiBufField(2)]
    private Transform m_tfBackground;
    [NguiBufField(3)]
    private TweenPosition m_twFreeIconPopTween;
    [NguiBufField(4)]
    private Transform m_MorePopDes;
    [NguiBufField(5)]
    private UILabel m_labMoney;
    [NguiBufField(6)]
    private UILabel m_labDiamond;
    [NguiBufField(7)]
    private Transform m_turnBack;
    [NguiBufField(8)]
    private Transform m_tfRoomSv;
    [NguiBufField(9)]
    private Transform m_tfNoRoom;
	[NguiBufField(10)]
	private Transform _btnNewPlayAccRechange;
	[NguiBufField(11)]
	private Transform _btnFiveYuanBill;
    [NguiBufField(12)]
	private Transform _btnSupply;
    [NguiBufField(13)]
    private UIWidget MoreTopDesBg;
	[NguiBufField(14)]
	private UILabel _lbFiveBillCDTime;

	private Transform _btnTouchInter;
	private FiveBillInfo _fiveBillInfo;
    private SupplyPackageInfo _supplyInfo;
    private UILabel _supplyCDTime;

    /// <summary>
    /// The field initializer runs when the component is constructed, before Awake, and every money,
    /// diamond and level label reads from this player object.
    /// </summary>
    private FrameWork.Player m_player = Singleton<GameMgr>.Instance().Self;
    public TweenPosition[] tps;
    /// <summary>
    /// Starts false; only OnSwitchTween assigns it. Awake and OnEnable read it to decide the back
    /// button state and whether to force the collapsed layout.
    /// </summary>
    private bool m_tweenSwitch;
    /// <summary>
    /// Tracks whether the "more" popup is open. OnMorePop toggles it, OnSwitchTween clears it, and
    /// onMainViewPopReturn reads it.
    /// </summary>
    private bool m_isTopPop;
    public Transform BagPostion;
    [SerializeField]
    private Transform m_trMorePopNew;
    [SerializeField]
    private Transform m_trGMButton;

    private Transform m_mailBtn;
    private Transform m_mailNewTf;
    private UILabel m_level;
    private Transform m_limitTf;
    private TweenPosition m_limitTween;

    /// <summary>
    /// Written by onShowSupplyBtn and onSupplyTimeOver to mirror the supply button's visibility.
    /// </summary>
    private bool m_openSupplyGift;
    private Transform m_firstChargeTf;
	[SerializeField]
	private Transform m_activityBtn;

    private void Awake()
    {
        m_mailBtn = transform.Find("BottomRight/Tween/mail");
        m_mailNewTf = transform.Find("BottomRight/Tween/mail/new");
        m_level = transform.Find("TopLeft/Tween/PlayerInfo/Level/level").GetComponent<UILabel>();
        m_limitTf = transform.Find("Left/Tween/Grid/LimitGift/icon");
        m_limitTween = transform.Find("Left/Tween/Grid/LimitGift/BottomPop").GetComponent<TweenPosition>();
        m_firstChargeTf = transform.Find("TopRight/Tween/Grid/FirstBuy");
   
        // The NguiBufField-tagged fields are read right after this call (m_turnBack here,
        // m_labMoney and m_labDiamond in InitPlayerMsg), so this call has to come first.
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        m_isTopPop = false;
        m_openSupplyGift = false;
        InitPlayerMsg();
        //设置界面显示
        m_turnBack.gameObject.SetActive(m_tweenSwitch);
        Utils.SetActive(m_MorePopDes, false);

        _btnTouchInter = transform.Find("TouchIntercept");
        //注册推送事件
        Utils.Register(UIGameMsgType.UINotify_Do_MainView_Tweeen, this, OnSwitchTween);
        Utils.Register(UIGameMsgType.UINotify_Change_Money, this, OnChangeMoney);
        Utils.Register(UIGameMsgType.UINotify_Change_Diamond, this, OnChangeDiamond);
        // Two handlers share this message: OnChangeInfo redraws the labels, and OnChangeRedTip
        // re-queries the new-player recharge state.
        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeInfo);
        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeRedTip);

        Utils.Register(UIGameMsgType.UINotify_RefreshNewPlayAccRedTip, this, onSetNewPlayAccRedTip);
        Utils.Register(UIGameMsgType.UINotify_hideNewPlayAccRechange, this, onHideNewPlayAccRechange);

        Utils.Register(UIGameMsgType.UINotify_hideFiveYuan, this, onHideFiveYuanBill);

        Utils.Register(UIGameMsgType.UINotify_Show_SupplyBtn, this, onShowSupplyBtn);

		// The payload is the remaining seconds, forwarded by onRefreshFiveYuanTime on each clock
		// tick.
		Utils.Register(UIGameMsgType.UINotify_fiveYuanCDTime, this, refreshCDTime);

        Utils.Register(UIGameMsgType.UINotify_MainViewPopReturn, this, onMainViewPopReturn);

        //设置监听响应
        Utils.OnClick(m_MorePopBtn, OnMorePop, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnNewPlayAccRechange, onNewPlayAccRechange, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(_btnFiveYuanBill, onFiveYuanBill, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnSupply, onSupplyGift, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(_btnTouchInter, OnTouchInter, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UINEWPLAYGUIDE).GetComponent<UINewPlayGuide>().InitAlpha();
		// Reads a child of _btnSupply, so it also depends on DeSerilize having run.
		_supplyCDTime = _btnSupply.Find ("cdTime").GetComponent<UILabel> ();
        checkNewPlayAccRechangeInfo();
        // false means the result only updates button visibility and no five-yuan popup is opened.
        checkFiveYuanBillInfo(false);
        MonoSingleton<UIPopSeriesMgr>.Instance().TransformTarget = _btnFiveYuanBill;

        Utils.Register(UIGameMsgType.UINotify_New_Email, this, OnTipNewEmail);
        Utils.Register(UIGameMsgType.UINotify_Refresh_EmailView, this, (o) => { RefreshMail(); });
        Utils.OnClick(m_mailBtn, (go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_EmailView, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_limitTf, OnLimitGiftBtn, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Sets the first-charge button's initial state; the same method runs again on
        // UINotify_ChangeVipLevel.
        RefreshFirstBuy(null);
        Utils.OnClick(m_firstChargeTf, (o) => {
            MonoSingleton<RechargeCommonApi>.Instance().SetChargeSelectView(CHARGE_TYPE.Gold);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        FreshLimitGift();

        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_ChangeVipLevel, this, RefreshFirstBuy);

		// APPLE审核状态,隐藏相关功能
		Utils.SetActive(m_activityBtn, !Singleton< ServerSwitch >.Instance().OpenGreenMode);
	}

    void RefreshFirstBuy(object obj = null)
    {
        // Visible when VIP is 0 or FirstAcitivity is false. For example, VIP 3 with FirstAcitivity
        // true hides the button.
        Utils.SetActive(m_firstChargeTf, (m_player.VIP == 0 || !m_player.FirstAcitivity));
    }

    void FreshLimitGift()
    {
    }

    void OnLimitGiftBtn(GameObject obj = null)
    {
        // Compares the exact end positions, so a click during the slide matches neither branch and
        // is ignored.
        if (m_limitTween.transform.localPosition == m_limitTween.from)
        {
            m_limitTween.PlayForward();
        }
        else if (m_limitTween.transform.localPosition == m_limitTween.to)
        {
            m_limitTween.PlayReverse();
        }
    }

    void OnTipNewEmail(object ob)
    {
        // A true payload triggers a fresh email data request. The red dot is set from the current
        // HasNew either way.
        var b = System.Convert.ToBoolean(ob);
        if (b)
        {
            Singleton<EmailMgr>.Instance().RequestEmailData();
        }
        m_mailNewTf.gameObject.SetActive(Singleton<EmailMgr>.Instance().HasNew);

    }

    public void onMainViewPopReturn(object obj)
    {
        // Closes the popup through OnMorePop, which flips m_isTopPop back to false.
        if (m_isTopPop)
        {
            OnMorePop();
        }
    }

    public void RefreshMail()
    {
        Utils.SetActive(m_mailBtn, Singleton<ServerSwitch>.Instance().OpenEmail);
        Utils.SetActive(m_mailNewTf, Singleton<EmailMgr>.Instance().HasNew);
    }

    public void OnTouchInter(GameObject obj = null)
    {
        // This class also handles the broadcast in onMainViewPopReturn, so tapping the intercept
        // area closes an open "more" popup.
        Utils.Notify(UIGameMsgType.UINotify_MainViewPopReturn);
    }

	public void onNewPlayAccRechange(GameObject obj = null)
    {

        // The payload matches checkNewPlayAccRechangeInfo. Here a popup opens only when result is
        // 0 and isFinish is neither 2 nor 3.
        SimpleJson.JsonObject jsonObject = new SimpleJson.JsonObject();
        jsonObject["type"] = 1;
        jsonObject["getDay"] = 0;

		Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(jsonObject,res=>{
			if (null == res)
			{
				return;
			}
			if (res.result == 0 && res.newPlayAccRechangeInfo.isFinish != 3 && res.newPlayAccRechangeInfo.isFinish != 2)
			{
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NEWPLAYACCRECHARGE).GetComponent<UINewPlayAccRecharge>().initView(res.newPlayAccRechangeInfo);
			}
		});

	}
	public void checkNewPlayAccRechangeInfo()
	{
        // When the view is inactive, no request is sent and the button keeps its current state.
        if (!gameObject.activeInHierarchy) return;

        SimpleJson.JsonObject jsonObject = new SimpleJson.JsonObject();
        jsonObject["type"] = 1;
        jsonObject["getDay"] = 0;

        Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(jsonObject, res => 
		{
				if (null == res)
				{
						return;
				}
			// Any running new-player countdown clock is stopped before the new state is applied.
			Clock.StopClock(EN_CLOCK_TYPE.NEWPLAYACCRECHANGECDTIME);
				if (res.result == 0)
				{
						// isFinish 2 or 3 hides the button. Any other value shows it and sets its
						// red dot from awardDays.
						if (res.newPlayAccRechangeInfo.isFinish == 2 || res.newPlayAccRechangeInfo.isFinish == 3)
						{
						    // Unity's overloaded equality makes a destroyed component compare
						    // equal to null, so a response that arrives after teardown stops here.
						    if (this == null) return;

							Utils.SetActive(_btnNewPlayAccRechange, false);
							Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
						}
						else
						{
						onSetNewPlayAccRedTip(res.newPlayAccRechangeInfo.awardDays);
						Utils.SetActive(_btnNewPlayAccRechange, true);
						Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
					}
				}
				else
				{
					// A non-zero result hides the button as well.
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
        if (null == this) return;

        if (!gameObject.activeInHierarchy) return;

        // The red dot is shown as soon as any entry parses to 1. For example, [0, 1, 0] shows it
        // at index 1 and returns; if no entry parses to 1, it is hidden.
        var list = obj as System.Collections.Generic.List<System.Object>;
		for (int i = 0; i < list.Count; ++i)
		{
			if (Utils.TryParseInt (list [i]) == 1)
			{
				Utils.SetActive (_btnNewPlayAccRechange.Find ("new"), true);
				return;
			}
		}
		Utils.SetActive (_btnNewPlayAccRechange.Find ("new"), false);
	}

	void onFiveYuanBill(GameObject obj = null)
	{
		checkFiveYuanBillInfo (true);
	}

	public void checkFiveYuanBillInfo(bool isClickBtn)
	{
        if (!gameObject.activeInHierarchy) return;

        SimpleJson.JsonObject jsonObject = new SimpleJson.JsonObject();
		jsonObject ["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        Singleton<ActivityGiftMgr>.Instance().requestGetFiveYuanBill(jsonObject, res =>
        {
				if (null == res)
				{
						return;
				}
			Clock.StopClock(EN_CLOCK_TYPE.FIVEYUANCDTIME);
				if (res.result == 0)
			{
				// Progress 0 clears the cached info and hides the button. The early return also
				// skips the click popup below.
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

					// A clock is created only for a positive remaining time; when it runs out,
					// onFiveYuanTimeOver fires.
					if (res.fiveBillInfo.remainingTimeSec > 0)
				{
					Clock.CreateClock(EN_CLOCK_TYPE.FIVEYUANCDTIME, res.fiveBillInfo.remainingTimeSec, null, new Action<Clock>(onFiveYuanTimeOver));
					Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, onRefreshFiveYuanTime);
				}	
                    
				}
				else
				{
				    
                    _fiveBillInfo = null;
					Utils.SetActive(_btnFiveYuanBill, false);
				    Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
				}

            // On a click, the freshly cached info picks the view: progress 1 opens the bill view,
            // 2 the phone-bill view, and 3 the GETJDKA view with an empty string. Any other value
            // opens nothing.
            if (isClickBtn)
            {
                if (null == _fiveBillInfo) return;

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
        if (!gameObject.activeInHierarchy) return;

        Utils.SetActive(_btnFiveYuanBill, false);
		Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
	}

	void refreshCDTime(object obj)
	{
		// The unboxing cast requires the payload to be a boxed int.
		int time = (int)obj;
		_lbFiveBillCDTime.text = Utils.FomatTimeType4(time);
	}

	void onRefreshFiveYuanTime(object obj)
	{
        if (!gameObject.activeInHierarchy) return;

        var clock = obj as Clock;
		// UINotify_Fresh_Time carries ticks for other clock types too, so only the five-yuan clock
		// is handled.
		if (clock.Key != EN_CLOCK_TYPE.FIVEYUANCDTIME)
		{
			return;
		}
		// A value of 0 is still forwarded, so the label can show zero on the final tick.
		if (clock.leftSecond >= 0)
		{
			Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_fiveYuanCDTime, clock.leftSecond);
		}
	}

	void onFiveYuanTimeOver(object obj)
	{
		// Hides the button first. The follow-up request's response is ignored, so the result does
		// not change the view here.
		onHideFiveYuanBill(obj);

		SimpleJson.JsonObject jsonObject = new SimpleJson.JsonObject();
		jsonObject ["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        Singleton<ActivityGiftMgr>.Instance().requestGetFiveYuanBill(jsonObject, res =>
        {
            return;
        });
    }

    void onSupplyGift(GameObject obj = null)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SUPPLYGIFTBAG).GetComponent<UISupplyGiftBag>().initView(_supplyInfo);
    }

    void onRefreshSupplyTime(object obj)
    {
        if (!gameObject.activeInHierarchy) return;

        Clock clock = obj as Clock;
        // Only supply clock ticks update the supply countdown label.
        if (clock.Key != EN_CLOCK_TYPE.SUPPLYCDTIME)
        {
            return;
        }
        if (clock.leftSecond >= 0)
        {
            _supplyCDTime.text = Utils.FomatTime(clock.leftSecond);
        }
    }

    void onSupplyTimeOver(object obj)
    {
        if (!gameObject.activeInHierarchy) return;

        // When the supply time runs out, the button is hidden and the grid is asked to refresh.
        Utils.SetActive(_btnSupply, false);
        m_openSupplyGift = false;
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
        FreshLimitGift();
    }

    void onShowSupplyBtn(object obj)
    {
        // A null payload counts as false; otherwise the payload is unboxed as bool. The supply
        // clock is stopped in either case.
        Utils.SetActive(_btnSupply, (null == obj ? false : (bool)obj));
        m_openSupplyGift = (null == obj ? false : (bool)obj);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
        Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
        FreshLimitGift();
    }

    /// <summary>
    /// 打开关闭更多按钮
    /// </summary>
    void OnMorePop(GameObject obj = null)
    {
        m_isTopPop = !m_isTopPop;

        // Each branch also checks the popup's real active state, so the widget changes only when
        // it disagrees with the new flag. A y scale of 1 marks the popup open and -1 marks it
        // closed.
        if (m_isTopPop && !m_MorePopDes.gameObject.activeInHierarchy)
        {
            m_MorePopBtnSp.localScale = new Vector3(1, 1, 1);
            Utils.SetActive(m_MorePopDes, true);
        }
        else if (!m_isTopPop && m_MorePopDes.gameObject.activeInHierarchy)
        {
            m_MorePopBtnSp.localScale = new Vector3(1, -1, 1);
            Utils.SetActive(m_MorePopDes, false);
        }
    }

    //刷新银币
    private void OnChangeMoney(object obj)
    {
        // The amount is read from the player object, not from the message payload.
        m_labMoney.text = Utils.FormartGoldNum(m_player.Money);
    }

    //刷新钻石
    private void OnChangeDiamond(object obj)
    {
        m_labDiamond.text = Utils.FormartGoldNum(m_player.Diamond);
    }

    void OnChangeInfo(object obj)
    {
        if (!gameObject.activeInHierarchy) return;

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

        // The level is shown as its plain integer text.
        m_level.text = m_player.Level.ToString();
    }

    private void OnEnable()
    {
        // Awake runs before OnEnable, so OnSwitchTween is already registered and resets the layout
        // to collapsed whenever the view is enabled while the switch is off.
        if (!m_tweenSwitch)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, false);
        }
        Utils.SetActive(m_trGMButton, Singleton<GMMessageMgr>.Instance().isShowBtn);
        RefreshMail();
    }

    void OnSwitchTween(object obj)
    {
        if (!gameObject.activeInHierarchy) return; 
        // A null payload is ignored; otherwise it is unboxed as bool.
        if (null == obj) return;

        m_tweenSwitch = (bool)obj;
        Utils.SetActive(m_tfBackground, m_tweenSwitch);
        m_turnBack.gameObject.SetActive(m_tweenSwitch);

        if (m_tweenSwitch)
        {
            // true plays every tween in tps forward and false plays them in reverse. The steps
            // after this always collapse the popups.
            Utils.ForEach(tps.Length, (i) =>
            {
                tps[i].PlayForward();

            });
        }
        else
        {
            Utils.ForEach(tps.Length, (i) =>
            {
                tps[i].PlayReverse();
            });
        }
        m_twFreeIconPopTween.PlayReverse();
        //设置关闭
        m_isTopPop = false;
        Utils.SetActive(m_MorePopDes, false);

        m_limitTween.PlayReverse();
        // Matches the closed orientation that OnMorePop uses.
        m_MorePopBtnSp.localScale = new Vector3(1, -1, 1);
    }

    void OnOpenRoomList(object obj)
    {
        // Only makes the background visible.
        Utils.SetActive(m_tfBackground, true);
    }

    public void PLayGMShow()
    {
        Utils.SetActive(m_trGMButton, true);
        // Requires a UIGMMessageBtn component on the GM button.
        m_trGMButton.GetComponent<UIGMMessageBtn>().MoveAnimate();
    }

}
