/*
 * Shows the seven-day sign-in panel, with each day's reward from the sign template table and marks
 * for signed days and today, and lets the player claim today's reward. Today and the signed marks
 * come from the player's LoginDays and GetReward. The view is redrawn on enable and on
 * UINotify_SignView_Status. OnSign sends gainDailyReward, and on success sets GetReward locally
 * and shows an award pop.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

/// <summary>
/// 每日签到（DAILYSIGNTASK）：7天一轮，奖励见配置表 signAward；
/// Player.LoginDays 为本轮已连续签到的天数，Player.GetReward 为今天是否已签到
/// </summary>
public class DailySignTask : UIActionBase
{
    public const int DayCount = 7;

    private Transform[] m_days;
    private Transform m_btnSign;
    private UILabel m_labSign;
    private Player m_player;

    void Awake()
    {
        m_player = Singleton<GameMgr>.Instance().Self;
        m_days = new Transform[DayCount];
        for (int i = 0; i < DayCount; i++)
        {
            // The panel needs children Days/Day1 to Days/Day7, SignBtn with a Label child, and
            // CloseBtn.
            m_days[i] = transform.Find("Days/Day" + (i + 1));
        }
        m_btnSign = transform.Find("SignBtn");
        m_labSign = transform.Find("SignBtn/Label").GetComponent<UILabel>();
        Utils.OnClick(transform.Find("CloseBtn"), OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnSign, OnSign, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_SignView_Status, this, UpdateView);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();
    }

    /// <summary>
    /// 今天是本轮第几天（1-7）
    /// </summary>
    public int Today
    {
        // LoginDays counts the days already signed in this round, so 0 gives day 1. Values of 7 or
        // more are clamped to day 7.
        get { return Mathf.Clamp(m_player.LoginDays + 1, 1, DayCount); }
    }

    public bool HasSignedToday
    {
        get { return m_player.GetReward == 1; }
    }

    /// <summary>
    /// 第 day 天的奖励是否已领取
    /// </summary>
    public bool IsSigned(int day)
    {
        // Example: with Today = 3 and nothing signed yet today, days 1 and 2 count as signed and
        // day 3 does not.
        return day < Today || (day == Today && HasSignedToday);
    }

    private void UpdateView(object obj = null)
    {
        for (int day = 1; day <= DayCount; day++)
        {
            Transform tfDay = m_days[day - 1];
            SignTemplate template = TemplateMgr<SignTemplateMgr, SignTemplate>.Dic[day];
            // Days with no template or no award item keep their current icon and count, but their
            // signed and today marks are still set.
            if (template != null && template.AwardItem != null)
            {
                tfDay.Find("Icon").GetComponent<UISprite>().SetIcon(template.AwardItem);
                tfDay.Find("Num").GetComponent<UILabel>().text = "x" + Utils.SwitchMoneyNumbers(template.AwardItem.Num);
            }
            Utils.SetActive(tfDay.Find("Signed"), IsSigned(day));
            Utils.SetActive(tfDay.Find("Today"), day == Today);
        }
        // Turning off the collider stops taps on the button once today is signed.
        m_btnSign.GetComponent<BoxCollider>().enabled = !HasSignedToday;
        m_labSign.text = Localization.Get(HasSignedToday ? "TEXT_SIGN_SIGNED" : "TEXT_SIGN_SIGN");
    }

    /// <summary>
    /// 签到领取今天的奖励
    /// </summary>
    private void OnSign(GameObject go)
    {
        if (HasSignedToday)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_HAS_BEEN_GET");
            return;
        }
        // The day is read before the request, so the reward shown is the one for the day when the
        // button was pressed.
        int day = Today;
        MonoSingleton<Net>.Instance().Request(RequestPro.gainDailyReward, new JsonObject(), js =>
        {
            // A missing "result" reads as -1 and is treated as a failure, shown through a
            // POPS_SIGN_ message.
            int result = Utils.GetInt(js, "result", -1);
            if (result != 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(Utils.GetResponseMessage(result, "POPS_SIGN_", string.Empty));
                return;
            }
            m_player.GetReward = 1;
            SignTemplate template = TemplateMgr<SignTemplateMgr, SignTemplate>.Dic[day];
            if (template != null)
            {
                // The pop shows the day's award item, with UserActivity added when the template
                // has one.
                List<Item> awards = new List<Item> { template.AwardItem };
                if (template.UserActivity != null)
                    awards.Add(template.UserActivity);
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(awards);
            }
        });
    }
}
