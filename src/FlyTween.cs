/*
 * Each Build adds a fresh FlyTween component, and the setters fill its fields and return that same
 * instance so calls can be chained. Run only raises m_running; the real work happens in Update.
 * Update adds up time and waits out the delay. On the first frame after the delay it captures the
 * start value, unless SetStartPos supplied one. It then maps a 0..1 percent through the chosen
 * curve and writes the result to the transform or to the value callback. At percent 1 the
 * component destroys itself and then calls the completion callback. Stop and Remove act on every
 * FlyTween on the object.
 */
using System;
using UnityEngine;

/// <summary>
/// 链式缓动：FlyTween.Build(go).FlyTweenSetType(..).SetEndPos(..).SetTotalTime(..).SetOnComplete(..).Run();
/// 每次 Build 在物体上加一个组件，同一物体可同时跑多个（位置、旋转、缩放）；完成后组件自行移除。
/// 位置类缓动默认从当前值开始；SetOnValueChange 为数值缓动（VALUE）。
/// </summary>
public class FlyTween : MonoBehaviour
{
    private FlyTweenType m_type = FlyTweenType.WORLDPOSITON;
    private bool m_hasStartPos;
    private Vector3 m_startPos;
    private Vector3 m_endPos;
    private float m_fromValue;
    private float m_toValue;
    private Action<float> m_onValueChange;
    private float m_totalTime;
    private float m_delay;
    private Action<GameObject> m_onStart;
    private Action<GameObject> m_onComplete;
    /// <summary>
    /// The default curve. VALUE tweens always use it, and vector tweens use it per axis unless
    /// SetPercentToVec3 supplies a whole-vector curve.
    /// </summary>
    private PercentToValue m_percentToValue = Linear;
    private PercentToVec3 m_percentToVec3;
    private bool m_running;
    private bool m_started;
    /// <summary>
    /// Counts from Run and includes the delay, so the tween's own progress is m_passTime minus
    /// m_delay.
    /// </summary>
    private float m_passTime;

    public static FlyTween Build(GameObject go)
    {
        return go.AddComponent<FlyTween>();
    }

    /// <summary>停止物体上所有缓动（不回调完成）</summary>
    public static void Stop(GameObject go)
    {
        foreach (FlyTween tween in go.GetComponents<FlyTween>())
        {
            // Only halts updates. The component stays attached, no completion callback fires, and
            // m_passTime is kept, so calling Run again on that instance continues from where it
            // stopped.
            tween.m_running = false;
        }
    }

    /// <summary>移除物体上所有缓动</summary>
    public static void Remove(GameObject go)
    {
        foreach (FlyTween tween in go.GetComponents<FlyTween>())
        {
            // Destroy only takes effect later in the frame, so clearing m_running first keeps an
            // Update that runs before then from applying another step.
            tween.m_running = false;
            Destroy(tween);
        }
    }

    public FlyTween FlyTweenSetType(FlyTweenType type)
    {
        m_type = type;
        return this;
    }

    public FlyTween SetStartPos(Vector3 startPos)
    {
        m_hasStartPos = true;
        m_startPos = startPos;
        return this;
    }

    public FlyTween SetEndPos(Vector3 endPos)
    {
        m_endPos = endPos;
        return this;
    }

    public FlyTween SetOnValueChange(float from, float to, Action<float> onValueChange)
    {
        // Forces the VALUE type whatever FlyTweenSetType set earlier. A later FlyTweenSetType call
        // switches the type back, and the callback is then ignored.
        m_type = FlyTweenType.VALUE;
        m_fromValue = from;
        m_toValue = to;
        m_onValueChange = onValueChange;
        return this;
    }

    public FlyTween SetTotalTime(float totalTime)
    {
        m_totalTime = totalTime;
        return this;
    }

    public FlyTween SetDelay(float delay)
    {
        m_delay = delay;
        return this;
    }

    public FlyTween SetOnStart(Action<GameObject> onStart)
    {
        m_onStart = onStart;
        return this;
    }

    public FlyTween SetOnComplete(Action<GameObject> onComplete)
    {
        m_onComplete = onComplete;
        return this;
    }

    public FlyTween SetPercentToValue(PercentToValue percentToValue)
    {
        m_percentToValue = percentToValue;
        return this;
    }

    public FlyTween SetPercentToVec3(PercentToVec3 percentToVec3)
    {
        m_percentToVec3 = percentToVec3;
        return this;
    }

    public void Run()
    {
        m_running = true;
    }

    void Update()
    {
        if (!m_running)
        {
            return;
        }
        m_passTime += Time.deltaTime;
        // Example: with m_delay 0.5 and m_totalTime 1, nothing moves until m_passTime reaches 0.5;
        // at m_passTime 1.0 the percent is (1.0 - 0.5) / 1 = 0.5.
        if (m_passTime < m_delay)
        {
            return;
        }
        if (!m_started)
        {
            m_started = true;
            if (!m_hasStartPos)
            {
                // Read on the first frame after the delay rather than at Build, so any move made
                // during the delay becomes the start value. For VALUE tweens GetValue returns
                // zero, and that value is not used.
                m_startPos = GetValue();
            }
            if (m_onStart != null)
            {
                m_onStart(gameObject);
            }
        }
        // A zero or negative total time jumps straight to the end value on the first active frame.
        // Clamp01 stops the final frame's extra deltaTime from overshooting past the end.
        float percent = m_totalTime > 0f ? Mathf.Clamp01((m_passTime - m_delay) / m_totalTime) : 1f;
        Apply(percent);
        if (percent >= 1f)
        {
            m_running = false;
            // Destroy is deferred, so the completion callback still receives the live gameObject
            // and can start a follow-up tween on it.
            Destroy(this);
            if (m_onComplete != null)
            {
                m_onComplete(gameObject);
            }
        }
    }

    private Vector3 GetValue()
    {
        switch (m_type)
        {
            case FlyTweenType.WORLDPOSITON: return transform.position;
            case FlyTweenType.LOCALPOSITON: return transform.localPosition;
            case FlyTweenType.WORLDROTATION: return transform.eulerAngles;
            case FlyTweenType.LOCALROTATION: return transform.localEulerAngles;
            case FlyTweenType.SCALE: return transform.localScale;
            default: return Vector3.zero;
        }
    }

    private void Apply(float percent)
    {
        if (m_type == FlyTweenType.VALUE)
        {
            if (m_onValueChange != null)
            {
                m_onValueChange(m_percentToValue(m_fromValue, m_toValue, percent));
            }
            return;
        }
        // A custom vector curve receives whole vectors. Otherwise each axis is eased on its own
        // with the same float curve.
        Vector3 value = m_percentToVec3 != null
            ? m_percentToVec3(m_startPos, m_endPos, percent)
            : new Vector3(m_percentToValue(m_startPos.x, m_endPos.x, percent),
                          m_percentToValue(m_startPos.y, m_endPos.y, percent),
                          m_percentToValue(m_startPos.z, m_endPos.z, percent));
        switch (m_type)
        {
            case FlyTweenType.WORLDPOSITON: transform.position = value; break;
            case FlyTweenType.LOCALPOSITON: transform.localPosition = value; break;
            // Rotations are eased as raw Euler numbers axis by axis. For example, x going from 350
            // to 10 passes through 180 instead of taking the short 20-degree turn.
            case FlyTweenType.WORLDROTATION: transform.eulerAngles = value; break;
            case FlyTweenType.LOCALROTATION: transform.localEulerAngles = value; break;
            case FlyTweenType.SCALE: transform.localScale = value; break;
        }
    }

    #region 缓动曲线
    private static float Linear(float start, float end, float percent)
    {
        return start + (end - start) * percent;
    }

    public static float EaseInQuad(float start, float end, float percent)
    {
        // At percent 0.5 this gives start plus 0.25 of the distance, so the motion starts slowly.
        return start + (end - start) * percent * percent;
    }

    public static float EaseOutQuad(float start, float end, float percent)
    {
        // This equals start + (end - start) * p * (2 - p); at percent 0.5 it is already 0.75 of
        // the way.
        return start - (end - start) * percent * (percent - 2f);
    }

    public static float EaseInOutQuad(float start, float end, float percent)
    {
        // The first half eases in up to the midpoint, and the second half eases out from it. At
        // percent 0.25 the doubled value is 0.5, giving 0.125 of the distance; at 0.5 the second
        // branch gives exactly half.
        percent *= 2f;
        if (percent < 1f)
        {
            return start + (end - start) / 2f * percent * percent;
        }
        percent -= 1f;
        return start - (end - start) / 2f * (percent * (percent - 2f) - 1f);
    }

    public static float EaseOutCubic(float start, float end, float percent)
    {
        // Shifts percent to range from -1 to 0, so at 0.5 the result is start + (end - start) *
        // (-0.125 + 1), which is 0.875 of the way.
        percent -= 1f;
        return start + (end - start) * (percent * percent * percent + 1f);
    }
    #endregion
}
