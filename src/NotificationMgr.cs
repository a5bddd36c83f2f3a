/*
 * Builds local push schedules from the notification template table: each template whose loop flag
 * matches the request adds one fire time and one message, in step, so entry k of the returned list
 * matches entry k of messages, which is appended to and never cleared.
 */
using System;
using System.Collections.Generic;
using FrameWork;

/// <summary>
/// 本地推送：按 NotificationTemplate 的时、分算出推送时间与内容。
/// 只推一次的取今天的时间点（已过则由调用者跳过），循环推送的取下一次的时间点。
/// </summary>
public class NotificationMgr : Singleton<NotificationMgr>
{
    public List<DateTime> CaculateOnceTime(ref List<string> messages)
    {
        return Caculate(false, messages);
    }

    public List<DateTime> CaculateLoopTime(ref List<string> messages)
    {
        return Caculate(true, messages);
    }

    private List<DateTime> Caculate(bool isLoop, List<string> messages)
    {
        List<DateTime> times = new List<DateTime>();
        DateTime now = DateTime.Now;
        foreach (NotificationTemplate template in TemplateMgr<NotificationTemplateMgr, NotificationTemplate>.Dic.GetTotalDic)
        {
            if (template.IsLoop != isLoop)
            {
                continue;
            }
            DateTime time = now.Date.AddHours(template.Hour).AddMinutes(template.Minute);
            // Only looping templates roll forward a day; e.g. at 20:30 a 20:00 template gives
            // tomorrow 20:00, while a one-time template keeps today's 20:00 even though it has
            // passed.
            if (isLoop && time <= now)
            {
                time = time.AddDays(1);
            }
            times.Add(time);
            messages.Add(template.Msg);
        }
        return times;
    }
}
