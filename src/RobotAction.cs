/*
 * Base robot action with an enter, execute and exit cycle. Every default does nothing, and Excute
 * returns RUNNING, so an action that does not override it never finishes.
 */
using UnityEngine;

public class AIAction
{
    protected AIAction     m_childAction;
    public AIAction()
    {
    }

    public virtual void OnEnter(InputData data)
    {
    }

    protected virtual void RandomSelector(InputData data)
    {
    }

    public virtual void SetConfig(float[] config)
    {
    }

    public virtual ActionState Excute(InputData data)
    {
        return ActionState.RUNNING;
    }

    public virtual void OnExit()
    {
    }
}
