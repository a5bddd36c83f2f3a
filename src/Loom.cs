/*
 * Moves work between threads: CallInForeground puts a closure on a shared static queue that Update
 * drains on the main thread once per frame, and CallInBackground hands work to the thread pool.
 * Init records the main thread id used by the run-now shortcut.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SimpleJson;

/// <summary>
/// 线程切换：CallInForeground 把回调排到主线程下一帧执行（Update 中取出），CallInBackground 放到线程池执行。
/// 计时器线程（TimeClock、System.Timers.Timer）用它回到主线程刷新界面。
/// </summary>
public class Loom : MonoSingleton<Loom>
{
    private static readonly Queue<Action> m_foreground = new Queue<Action>();
    /// <summary>
    /// Stays -1 until Init runs, so before then the immediate path in CallInForeground is never
    /// taken and every call is queued.
    /// </summary>
    private static int m_mainThreadId = -1;

    protected override void Init()
    {
        m_mainThreadId = Thread.CurrentThread.ManagedThreadId;
    }

    /// <summary>
    /// 在主线程执行 action(data)；nextFrame 为 false 且已在主线程时立即执行
    /// </summary>
    public static void CallInForeground(Action<JsonObject> action, JsonObject data = null, bool nextFrame = true)
    {
        if (action == null)
        {
            return;
        }
        if (!nextFrame && Thread.CurrentThread.ManagedThreadId == m_mainThreadId)
        {
            action(data);
            return;
        }
        lock (m_foreground)
        {
            m_foreground.Enqueue(() => action(data));
        }
    }

    public static void CallInBackground(Action action)
    {
        ThreadPool.QueueUserWorkItem(o => action());
    }

    void Update()
    {
        List<Action> actions;
        lock (m_foreground)
        {
            // The queue is copied and cleared under the lock and the actions run outside it, so an
            // action that queues another does not hold the lock; the new one runs on the next
            // frame.
            actions = new List<Action>(m_foreground);
            m_foreground.Clear();
        }
        foreach (Action action in actions)
        {
            action();
        }
    }
}
