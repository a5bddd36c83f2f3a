/*
 * Runs a main-screen panel that shows money and diamond, a "more" panel that can be toggled, and
 * several buttons whose visibility depends on server replies from ActivityGiftMgr. Each check
 * method sends a JsonObject request, stops its countdown clock, and shows or hides its button from
 * the result. It then broadcasts UINotify_Refresh_Grid with 1. When a reply includes remaining
 * seconds, the method starts a Clock and registers a UINotify_Fresh_Time handler. That handler
 * ignores ticks from any other clock key and updates a countdown label. Awake wires up the
 * handlers and clicks and runs the first checks, while OnSwitchTween, triggered from OnEnable,
 * resets the layout.
 */
using FrameWork;
using System.Collections.Generic;
using SimpleJson;
using System;
using UnityEngine;

    public class UIMainViewV1 : MonoBehaviour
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
        [NguiBufField(15)]
        private UILabel _faceCDTime;
        [NguiBufField(16)]
        private TweenPosition m_twSuperGiftBag;
            
        /// <summary>
        /// Unlike the indexed fields, this is looked up by child name in Awake. Clicking it
        /// broadcasts UINotify_MainViewPopReturn.
        /// </summary>
        private Transform _btnTouchInter;
        /// <summary>
        /// This holds the latest five-yuan reply and is null whenever that button is hidden. The
        /// click path in checkFiveYuanBillInfo reads it to decide which view to open.
        /// </summary>
        private FiveBillInfo _fiveBillInfo;
        /// <summary>
        /// This is handed to the supply gift view on click, and it is null after a reply that hides
        /// the button.
        /// </summary>
        private SupplyPackageInfo _supplyInfo;
        private UILabel _supplyCDTime;

        private Player m_player = GameMgr.Instance().Self;

        public TweenPosition[] tps;
        private bool m_tweenSwitch = false;
        /// <summary>
        /// This is the open state of the "more" panel, and it is kept in step with m_MorePopDes
        /// being active.
        /// </summary>
        private bool m_isTopPop;
        public Transform BagPostion;

        [SerializeField]
        private Transform m_trMorePopNew;
        [SerializeField]
        private Transform m_trGMButton;
        [SerializeField]
        private Transform m_activityBtn;

        private void Awake()
        {
            // This must come first, because the NguiBufField-tagged fields are null until it fills
            // them.
            NguiBuf.Instance.DeSerilize(this, gameObject);
            m_isTopPop = false;
            InitPlayerMsg();
            m_turnBack.gameObject.SetActive(m_tweenSwitch);
            // The "more" panel starts hidden, which matches m_isTopPop being false.
            Utils.SetActive(m_MorePopDes, false);
            _btnTouchInter = transform.Find("TouchIntercept");

            Utils.Register(UIGameMsgType.UINotify_Do_MainView_Tweeen, this, OnSwitchTween);
            Utils.Register(UIGameMsgType.UINotify_Change_Money, this, OnChangeMoney);
            Utils.Register(UIGameMsgType.UINotify_Change_Diamond, this, OnChangeDiamond);
            Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeInfo);
            // This is a second handler on the same info message. Besides the label refresh, every
            // info change queries the NewPlayAccRechange state from the server again.
            Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeRedTip);
            Utils.Register(UIGameMsgType.UINotify_RefreshNewPlayAccRedTip, this, onSetNewPlayAccRedTip);
            Utils.Register(UIGameMsgType.UINotify_hideNewPlayAccRechange, this, onHideNewPlayAccRechange);
            Utils.Register(UIGameMsgType.UINotify_hideFiveYuan, this, onHideFiveYuanBill);
            Utils.Register(UIGameMsgType.UINotify_Show_SupplyBtn, this, onShowSupplyBtn);
            Utils.Register(UIGameMsgType.UINotify_fiveYuanCDTime, this, refreshCDTime);
            Utils.Register(UIGameMsgType.UINotify_MainViewPopReturn, this, onMainViewPopReturn);
            Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, onRefreshFaceCDTime);
            // 监听金色光芒头像常时更新
            Utils.Register(UIGameMsgType.UINotify_Change_Player_Icon, this, OnChangeIcon);

            // The face countdown label is visible only when the GOLDFACE clock check passes, the
            // remaining face time is positive and Icon is 21. OnChangeIcon and onRefreshFaceCDTime
            // apply the same Icon test later.
            Utils.SetActive(_faceCDTime, Clock.CheckClock(EN_CLOCK_TYPE.GOLDFACE)
                && GameMgr.Instance().Self.FaceRemainingTime > 0 && GameMgr.Instance().Self.Icon == 21);
            // ShowDuplicate decides which one is shown: the room scroll view or the no-room
            // placeholder.
            Utils.SetActive(m_tfRoomSv, VersionSwitch.Instance().ShowDuplicate);
            Utils.SetActive(m_tfNoRoom, !VersionSwitch.Instance().ShowDuplicate);
            Utils.OnClick(m_MorePopBtn, OnMorePop, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            Utils.OnClick(_btnNewPlayAccRechange, onNewPlayAccRechange, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            Utils.OnClick(_btnFiveYuanBill, onFiveYuanBill, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            Utils.OnClick(_btnSupply, onSupplyGift, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            Utils.OnClick(_btnTouchInter, OnTouchInter, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            // The UINEWPLAYGUIDE UI is created during Awake, and InitAlpha is called on its
            // UINewPlayGuide component.
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UINEWPLAYGUIDE).GetComponent<UINewPlayGuide>().InitAlpha();
            // The supply button needs a child named cdTime that carries a UILabel. If Find returns
            // null, GetComponent throws.
            _supplyCDTime = _btnSupply.Find("cdTime").GetComponent<UILabel>();
            // These are the first checks. Passing false to the five-yuan check refreshes the
            // button without opening any view.
            checkNewPlayAccRechangeInfo();
            checkFiveYuanBillInfo(false);
            checkSupplyInfo();

            // UIPopSeriesMgr is given the five-yuan button as its TransformTarget.
            MonoSingleton<UIPopSeriesMgr>.Instance().TransformTarget = _btnFiveYuanBill;
        }

        public void onMainViewPopReturn(object obj)
        {
            // The "more" panel is closed through the same toggle the button uses, and only when it
            // is open.
            if (m_isTopPop)
                OnMorePop();
        }

        public void OnTouchInter(GameObject obj = null)
        {
            // This broadcasts instead of closing directly, so every registered onMainViewPopReturn
            // handler runs, this one included.
            Utils.Notify(UIGameMsgType.UINotify_MainViewPopReturn);
        }

        // 通用按钮统一管理
        // 新手账号充值
        public void onNewPlayAccRechange(GameObject obj = null)
        {
            // This sends the same request fields as checkNewPlayAccRechangeInfo: type 1 and getDay
            // 0.
            JsonObject _object = new JsonObject();
            _object["type"] = 1;
            _object["getDay"] = 0;
            Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(_object, res =>
            {
                if (res == null)
                    return;
                // The recharge view opens only when result is 0 and isFinish is neither 2 nor 3.
                // Those are the two values for which checkNewPlayAccRechangeInfo hides the button.
                if (res.result == 0 && res.newPlayAccRechangeInfo.isFinish != 3 &&
                    res.newPlayAccRechangeInfo.isFinish != 2)
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NEWPLAYACCRECHARGE).GetComponent<UINewPlayAccRecharge>().initView(res.newPlayAccRechangeInfo);
            });
        }

        public void checkNewPlayAccRechangeInfo()
        {
            // While the panel is inactive, no request is sent and the button keeps its current
            // state.
            if (!gameObject.activeInHierarchy)
                return;
            JsonObject _object = new JsonObject();
            _object["type"] = 1;
            _object["getDay"] = 0;
            Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(_object, res =>
            {
                if (res == null)
                    return;
                // This clock is stopped on every reply, and nothing in this file starts it again.
                Clock.StopClock(EN_CLOCK_TYPE.NEWPLAYACCRECHANGECDTIME);
                if (res.result == 0) // 存在新手账号充值
                {
                    if (res.newPlayAccRechangeInfo.isFinish == 2 || res.newPlayAccRechangeInfo.isFinish == 3) // 成功隐藏
                    {
                        // The callback can run after the component has been destroyed. In that
                        // case Unity's overloaded == makes null == this true, so this branch
                        // stops.
                        if (null == this)
                            return;
                        Utils.SetActive(_btnNewPlayAccRechange, false);
                        Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid),1);
                    }
                    else
                    {
                        // awardDays becomes the red-tip payload, so it must be a List<object> for
                        // onSetNewPlayAccRedTip.
                        onSetNewPlayAccRedTip(res.newPlayAccRechangeInfo.awardDays);
                        Utils.SetActive(_btnNewPlayAccRechange, true);
                        Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid),1);
                    }
                }
                else // 不存在隐藏按钮
                {
                    Utils.SetActive(_btnNewPlayAccRechange, false);
                    Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid),1);
                }
            });
        }

        public void onHideNewPlayAccRechange(object obj)
        {
            Utils.SetActive(_btnNewPlayAccRechange, false);
            Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid),1);
        }

        /// <summary>
        /// The "new" marker is shown if any entry parses to 1, and hidden otherwise. For example,
        /// [0, 1, 0] shows it at index 1 and returns, while [0, 0] finishes the loop and hides it.
        /// The payload must be a List&lt;object&gt;, because the as-cast gives null for anything
        /// else.
        /// </summary>
        public void onSetNewPlayAccRedTip(object obj)
        {
            if (null == this)
                return;
            if (!gameObject.activeInHierarchy)
                return;
            List<object> dayList = obj as List<object>;
            for (int i = 0; i < dayList.Count; i++)
            {
                if (Utils.TryParseInt(dayList[i]) == 1)
                {
                    Utils.SetActive(_btnNewPlayAccRechange.Find("new"), true);
                    return;
                }
            }
            Utils.SetActive(_btnNewPlayAccRechange.Find("new"), false);
        }
        private void onFiveYuanBill(GameObject obj = null)
        {
            // Clicking queries again before opening a view, so the view uses the reply that just
            // arrived.
            checkFiveYuanBillInfo(true);
        }
        /// <summary>
        /// 拉取查询五元话费信息
        /// </summary>
        public void checkFiveYuanBillInfo(bool isClickBtn)
        {
            // With isClickBtn false, only the button is refreshed. With true, once the reply
            // arrives, a view chosen by progress is also opened.
            if (!gameObject.activeInHierarchy)
                return;
            JsonObject _object = new JsonObject();
            _object["uid"] = GameMgr.Instance().Self.Uid;
            Singleton<ActivityGiftMgr>.Instance().requestGetFiveYuanBill(_object, res =>
            {
                if (res == null)
                    return;
                // Any running countdown is stopped before the reply decides whether to start a new
                // one.
                Clock.StopClock(EN_CLOCK_TYPE.FIVEYUANCDTIME);
                if (res.result == 0)
                {
                    // A progress of 0 hides the button and returns early, so the click branch
                    // below never runs for it.
                    if (res.fiveBillInfo.progress == 0)
                    {
                        _fiveBillInfo = null;
                        Utils.SetActive(_btnFiveYuanBill, false);
                        Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid),1);
                        return;
                    }
                    else
                    {
                        _fiveBillInfo = res.fiveBillInfo;
                        Utils.SetActive(_btnFiveYuanBill, true);
                        Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid),1);
                        if (res.fiveBillInfo.remainingTimeSec > 0)
                        {
                            // The countdown calls onFiveYuanTimeOver when it ends, and its ticks
                            // reach onRefreshFiveYuanTime.
                            Clock.CreateClock(EN_CLOCK_TYPE.FIVEYUANCDTIME, res.fiveBillInfo.remainingTimeSec, null, onFiveYuanTimeOver);
                            Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, onRefreshFiveYuanTime);
                        }
                    }
                }
                else // 不存在隐藏按钮
                {
                    _fiveBillInfo = null;
                    Utils.SetActive(_btnFiveYuanBill, false);
                    Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid),1);
                }
                // This is reached only with a result other than 0 or a progress other than 0. When
                // the result is not 0, _fiveBillInfo is null, so the click does nothing.
                if (isClickBtn)
                {
                    if (_fiveBillInfo == null)
                        return;
                    // Progress values 1, 2 and 3 each open a different view, and any other value
                    // opens nothing.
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
        /// <summary>
        /// 隐藏五元话费按钮
        /// </summary>
        public void onHideFiveYuanBill(object obj)
        {
            if (!gameObject.activeInHierarchy)
                return;
            Utils.SetActive(_btnFiveYuanBill, false);
            Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid),1);
        }
        /// <summary>
        /// 刷新五元提现剩余时间
        /// </summary>
        /// <param name="obj"></param>
        private void refreshCDTime(object obj)
        {
            // The payload is unboxed as int, so it must be a boxed int. It arrives from
            // onRefreshFiveYuanTime through UINotify_fiveYuanCDTime.
            int _time = (int)obj;
            string cdTime = Utils.FomatTimeType4(_time);
            _lbFiveBillCDTime.text = cdTime;
        }
        /// <summary>
        /// 更新五元话费时间
        /// </summary>
        /// <param name="obj"></param>
        private void onRefreshFiveYuanTime(object obj)
        {
            if (!gameObject.activeInHierarchy)
                return;
            Clock _clock = obj as Clock;
            // Every clock's ticks share UINotify_Fresh_Time, so this key test drops ticks that
            // belong to other clocks.
            if (_clock.Key != EN_CLOCK_TYPE.FIVEYUANCDTIME)
                return;
            // The check uses >= 0, so the final zero second is still sent to the label.
            if (_clock.leftSecond >= 0)
            {
                GameMgr.Instance().Notify(UIGameMsgType.UINotify_fiveYuanCDTime, _clock.leftSecond);
            }
        }
        /// <summary>
        /// 更新限时金色光芒
        /// </summary>
        /// <param name="obj"></param>
        private void onRefreshFaceCDTime(object obj)
        {
            // null == this is true for a component that has been destroyed but is still
            // registered, and in that case the method returns.
            if (null == this || !gameObject.activeInHierarchy)
                return;
            if (obj == null) return;
            Clock _clock = obj as Clock;
            if (_clock.Key != EN_CLOCK_TYPE.GOLDFACE)
                return;
            if (GameMgr.Instance().Self == null)
                return;
            // Visibility is worked out again on every tick from the current Icon, using the same
            // value 21 as Awake.
            Utils.SetActive(_faceCDTime, GameMgr.Instance().Self.Icon == 21);
            // At zero the label is cleared instead of showing a zero time.
            if (_clock.leftSecond > 0)
            {
                _faceCDTime.text = string.Format("剩余时间:{0}", Utils.FomatTimeType5(_clock.leftSecond));
            }
            else
            {
                _faceCDTime.text = string.Empty;
            }
        }

        private void onFiveYuanTimeOver(object obj)
        {
            // The button is hidden only while the panel is active, because onHideFiveYuanBill
            // returns early otherwise. The query is then sent again with an empty callback, so
            // nothing in its reply is applied here.
            onHideFiveYuanBill(obj);
            JsonObject _object = new JsonObject();
            _object["uid"] = GameMgr.Instance().Self.Uid;
            Singleton<ActivityGiftMgr>.Instance().requestGetFiveYuanBill(_object, res =>
            {
            });
        }
        /// <summary>
        /// 新手商品礼包
        /// </summary>
        private void onSupplyGift(GameObject obj = null)
        {
            // _supplyInfo is null if the last check hid the button.
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SUPPLYGIFTBAG).GetComponent<UISupplyGiftBag>().initView(_supplyInfo);
        }

        /// <summary>
        /// 检查补给包是否需要出现
        /// </summary>
        public void checkSupplyInfo()
        {
            // The request sends type 0 and step 1. Unlike the other checks, this one does not test
            // activeInHierarchy first.
            JsonObject _object = new JsonObject();
            _object["type"] = 0;
            _object["step"] = 1;
            Singleton<ActivityGiftMgr>.Instance().requestGetSupplyPackage(_object, res =>
            {
                if (res == null)
                    return;
                Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
                // The button is shown only when result is 0 and the package is not finished. Any
                // other reply clears _supplyInfo and hides the button.
                if (res.result == 0 && !res.supplyInfo.isFinish)
                {
                    _supplyInfo = res.supplyInfo;
                    Utils.SetActive(_btnSupply, true);
                    Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid), 1);
                    if (res.supplyInfo.remainingTimeSec > 0)
                    {
                        // This has the same shape as the five-yuan clock, with onSupplyTimeOver as
                        // the end callback, plus two extra arguments: null and false.
                        Clock.CreateClock(EN_CLOCK_TYPE.SUPPLYCDTIME, res.supplyInfo.remainingTimeSec, null, onSupplyTimeOver, null, false);
                        Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, onRefreshSupplyTime);
                    }
                }
                else
                {
                    _supplyInfo = null;
                    Utils.SetActive(_btnSupply, false);
                    Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid), 1);
                }
            });
        }

        private void onRefreshSupplyTime(object obj)
        {
            if (!gameObject.activeInHierarchy)
                return;
            Clock _clock = obj as Clock;
            // Ticks from clocks other than SUPPLYCDTIME are ignored.
            if (_clock.Key != EN_CLOCK_TYPE.SUPPLYCDTIME)
                return;
            if (_clock.leftSecond >= 0)
            {
                // Each tick at or above zero writes the remaining time, formatted by FomatTime
                // with true, onto the cdTime label.
                _supplyCDTime.text = Utils.FomatTime(_clock.leftSecond, true);
            }
        }

        private void onSupplyTimeOver(object obj)
        {
            // When the panel is inactive at expiry, the button stays in its current state.
            if (!gameObject.activeInHierarchy)
                return;
            Utils.SetActive(_btnSupply, false);
            Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid), 1);
        }

        private void onShowSupplyBtn(object obj)
        {
            // A null payload hides the button, and any other payload is unboxed as bool. The
            // supply countdown is stopped in both cases, and its label is left as it was.
            Utils.SetActive(_btnSupply, obj == null ? false : (bool)obj);
            Utils.Notify((UIGameMsgType.UINotify_Refresh_Grid), 1);
            Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
        }

        private void OnMorePop(GameObject obj = null)
        {
            // The panel is toggled with SetActive and no tween. It opens only if the panel is
            // currently inactive and closes only if it is active, so the flag can flip with no
            // visible change.
            m_isTopPop = !m_isTopPop;
            if (m_isTopPop && !m_MorePopDes.gameObject.activeInHierarchy)
            {
                // The sprite's y scale is 1 while the panel is open and -1 while it is closed.
                m_MorePopBtnSp.localScale = new Vector3(1f, 1f, 1f);
                Utils.SetActive(m_MorePopDes, true);
            }
            else if (!m_isTopPop && m_MorePopDes.gameObject.activeInHierarchy)
            {
                m_MorePopBtnSp.localScale = new Vector3(1f, -1f, 1f);
                Utils.SetActive(m_MorePopDes, false);
            }
        }

        void OnChangeMoney(System.Object obj)
        {
            m_labMoney.text = Utils.FormartGoldNum(m_player.Money);
        }

        void OnChangeDiamond(System.Object obj)
        {
            m_labDiamond.text = Utils.FormartGoldNum(m_player.Diamond);
        }

        void OnChangeInfo(System.Object obj)
        {
            if (!gameObject.activeInHierarchy)
                return;
            InitPlayerMsg();
        }

        void OnChangeRedTip(System.Object obj)
        {
            // Any info change triggers a fresh server query for the NewPlayAccRechange button and
            // its marker.
            checkNewPlayAccRechangeInfo();
        }

        void InitPlayerMsg()
        {
            // Only money and diamond are shown here.
            m_labMoney.text = Utils.FormartGoldNum(m_player.Money);
            m_labDiamond.text = Utils.FormartGoldNum(m_player.Diamond);
        }

        void OnEnable()
        {
            if (!m_tweenSwitch)
            {
                // Sends the same broadcast as the other main view when the layout is not switched,
                // and OnSwitchTween here receives the false payload.
                GameMgr.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, false);
            }
            // The GM button follows GMMessageMgr.isShowBtn, and the activity button is hidden
            // whenever OpenGreenMode is on.
            Utils.SetActive(m_trGMButton, GMMessageMgr.Instance().isShowBtn);
            Utils.SetActive(m_activityBtn, !ServerSwitch.Instance().OpenGreenMode);
        }

        private void OnSwitchTween(object obj)
        {
            // Nothing changes for an inactive panel or a null payload. Any other payload is cast
            // to bool, where true means the alternate layout.
            if (!gameObject.activeInHierarchy)
                return;
            if (null == obj)
                return;
            m_tweenSwitch = (bool)obj;
            Utils.SetActive(m_tfBackground, m_tweenSwitch);

            m_turnBack.gameObject.SetActive(m_tweenSwitch);
            if (m_tweenSwitch)
            {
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
            // In either direction, both extra tweens are reversed and the "more" panel is closed
            // and its flag cleared, so a layout switch always leaves them shut.
            m_twFreeIconPopTween.PlayReverse();
            m_twSuperGiftBag.PlayReverse();
            m_isTopPop = false;
            Utils.SetActive(m_MorePopDes, false);
            m_MorePopBtnSp.localScale = new Vector3(1f, -1f, 1f);
        }

        void OnOpenRoomList(System.Object obj)
        {
            Utils.SetActive(m_tfBackground, true);
        }

    public void PLayGMShow()
    {
        // The GM button is forced visible whatever isShowBtn says, and it must carry a
        // UIGMMessageBtn component.
        Utils.SetActive(m_trGMButton, true);
        m_trGMButton.GetComponent<UIGMMessageBtn>().MoveAnimate();
    }

    /// <summary>
    /// 改变头像同步金色光芒
    /// </summary>
    /// <param name="obj"></param>
    private void OnChangeIcon(object obj)
    {
        // The payload is the new icon value, unboxed as int. The face countdown is shown only for
        // 21, which is the same value Awake and onRefreshFaceCDTime test.
        if (!gameObject.activeInHierarchy)
            return;
        if (obj == null) return;
        Utils.SetActive(_faceCDTime, (int)obj == 21);
    }

    private void Update()
    {
        // Every frame, pressing R broadcasts UINotify_Flush_Share_New with true, and pressing L
        // broadcasts it with false.
        if (Input.GetKeyDown(KeyCode.R))
        {
            GameMgr.Instance().Notify(UIGameMsgType.UINotify_Flush_Share_New, true);
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            GameMgr.Instance().Notify(UIGameMsgType.UINotify_Flush_Share_New, false);
        }
    }
}
