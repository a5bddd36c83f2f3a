/*
 * Runs a robot's lock-item action over the item's effect time. OnEnter looks up the item template,
 * sets InputData's total time to the item's EffectTime and asks the server to use the item, with
 * OnUsed as the callback. The clock stays still until OnUsed runs. After that, each Excute frame
 * advances the clock, fires at the target whenever the shoot clock fills, and replaces a lost or
 * off-screen target. A new target's fish ID is sent to the server. All timing and target state
 * lives in the InputData passed in each frame.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class AIActionUseItemLock : AIAction
{
    /// <summary>
    /// Set through SetConfig before OnEnter. Index 2, or index 6 when linked, holds the item ID,
    /// and index 3 holds a time point checked in Excute.
    /// </summary>
    private float[]  m_config;
    private InputData m_data;

    private NormalFish m_lockFish;
    /// <summary>
    /// Stays false from OnEnter until the server callback OnUsed runs, so Excute does not advance
    /// time or fire before the item is granted.
    /// </summary>
    private bool m_start;
    /// <summary>
    /// Chooses config index 6 instead of 2 for the item ID, and is set only through the
    /// constructor.
    /// </summary>
    private bool m_isLink;
    /// <summary>
    /// Becomes true once a target has been sent to the server, and is copied into each shot's
    /// RobotLockItem flag.
    /// </summary>
    private bool m_isLockOfItem;

    private AIAction m_lookAt;

    private AIFire m_fire;


    public AIActionUseItemLock()
    {
    }

    public AIActionUseItemLock(bool islink)
    {
        this.m_isLink = islink;
    }
    public override void SetConfig(float[] config)
    {
        m_config = config;
    }

    public override void OnEnter(InputData data)
    {
        m_data = data;
        m_fire = new AIFire();
        // If the template is null, totleTime keeps whatever value the InputData already held.
        ItemTemplate template = TemplateMgr<ItemTemplateMgr,ItemTemplate>.Dic[m_isLink ? (int) m_config[6] : (int) m_config[2]];
        if (template != null)
        {

            m_data.totleTime = template.EffectTime;
            m_data.currentTime = 0;
            m_start = false;
            m_isLockOfItem = false;
        }
        // A use request with mode 0, no payload and OnUsed as its callback.
        MonoSingleton<NetMgr>.Instance().RequestUseProps(m_isLink ? (int) m_config[6] : (int) m_config[2], 0, null,OnUsed, m_data.player.Uid);
    }

    /// <summary>
    /// Resets currentTime so the effect time counts from the server's confirmation, not from
    /// OnEnter.
    /// </summary>
    private void OnUsed()
    {
        m_start = true;
        m_data.currentTime = 0;
        UseItem();
    }
    private void UseItem()
    {
        JsonObject obj = new JsonObject();
        obj["status"] = "0";

        obj["chairID"] = m_data.player.ChairId;
        obj["itemID"] = m_isLink ? (int) m_config[6] : (int) m_config[2];

        ItemTemplate template = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_isLink ? (int) m_config[6] : (int) m_config[2]];
        m_data.totleTime = template.EffectTime;
    }
    private void UseEnergy()
    {
    }


    /// <summary>
    /// Keeps the current target while it is on screen. Otherwise it takes the pool's MaxRateFish
    /// and sends it to the server as a mode 1 request with its fishID, then fires at it at once.
    /// </summary>
    private void UpdataTargetFish()
    {
        if (m_data == null)
        {
            Debug.LogError("AIActionUseItemLock UpdataTargetFish m_data is null");
            return;
        }
        // An on-screen target returns here, so the server is told about a fish only when the
        // target changes.
        if (m_data.target && m_data.target.IsInScreen)
        {
            
            return;
        }
        if (!m_data.target || (!m_data.target.gameObject.activeInHierarchy ||!m_data.target.IsInScreen) )
        {
            
            
            m_data.target = FishPoolMngr.Instance().MaxRateFish.GetComponent<NormalFish>();
            m_data.targetTransform = m_data.target.transform;
        }

        JsonObject obj = new JsonObject();
        obj["fishID"] = m_data.target.FishId;
        MonoSingleton<NetMgr>.Instance().RequestUseProps(m_isLink ? (int) m_config[6] : (int) m_config[2], 1, obj,null,m_data.player.Uid);

        ItemTemplate template = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_isLink ? (int) m_config[6] : (int) m_config[2]];
        // Refreshes the total time without resetting currentTime, so retargeting does not extend
        // the effect.
        m_data.totleTime = template.EffectTime;
        m_isLockOfItem = true;
        LockFire();
    }

    /// <summary>
    /// Fills the reused AIFire value with the chair ID, the target's UI-space position and the lock
    /// flags, then broadcasts it as a robot shot. Without a target or transform it returns before
    /// notifying.
    /// </summary>
    void LockFire()
    {
        m_fire.RobotId = m_data.player.ChairId;
        if (!m_data.targetTransform || !m_data.target)
        {
            return;
        }
        // Re-reads the transform from the target so the shot follows the fish object now held in
        // InputData.
        m_data.targetTransform = m_data.target.transform;
        m_fire.TargetFishPos = Utils.FishPos2UIPos(m_data.targetTransform.position);
        m_fire.RobotLockItem = m_isLockOfItem;
        m_fire.IsLock = true;
        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Robot_Shoot, m_fire);
    }

    /// <summary>
    /// Returns RUNNING while currentTime is below totleTime and SUCCESS after that. With a
    /// 10-second effect at 60 frames per second, SUCCESS arrives about 600 frames after OnUsed.
    /// </summary>
    public override ActionState Excute(InputData data)
    {
        m_data = data;
        ActionState state = ActionState.NONE;
        if (m_data.currentTime < m_data.totleTime)
        {
            if (m_start)
            {
                m_data.currentTime += Time.deltaTime;
                m_data.shootClock += Time.deltaTime;
                // The shoot clock adds deltaTime every frame. With shootSpeed 0.2 and deltaTime
                // 0.05 a shot goes out every fourth frame, and resetting to 0 drops any overshoot.
                if (data.shootClock >= data.shootSpeed)
                {
                    data.shootClock = 0f;
                    LockFire();
                }
                // Runs after the timed shot, so a replaced target is fired at in this same frame
                // by UpdataTargetFish.
                UpdataTargetFish();
            }
            
            if (m_data.currentTime >= m_config[3] - Time.deltaTime &&
                m_data.currentTime <= m_config[3] + Time.deltaTime &&
                m_childAction == null)
            {
                UseEnergy();
            }
            state = ActionState.RUNNING;
        }
        else
        {
            state = ActionState.SUCCESS;
        }

        return state;
    }

    public override void OnExit()
    {
        m_childAction = null;
    }
}
