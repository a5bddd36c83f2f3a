/*
 * Runs named countdown timers, at most one per EN_CLOCK_TYPE, in a static dictionary. A hidden
 * ClockRunner object is created on the first CreateClock call and survives scene loads. Every
 * frame it calls Update, which works out how many whole seconds have passed and calls Tick once
 * for each of them. Callbacks may stop or replace clocks while this runs, so each step checks
 * again that the clock is still the one registered under its key.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using FrameWork;
using UnityEngine;

/// <summary>
/// 倒计时：按 EN_CLOCK_TYPE 存放，跟随帧时间每秒减一；
/// 每秒调用 funUpdateClock / funElapsed，并发 UINotify_Fresh_Time（参数为 Clock），到 0 时停止并调用 funStopClock。
/// realTime 为 true 时按系统时间计（截止时间固定，卡帧也不会变慢）。
/// </summary>
public class Clock
{
    private static Dictionary<EN_CLOCK_TYPE, Clock> m_clocks = new Dictionary<EN_CLOCK_TYPE, Clock>();
    private static ClockRunner m_runner;

    public EN_CLOCK_TYPE Key { get; private set; }
    public int leftSecond;
    public object extra;

    private Action<Clock> m_funUpdateClock;
    private Action<Clock> m_funStopClock;
    private ElapsedEventHandler m_funElapsed;
    private bool m_realTime;
    private DateTime m_endTime;
    private float m_passTime;

    /// <summary>当前时间戳（毫秒）</summary>
    public static long TIMERequest
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }

    /// <summary>请求用的时间戳（毫秒）字符串</summary>
    public static string TIMERequestId
    {
        get { return TIMERequest.ToString(); }
    }

    /// <summary>当前时间戳（秒）</summary>
    public static long GetCurrenSeconds
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    public static Clock CreateClock(EN_CLOCK_TYPE key, int totalSecond, Action<Clock> funUpdateClock = null, Action<Clock> funStopClock = null, ElapsedEventHandler funElapsed = null, bool realTime = false)
    {
        if (m_runner == null)
        {
            GameObject go = new GameObject("Clock");
            UnityEngine.Object.DontDestroyOnLoad(go);
            // The runner is created only once and kept across scene loads, so clocks keep counting
            // after a scene change.
            m_runner = go.AddComponent<ClockRunner>();
        }
        Clock clock = new Clock();
        clock.Key = key;
        clock.leftSecond = totalSecond;
        clock.m_funUpdateClock = funUpdateClock;
        clock.m_funStopClock = funStopClock;
        clock.m_funElapsed = funElapsed;
        clock.m_realTime = realTime;
        clock.m_endTime = DateTime.UtcNow.AddSeconds(totalSecond);
        // Creating a clock under a key that is in use replaces the old clock, which then gets no
        // more ticks.
        m_clocks[key] = clock;
        return clock;
    }

    public static Clock GetClock(EN_CLOCK_TYPE key)
    {
        Clock clock;
        m_clocks.TryGetValue(key, out clock);
        return clock;
    }

    public static Clock Get(EN_CLOCK_TYPE key)
    {
        return GetClock(key);
    }

    public static bool CheckClock(EN_CLOCK_TYPE key)
    {
        return m_clocks.ContainsKey(key);
    }

    public static void StopClock(EN_CLOCK_TYPE key)
    {
        m_clocks.Remove(key);
    }

    /// <summary>停止所有计时，except 中的除外（切场景时保留）</summary>
    public static void StopAllClock(params EN_CLOCK_TYPE[] except)
    {
        // The keys are copied so entries can be removed inside the loop. Called with no arguments,
        // this stops every clock.
        foreach (EN_CLOCK_TYPE key in new List<EN_CLOCK_TYPE>(m_clocks.Keys))
        {
            if (except == null || Array.IndexOf(except, key) < 0)
            {
                m_clocks.Remove(key);
            }
        }
    }

    private static void Update(float deltaTime)
    {
        // The loop runs over a snapshot of the clocks, and clocks that were stopped or replaced
        // during this frame are skipped.
        foreach (Clock clock in new List<Clock>(m_clocks.Values))
        {
            if (GetClock(clock.Key) != clock)
            {
                continue;
            }
            int target;
            if (clock.m_realTime)
            {
                // Example: a real-time clock of 10 s read 2.3 s later gives ceil(7.7) = 8, so it
                // ticks twice, from 10 down to 8.
                target = (int)Math.Ceiling((clock.m_endTime - DateTime.UtcNow).TotalSeconds);
            }
            else
            {
                clock.m_passTime += deltaTime;
                target = clock.leftSecond - (int)clock.m_passTime;
                // Only the fractional part is carried over. Example: frames of 0.4 s add up to 1.2
                // on the third frame, which gives one tick and leaves 0.2.
                clock.m_passTime -= (int)clock.m_passTime;
            }
            // Several ticks can run in one frame after a stall. The loop stops as soon as a
            // callback stops or replaces this clock.
            while (clock.leftSecond > target && GetClock(clock.Key) == clock)
            {
                clock.Tick();
            }
        }
    }

    private void Tick()
    {
        leftSecond--;
        if (m_funUpdateClock != null)
        {
            m_funUpdateClock(this);
        }
        if (m_funElapsed != null)
        {
            // The elapsed handler receives the clock as sender and null as its event arguments.
            m_funElapsed(this, null);
        }
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Fresh_Time, this);
        // The stop happens only if this clock is still the registered one, so a callback that
        // replaced it does not remove its successor.
        if (leftSecond <= 0 && GetClock(Key) == this)
        {
            StopClock(Key);
            if (m_funStopClock != null)
            {
                m_funStopClock(this);
            }
        }
    }

    private class ClockRunner : MonoBehaviour
    {
        void Update()
        {
            Clock.Update(Time.deltaTime);
        }
    }
}
