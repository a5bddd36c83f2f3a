/*
 * Drives a robot's list of actions, starting with one AINodeSwicthRandom. The action list and
 * state list are index-aligned and must change together. Each Excute call moves every action
 * through its cycle: NONE calls OnEnter, RUNNING calls Excute, and SUCCESS calls OnExit and
 * returns to NONE. A finished action therefore starts again on the next call.
 */
using System;
using System.Timers;
using FrameWork;
using UnityEngine;
using SimpleJson;
using System.Collections.Generic;
public class AINode
{
    private List<AIAction>   m_actions;
    private List<ActionState>   m_states;
    public AINode()
    {
        m_actions = new List<AIAction>();
        m_states = new List<ActionState>();

        SetAction(new AINodeSwicthRandom());
    }

    public void SetAction(AIAction robotAction)
    {
        m_actions.Add(robotAction);
        m_states.Add(ActionState.NONE);
    }

    /// <summary>
    /// An action not in the list gives index -1, and RemoveAt then throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void RemoveAction(AIAction robotAction)
    {
        int index = m_actions.IndexOf(robotAction);
        m_states.RemoveAt(index);
        m_actions.RemoveAt(index);
    }

    public void Clear()
    {
        m_states.Clear();
        m_actions.Clear();
    }

    public void Excute(InputData input)
    {
        for (int i = 0; i < m_actions.Count; i++)
        {
            // The three checks run in order within one pass. An action entered now also runs
            // Excute in the same call, and one returning SUCCESS exits straight away.
            if (m_states[i] == ActionState.NONE)
            {
                m_actions[i].OnEnter(input);
                m_states[i] = ActionState.RUNNING;
            }
            if (m_states[i] == ActionState.RUNNING)
            {
                m_states[i] = m_actions[i].Excute(input);
            }
            if (m_states[i] == ActionState.SUCCESS)
            {
                m_actions[i].OnExit();
                m_states[i] = ActionState.NONE;
            }
        }
    }
}
