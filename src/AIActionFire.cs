/*
 * Runs a robot player's firing behaviour as timed actions that share one InputData.
 * AIActionFireRandom picks a child at random: a look-at shooter, a fixed-angle shooter, or a
 * pause. It runs that child every frame, and when the child succeeds it exits it and picks again.
 * The shooters fire through the shared data's shootClock and shootSpeed, and only for a seated
 * robot that is not the local user. Each shot is sent as a UINotify_Robot_Shoot notification
 * carrying an AIFire payload. Each child's OnEnter resets the shared currentTime and totleTime, so
 * a child must be entered before its Excute is run.
 */
using FrameWork;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自动发射
/// </summary>
public class AIActionAutoFire : AIAction
{
    public override void OnEnter(InputData data)
    {
        base.OnEnter(data);
    }

    /// <summary>
    /// Adds nothing to the base action; all three overrides only forward to AIAction.
    /// </summary>
    public override ActionState Excute(InputData data)
    {
        return base.Excute(data);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

/// <summary>
/// 瞄准鱼发射
/// </summary>
public class AIActionFireALookAt : AIAction
{
    /// <summary>
    /// Counts target picks in the current run; the action ends once it reaches m_lookLimit.
    /// </summary>
    private int m_lookNum;
    private int m_lookLimit = 0;
    private AIFire m_fire;
    private InputData m_data;

    public AIActionFireALookAt()
    {
        m_fire = new AIFire();
        m_data = null;
    }
    public override void OnEnter(InputData data)
    {
        // The timer lives on the shared InputData, so it must be reset here or the time left from
        // the previous child would end this one early.
        data.currentTime = 0f;
        m_lookNum = 0;
        m_lookLimit = Random.Range(AIDefine.ACTION_NUM_LOOKAT_LIMIT[0], AIDefine.ACTION_NUM_LOOKAT_LIMIT[1]);
        data.totleTime = Random.Range(AIDefine.ACTION_TIME_FIRE[0], AIDefine.ACTION_TIME_FIRE[1]);
        m_data = data;
    }
    public override ActionState Excute(InputData data)
    {
        data.currentTime += Time.deltaTime;
        // Ends on whichever comes first, elapsed time or the number of retargets, so frequent
        // target loss shortens the run.
        if (data.currentTime >= data.totleTime || m_lookNum >= m_lookLimit)
        {
            return ActionState.SUCCESS;
        }
        // shootClock is not reset in OnEnter, so shot spacing carries over between children that
        // use the same data.
        data.shootClock += Time.deltaTime;
        if (data.shootClock >= data.shootSpeed)
        {
            data.shootClock = 0f;
            AutoFire(data);
        }

        return ActionState.RUNNING;
    }

    public void AutoFire(InputData data)
    {
        var gameMgr = Singleton<GameMgr>.Instance();
        // Shots are only sent for a seated chair that is not the local user's and whose player is
        // a robot.
        if (!gameMgr.HasPlayer(data.player.ChairId))
        {
            return;
        }
        if (gameMgr.CheckUserPlayerChairId(data.player.ChairId))
        {
            return;
        }
        Player player = gameMgr.GetPlayer(data.player.ChairId);
        if (!player.IsRobot)
        {
            return;
        }

        LookAt(data);
    }

    private void LookAt(InputData data)
    {
        m_fire.RobotId = data.player.ChairId;
        var target = data.target;
        // Picks a new target when there is none, it has left the screen, or it has died; the
        // choice is random among fish from Utils.GetFishByRate with FishRateScope.High. If that
        // list is empty, no shot is sent this tick.
        if (!target || !target.IsInScreen || target.IsFishDead)
        {
            List<NormalFish> results = Utils.GetFishByRate((int)FishRateScope.High, 0);
            if (results.Count == 0)
            {
                return;
            }
            NormalFish fish;
            int index = Random.Range(0, results.Count);
            fish = results[index];
            data.target = fish;
            data.targetTransform = data.target.transform;
            // The first pick after entering also counts, so a limit of 1 lets the action keep only
            // one target.
            m_lookNum++;
        }
        // Covers a target kept from earlier whose cached transform is missing.
        if (!data.targetTransform)
        {
            data.targetTransform = data.target.transform;
        }
        // The fish's world position is converted to UI coordinates before it goes into the shot
        // payload, with IsLock set so the shot is aimed at that position.
        m_fire.TargetFishPos = Utils.FishPos2UIPos(data.targetTransform.position);
        m_fire.IsLock = true;
        Utils.Notify(UIGameMsgType.UINotify_Robot_Shoot, m_fire);
    }

    public override void OnExit()
    {
        // Clears the counters and the reused AIFire payload so the next entry starts fresh.
        m_lookNum = 0;
        m_lookLimit = 0;
        m_fire.Clear();
        m_data = null;
    }
}

/// <summary>
/// 按固定角度发射子弹
/// </summary>
public class AIActionFireFixedAngle : AIAction
{
    private AIFire m_fire;
    private InputData m_data;

    public AIActionFireFixedAngle()
    {
        m_fire = new AIFire();
        m_data = null;
    }

    public override void OnEnter(InputData data)
    {
        // With null data or no player, nothing is set and m_data stays null; Excute still reads
        // the timers on the data it is given.
        if (data == null)
        {
            return;
        }
        if (data.player == null)
        {
            return;
        }
        m_fire.RobotId = data.player.ChairId;
        m_data = data;
        // The angle is drawn once per entry, so every shot in this run uses the same angle.
        m_fire.FireAngle = Random.Range(AIDefine.ACTION_ANGLE_FIREANGLE[0], AIDefine.ACTION_ANGLE_FIREANGLE[1]);
        m_data.currentTime = 0f;
        m_data.totleTime = Random.Range(AIDefine.ACTION_TIME_FIRE[0], AIDefine.ACTION_TIME_FIRE[1]);
    }
    public override ActionState Excute(InputData data)
    {
        data.currentTime += Time.deltaTime;
        if (data.currentTime >= data.totleTime)
        {
            return ActionState.SUCCESS;
        }

        data.shootClock += Time.deltaTime;
        if (data.shootClock >= data.shootSpeed)
        {
            data.shootClock = 0f;
            AutoFire(data);
        }
        return ActionState.RUNNING;
    }

    public void AutoFire(InputData data)
    {
        var gameMgr = Singleton<GameMgr>.Instance();
        if (!gameMgr.HasPlayer(data.player.ChairId))
        {
            return;
        }
        if (gameMgr.CheckUserPlayerChairId(data.player.ChairId))
        {
            return;
        }
        Player player = gameMgr.GetPlayer(data.player.ChairId);
        if (!player.IsRobot)
        {
            return;
        }
        // Sends the same AIFire payload prepared in OnEnter; no per-shot state changes.
        Utils.Notify(UIGameMsgType.UINotify_Robot_Shoot, m_fire);
    }
    public override void OnExit()
    {
        m_fire.Clear();
        m_data = null;
    }
}

/// <summary>
/// 发射后停顿一下
/// </summary>
public class AIActionFirePuase : AIAction
{
    public override void OnEnter(InputData data)
    {
        base.OnEnter(data);
        data.totleTime = Random.Range(AIDefine.ACTION_TIME_FIREPUASE[0], AIDefine.ACTION_TIME_FIREPUASE[1]);
        data.currentTime = 0f;

    }
    public override ActionState Excute(InputData data)
    {
        // Counts up until totleTime; the frame that reaches it still returns RUNNING, and success
        // comes on the next call.
        if (data.currentTime < data.totleTime)
        {
            data.currentTime += Time.deltaTime;
            return ActionState.RUNNING;
        }
        // Clears the shared timers so the next child does not inherit them.
        data.totleTime = 0;
        data.currentTime = 0;
        return ActionState.SUCCESS;
    }
    public override void OnExit()
    {
        base.OnExit();
    }
}

/// <summary>
/// 发射方式随机选择器
/// </summary>
public class AIActionFireRandom : AIAction
{
    private float m_fireDelay;
    private List<AIAction> m_childs;
    private AIAction m_curAction;

    public AIActionFireRandom()
    {
        m_childs = new List<AIAction>() { new AIActionFireALookAt(), new AIActionFireFixedAngle(), new AIActionFirePuase() };
    }

    public override void OnEnter(InputData data)
    {
        RandomSelector(data);
    }

    protected override void RandomSelector(InputData data)
    {
        // Reseeds Unity's global random generator with one of 100 seeds (0, 100, …, 9900), which
        // affects every later Random call in the game.
        int seed = Random.Range(0, 100) * 100;
        Random.InitState(seed);
        m_fireDelay = Random.Range(AIDefine.ACTION_TIME_FIREDELAY[0], AIDefine.ACTION_TIME_FIREDELAY[1]);
        // Uses the integer overload, giving 0–149. Values from 101 to 149 select the pause.
        // Otherwise a value above ACTION_RATE_FIREANGLE selects look-at, and the rest select fixed
        // angle; for example 120 gives a pause.
        float random = Random.Range(0, 100 + 50);
        if (random > 100)
        {
            m_curAction = m_childs[2];
        }
        else
        if (random > AIDefine.ACTION_RATE_FIREANGLE)
        {
            m_curAction = m_childs[0];
        }
        else
        {
            m_curAction = m_childs[1];
        }
        // The chosen child is entered at once so its timers are set before the first Excute.
        m_curAction.OnEnter(data);
    }
    public override ActionState Excute(InputData data)
    {
        if (m_curAction == null)
        {
            return ActionState.FAILURE;
        }
        var result = m_curAction.Excute(data);
        // On success the child is exited and a new one is chosen at once. RUNNING is returned, so
        // this selector never reports success itself; it returns FAILURE only if no child was set.
        if (result == ActionState.SUCCESS)
        {
            m_curAction.OnExit();
            OnEnter(data);
            result = ActionState.RUNNING;
        }
        return result;
    }
}
