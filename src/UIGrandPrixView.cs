/*
 * Runs the in-room HUD for a prize round on top of UIFishingRoom. InitRoom finds the name, score,
 * rank and time labels and subscribes to the GameMgr notifications that update them. Chips-used-up
 * and last-rank notifications open UIGrandEndView through ShowOverView, which sets the matching
 * end flag before calling InitView. A supply-package button is shown or hidden from an
 * ActivityGiftMgr request, and a SUPPLYCDTIME clock drives its countdown label.
 */
using System;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UIGrandPrixView : UIFishingRoom
{
    private Transform m_roonNameAndTime;

    private UILabel m_playerScore;

    private UILabel m_playerRank;

    private UILabel m_leftTime;

    private UILabel m_topRoomName;

    [SerializeField] private Transform _btnSupply;
    private SupplyPackageInfo _supplyInfo;
    private UILabel _supplyCDTime;

    /// <summary>
    /// Taken once when the view is constructed, then reused for every registration and every room
    /// id lookup.
    /// </summary>
    private GameMgr _gameMgr = Singleton<GameMgr>.Instance();

    
    protected override void InitRoom()
    {
        base.InitRoom();
        m_roonNameAndTime = base.transform.Find("NameAndTime");
        this.m_playerScore = m_roonNameAndTime.Find("Score").GetComponent<UILabel>();
        this.m_playerRank = m_roonNameAndTime.Find("Rank").GetComponent<UILabel>();
        this.m_topRoomName = m_roonNameAndTime.Find("RoomName").GetComponent<UILabel>();
        this.m_leftTime = m_roonNameAndTime.Find("LeftTime").GetComponent<UILabel>();
        this._gameMgr.Register(UIGameMsgType.UINotify_Fresh_Time, this, new NotifyCallBack(this.OnFreshTime));
        this._gameMgr.Register(UIGameMsgType.UINotify_Calculate_Score, this, new NotifyCallBack(this.OnCalculate));
        this._gameMgr.Register(UIGameMsgType.UINotify_Chips_UseUp, this, new NotifyCallBack(this.OnChipsUseUp));
        this._gameMgr.Register(UIGameMsgType.UINotify_Change_Rank, this, new NotifyCallBack(this.OnChangeRank));
        this._gameMgr.Register(UIGameMsgType.UINotify_LastRankPrizeRoom, this, new NotifyCallBack(this.OnLastRank));
        this._gameMgr.Register(UIGameMsgType.UINotify_SysMatchTimeComing, this, new NotifyCallBack(this.InitLeftTime));
        // _btnSupply is assigned in the inspector and must have a cdTime child carrying a UILabel.
        _supplyCDTime = _btnSupply.Find("cdTime").GetComponent<UILabel>();
        checkSupplyInfo();
        Singleton<LotteryTicketMgr>.Instance().ShowUI(true);
    }

    ///检查补给包信息
    public void checkSupplyInfo()
    {
        // A null response changes nothing. Otherwise any running countdown is stopped before the
        // result is applied, so each response starts at most one SUPPLYCDTIME clock.
        JsonObject req = new JsonObject();
        req["type"] = 0;
        req["step"] = 1;
        Singleton<ActivityGiftMgr>.Instance().requestGetSupplyPackage(req, res =>
        {
            if (res == null)return;
            Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
            // The button appears only for result 0 with an unfinished package. A first-time
            // package also opens the gift bag popup at once, and the countdown starts only when
            // seconds remain.
            if (res.result == 0 && !res.supplyInfo.isFinish)
            {
                Utils.SetActive(_btnSupply, true);
                _supplyInfo = res.supplyInfo;
                if (res.supplyInfo.isFirst)
                {
                    GameObject mShowSupplyGiftBag = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SUPPLYGIFTBAG);
                    mShowSupplyGiftBag.GetComponent<UISupplyGiftBag>().initView(_supplyInfo);
                }
                if (res.supplyInfo.remainingTimeSec > 0)
                {
                    Clock.CreateClock(EN_CLOCK_TYPE.SUPPLYCDTIME, res.supplyInfo.remainingTimeSec, onRefreshSupplyTime, onSupplyTimeOver);
                }
            }
            else
            {
                Utils.SetActive(_btnSupply, false);
                _supplyInfo = null;
            }
        });
    }


    protected override void UIListener()
    {
        Utils.OnClick(_btnSupply, onBtnSupply,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Show_SupplyBtn,this, onShowSupplyBtn);
    }

    private void onRefreshSupplyTime(object obj)
    {
        // Ticks are ignored while inactive or when they come from other clock keys; a negative
        // second count leaves the last text in place.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        Clock clock = (Clock) obj;
        if (clock.Key != EN_CLOCK_TYPE.SUPPLYCDTIME)
        {
            return;
        }
        if (clock.leftSecond >= 0)
        {
            _supplyCDTime.text = Utils.FomatTime(clock.leftSecond);
        }
    }

    private void onBtnSupply(GameObject obj)
    {
        // Opens the gift bag with the package info stored by the last successful check.
        GameObject mShowSupplyGiftBag = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SUPPLYGIFTBAG);
        mShowSupplyGiftBag.GetComponent<UISupplyGiftBag>().initView(_supplyInfo);
    }

    private void onSupplyTimeOver(object obj)
    {
        Utils.SetActive(_btnSupply, false);
    }

    private void onShowSupplyBtn(object obj)
    {
        // Only a boxed true shows the button; null or false hide it, and the countdown stops in
        // every case.
        Utils.SetActive(_btnSupply, obj != null && (bool)obj);
        Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
    }

    protected override void ResetRoom(bool isReconnnet)
    {
        base.ResetRoom(isReconnnet);
        // The template is looked up by the current GameMgr room id, and the name label is set only
        // for a non-null entry.
        RoomTemplate roomTemplate = RoomTemplateMgr.Dic[this._gameMgr.RoomId];
        if (roomTemplate != null)
        {
            this.m_topRoomName.text = roomTemplate.Name;
        }
        // A fresh entry resets the score and rank text and picks background music. Random.Range(1,
        // 3) on ints returns 1 or 2, so 1 selects 264 and 2 selects 147, each about half the time.
        // A reconnect keeps the current labels and music.
        if (!isReconnnet)
        {
            this.m_playerScore.text = "0000";
            this.m_playerRank.text = "00";
            MusicMngr.Instance().PlayBGM((EN_MUSIC_TYPE)((UnityEngine.Random.Range(1, 3) != 1) ? 147 : 264), true);
        }
    }

    private void OnChangeRank(object obj)
    {
        // The score label shows GrandPrixMgr's RoomTopScore next to the room rank.
        this.m_playerScore.text = Singleton<GrandPrixMgr>.Instance().RoomTopScore.ToString();
        this.m_playerRank.text = Singleton<GrandPrixMgr>.Instance().RoomRank.ToString();
    }

    private void OnChipsUseUp(object obj)
    {
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        this.ShowOverView(false, true, false);
    }

    private void OnCalculate(object obj)
    {
    }

    private void OnFreshTime(object obj)
    {
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        // Only GRANDPRXIX clock ticks update the remaining-time label.
        Clock clock = (Clock)obj;
        if (clock.Key != EN_CLOCK_TYPE.GRANDPRXIX)
        {
            return;
        }
        this.m_leftTime.text = Utils.FomatTimeType1(clock.leftSecond);
    }

    private void ShowOverView(bool isTimeUP, bool isChipUseUp, bool isTimeNotEnough)
    {
        // Creates the end view, sets the one matching public flag, then calls InitView, which
        // branches on those fields rather than on its arguments. Precedence is time up, then chips
        // used up, then time not enough. With all three false, the view is created but never
        // initialised. The chip branch passes true as the last argument, so the end view leaves
        // spectator mode.
        UIGrandEndView component = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIGRANDGAMEOVER).GetComponent<UIGrandEndView>();
        Debuger.Log(string.Concat(new object[]
        {
            "有大奖赛结束消息TimeUp",
            isTimeUP,
            "isChipUseUp",
            isChipUseUp,
            "isTimeNotEnough",
            isTimeNotEnough
        }));
        if (isTimeUP)
        {
            Debuger.Log("实例化了结束界面");
            // The time label is forced to 0:00 once the round has ended by time.
            this.m_leftTime.text = "0:00";
            component.isTimeUp = true;
            component.InitView(isTimeUP, isChipUseUp, isTimeNotEnough, false);
        }
        else
        {
            if (isChipUseUp)
            {
                component.m_isChipUseUp = true;
                component.InitView(isTimeUP, isChipUseUp, isTimeNotEnough, true);
            }
            else
            {
                if (isTimeNotEnough)
                {
                    component.m_isTimeNotEnough = true;
                    component.InitView(isTimeUP, isChipUseUp, isTimeNotEnough, false);
                }
            }
        }
    }

    private void OnLastRank(object obj)
    {
        // The last-rank notification is treated as the round's time-up end.
        this.ShowOverView(true, false, false);
    }

    private void InitLeftTime(object obj)
    {
        // The payload must be a boxed int; any other type throws on this cast.
        this.m_leftTime.text = Utils.FomatTimeType2((int)obj);
    }
}
