/*
 * Shows a timed real-time mission banner. InitMission loads the current real-time mission from
 * MissionMgr, fills the labels, starts the MISSION clock and slides the panel in, and the end of
 * that slide sends the mission-start notice. Message handlers then count matching fish hits,
 * update the countdown and watch for the mission to finish. When the success or failure scale
 * tween finishes, the panel flies up and closes, sends the end notice, and flies the awards to the
 * local player if the mission is FINISHED. The handlers share m_mission and return early while the
 * object is inactive.
 */
using UnityEngine;
using FrameWork;
using System.Collections.Generic;


public class SingleRealMission : MonoBehaviour {

    // 标题
    private UILabel m_name;
    // 任务奖励
    private UISprite m_awardIcon;
    private UILabel m_awardNum;
    // 时间
    private UILabel m_time;
    // 任务进度
    private UILabel m_targetNum;

    private UISprite m_target;

    private TweenPosition m_mainTween;

    private TweenScale m_failed;
    private TweenScale m_succes;

    private Transform m_warning;

    private Mission m_mission;

    private int m_timeLeft;

    void Awake() {
        m_mainTween = transform.GetComponent<TweenPosition>();
        m_name = transform.Find("name").GetComponent<UILabel>();
        m_awardNum = transform.Find("awardNum").GetComponent<UILabel>();
        m_time = transform.Find("time").GetComponent<UILabel>();
        m_targetNum = transform.Find("progress").GetComponent<UILabel>();
        m_awardIcon = transform.Find("awardIcon").GetComponent<UISprite>();
        m_target = transform.Find("missionTarget").GetComponent<UISprite>();
        m_failed = transform.Find("Failed").GetComponent<TweenScale>();
        m_succes = transform.Find("Success").GetComponent<TweenScale>();
        
        // The slide-in tween's end is what sends the start notice, so InitMission must replay it
        // for that notice to fire.
        m_mainTween.SetOnFinished(OnTweenEnd);
        // Both result tweens end in the same fly-out and close sequence.
        m_failed.SetOnFinished(OnQuit);
        m_succes.SetOnFinished(OnQuit);
        m_warning = transform.Find("warning");
        // The handlers are registered once here rather than on enable, so each one returns early
        // while the object is inactive.
        Utils.Register(UIGameMsgType.UINotify_Hit_To_Client, this, OnChangeprogress);
        Utils.Register(UIGameMsgType.UINotify_Change_Mission_Status, this, OnChangeStatus);

        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnClose);

        Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, OnRefreshTime);
    }

    private void OnRefreshTime(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        Clock clock = (Clock)obj;
        // Only the MISSION clock drives this countdown; ticks from other clocks are ignored.
        if (clock.Key != EN_CLOCK_TYPE.MISSION)
        {
            return;
        }
        // The warning marker turns on at 10 seconds or less, and only OnEnable turns it off again.
        if (clock.leftSecond <= 10)
        {
            m_warning.gameObject.SetActive(true);
        }
        m_time.text = Utils.FomatTime(clock.leftSecond, false);
        // Reaching zero counts as failure: the failed tween plays and its finish runs OnQuit, and
        // the MISSION clock is stopped here.
        if (clock.leftSecond <= 0)
        {
            m_failed.gameObject.SetActive(true);
            m_failed.Replay();
            Clock.StopClock(EN_CLOCK_TYPE.MISSION);
        }
    }

    void OnQuit() {
        // Moves the panel's local position to (0,450,0) over 1.5 seconds, then runs OnUIClose.
        FlyTween.Build(this.gameObject)
            .FlyTweenSetType(FlyTweenType.LOCALPOSITON)
            .SetEndPos(new Vector3(0, 450, 0))
            .SetTotalTime(1.5f)
            .SetOnComplete(OnUIClose)
            .Run();
    }

    void OnEnable()
    {
        // Resets both result tweens to their start and hides them, along with the warning, so a
        // reused panel starts clean each time it is shown.
        m_failed.gameObject.SetActive(false);
        m_failed.ResetToBeginning();
        m_failed.enabled = true;
        m_succes.gameObject.SetActive(false);
        m_succes.ResetToBeginning();
        m_succes.enabled = true;
        m_warning.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Stops the countdown whenever the panel is hidden, including through OnClose.
        Clock.StopClock(EN_CLOCK_TYPE.MISSION);
    }

    void OnChangeStatus(object obj) {
        // 非激活状态下不接收数据更新的消息
        if (!this.gameObject.activeInHierarchy) {
            return;
        }
        if (obj == null) {
            return;
        }
        // Only a status message for the mission this panel shows is taken, and its object then
        // replaces m_mission.
        if (m_mission.Id != ((Mission)obj).Id) {
            return;
        }
        m_mission = (Mission)obj;
        // A FINISHED status stops the countdown and plays the success tween, which leads to
        // OnQuit.
        if (m_mission.Status == MissionStatus.FINISHED) {
            Clock.StopClock(EN_CLOCK_TYPE.MISSION);
            m_succes.gameObject.SetActive(true);
            m_succes.Replay();
        }
    }

    void OnChangeprogress(object obj) {
        // 非激活状态下不接收数据更新的消息
        if (!this.gameObject.activeInHierarchy) {
            return;
        }
        if (obj == null) {
            return;
        }
        // Hits stop counting once progress reaches the target. For a target of 5 and progress 4,
        // one matching hit shows 5/5 and any later hits are ignored.
        if (m_mission.Progress >= m_mission.Template.Progress) {
            return;
        }
        // A hit counts only when the fish type matches the mission template and the fish's chair
        // belongs to a player whose IsPlayer flag is set.
        if (m_mission.Template.FishType == (int)((Fish)obj).FishType && Singleton<GameMgr>.Instance().GetPlayer(((Fish)obj).ChairId).IsPlayer) {
            m_mission.Progress++;
            m_targetNum.text = string.Format("{0}/{1}", m_mission.Progress, m_mission.Template.Progress);
        }
    }

    public void InitMission() {
        // Must run after Awake, since it writes to the cached labels and sprites.
        m_mission = Singleton<MissionMgr>.Instance().CurRealTimeMission;
        m_name.text = m_mission.Template.Name;
        m_targetNum.text = string.Format("{0}/{1}", m_mission.Progress, m_mission.Template.Progress);
        // Starts the MISSION countdown at the template time, which the next line also shows right
        // away.
        Clock.CreateClock(EN_CLOCK_TYPE.MISSION, m_mission.Template.Time, null, null, null, false);
        m_time.text = Utils.FomatTime(m_mission.Template.Time, false);
        m_timeLeft = m_mission.Template.Time;
        // There is only one award icon and one count label, so with several awards the last one in
        // the list is the one that stays shown.
        foreach (Item v in m_mission.Template.Awards) {
            Utils.SetIcon(m_awardIcon, v);
            Utils.ResizeSprit(m_awardIcon, 36, 36);
            m_awardNum.text = v.Num.ToString();
        }
        FishTemplate fishTemp = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[m_mission.Template.FishType];
        // Without a fish template the panel closes at once and the slide-in never plays, so only
        // the end notice is sent.
        if (fishTemp == null) {
            OnUIClose(null);
            return;
        }
        m_mainTween.Replay();
        m_target.spriteName = fishTemp.FishIcon;
        Utils.ResizeSprit(m_target, 80, 80);
    }

    void OnTweenEnd() {
        Utils.Notify(UIGameMsgType.UINotify_Start_Real_Time_Mission, true);
    }

    void OnUIClose(GameObject o) {
        // Hides the panel first, which also stops the clock through OnDisable, then sends the end
        // notice with false.
        OnClose();
        Utils.Notify(UIGameMsgType.UINotify_Start_Real_Time_Mission, false);
        // Awards fly toward the local player's chair only for a finished mission; on failure
        // nothing flies.
        if (m_mission != null && m_mission.Status == MissionStatus.FINISHED) {
            List<Item> awardTemp = m_mission.Template.Awards;
            foreach (Item o1 in awardTemp) {
                EffectMngr.Instance().RoundFlyToPlayer(o1, Singleton<GameMgr>.Instance().Self.ChairId, new Vector3(0, 280, 0));
            }
        }
    }

    void OnClose(object o = null)
    {
        this.gameObject.SetActive(false);
    }
}
