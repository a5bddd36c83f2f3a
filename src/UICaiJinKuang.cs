/*
 * Drives a row of single-digit labels as a rolling number, and pairs of labels as a countdown.
 * Awake gathers the digit labels in reverse child order so that index 0 is the ones place. SetNum
 * writes the digits, GetNum reads them back, and SetToNum starts a coroutine that steps from the
 * shown value toward a target. CreateClock starts a Clock and registers for the refresh-time
 * notice, then splits the remaining time into day, hour, minute and second pairs. Disabling the
 * object stops any running roll coroutines.
 */
using UnityEngine;
using FrameWork;
using System.Collections;
using System;
using System.Collections.Generic;
/// <summary>
/// 此组件专门搞滚动式数值增加 和 计时器
/// </summary>
public class UICaiJinKuang : MonoBehaviour
{
    [SerializeField]
    private Transform m_trNumParent;
    /// <summary>
    /// Index 0 holds the ones digit, index 1 the tens digit, and so on upward.
    /// </summary>
    private UILabel[] m_labNums;
    #region 关于计时器所有标签
    [SerializeField]
    private UILabel m_labTimeDay_1;
    [SerializeField]
    private UILabel m_labTimeDay_2;
    [SerializeField]
    private UILabel m_labTimeHour_1;
    [SerializeField]
    private UILabel m_labTimeHour_2;
    [SerializeField]
    private UILabel m_labTimeMinu_1;
    [SerializeField]
    private UILabel m_labTimeMinu_2;
    [SerializeField]
    private UILabel m_labTimeSeco_1;
    [SerializeField]
    private UILabel m_labTimeSeco_2;
    #endregion
    private int length;

    void Awake()
    {
        m_labNums = new UILabel[m_trNumParent.childCount];
        length = m_labNums.Length;
        for (int i = 0; i < length; i++)
        {
            // The last child becomes index 0. With three children, child 2 is the ones digit,
            // child 1 the tens and child 0 the hundreds.
            m_labNums[i] = m_trNumParent.GetChild(length - i - 1).GetComponent<UILabel>();
        }
    }

    #region 关于设置数字
    public void SetNum(int value)
    {
        long lv = value;
        SetNum(lv);
    }

    public void SetNum(long value)
    {
        // Zero and negative values show zero on every label.
        if (value <= 0)
        {
            for (int i = 0; i < length; i++)
            {
                m_labNums[i].text = "0";
            }
        }
        else
        {
            for (int i = 0; i < length; i++)
            {
                // Digit i is (value / 10^i) % 10. For 4725 on four labels, i=2 gives 4725/100 =
                // 47, and 47%10 = 7. Digits above the label count are not shown, so 12345 on four
                // labels shows 2345.
                long item = (long)Mathf.Pow(10f, i);
                if (value < item)
                {
                    m_labNums[i].text = "0";
                }
                else
                {
                    m_labNums[i].text = ((value / item) % 10).ToString();
                }
            }
        }
    }


    public long GetNum()
    {
        long res = 0;
        for (int i = 0; i < length; i++)
        {
            // Rebuilds the value by adding each label's digit times 10^i, so it reads back only
            // what SetNum wrote.
            res += (int)(Convert.ToInt16(m_labNums[i].text) * Mathf.Pow(10f, i));
        }
        return res;
    }

    public void SetToNum(int target, float time = 2, float timeOffsetPower = 3f)
    {
        long lv = target;
        SetToNum(lv,time, timeOffsetPower);
    }

    public void SetToNum(long target, float time = 2, float timeOffsetPower = 3f)
    {
        StartCoroutine(AddNum(target, time, timeOffsetPower));
    }

    /// <summary>
    /// 滚数字
    /// </summary>
    /// <param name="time">逼近时间</param>
    IEnumerator AddNum(long target, float time, float timeOffsetPower)
    {
        long sum = GetNum();
        // The roll never goes downward. A target at or below the shown number leaves the labels
        // unchanged.
        if (sum >= target) yield break;
        // Each step waits fixedDeltaTime times the power, which is 0.06 s when fixedDeltaTime is
        // 0.02 and the power is 3. The step size spreads the gap over the time: rolling from 0 to
        // 10000 in 2 s gives offset = 10000 / 2 * 0.06 = 300.
        float timeOffset = Time.fixedDeltaTime * timeOffsetPower;
        int offset = (int)((target - sum) / time * timeOffset);
        float currentTime = 0;
        while (currentTime < time)
        {
            sum += offset;
            // Clamps so that the last step does not pass the target. The SetNum(target) call after
            // the loop then shows the exact value.
            if (sum > target)
                sum = target;
            SetNum(sum);
            yield return new WaitForSeconds(timeOffset);
            currentTime += timeOffset;
        }
        SetNum(target);
    }
    #endregion

    #region 关于计时
    /// <summary>
    /// 生成计时器 在特定时间点之前有效
    /// </summary>
    public void CreateClock(EN_CLOCK_TYPE type, DateTime deadTime, Action <Clock> action, Action <Clock>timeOver)
    {
        TimeSpan now = new TimeSpan(DateTime.Now.Ticks);
        TimeSpan last = new TimeSpan(deadTime.Ticks);
        // Duration makes the difference absolute, so the result is the distance in seconds between
        // now and the deadline, whichever side the deadline lies on.
        int leftTime = (int)now.Subtract(last).Duration().TotalSeconds;
        // The action is not handed to the clock. The notice handler below calls it after the
        // labels are written.
        Clock.CreateClock(type, leftTime, null, timeOver, null, true);
        Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, (o) => {
            Clock clock = (Clock)o;
            // The refresh notice carries a Clock, and ticks from clocks of any other type are
            // ignored.
            if (clock.Key != type) return;
            TimeSpan t = TimeSpan.FromSeconds(clock.leftSecond);
            splitTime(m_labTimeDay_1, m_labTimeDay_2, t.Days.ToString());
            splitTime(m_labTimeHour_1, m_labTimeHour_2, t.Hours.ToString());
            splitTime(m_labTimeMinu_1, m_labTimeMinu_2, t.Minutes.ToString());
            splitTime(m_labTimeSeco_1, m_labTimeSeco_2, t.Seconds.ToString());
            if (action != null)
                action(clock);
        });
    }

    private void splitTime(UILabel label1, UILabel label2, string str)
    {
        // Keeps the last two characters. "7" gives "0" and "7", "12" gives "1" and "2", and "123"
        // gives "2" and "3".
        if (str.Length >= 2)
        {
            char[] strs = str.ToCharArray();
            label1.text = strs[strs.Length - 2].ToString();
            label2.text = strs[strs.Length - 1].ToString();
        }
        else if (str.Length == 1)
        {
            label1.text = "0";
            label2.text = str;
        }
        else
        {
            label1.text = "0";
            label2.text = "0";
        }
    }
   
    /// <summary>
    ///  计时器 在相对时间之前有效
    /// </summary>
    /// <param name="leftTime"> 按毫秒算 </param>
    public void CreateClock(EN_CLOCK_TYPE type, long leftTime, Action<Clock> action, Action<Clock> timeOver)
    {
        // A time of zero or less writes zeros to the hour, minute and second labels and starts no
        // clock. The day labels are left as they were.
        if (leftTime <= 0)
        {
            splitTime(m_labTimeHour_1, m_labTimeHour_2, "00");
            splitTime(m_labTimeMinu_1, m_labTimeMinu_2, "00");
            splitTime(m_labTimeSeco_1, m_labTimeSeco_2, "00");
        }
        else
        {
            // Converts the relative time in milliseconds into a deadline and passes it to the
            // DateTime overload.
            DateTime currentTime = DateTime.Now.AddMilliseconds(leftTime);
            CreateClock(type, currentTime, action, timeOver);
        }
    }
    #endregion
    void OnDisable()
    {
        StopAllCoroutines();
    }
}
