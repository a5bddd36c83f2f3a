/*
 * Runs one child robot action at a time. It starts with the first child and forwards Excute to it.
 * When m_swicthAction is set, it exits the current child and enters the second list entry instead.
 * BossComing sets that flag through a coroutine after a random delay, unless the fish type is
 * Common or an item action is already running.
 */
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using UnityEngine;
using Random = System.Random;

public class AINodeSwicthRandom : AIAction
{
    private InputData            m_data;
    private bool                 m_swicthAction;
    private List<AIAction>       m_childs;
    private AIAction             m_curAction;
    public AINodeSwicthRandom()
    {
        m_childs = new List<AIAction>()
        {
            new AIActionFireRandom()
        };
        random = new System.Random();
        RigistMessage();
    }

    private void RigistMessage()
    {
    }

    /// <summary>
    /// Returns early while an AIActionRandonUseItem child is running, so a random item action is
    /// not cut short.
    /// </summary>
    private void BossComing(object type)
    {
        if (m_curAction != null && m_curAction is AIActionRandonUseItem)
        {
            return;
        }
        MonoSingleton<MonoFouction>.Instance().RunCoroutine(OnActionDelay((FishType)type));
    }
    private Random random;
    private IEnumerator OnActionDelay(FishType type)
    {
        // NextDouble lies in [0,1), so the wait lasts between 1 and 5 seconds.
        yield return new WaitForSeconds((float)random.NextDouble() * 4f + 1);
        if (type == FishType.Common)
        {
            yield break;
        }
        int seed = random.Next(100);
        UnityEngine.Random.InitState(seed);
        float r = UnityEngine.Random.Range(0, 100);
        if (m_curAction != null)
        {
            m_curAction.OnExit();
        }

        // The flag is read and cleared on the next Excute call.
        m_swicthAction = true;
        MonoSingleton<MonoFouction>.Instance().StopCoroutineFunc(OnActionDelay(type));
    }


    public override void OnEnter(InputData data)
    {
        m_data = data;
        m_swicthAction = false;
        m_curAction = m_childs[0];
        if (m_curAction != null)
        {
            m_curAction.OnEnter(m_data);
        }
    }
    
    /// <summary>
    /// On a switch it returns RUNNING for that frame without running the new child. Otherwise it
    /// passes the child's state up and exits the child when it reports SUCCESS.
    /// </summary>
    public override ActionState Excute(InputData data)
    {
        if (m_swicthAction)
        {
            m_swicthAction = false;
            if (m_curAction != null)
            {
                m_curAction.OnExit();
            }
            m_curAction = m_childs[1];
            m_curAction.OnEnter(data);
            return ActionState.RUNNING;
        }
        ActionState state = m_curAction.Excute(data);
        if (state == ActionState.SUCCESS)
        {
            m_curAction.OnExit();
        }

        return state;
    }

    /// <summary>
    /// Clears the current child, so the next OnEnter starts again from the first child.
    /// </summary>
    public override void OnExit()
    {
        if (m_curAction != null)
        {
            m_curAction.OnExit();
        }
        m_curAction = null;
        m_swicthAction = false;
    }
}
