/*
 * Runs a main-screen panel that shows the player's money, diamond and fatigue, opens and closes
 * two slide-out menus, and switches between the normal layout and an alternate one. NguiBuf fills
 * the NguiBufField-tagged fields in Awake, and every other method depends on them. Whenever a
 * money, diamond or info notification arrives, the labels are read again from the shared Player
 * object. On enable, the panel broadcasts the tween message with false. This same component
 * receives that message in OnSwitchTween, which resets the layout and closes both slide-outs, and
 * then GuideRegister queues guide arrows based on the player's level.
 */
using System;
using FrameWork;
using UnityEngine;

[AddComponentMenu("Game/UIMainView")]
public class UIMainView : MonoBehaviour
{
    [NguiBufField(0)] private Transform m_TopPopBtn;
    [NguiBufField(1)] private Transform m_TopPopBtnSp;
    [NguiBufField(2)] private Transform m_tfFreeIconBtn; 
    [NguiBufField(3)] private Transform m_tfRedPacket;
    [NguiBufField(4)] private TweenPosition m_twFreeIconPopTween;
    [NguiBufField(5)] private TweenPosition m_twTopPopTween;
    [NguiBufField(6)] private Transform m_tfGuildIcon;
    [NguiBufField(7)] private UIGrid m_gridBottomRight;
    [NguiBufField(8)] private UILabel m_labMoney;
    [NguiBufField(9)] private UILabel m_labDiamond;
    [NguiBufField(10)] private UILabel m_labFatigue;
    [NguiBufField(11)] private Transform m_turnBack;
    [NguiBufField(12)] private Transform m_onMainViewState;
    [NguiBufField(13)] private Transform m_tfBackground;

    /// <summary>
    /// This is set once when the component is constructed, and every label refresh reads this one
    /// Player instance.
    /// </summary>
    private Player m_player = GameMgr.Instance().Self;

    public TweenPosition[] tps;
    public Transform[] Rooms;
    public Transform BagPostion;

    /// <summary>
    /// These hold the requested open state of each slide-out. A click flips its flag even when no
    /// tween ends up playing.
    /// </summary>
    private bool m_isTopPop;
    private bool m_isFreeIconPop;
    /// <summary>
    /// This is true while the alternate layout is shown. It starts false, so OnEnable sends the
    /// reset broadcast.
    /// </summary>
    private bool m_tweenSwitch = false;

    private void Awake()
    {
        // This must run before anything else, because the NguiBufField-tagged fields stay null
        // until it fills them.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_isTopPop = false;
        m_isFreeIconPop = false;
        InitPlayerMsg();
        // The turn-back button starts hidden, because m_tweenSwitch is still false at this point.
        m_turnBack.gameObject.SetActive(m_tweenSwitch);
        m_onMainViewState.gameObject.SetActive(true);
        Utils.Register(UIGameMsgType.UINotify_Do_MainView_Tweeen, this, OnSwitchTween);
        Utils.Register(UIGameMsgType.UINotify_Change_Money, this, OnChangeMoney);
        Utils.Register(UIGameMsgType.UINotify_Change_Diamond, this, OnChangeDiamond);
        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeInfo);

        Utils.OnClick(m_TopPopBtn, OnTopPop, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfFreeIconBtn, OnFreeIcon, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// The method flips the flag, then plays the tween only when it is resting at an end. It plays
    /// forward when the position equals from and in reverse when it equals to. If a click lands
    /// while the tween is mid-way, only the flag changes.
    /// </summary>
    private void OnTopPop(GameObject obj = null)
    {
        m_isTopPop = !m_isTopPop;
        if (m_isTopPop && m_twTopPopTween.transform.localPosition == m_twTopPopTween.from)
        {
            // The sprite's y scale is 1 while the menu is open and -1 while it is closed, which
            // flips the sprite vertically.
            m_TopPopBtnSp.localScale = new Vector3(1f, 1f, 1f);
            m_twTopPopTween.PlayForward();
        }
        else if (!m_isTopPop && m_twTopPopTween.transform.localPosition == m_twTopPopTween.to)
        {
            m_TopPopBtnSp.localScale = new Vector3(1f, -1f, 1f);
            m_twTopPopTween.PlayReverse();
        }
    }

    /// <summary>
    /// This follows the same end-position rule as OnTopPop, but it has no sprite to flip.
    /// </summary>
    private void OnFreeIcon(GameObject obj = null)
    {
       
        m_isFreeIconPop = !m_isFreeIconPop;
        if (m_isFreeIconPop && m_twFreeIconPopTween.transform.localPosition == m_twFreeIconPopTween.from)
        {
            m_twFreeIconPopTween.PlayForward();
        }
        else if (!m_isFreeIconPop && m_twFreeIconPopTween.transform.localPosition == m_twFreeIconPopTween.to)
        {
            m_twFreeIconPopTween.PlayReverse();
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
        // Info changes are ignored while the panel or any of its parents is inactive.
        if (!this.gameObject.activeInHierarchy)
            return;
        InitPlayerMsg();
    }


    /// <summary>
    /// Money and diamond are passed through FormartGoldNum, while fatigue is written with ToString.
    /// </summary>
    void InitPlayerMsg()
    {
        m_labMoney.text = Utils.FormartGoldNum(m_player.Money);
        m_labDiamond.text = Utils.FormartGoldNum(m_player.Diamond);
        m_labFatigue.text = m_player.Fatigue.ToString();
    }

    void OnEnable()
    {
        // The broadcast is sent only when the layout is not switched. Its false payload returns to
        // OnSwitchTween, which reverses the tps tweens and closes both slide-outs.
        if (!m_tweenSwitch)
        {
            GameMgr.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, false);
        }
        // The bottom-right grid is laid out again each time the panel becomes active.
        m_gridBottomRight.Reposition();
        // 新手引导
        GuideRegister();
    }

    /// <summary>
    /// Each NotifyObject pairs a target GameObject with a callback that draws a guide arrow, using
    /// a text key, 150 and a final number. The level ranges overlap, so at level 7 or 8 both the
    /// room entry and the red-packet entry are queued.
    /// </summary>
    void GuideRegister()
    {
        if (m_player.Level >= 4 && m_player.Level <= 8)
        {
            Guide.Instance().AddGuideObject(new NotifyObject()
            {
                Instance = Rooms[0].gameObject,
                CallBack = (o) =>
                {
                    Singleton<UIPopsMgr>.Instance().CreateGuideArrow(Rooms[0], "RANDOM_GUIDE_TIP_GET_FULLSCREEN_BOMB", 150, EN_POS.NONE, 3.5f);
                }
            });
        }

        if (m_player.Level >= 7 && m_player.Level <= 9)
        {
            Guide.Instance().AddGuideObject(new NotifyObject()
            {
                Instance = m_tfRedPacket.gameObject,
                CallBack = (o) => {
                    Singleton<UIPopsMgr>.Instance().CreateGuideArrow(m_tfRedPacket, "RANDOM_GUIDE_TIP_GET_FREE_GOLD", 150, EN_POS.NONE, 3.5f);
                }
            });
        }

        // The guild hint is added only when GuildMgr's show condition holds and the player is not
        // yet a member.
        if (GuildMgr.Instance().CheckShowCondition() && !GuildMgr.Instance().IsGuildMember)
        {
            Guide.Instance().AddGuideObject(new NotifyObject()
            {
                Instance = m_tfGuildIcon.gameObject,
                CallBack = (o) => {
                    Singleton<UIPopsMgr>.Instance().CreateGuideArrow(m_tfGuildIcon, "RANDOM_GUIDE_TIP_OPEN_GUILD", 150, EN_POS.NONE, 5.0f);
                }
            });
        }
    }
    /// <summary>
    /// The payload is a bool, where true means the alternate layout. A null payload or an inactive
    /// panel returns with nothing changed, and a payload that is not a bool throws at the cast.
    /// </summary>
    private void OnSwitchTween(System.Object obj)
    {
        if (!this.gameObject.activeInHierarchy)
            return; 
		if (null == obj)
			return;
        m_tweenSwitch = (bool)obj;
        // The main-view state is set opposite to the background and turn-back button, so only one
        // of the two groups is visible.
        m_onMainViewState.gameObject.SetActive(!m_tweenSwitch);
		Utils.SetActive(m_tfBackground, m_tweenSwitch);
		
		m_turnBack.gameObject.SetActive(m_tweenSwitch);
		if(m_tweenSwitch)
        {
            Utils.ForEach(tps.Length, (i) =>
            {
                tps[i].PlayForward();
            });
            // Pop guides are stopped while the layout is switched and started again on the way
            // back.
            Guide.Instance().StopPopGuide();
        }
        else
        {
            Utils.ForEach(tps.Length, (i) =>
            {
                tps[i].PlayReverse();
            });
            Guide.Instance().StartPopGuide();
        }
        // Both slide-outs are reversed and their flags cleared in either direction, so the next
        // click on each button counts as an open request.
        m_twTopPopTween.PlayReverse();
        m_twFreeIconPopTween.PlayReverse();
        m_isTopPop = false;
        m_isFreeIconPop = false;
        // A y scale of -1 matches the closed orientation that OnTopPop uses.
        m_TopPopBtnSp.localScale = new Vector3(1f, -1f, 1f);
    }
    void OnOpenRoomList(System.Object obj)
    {
        Utils.SetActive(m_tfBackground, true);
    }

}
