/*
 * Keeps one System.Timers.Timer per owner key, ticking every second. AddTimer replaces any timer
 * the owner already has but does not start it, so StartTimer must be called after it. After the
 * given number of ticks, a counting handler stops and disposes the timer. Dictionary access is
 * locked because Elapsed can run off the main thread.
 */
using System.Collections.Generic;
using System.Timers;

/// <summary>
/// 秒计时器：每个界面（owner）一个 System.Timers.Timer，每秒在计时线程回调 handler，
/// 共 times 次后自动停止。handler 中用 Loom.CallInForeground 回到主线程。
/// </summary>
public class TimeClock : Singleton<TimeClock>
{
    private Dictionary<object, Timer> m_timers = new Dictionary<object, Timer>();

    public void AddTimer(object owner, ElapsedEventHandler handler, int times, bool autoReset)
    {
        StopTimer(owner);
        Timer timer = new Timer(1000);
        timer.AutoReset = autoReset;
        // Each AddTimer call has its own captured counter, so tick counts are never shared between
        // timers.
        int count = 0;
        timer.Elapsed += handler;
        // This counter is subscribed after the caller's handler, so on the final tick the caller's
        // handler still runs before the timer is removed.
        timer.Elapsed += (sender, e) =>
        {
            if (++count >= times)
            {
                StopTimer(owner, timer);
            }
        };
        lock (m_timers)
        {
            m_timers[owner] = timer;
        }
    }

    public void StartTimer(object owner)
    {
        lock (m_timers)
        {
            Timer timer;
            if (m_timers.TryGetValue(owner, out timer))
            {
                timer.Start();
            }
        }
    }

    public void StopTimer(object owner)
    {
        StopTimer(owner, null);
    }

    // timer 不为空时只停止这一个（计时线程里不误停新加的同名计时器）
    private void StopTimer(object owner, Timer only)
    {
        lock (m_timers)
        {
            Timer timer;
            if (m_timers.TryGetValue(owner, out timer) && (only == null || only == timer))
            {
                timer.Stop();
                timer.Dispose();
                m_timers.Remove(owner);
            }
        }
    }
}
