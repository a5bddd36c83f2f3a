/*
 * Drives the end-of-match panel for a timed prize round. A caller sets one of three end flags
 * (time up, chips used up, time not enough) and then calls InitView. InitView shows either the
 * TimeUp child panel or the ChipsUseUp child panel, and inside ChipsUseUp it shows one of three
 * numbered button-and-label layouts. While the object is active, rank and top-score labels are
 * refreshed from GrandPrixMgr. Reward and entry-cost icons come from one shared pool, which is
 * emptied on quit and on disable. Quitting resets the flags, enabling clears them again, and
 * disabling hides every panel.
 */
using System;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UIGrandEndView : MonoBehaviour
{
    /// <summary>
    /// Records which panel InitView last set up; OnTimeAgain re-enters the room only for ChipsUp.
    /// The TimeNotEnough path leaves it unchanged, and its default value is TimeUp.
    /// </summary>
    private enum endType
    {
        TimeUp,
        ChipsUp
    }

    private endType m_endType;

    private Transform m_c_rankBg;

    private Transform m_c_labelBg;

    /// <summary>
    /// Fields prefixed 1_, 2_ and 3_ belong to three alternative layouts inside the ChipsUseUp
    /// panel. Exactly one group is shown at a time, by InitChipsUp or by TimeNotEnough.
    /// </summary>
    private Transform m_1_buttonSpectator;

    private Transform m_1_buttonQuit;

    private Transform m_1_buttonAgain;

    private Transform m_1_roomTopScoreLabel;

    private Transform m_1_canChallengeNumLabel;

    private Transform m_1_challengeAgainLabel;

    private Transform m_2_roomTopScoreLabel;

    private Transform m_2_timeLess2;

    private Transform m_2_buttonSpectator;

    private Transform m_2_buttonQuit;

    private Transform m_3_buttonSpectator;

    private Transform m_3_buttonQuit;

    private Transform m_3_timeLess2;

    private Transform m_3_roomTopScoreLabel;

    private Transform m_3_canChallengeNum;

    private Transform m_3_canChallengeNumLabel;

    /// <summary>
    /// The icon pool is built from this object in Awake, and every reward and cost icon is created
    /// through that pool.
    /// </summary>
    public UnityEngine.Transform m_jiangLiObj;

    private Transform m_transform;

    private Transform m_chipsUseUp;

    /// <summary>
    /// Overlay shown together with either end panel; Awake hides it at start and ReSetGameObject
    /// hides it again.
    /// </summary>
    private Transform m_mengHui;

    /// <summary>
    /// Looked up only in the success branch of InitTimeUp, so OnShare relies on that branch having
    /// run first.
    /// </summary>
    private Transform m_shareButton;

    private Transform m_timeUseUp;

    private Transform m_timeUseUpSuccess;

    private Transform m_timeUseUpFail;

    [SerializeField]
    private UILabel m_timeUseUpSuccessMingCi;

    [SerializeField]
    private UILabel m_c_topRank;

    [SerializeField]
    private UILabel m_1_roomTopScore;

    [SerializeField]
    private UILabel m_2_roomTopScore;

    [SerializeField]
    private UILabel m_3_roomTopScore;

    [SerializeField]
    private UILabel m_1_canChallengeNum;

    [SerializeField]
    private UIGrid m_timeUseUpSuccessJiangLi;

    [SerializeField]
    private UIGrid m_1_challengeUse;

    /// <summary>
    /// Set when the player picks spectate. While it is set, chip-up InitView calls return early,
    /// unless the call passes messageTypeIsChipUseUp, which clears it first.
    /// </summary>
    private bool m_isOnSpector;

    private bool m_isTimeUp;

    /// <summary>
    /// Public end flags set by UIGrandPrixView before InitView. InitView reads these fields, not
    /// its bool arguments, to choose a branch.
    /// </summary>
    public bool m_isChipUseUp;

    public bool m_isTimeNotEnough;

    /// <summary>
    /// Shared by the award grid and the challenge-cost grid, so one DestoryAll clears the icons of
    /// both.
    /// </summary>
    private Utils.SimplePool<UIItemIcon> mPool = null;

    public bool isTimeUp
    {
        get
        {
            return this.m_isTimeUp;
        }
        set
        {
            // The log is written before the field changes, so it shows the previous value, not the
            // new one.
            Debuger.Log("GrandPix TimeUp Changed:" + this.m_isTimeUp);
            this.m_isTimeUp = value;
        }
    }

    private void Awake()
    {
        // Transform.Find returns null for a missing child, so every name here must exist in the
        // prefab; otherwise the nested Find calls or the later gameObject accesses throw.
        this.mPool = new Utils.SimplePool<UIItemIcon>(this.m_jiangLiObj);
        this.m_transform = base.transform;
        this.m_chipsUseUp = this.m_transform.Find("ChipsUseUp");
        this.m_timeUseUp = this.m_transform.Find("TimeUp");
        this.m_c_rankBg = this.m_chipsUseUp.Find("C_RankBg");
        this.m_c_labelBg = this.m_chipsUseUp.Find("C_LabelBg");
        this.m_1_buttonSpectator = this.m_chipsUseUp.Find("1_ButtonSpectator");
        this.m_1_buttonQuit = this.m_chipsUseUp.Find("1_ButtonQuit");
        this.m_1_buttonAgain = this.m_chipsUseUp.Find("1_ButtonAgain");
        this.m_1_roomTopScoreLabel = this.m_chipsUseUp.Find("1_RoomTopScoreLabel");
        this.m_1_canChallengeNumLabel = this.m_chipsUseUp.Find("1_CanChallengeNumLabel");
        this.m_1_challengeAgainLabel = this.m_chipsUseUp.Find("1_ChallengeAgainLabel");
        this.m_2_roomTopScoreLabel = this.m_chipsUseUp.Find("2_RoomTopScoreLabel");
        this.m_2_timeLess2 = this.m_chipsUseUp.Find("2_TimeLess2");
        this.m_2_buttonSpectator = this.m_chipsUseUp.Find("2_ButtonSpectator");
        this.m_2_buttonQuit = this.m_chipsUseUp.Find("2_ButtonQuit");
        this.m_3_buttonQuit = this.m_chipsUseUp.Find("3_ButtonQuit");
        this.m_3_buttonSpectator = this.m_chipsUseUp.Find("3_ButtonSpectator");
        this.m_3_canChallengeNum = this.m_chipsUseUp.Find("3_CanChallengeNum");
        this.m_3_canChallengeNumLabel = this.m_chipsUseUp.Find("3_CanChallengeNumLabel");
        this.m_3_roomTopScoreLabel = this.m_chipsUseUp.Find("3_RoomTopScoreLabel");
        this.m_3_timeLess2 = this.m_chipsUseUp.Find("3_TimeLess2");
        this.m_timeUseUpSuccess = this.m_timeUseUp.Find("Success");
        this.m_timeUseUpFail = this.m_timeUseUp.Find("Fail");
        this.m_mengHui = base.transform.Find("MengHui");
        this.m_mengHui.gameObject.SetActive(false);
        // Registered once for the object's lifetime, so rank updates reach OnChangeRank whenever
        // the object is active.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_Rank, this, new NotifyCallBack(this.OnChangeRank));
    }

    private void OnChangeRank(object obj)
    {
        // Ignored while inactive. In spectator mode the object stays active with its panels
        // hidden, so the labels keep updating.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // Uses the same flag precedence as InitView: time up first, then chips used up, then time
        // not enough.
        if (this.isTimeUp)
        {
            this.m_timeUseUpSuccessMingCi.text = Singleton<GrandPrixMgr>.Instance().RoomRank.ToString();
        }
        else
        {
            if (this.m_isChipUseUp)
            {
                // Refreshes the top scores of both layout 1 and layout 2, since InitChipsUp may be
                // showing either one.
                this.m_c_topRank.text = Singleton<GrandPrixMgr>.Instance().RoomRank.ToString();
                this.m_1_roomTopScore.text = Singleton<GrandPrixMgr>.Instance().RoomTopScore.ToString();
                this.m_2_roomTopScore.text = Singleton<GrandPrixMgr>.Instance().RoomTopScore.ToString();
                return;
            }
            if (this.m_isTimeNotEnough)
            {
                this.m_c_topRank.text = Singleton<GrandPrixMgr>.Instance().RoomRank.ToString();
                this.m_3_roomTopScore.text = Singleton<GrandPrixMgr>.Instance().RoomTopScore.ToString();
            }
        }
    }

    /// <summary>
    /// Chooses and builds a panel from the end flags already set on this instance. With m_isTimeUp
    /// true and cUseUp false, it shows the overlay and the TimeUp panel and runs InitTimeUp. With
    /// m_isChipUseUp true, m_isTimeNotEnough false and no spectating, it runs InitChipsUp; with
    /// both chip flags true it runs TimeNotEnough. With no flag set it does nothing. The tup
    /// argument is not read.
    /// </summary>
    public void InitView(bool tup, bool cUseUp, bool tNotEnough, bool messageTypeIsChipUseUp = false)
    {
        // Chip-up messages clear spectator mode first, so a chips-used-up end is shown even after
        // the player chose to spectate.
        if (messageTypeIsChipUseUp)
        {
            this.m_isOnSpector = false;
        }
        if (this.m_isTimeUp)
        {
            // A time-up call that also reports chips used up or too little time shows nothing at
            // all.
            if (cUseUp || tNotEnough)
            {
                return;
            }
            this.m_mengHui.gameObject.SetActive(true);
            // m_isTimeUp is true on this path, so these two calls show TimeUp and hide ChipsUseUp.
            this.m_timeUseUp.gameObject.SetActive(this.m_isTimeUp);
            this.m_chipsUseUp.gameObject.SetActive(!this.m_isTimeUp);
            this.m_endType = endType.TimeUp;
            this.InitTimeUp();
            return;
        }
        else
        {
            if (this.m_isChipUseUp)
            {
                if (this.m_isOnSpector)
                {
                    return;
                }
                if (!this.m_isTimeNotEnough)
                {
                    this.m_mengHui.gameObject.SetActive(true);
                    this.m_timeUseUp.gameObject.SetActive(false);
                    this.m_chipsUseUp.gameObject.SetActive(true);
                    this.m_endType = endType.ChipsUp;
                    this.InitChipsUp();
                }
                else
                {
                    if (this.m_isOnSpector)
                    {
                        return;
                    }
                    this.m_mengHui.gameObject.SetActive(true);
                    this.m_timeUseUp.gameObject.SetActive(false);
                    this.m_chipsUseUp.gameObject.SetActive(true);
                    // m_endType is not assigned on this path, so it keeps whatever value it had
                    // before.
                    this.TimeNotEnough();
                }
            }
            return;
        }
    }

    private void InitTimeUp()
    {
        // Marks the prize round as over in GrandPrixMgr. OnQuitRoom sets this again, and OnDisable
        // sets it back to false.
        Singleton<GrandPrixMgr>.Instance().IsOver = true;
        JsonObject award = Singleton<GrandPrixMgr>.Instance().Award;
        Debuger.Log(string.Concat(new object[]
        {
            "时间耗尽",
            award,
            "key的数量",
            award.Keys.Count,
            "JsonObject的数量",
            award.Count
        }));
        // An award with at least one key counts as success; an empty award shows the Fail panel
        // and only wires its ensure button to OnQuitRoom.
        if (award.Keys.Count != 0)
        {
            Transform transform = this.m_timeUseUpSuccess.Find("EnsureButton");
            this.m_shareButton = this.m_timeUseUpSuccess.Find("ShareButton");
            // The share handler is wired here, although the button itself is hidden a few lines
            // below.
            UIEventListener.Get(this.m_shareButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnShare);

            UIEventListener.Get(transform.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnQuitRoom);
            this.m_timeUseUpSuccess.gameObject.SetActive(true);
            this.m_shareButton.gameObject.SetActive(false);
            this.m_timeUseUpFail.gameObject.SetActive(false);
            // The rank is written at once, and OnChangeRank keeps it current while the panel stays
            // open.
            this.m_timeUseUpSuccessMingCi.text = Singleton<GrandPrixMgr>.Instance().RoomRank.ToString();
            Debuger.Log("大奖赛最后获得的奖品为" + award);
            // Replays every TweenScale under the success panel, so its scale animation restarts
            // each time InitTimeUp runs.
            Utils.GetAllComponents<TweenScale>(this.m_timeUseUpSuccess, null).ForEach(delegate(TweenScale ts)
            {
                ts.Replay();
            });
            // Creates one pooled icon per item whose IsExist is true, keyed by template id under
            // the award grid. Reposition then lays the icons out.
            Item.CreateItemListFromJson(award, false).ForEach(delegate (Item item)
            {
                if (item.IsExist)
                {
                    this.mPool.Create(item.ItemTemplateId.ToString(), m_timeUseUpSuccessJiangLi.transform, Vector3.zero, null).Set(item, true);
                }
            });
            this.m_timeUseUpSuccessJiangLi.Reposition();
            return;
        }
        this.m_timeUseUpSuccess.gameObject.SetActive(false);
        this.m_timeUseUpFail.gameObject.SetActive(true);
        Transform failEnureButton = this.m_timeUseUpFail.Find("EnsureButton");
        UIEventListener.Get(failEnureButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnQuitRoom);
    }

    private void OnShare(GameObject obj)
    {
        this.m_shareButton.gameObject.SetActive(false);
        // The button is hidden before the screen capture call runs.
        MonoSingleton<ShareSdkUtils>.Instance().CurrentScreenImage();
    }

    private void OnQuitRoom(GameObject button)
    {
        Debuger.Log("====OnQuitRoom====");
        // Clears pooled icons, leaves the room, resets all four flags and the panels, then
        // deactivates the object. Deactivating runs OnDisable at once, which sets IsOver back to
        // false and repeats the reset and the pool clear. IsOver therefore ends false after this
        // call.
        mPool.DestoryAll();
        Singleton<GameMgr>.Instance().QuitRoom(GameType.Room_Max);
        this.isTimeUp = false;
        this.m_isTimeNotEnough = false;
        this.m_isChipUseUp = false;
        this.m_isOnSpector = false;
        this.ReSetGameObject();
        Singleton<GrandPrixMgr>.Instance().IsOver = true;
        base.gameObject.SetActive(false);
    }

    private void OnSpectors(GameObject button)
    {
        // Spectating hides both panels and the overlay but leaves this object active. The flag
        // therefore persists and blocks later chip-up InitView calls that do not clear it.
        this.m_isOnSpector = true;
        this.m_timeUseUp.gameObject.SetActive(false);
        this.m_chipsUseUp.gameObject.SetActive(false);
        this.m_mengHui.gameObject.SetActive(false);
        this.ReSetGameObject();
    }

    private void OnTimeAgain(GameObject button)
    {
        // The room id is read before quitting, so the callback can write it back to GameMgr and
        // rejoin that same room.
        var roomid = Singleton<GameMgr>.Instance().RoomId;
        Debuger.Log("重新开始大奖赛按钮");
        // A retry needs a positive ChallengeNum; zero or less shows the TEXT_TIMEOVER pop instead
        // and stays on this panel.
        if (Singleton<GrandPrixMgr>.Instance().ChallengeNum > 0)
        {
            MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(new Action(() =>
            {
                // This button is wired only by InitChipsUp, and InitView sets m_endType to ChipsUp
                // just before calling it, so re-entry normally happens here.
                if (m_endType == endType.ChipsUp)
                {
                    Singleton<GameMgr>.Instance().RoomId = roomid;
                    Debuger.Log("是否是代币打完");
                    MonoSingleton<NetMgr>.Instance().OnEnterPrizeRoomAgain(roomid, null);
                }
                // Runs inside the callback for both end types, hiding the panels and then this
                // object, which triggers OnDisable.
                ReSetGameObject();
                gameObject.SetActive(false);
                
            }), true);
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_TIMEOVER", new string[0]);
        }
    }

    private void InitChipsUp()
    {
        // The rank header is shown in both layout 1 and layout 2.
        this.m_c_rankBg.gameObject.SetActive(true);
        this.m_c_topRank.gameObject.SetActive(true);
        this.m_c_labelBg.gameObject.SetActive(true);
        this.m_c_topRank.text = Singleton<GrandPrixMgr>.Instance().RoomRank.ToString();
        // With no challenges left (ChallengeNum zero or negative), layout 2 is shown: spectate,
        // quit and the room top score. Otherwise layout 1 adds the remaining count, a retry button
        // and the entry-cost icons. Layout 3 is hidden in both cases.
        if (Singleton<GrandPrixMgr>.Instance().ChallengeNum <= 0)
        {
            this.m_1_canChallengeNum.gameObject.SetActive(false);
            this.m_1_canChallengeNumLabel.gameObject.SetActive(false);
            this.m_1_roomTopScore.gameObject.SetActive(false);
            this.m_1_roomTopScoreLabel.gameObject.SetActive(false);
            this.m_1_challengeAgainLabel.gameObject.SetActive(false);
            this.m_1_challengeUse.gameObject.SetActive(false);
            this.m_1_buttonSpectator.gameObject.SetActive(false);
            this.m_1_buttonQuit.gameObject.SetActive(false);
            this.m_1_buttonAgain.gameObject.SetActive(false);
            this.m_3_buttonQuit.gameObject.SetActive(false);
            this.m_3_buttonSpectator.gameObject.SetActive(false);
            this.m_3_canChallengeNum.gameObject.SetActive(false);
            this.m_3_canChallengeNumLabel.gameObject.SetActive(false);
            this.m_3_roomTopScore.gameObject.SetActive(false);
            this.m_3_roomTopScoreLabel.gameObject.SetActive(false);
            this.m_3_timeLess2.gameObject.SetActive(false);
            this.m_2_buttonSpectator.gameObject.SetActive(true);
            this.m_2_buttonQuit.gameObject.SetActive(true);
            this.m_2_roomTopScore.gameObject.SetActive(true);
            this.m_2_roomTopScoreLabel.gameObject.SetActive(true);
            this.m_2_timeLess2.gameObject.SetActive(true);
            this.m_2_roomTopScore.text = Singleton<GrandPrixMgr>.Instance().RoomTopScore.ToString();
            UIEventListener.Get(this.m_2_buttonSpectator.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnSpectors);
            UIEventListener.Get(this.m_2_buttonQuit.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnQuitRoom);
            return;
        }
        this.m_2_buttonSpectator.gameObject.SetActive(false);
        this.m_2_buttonQuit.gameObject.SetActive(false);
        this.m_2_roomTopScore.gameObject.SetActive(false);
        this.m_2_roomTopScoreLabel.gameObject.SetActive(false);
        this.m_2_timeLess2.gameObject.SetActive(false);
        this.m_3_buttonQuit.gameObject.SetActive(false);
        this.m_3_buttonSpectator.gameObject.SetActive(false);
        this.m_3_canChallengeNum.gameObject.SetActive(false);
        this.m_3_canChallengeNumLabel.gameObject.SetActive(false);
        this.m_3_roomTopScore.gameObject.SetActive(false);
        this.m_3_roomTopScoreLabel.gameObject.SetActive(false);
        this.m_3_timeLess2.gameObject.SetActive(false);
        this.m_1_canChallengeNum.gameObject.SetActive(true);
        this.m_1_canChallengeNumLabel.gameObject.SetActive(true);
        this.m_1_roomTopScore.gameObject.SetActive(true);
        this.m_1_roomTopScoreLabel.gameObject.SetActive(true);
        this.m_1_challengeAgainLabel.gameObject.SetActive(true);
        this.m_1_challengeUse.gameObject.SetActive(true);
        this.m_1_buttonSpectator.gameObject.SetActive(true);
        this.m_1_buttonQuit.gameObject.SetActive(true);
        this.m_1_buttonAgain.gameObject.SetActive(true);
        UIEventListener.Get(this.m_1_buttonSpectator.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnSpectors);
        UIEventListener.Get(this.m_1_buttonQuit.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnQuitRoom);
        UIEventListener.Get(this.m_1_buttonAgain.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnTimeAgain);
        this.m_1_canChallengeNum.text = Singleton<GrandPrixMgr>.Instance().ChallengeNum.ToString();
        this.m_1_roomTopScore.text = Singleton<GrandPrixMgr>.Instance().RoomTopScore.ToString();
        Debuger.Log("代币耗尽消息是否是观察者模式" + this.m_isOnSpector);
        // Spectator mode is cleared once layout 1 is built.
        this.m_isOnSpector = false;
        // Earlier icons, including any award icons from the same pool, are removed before the cost
        // icons are added.
        mPool.DestoryAll();

        Debuger.Log("当前房间ID" + Singleton<GameMgr>.Instance().RoomId);
        // The entry cost comes from the current room's roomLimit object, which holds one key per
        // cost entry with its amount as the value.
        PrizeRoomDetail detail = Singleton<RoomMgr>.Instance().PrizeRoomById(Singleton<GameMgr>.Instance().RoomId).detail;
        JsonObject jsonObject = detail.roomLimit;
        Debuger.Log(jsonObject.ToString());
        // Keys 2001, 2002 and 2003 map to other template ids. Fatigue and 1201 both become
        // template 1201. Keys 1001, 1003, 1004 and 1005 are skipped, and any other key is parsed
        // as the template id itself. Example: {"2002": 5, "1004": 3} gives one icon for template
        // 2001 with amount 5 and none for 1004.
        foreach (string current in jsonObject.Keys)
        {
            Item item = null;
            if (current == "2001")
            {
                item = new Item(1001, Utils.GetInt(jsonObject, current, -1));
            }
            else if (current == "2002")
            {
                item = new Item(2001, Utils.GetInt(jsonObject, current, -1));
            }
            else if (current == "2003")
            {
                item = new Item(1101, Utils.GetInt(jsonObject, current, -1));
            }
            else if (current == "fatigue" || current == "1201")
            {
                item = new Item(1201, Utils.GetInt(jsonObject, current, -1));
            }
            else
            {
                if (current != "1005" && current != "1004" && current != "1003" && current != "1001")
                {
                    int templateId = Utils.TryParseInt(current);
                    item = new Item(templateId, Utils.GetInt(jsonObject, current, -1));
                }
            }
            // Skipped keys leave item null. GetInt is given -1 as its fallback, which Num > 0
            // rejects in the same way as a zero amount.
            if (item != null && item.IsExist && item.Num > 0)
            {
                mPool.Create(item.ItemTemplateId.ToString(), m_1_challengeUse.transform, Vector3.zero, null).Set(item, true);
            }
        }
        this.m_1_challengeUse.Reposition();
    }

    /// <summary>
    /// Shows layout 3 (spectate, quit and the room top score with its hint labels) and hides
    /// layouts 1 and 2. Unlike InitChipsUp, it does not touch the rank header or the icon pool.
    /// </summary>
    private void TimeNotEnough()
    {
        this.m_1_canChallengeNum.gameObject.SetActive(false);
        this.m_1_canChallengeNumLabel.gameObject.SetActive(false);
        this.m_1_roomTopScore.gameObject.SetActive(false);
        this.m_1_roomTopScoreLabel.gameObject.SetActive(false);
        this.m_1_challengeAgainLabel.gameObject.SetActive(false);
        this.m_1_challengeUse.gameObject.SetActive(false);
        this.m_1_buttonSpectator.gameObject.SetActive(false);
        this.m_1_buttonQuit.gameObject.SetActive(false);
        this.m_1_buttonAgain.gameObject.SetActive(false);
        this.m_2_buttonSpectator.gameObject.SetActive(false);
        this.m_2_buttonQuit.gameObject.SetActive(false);
        this.m_2_roomTopScore.gameObject.SetActive(false);
        this.m_2_roomTopScoreLabel.gameObject.SetActive(false);
        this.m_2_timeLess2.gameObject.SetActive(false);
        this.m_3_buttonQuit.gameObject.SetActive(true);
        this.m_3_buttonSpectator.gameObject.SetActive(true);
        this.m_3_canChallengeNum.gameObject.SetActive(true);
        this.m_3_canChallengeNumLabel.gameObject.SetActive(true);
        this.m_3_roomTopScore.gameObject.SetActive(true);
        this.m_3_roomTopScoreLabel.gameObject.SetActive(true);
        this.m_3_timeLess2.gameObject.SetActive(true);
        UIEventListener.Get(this.m_3_buttonSpectator.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnSpectors);
        UIEventListener.Get(this.m_3_buttonQuit.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnQuitRoom);
        this.m_3_roomTopScore.text = Singleton<GrandPrixMgr>.Instance().RoomTopScore.ToString();
        Debuger.Log("时间不足消息是否咋观察者模式" + this.m_isOnSpector);
    }

    private void OnDisable()
    {
        // Runs whenever the object is deactivated, including from OnQuitRoom and OnTimeAgain. Any
        // exception here is discarded, so disabling always completes.
        try
        {
            Singleton<GrandPrixMgr>.Instance().IsOver = false;
            this.ReSetGameObject();
            this.mPool.DestoryAll();
        }
        catch
        {
        }
    }

    private void OnEnable()
    {
        // Every enable clears the end flags, so a caller must set them after the view is active
        // and before calling InitView.
        this.m_isChipUseUp = false;
        this.m_isOnSpector = false;
        this.m_isTimeNotEnough = false;
        this.isTimeUp = false;
    }

    /// <summary>
    /// Hides the overlay and both end panels. The layout children inside them keep their state
    /// until the next InitChipsUp or TimeNotEnough.
    /// </summary>
    private void ReSetGameObject()
    {
        this.m_mengHui.gameObject.SetActive(false);
        this.m_timeUseUp.gameObject.SetActive(false);
        this.m_chipsUseUp.gameObject.SetActive(false);
    }
}
