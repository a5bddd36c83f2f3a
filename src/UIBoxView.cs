/*
 * Drives the online-reward box button. It keeps the countdown to the next online reward in
 * PlayerPrefs, restarts the shared ONLINE clock from it, and shows either the time left or a claim
 * hint. OnEnable reads the saved value and broadcasts UINotify_New_OnLine, which OnTipNewOnline
 * turns into label and effect changes. OnReFreshTime takes each clock tick and writes the seconds
 * left back to PlayerPrefs. A click opens the online-award view, and leaving a room stops the
 * clock.
 */
using System;
using UnityEngine;
using FrameWork;

/// <summary>
/// MainKingCenter 在线宝箱
/// </summary>
public class UIBoxView : MonoBehaviour
{
    private Transform m_boxSplash;//提示更新特效

    private UILabel m_timeLab;//时间

    private FrameWork.Player player = Singleton<GameMgr>.Instance().Self;

    /// <summary>
    /// Per-user PlayerPrefs key whose value is 0 when no countdown is saved, 1 when the reward is
    /// ready, and otherwise the seconds left.
    /// </summary>
    private string playerkeys;

    void Awake()
    {
        m_boxSplash = transform.Find("New");

        m_timeLab = transform.Find("time").GetComponent<UILabel>();

        playerkeys = "_OnlineTime" + player.Uid;

        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_New_OnLine, this, new NotifyCallBack(OnTipNewOnline));

        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Fresh_Time, this, new NotifyCallBack(OnReFreshTime));

        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, (o) =>
        {
            Clock.StopClock(EN_CLOCK_TYPE.ONLINE);
        });

        Utils.OnClickNoScale(transform, OnOpenOnlineView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnEnable()
    {
        this.m_timeLab.text = string.Empty;

        if (Clock.CheckClock(EN_CLOCK_TYPE.ONLINE))
        {
            OnReFreshTime(Clock.GetClock(EN_CLOCK_TYPE.ONLINE));
        }

        //重新登录之后
        //预判断玩家登陆之后计时是否满足 时间要求
        if (player.GetOnLineReward == 0)
        {
            player.GetOnLineReward = 0;//避免玩家强行开启网络直接领取奖励
            // Before the first reward is claimed, a saved count above the first tier's Times is
            // cut down to it; with Times 600, a saved 900 becomes 600.
            int time = TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[0].Times;
            if (PlayerPrefs.GetInt(playerkeys) >= time)
                PlayerPrefs.SetInt(playerkeys, time);
            else if (PlayerPrefs.GetInt(playerkeys) == 0)
                PlayerPrefs.SetInt(playerkeys, 0);
        }

        // While tiers remain, the saved value picks the case: 0 starts a fresh clock from the
        // current tier's Times, 1 reports the reward as claimable, and any other value resumes the
        // clock from those seconds. Once every tier is claimed, the key is reset, the clock is
        // stopped and null is broadcast.
        if (player.GetOnLineReward < TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic.Count)
        {
            if (PlayerPrefs.GetInt(playerkeys) == 0)
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_New_OnLine, false);
                CreateClock(TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[player.GetOnLineReward].Times);
            }
            else if (PlayerPrefs.GetInt(playerkeys) == 1) Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_New_OnLine, true);
            else
            {
                CreateClock(PlayerPrefs.GetInt(playerkeys));
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_New_OnLine, false);
            }
        }
        else
        {
            PlayerPrefs.SetInt(playerkeys, 0);
            Clock.StopClock(EN_CLOCK_TYPE.ONLINE);
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_New_OnLine, null);
        }
    }

    void CreateClock(int leftTime)
    {
        Clock.CreateClock(EN_CLOCK_TYPE.ONLINE, leftTime);
    }

    void OnReFreshTime(object o)
    {
        if (o == null) return;
        Clock clock = (Clock)o;
        if (clock.Key != EN_CLOCK_TYPE.ONLINE) return;
        // When the countdown ends, the key is set to 1, the ready marker that OnEnable checks,
        // even while the box is hidden.
        if (clock.leftSecond <= 0)
        {
            PlayerPrefs.SetInt(playerkeys, 1);
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_New_OnLine, true);

            return;
        }
        PlayerPrefs.SetInt(playerkeys, clock.leftSecond);

        if (!gameObject.activeInHierarchy) return;
        this.m_timeLab.text = Utils.FomatTime(clock.leftSecond, false);
    }

    void OnTipNewOnline(object ob)
    {
        // Null, or every tier claimed, shows the finished text. True shows the claim text and the
        // splash effect, and false only hides the effect.
        if (ob == null || player.GetOnLineReward >= TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic.Count)
        {
            m_boxSplash.gameObject.SetActive(false);
            m_timeLab.text = "TEXT_ONLINE_01";
            return;
        }
        bool b = Convert.ToBoolean(ob);
        if (!b) m_boxSplash.gameObject.SetActive(false);
        else
        {
            m_timeLab.text = "GainAward";
            m_boxSplash.gameObject.SetActive(true);
        }
    }

    void OnOpenOnlineView(GameObject obj)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.ONLINEAWARD);
    }
}
