/*
 * Drives a recharge-reward window made of day cards and a final big-gift card, fed by the info
 * object passed to initView. initView stores that info, starts the countdown or shows the time
 * once, fills the big gift from entry 7 and calls refreshAwardList, which works out each card's
 * state from awardDays. Clicking a day card either opens the recharge view or asks ActivityGiftMgr
 * to claim that day, and the bottom button claims day 8. A successful claim reply replaces
 * awardDays and isFinish, notifies listeners and redraws the cards. The countdown clock is shared
 * by key, so it is stopped on init, on close and before recharging.
 */
using UnityEngine;
using System;
using FrameWork;

public class UINewPlayAccRecharge : UIActionBase
{
    [SerializeField]
    Transform _btnClose;
    [SerializeField]
    Transform _btnGet;
    [SerializeField]
    UILabel _lbTipName;
    [SerializeField]
    UILabel _lbTipDes;
    [SerializeField]
    UILabel _lbCDTime;
    [SerializeField]
    UILabel _lbHasRechargeDay;
    [SerializeField]
    UILabel _lbGet;
    [SerializeField]
    Transform _bigGiftItem;
    [SerializeField]
    UIProgressBar _dayProgress;
    [SerializeField]
    Transform[] _dayItem;
    [SerializeField]
    UIGrid _grid;
    /// <summary>
    /// Progress-bar values indexed by passDay. There are seven entries, so passDay 0 gives 0.036,
    /// and passDay 6 or any value out of range gives 1.
    /// </summary>
    readonly float[] _dayProgressPos = new float[] { 0.036f, 0.196f, 0.348f, 0.497f, 0.649f, 0.809f, 1f };

    /// <summary>
    /// Null until initView runs; the click handlers read it. refreshAwardList rewrites its
    /// awardDays in place, and claim replies replace that array.
    /// </summary>
    NewPlayAccRechangeInfo _info;

    void Awake()
    {
        Utils.OnClick(_btnClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnGet, onGetLast, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Every day card gets the same handler; onGet works out which day was clicked from the
        // card's object name.
        foreach (var v in _dayItem)
        {
            Utils.OnClick(v, onGet, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public void initView(NewPlayAccRechangeInfo info)
    {
        _info = info;
        // Any earlier countdown is stopped before a new one is created, so reopening the view does
        // not leave two clocks running.
        Clock.StopClock(EN_CLOCK_TYPE.NEWPLAYACCRECHANGECDTIME);
        // With time left, the label is updated by onRefreshNewPlayAccRechangeTime on each time
        // notification; otherwise it is written once here.
        if (info.remainingTimeSec > 0)
        {
            Clock.CreateClock(EN_CLOCK_TYPE.NEWPLAYACCRECHANGECDTIME, info.remainingTimeSec);
            //+监听倒计时续航
            Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, onRefreshNewPlayAccRechangeTime);
        }
        else {
            _lbCDTime.text = Utils.FomatTime(info.remainingTimeSec, false);
        }

        _lbHasRechargeDay.text = _info.rechargeDays.ToString();
        // Index 7 is the eighth, big reward, so awardList and awardDays need at least eight
        // entries.
        _lbTipName.text = _info.awardList[7].ItemConfig.Name;
        _lbTipDes.text = string.Format("必得{0}哦", _info.awardList[7].ItemConfig.Name);
        initItem(_bigGiftItem, _info.awardList[7]);
        refreshAwardList();
        // For example, passDay 3 sets the bar to 0.497, while a negative passDay or one of 7 or
        // more fills it.
        if (_info.passDay >= 0 && _info.passDay < _dayProgressPos.Length)
        {
            _dayProgress.value = _dayProgressPos[_info.passDay];
        }
        else
        {
            _dayProgress.value = _dayProgressPos[_dayProgressPos.Length - 1];
        }
    }

    void refreshAwardList()
    {
        // Unclaimed days (state 0) are turned into display states. Example: passDay 2,
        // isRechargeToday 0, awardDays starting 2,2,0,0: index 2 becomes 3 (shows want) and
        // indices 3 and up become 4 (no marker). awardDays and awardList need at least as many
        // entries as there are day cards.
        for (int i = 0; i < _dayItem.Length; i++)
        {
            if (  Utils.TryParseInt(_info.awardDays[i]) == 0 && _info.passDay == i && _info.isRechargeToday == 0)
            {
                _info.awardDays[i] = 3;
            }
            if (Utils.TryParseInt(_info.awardDays[i]) == 0 && _info.passDay < i) {
                _info.awardDays[i] = 4;
            }
            initItem(_dayItem[i], _info.awardList[i], Utils.TryParseInt(_info.awardDays[i]));
        }

		// 领取按键
		if (Utils.TryParseInt(_info.awardDays[7]) == 2) {
			_lbGet.text = "已领取";
		}else{
			_lbGet.text = "领取";
		}
    }

    void onRefreshNewPlayAccRechangeTime(object obj)
    {
        // Time notifications arrive for every clock, so they are ignored while the view is hidden
        // or when the key belongs to another clock.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        Clock clock = (Clock)obj;
        if(clock.Key != EN_CLOCK_TYPE.NEWPLAYACCRECHANGECDTIME)
        {
            return;
        }
        if (clock.leftSecond >= 0)
        {
            _lbCDTime.text = Utils.FomatTime(clock.leftSecond);
        }
    }

    void initItem(Transform card, Item item, int state = -1)
    {
        card.GetComponent<AccRechargeItem>().setItem(item, state);
    }

    protected override void OnBackEvent(object obj)
    {
        base.OnBackEvent(obj);
        // Stops the countdown so it does not keep ticking after the window is closed.
        Clock.StopClock(EN_CLOCK_TYPE.NEWPLAYACCRECHANGECDTIME);
    }

    // 底部 领取 按键
    public void onGetLast(UnityEngine.Object obj)
    {
		// 领取 标记 8 标示
		if (Utils.TryParseInt(_info.awardDays [7]) == 0) {
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NEWPLAYACC_GET_ERROR");
			return;
		} else if (Utils.TryParseInt(_info.awardDays [7]) == 2) {
			return;
		}

		SimpleJson.JsonObject jo = new SimpleJson.JsonObject();
		jo["type"] = 2;
		jo["getDay"] = 8;
		Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(jo, (GetNewPlayAccRechangeInfo res) =>
            {
				// A null reply or a nonzero result leaves the view and the info unchanged.
				if (res == null) {
					return;
				}
				if (res.result == 0) {
					// 领取成功
					Singleton<UIPopsMgr>.Instance().CreateAwardPop(res.newPlayAccRechangeInfo.award);

					_info.awardDays = res.newPlayAccRechangeInfo.awardDays;
					_info.isFinish = res.newPlayAccRechangeInfo.isFinish;
					Singleton<GameMgr>.Instance().Notify (UIGameMsgType.UINotify_RefreshNewPlayAccRedTip, _info.awardDays);

					// An isFinish of 2 or 3 tells other UI to hide the activity entry; this window
					// still redraws below.
					if(_info.isFinish == 2 || _info.isFinish == 3) {
						Singleton<GameMgr>.Instance().Notify (UIGameMsgType.UINotify_hideNewPlayAccRechange, null);
					}

					refreshAwardList();
				}
			});
    }

    public void onGet(UnityEngine.Object obj)
    {
        string name = obj.name;
        // The card name must contain an underscore followed by a number, e.g. a name ending "_3"
        // gives index 2.
        string[] strs = obj.name.Split('_');
        int index = Utils.TryParseInt(strs[1]) - 1;

		// 充值领取
		if (Utils.TryParseInt(_info.awardDays [index]) == 3 && _info.isRechargeToday == 0) {
			MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RECHARGEVIEW).GetComponent<UIRechargeView>().OpenRechagre(EN_RECHARGE_TYPE.NewPlayAccRecharge, () => 
            {
				SimpleJson.JsonObject jo = new SimpleJson.JsonObject();
				jo["type"] = 1;
				jo["getDay"] = 0;
				Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(jo, (GetNewPlayAccRechangeInfo res) =>
                    {
						if (res == null) {
							return;
						}
						if (res.result == 0) {
							if(!(res.newPlayAccRechangeInfo.isFinish == 3 || res.newPlayAccRechangeInfo.isFinish == 2)) {
								// 开启页面
								MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NEWPLAYACCRECHARGE).GetComponent<UINewPlayAccRecharge>().initView(res.newPlayAccRechangeInfo);
							}
						}
					});
			});
			Clock.StopClock (EN_CLOCK_TYPE.NEWPLAYACCRECHANGECDTIME);
			OnBackEvent (null);
			return;
		} else if (Utils.TryParseInt(_info.awardDays [index]) == 1) {
			SimpleJson.JsonObject jo = new SimpleJson.JsonObject();
			jo ["type"] = 2;
			jo ["getDay"] = index + 1;
			Singleton<ActivityGiftMgr>.Instance ().requestNewPlayAccRechange (jo, (GetNewPlayAccRechangeInfo res) =>
                {
					if (res == null) {
						return;
					}
					if (res.result == 0) {
						// 领取成功
						Singleton<UIPopsMgr>.Instance().CreateAwardPop(res.newPlayAccRechangeInfo.award);

						_info.awardDays = res.newPlayAccRechangeInfo.awardDays;
						_info.isFinish = res.newPlayAccRechangeInfo.isFinish;
						Singleton<GameMgr>.Instance().Notify (UIGameMsgType.UINotify_RefreshNewPlayAccRedTip, _info.awardDays);

						if (_info.isFinish == 2 || _info.isFinish == 3) {
							Singleton<GameMgr>.Instance().Notify (UIGameMsgType.UINotify_hideNewPlayAccRechange, null);
						}

						refreshAwardList ();
					}
				});
		}
    }
}
