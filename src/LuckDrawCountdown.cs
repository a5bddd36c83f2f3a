/*
 * Step countdown for a popup. A caller must pass the frame delta into UpdateFrame, which adds up
 * time. Every m_stepInterval seconds it either lowers m_curStep and calls UpdateStep, or, once the
 * count has reached zero, stops and calls OnCountdown. Subclasses override these two hooks, and
 * InitCountdown must run before StartCountdown.
 */
using UnityEngine;

public class LuckDrawCountdown : UIPopView
{

    protected bool m_bCountdown;
    protected float m_stepInterval;
    protected float m_timer;
    protected int m_totalStep;
    protected int m_curStep;


    protected virtual void UpdateStep()
    {

    }

    public void UpdateFrame(float dt)
    {
        if(m_bCountdown)
        {
            m_timer += dt;
            if (m_timer >= m_stepInterval)
            {
                // Subtracting instead of zeroing keeps the leftover time, and a single call moves
                // at most one step however large dt is.
                m_timer -= m_stepInterval;
                // With totalStep 3, UpdateStep sees 2, 1 and 0, and OnCountdown fires on the
                // fourth elapsed interval.
                if (m_curStep > 0)
                {
                    m_curStep--;
                    UpdateStep();
                }
                else
                {
                    StopCountdown();
                    OnCountdown();
                }
            }
        }
    }

    public  void InitCountdown(float interval, int totalStep)
    {
        m_stepInterval = interval;
        m_totalStep = totalStep;
        ResetCountdown();
    }

    public void ResetCountdown()
    {
        m_bCountdown = false;
        m_timer = 0;
        m_curStep = m_totalStep;
    }

    public void StartCountdown()
    {
        ResetCountdown();
        m_bCountdown = true;
    }
    public void PauseCountdown()
    {
        m_bCountdown = false;
    }
    public void StopCountdown()
    {
        m_bCountdown = false;
    }
    protected virtual void OnCountdown()
    {

    }

}
