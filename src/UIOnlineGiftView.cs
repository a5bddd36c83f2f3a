/*
 * Shows the online-reward tiers as a grid of cards and lets the player claim the current one once
 * its countdown ends. Awake builds one card per template entry, keyed by ID. OnEnable greys
 * claimed cards, then uses the same PlayerPrefs countdown as the box button to start or resume the
 * shared ONLINE clock, or to mark the current card claimable. A claim goes through OnSureMethod,
 * directly or via the double-award popup, to RequestLineReward. A result of 0 advances
 * player.GetOnLineReward and restarts the countdown for the next tier.
 */
using UnityEngine;
using FrameWork;
using System;
using System.Collections.Generic;


/// <summary>
/// 在线奖励界面
/// </summary>
public class UIOnlineGiftView : UIPopView
{
    private GameMgr _gameMgr = Singleton<GameMgr>.Instance();

    private FrameWork.Player player = Singleton<GameMgr>.Instance().Self;

    private Transform m_transform;

    public Transform m_giftCard;

    private Transform m_button;

    private Transform m_getButton;

    private Transform m_Grid;

    private UILabel m_count;

    private Transform m_tipClone;

    /// <summary>
    /// Maps each template ID to its card. Cards are looked up by player.GetOnLineReward, so IDs
    /// must run 0, 1, 2 in step with the reward index, and a duplicate ID makes Add throw.
    /// </summary>
    private Dictionary<int, Transform> Id_OnlineItem_Dic = new Dictionary<int, Transform>();

    private const float valueBefore = 1.1f;

    private const float valueLater = 1f;

    private float m_time;

    private int flagTime;

    private UILabel m_TimeLab;//时间标签

    /// <summary>
    /// Holds 0 for no saved countdown, 1 for ready to claim, or the seconds left; the box button
    /// builds the same key, so both read one value.
    /// </summary>
    private string playerkeys;//上次记录的时间键值

    void Awake()
    {
        playerkeys = "_OnlineTime" + player.Uid;
        m_transform = transform;
        m_button = m_transform.Find("BgFrame/ExitButton");
        m_getButton = transform.Find("GetButton");
        m_Grid = m_transform.Find("FucntionView/Grid");
        m_TimeLab = m_transform.Find("BgFrame/Sprite/Label").GetComponent<UILabel>();

        _gameMgr.Register(UIGameMsgType.UINotify_Fresh_Time, this, new NotifyCallBack(OnReFreshTime));
        _gameMgr.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, new NotifyCallBack(OnBackEvent));
        Utils.OnClick(m_button, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_getButton, OnSureMethod, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Cards are built once in Awake, not on each enable, so reopening the view does not add
        // cards to the grid.
        InitViewFromTemplate();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        m_TimeLab.text = string.Format(Localization.Get("TEXT_ONLINEAWARD_02"), 0, 0);
        if (Clock.CheckClock(EN_CLOCK_TYPE.ONLINE))
        {
            OnReFreshTime(Clock.GetClock(EN_CLOCK_TYPE.ONLINE));
        }

        //可领取奖励
        GetIndex();
        //重新登录之后
        //预判断玩家登陆之后计时是否满足 时间要求
        if (player.GetOnLineReward == 0)
        {
            // This comes after GetIndex so claimed cards are greyed before the current card may be
            // marked claimable. For the first tier, a saved count above its Times is clamped to
            // it.
            int time = TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[0].Times;
            if (PlayerPrefs.GetInt(playerkeys) >= time)
                PlayerPrefs.SetInt(playerkeys, time);
            else if (PlayerPrefs.GetInt(playerkeys) == 0)
                PlayerPrefs.SetInt(playerkeys, 0);
        }

        if (player.GetOnLineReward < TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic.Count)
        {
            if (PlayerPrefs.GetInt(playerkeys) == 0)
            {
                _gameMgr.Notify(UIGameMsgType.UINotify_New_OnLine, false);
                CreateClock(TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[player.GetOnLineReward].Times);
            }
            else if (PlayerPrefs.GetInt(playerkeys) == 1)
            {
                _gameMgr.Notify(UIGameMsgType.UINotify_New_OnLine, true);
                // A saved 1 means the countdown already finished, so the current card becomes
                // claimable at once instead of waiting for a tick.
                CountDown(1); //可领取--时间过记录秒数
            }
            else
            {
                CreateClock(PlayerPrefs.GetInt(playerkeys));
                _gameMgr.Notify(UIGameMsgType.UINotify_New_OnLine, false);
            }
        }
        else
        {
            PlayerPrefs.SetInt(playerkeys, 0);
            Clock.StopClock(EN_CLOCK_TYPE.ONLINE);
            _gameMgr.Notify(UIGameMsgType.UINotify_New_OnLine, null);
        }
    }

    void CreateClock(int leftTime)
    {
        Clock.CreateClock(EN_CLOCK_TYPE.ONLINE, leftTime);
    }

    /// <summary>
    /// 根据从服务器过来的模板初始化奖励条目
    /// </summary>
    void InitViewFromTemplate()
    {
        for (int i = 0; i < TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic.Count; i++)
        {
            initPropCard(TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[i]);
        }
    }

    //单项初始化
    void initPropCard(OnLineTemplate line)
    {
        // Each card is cloned from m_giftCard and reparented under the grid with zero local
        // position and unit scale.
        Transform CardTrans = Instantiate(m_giftCard, Vector3.zero, Quaternion.identity) as Transform;
        CardTrans.parent = m_Grid;
        CardTrans.localPosition = Vector3.zero;
        CardTrans.localScale = Vector3.one;

        int ID = line.ID;
        CardTrans.name = ID.ToString();//控件名标记道具ID

        //UI物品 数量 可获得时间 初始化
        UISprite Icon = CardTrans.Find("Icon").GetComponent<UISprite>();
        UILabel timeLab = CardTrans.Find("TimeLab").GetComponent<UILabel>();
        UILabel NumLab = CardTrans.Find("NumLab").GetComponent<UILabel>();
        Utils.SetIcon(Icon, line.AwardItem, 90);
        NumLab.text = line.AwardItem.Num.ToString();

        // Same cumulative sum as the double-award popup: seconds for tiers 0 through this ID,
        // shown as whole minutes.
        int count = 0;
        for (int i = 0; i <= line.ID; i++)
            count += TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[i].Times;
        timeLab.text = string.Format(Localization.Get("TEXT_FOMAT_TIME_07"), (count / 60));

        Id_OnlineItem_Dic.Add(ID, CardTrans);
    }

    //点击领取
    void OnSureMethod(GameObject obj)
    {
        if (player.GetOnLineReward > TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic.Count)
            return;

        // A saved value above 1 is seconds still to wait, so the claim is refused with a popup.
        if (PlayerPrefs.GetInt(playerkeys) > 1)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TIME_NOT_ENOUGRH");
            return;
        }

        // A claim needs the ready marker 1 and a reward index below 7. VIP players send the
        // request at once, and handleSucessGet doubles their count. Other players first see the
        // double-award popup, whose normal button sends the same request.
        if (player.GetOnLineReward < 7 && PlayerPrefs.GetInt(playerkeys) == 1)
        {
            if (player.VIP > 0)
                RequestLineReward(player.GetOnLineReward); // VIP玩家直接领取翻倍领取
            else
            {
                //是否存在当前Reward对应的配置信息
                if (TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic.CheckID(player.GetOnLineReward))
                {
                    UIOnlineDoubleAward onLineView = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.ONLINEDOUBLEAWARD).GetComponent<UIOnlineDoubleAward>();
                    //初始化
                    onLineView.InitView(TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[player.GetOnLineReward]);

                    //设置普通领取回调
                    onLineView.SetNormalGetAward(() =>
                      {
                          RequestLineReward(player.GetOnLineReward);
                      });
                }
            }
        }
    }

    /// <summary>
    /// 请求服务器具体领取操作
    /// </summary>
    /// <param name="id">同模板ID标记</param>
    public void RequestLineReward(int id)
    {
        SimpleJson.JsonObject data = new SimpleJson.JsonObject();
        data["uid"] = player.Uid;//用户ID
        data["onLineRewardID"] = player.GetOnLineReward;
        // Sends the uid and the current reward index as onLineRewardID, with ResponseLineData as
        // the callback.
        MonoSingleton<Net>.Instance().Request(RequestPro.gainOnLineReward, data, ResponseLineData, false, false, RequestPro.gainOnLineReward, null, 5f);
    }

    //领取完成
    private void ResponseLineData(SimpleJson.JsonObject lineMsg)
    {
        // A missing result field reads as -1, the same value that shows the VIP limit popup. 0 is
        // success, and any other value shows the generic failure popup. The waiting indicator is
        // hidden first in every case.
        int result = Utils.GetInt(lineMsg, "result", -1);
        Debuger.Log(lineMsg);
        _gameMgr.Notify(UIGameMsgType.UINotify_Waitting_For_Sevr, false);//一定得屏蔽掉

        if (result == 0) { handleSucessGet(); }
        else if (result == -1)
        {
            Singleton<UIPopsMgr>.Instance().ShowVipLimitPop();
        }
        else
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_FAIL_GET_ONLINE_AWARD");
    }

    //领取成功处理
    private void handleSucessGet()
    {
        //记录道具信息
        Item itemInfo = TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[player.GetOnLineReward].AwardItem;
        // The award and its card are read at the index before it is incremented below; VIP players
        // get the count doubled, so Num 50 shows 100.
        int getItemCount = itemInfo.Num;
        if (player.VIP > 0)
            getItemCount *= 2;

        Singleton<UIPopsMgr>.Instance().CreateAwardPop(itemInfo.ItemTemplateId, getItemCount); //飘出奖励弹窗

        //图标获得特效处理
        Transform CardTrans = Id_OnlineItem_Dic[player.GetOnLineReward]; //当前可领取条目
        CardAwake(CardTrans, ONLINE_TYPE.GETTED);

        //本次奖励是在计时基础上进行 下次奖励需要等本次领取计时结束
        player.GetOnLineReward++;
        // After the increment, a remaining tier presets the saved countdown to that tier's Times.
        // The clock starts only while this view is active; otherwise a later OnEnable resumes from
        // the saved value. When no tier remains, null is broadcast so the box shows its finished
        // state.
        if (player.GetOnLineReward < TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic.Count)
        {
            //预重置计时器剩余时间
            int leftTime = TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[player.GetOnLineReward].Times;
            PlayerPrefs.SetInt(playerkeys, leftTime);

            if (gameObject.activeInHierarchy)
            {
                Clock.CreateClock(EN_CLOCK_TYPE.ONLINE, leftTime);
            }

            _gameMgr.Notify(UIGameMsgType.UINotify_New_OnLine, false);
        }
        else
            _gameMgr.Notify(UIGameMsgType.UINotify_New_OnLine, null);

        gameObject.SetActive(false);
    }

    void OnReFreshTime(object o)
    {
        if (o == null) return;
        Clock clock = (Clock)o;
        if (clock.Key != EN_CLOCK_TYPE.ONLINE) return;
        // At zero the current card is made claimable instead of updating the label. Above zero the
        // label shows minutes and seconds, so 125 seconds gives 2 and 5.
        if (clock.leftSecond <= 0)
        {
            CountDown(clock.leftSecond);
            return;
        }
        m_TimeLab.text = string.Format(Localization.Get("TEXT_ONLINEAWARD_02"), (clock.leftSecond / 60).ToString(), (clock.leftSecond % 60).ToString());
    }

    /// <summary>
    /// 游戏过程中倒计时
    /// </summary>
    /// <param name="totleTime"></param>
    private void CountDown(int totleTime)
    {
        //当前卡片 可领取
        if (totleTime <= 1)
        {
            // Acts only on a count of 1 or less, marking the card at the current reward index
            // claimable; that index must be a key of Id_OnlineItem_Dic.
            Transform CardTrans = Id_OnlineItem_Dic[player.GetOnLineReward]; //当前可领取条目
            CardAwake(CardTrans, ONLINE_TYPE.CANGET);
        }
    }

    /// <summary>
    /// 获取可领取index
    /// </summary>
    public void GetIndex()
    {
        if (player.GetOnLineReward > 0)
        {
            // Marks cards 0 up to GetOnLineReward minus one as claimed; at index 0 nothing
            // changes.
            for (int i = 0; i < player.GetOnLineReward; i++)
            {
                Transform CardTrans = Id_OnlineItem_Dic[i]; //当前可领取条目
                CardAwake(CardTrans, ONLINE_TYPE.GETTED);
            }
        }
    }

    /// <summary>
    /// Switches a card between three looks by toggling its Before, Now and After children. CANGET
    /// shows Now and makes the card clickable, GETTED shows Before and greys the icon, and
    /// CANNOTGET shows After.
    /// </summary>
    void CardAwake(Transform cardTf, ONLINE_TYPE type)
    {
        Transform before = cardTf.Find("BgSprite/Before");
        Transform now = cardTf.Find("BgSprite/Now");
        Transform after = cardTf.Find("BgSprite/After");
        Transform icon = cardTf.Find("Icon");
        UILabel timeLab = cardTf.Find("TimeLab").GetComponent<UILabel>();

        switch (type)
        {
            case ONLINE_TYPE.CANGET:
                m_TimeLab.text = string.Format(Localization.Get("TEXT_ONLINEAWARD_02"), "0", "0");
                timeLab.text = "TEXT_ONLINE_02";
                now.gameObject.SetActive(true);
                before.gameObject.SetActive(false);
                after.gameObject.SetActive(false);

                // Adds a BoxCollider centred on the Now sprite and sized to it, so a click on the
                // card reaches OnSureMethod.
                BoxCollider box = cardTf.gameObject.AddComponent<BoxCollider>();
                box.center = now.localPosition;
                UISprite sprite = now.gameObject.GetComponent<UISprite>();
                box.size = new Vector3(sprite.width, sprite.height, 0);
                box.enabled = true;
                timeLab.color = Define.Brown;

                UIEventListener.Get(cardTf.gameObject).onClick = OnSureMethod;
                break;

            case ONLINE_TYPE.GETTED:
                timeLab.text = "TEXT_ONLINE_03";
                now.gameObject.SetActive(false);
                before.gameObject.SetActive(true);
                after.gameObject.SetActive(false);
                icon.GetComponent<UISprite>().color = Define.Gray;
                timeLab.color = Color.white;
                break;

            case ONLINE_TYPE.CANNOTGET:
                now.gameObject.SetActive(false);
                before.gameObject.SetActive(false);
                after.gameObject.SetActive(true);
                timeLab.color = Color.white;
                break;
        }
    }

    private static int _index = 0;

}
