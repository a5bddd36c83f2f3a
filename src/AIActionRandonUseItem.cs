/*
 * Lets a robot use items. AIActionRandonUseItem splits the rate table AIDefine.ACTION_RATE_ITEMID
 * into one config row per child: a lock action and an energy action. It picks the child whose
 * range holds a random roll and passes it that row as config. The energy action asks the server to
 * use its item. When the callback arrives, it starts a random firing action and runs it until the
 * item's effect time ends. Near a configured moment it may chain a lock action, and the firing
 * waits while that action runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具输入数据
/// </summary>
public class ItemInputData : InputData
{
    public float[] Define;
}

/// <summary>
/// 机器人使用道具
/// </summary>
public class AIActionRandonUseItem : AIAction
{
    private InputData m_data;
    float[][] arr;
    List<AIAction> m_childs;
    private AIAction m_curAction;
    float[] Define;

    public AIActionRandonUseItem()
    {
        m_childs = new List<AIAction>();
        m_childs.Add(new AIActionUseItemLock());
        m_childs.Add(new AIActionUseItemEnergy());
        SplitDefine();
    }

    void SplitDefine()
    {
        // One row per child. The first seven table entries go into row 0 (the lock child) and the
        // rest into row 1 (energy) at index i − 7; each row is sized table length / child count.
        arr = new float[m_childs.Count][];
        for (int i = 0; i < AIDefine.ACTION_RATE_ITEMID.Length; i++)
        {
            if (i < 7)
            {
                if (arr[0] == null)
                {
                    arr[0] = new float[AIDefine.ACTION_RATE_ITEMID.Length / m_childs.Count];
                }
                arr[0].SetValue(AIDefine.ACTION_RATE_ITEMID[i], i);
            }
            else
            {
                if (arr[1] == null)
                {
                    arr[1] = new float[AIDefine.ACTION_RATE_ITEMID.Length / m_childs.Count];
                }
                arr[1].SetValue(AIDefine.ACTION_RATE_ITEMID[i], i - 7);
            }
        }
    }

    public override void OnEnter(InputData data)
    {
        m_data = data;
        RandomSelector(data);
    }
    protected override void RandomSelector(InputData data)
    {
        int seed = UnityEngine.Random.Range(0, 100) * 100;
        UnityEngine.Random.InitState(seed);
        // Integer roll 0–99. Each row's entries 0 and 1 give the range tested with
        // Utils.IsContain, and the first row that matches wins.
        float goPro = UnityEngine.Random.Range(0, 100);
        for (int i = 0; i < arr.Length; i++)
        {
            if (Utils.IsContain(goPro, arr[i][0], arr[i][1]))
            {
                m_curAction = m_childs[i];
                Define = arr[i];
                // Config must be set before OnEnter, because the energy child reads its template
                // id from the config in OnEnter.
                m_curAction.SetConfig(Define);
                m_curAction.OnEnter(m_data);
                break;
            }
        }
    }
    public override ActionState Excute(InputData data)
    {
        if (m_curAction != null)
        {
            return m_curAction.Excute(data);
        }
        // Returned while no child has been chosen, which happens when the roll matched no row.
        return ActionState.FAILURE;
    }
}


/// <summary>
/// 能量炮使用道具
/// </summary>
public class AIActionUseItemEnergy : AIAction
{
    private InputData m_data;
    private bool m_start;
    private bool m_isLink;
    private AIAction m_fireAction;
    private float[] m_config;

    SimpleJson.JsonObject m_js = new SimpleJson.JsonObject();
    public AIActionUseItemEnergy() { }

    /// <summary>
    /// Linked instances read the item template id from config entry 6 instead of entry 2.
    /// </summary>
    public AIActionUseItemEnergy(bool isLink) { m_isLink = isLink; }

    public override void SetConfig(float[] config)
    {
        m_config = config;
    }

    public override void OnEnter(InputData data)
    {
        m_data = data;
        // Row entries used by this class: 2 or 6 is the item template id, 3 the time at which a
        // linked lock may trigger, and 4–5 the roll range for that trigger.
        var template = FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_isLink ? (int)m_config[6] : (int)m_config[2]];
        if (template == null)
        {
            return;
        }

        m_data.totleTime = template.EffectTime;
        m_data.currentTime = 0f;
        m_start = false;
        // Nothing is fired until the server calls OnUsed; m_start stays false, and the timer does
        // not advance before that.
        MonoSingleton<NetMgr>.Instance().RequestUseProps(template.TemplateId, 0, m_js, OnUsed, m_data.player.Uid);
    }

    void OnUsed()
    {
        m_start = true;
        m_data.currentTime = 0f;
        // The firing action is chosen once: a roll above 50 picks fixed angle, otherwise look-at.
        // It is reused on later callbacks, and OnEnter resets its own timers on the shared data.
        if (m_fireAction == null)
        {
            int seed = UnityEngine.Random.Range(0, 100) * 100;
            UnityEngine.Random.InitState(seed);
            float goPro = UnityEngine.Random.Range(0, 100);
            if (goPro > 50)
            {
                m_fireAction = new AIActionFireFixedAngle();
            }
            else
            {
                m_fireAction = new AIActionFireALookAt();
            }
        }
        // The firing child's OnEnter resets currentTime and totleTime on the shared data, so those
        // fields now follow the firing child.
        m_fireAction.OnEnter(m_data);
    }

    void UseProp()
    {
        // The roll is a float from 0 to 100. A lock action is chained only when the roll falls in
        // the range from config entries 4 and 5.
        float random = UnityEngine.Random.value * 100f;
        if (Utils.IsContain(random, m_config[4], m_config[5]))
        {
            m_childAction = new AIActionUseItemLock(true);
            m_childAction.SetConfig(m_config);
            m_childAction.OnEnter(m_data);
        }
    }
    public override ActionState Excute(InputData data)
    {
        m_data = data;
        ActionState result = ActionState.NONE;
        // While the chained lock action returns RUNNING, firing and the timer pause. When it
        // succeeds, it is exited and firing resumes in the same frame.
        if (m_childAction != null)
        {
            result = m_childAction.Excute(m_data);
            if (result == ActionState.SUCCESS)
            {
                m_childAction.OnExit();
                m_childAction = null;
            }
        }
        if (result != ActionState.RUNNING)
        {

            if (m_data.currentTime < m_data.totleTime)
            {
                if (m_start)
                {
                    m_data.currentTime += Time.deltaTime;
                    m_fireAction.Excute(m_data);
                }
                // Fires only within one frame's step of config entry 3. For example, with entry 3
                // = 5 and deltaTime = 0.02, the window is 4.98–5.02 s, and since time advances one
                // deltaTime per frame, about one frame lands in it.
                if (m_data.currentTime >= m_config[3] - Time.deltaTime && m_data.currentTime <= m_config[3] + Time.deltaTime)
                {
                    if (m_childAction == null)
                    {
                        UseProp();
                    }
                }
                result = ActionState.RUNNING;
            }
        }
        // Returns RUNNING while time remains. When time is up it returns SUCCESS if the lock child
        // finished that frame, and otherwise NONE.
        return result;
    }

    public override void OnExit()
    {
        m_childAction = null;
        m_fireAction.OnExit();
        m_fireAction = null;
    }

}
