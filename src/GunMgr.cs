/*
 * Tracks the cannon rate (gun multiplier) for each player in the current room and the
 * energy-cannon timers for four seats. InitGunMgr must run before any rate method, because it
 * loads the room template and sets the minimum and maximum rates that every other method clamps
 * against. The rate methods take their step size from GetCurrentRoomChangeStep, write the player's
 * CurGunRate and then announce the change through GameMgr with the player's chair id. OnGetEnergy
 * adds time to a seat's energy timer, Update counts all four timers down each frame, and
 * OnSomeOneQuit clears a seat's timer. Bullet ids are handed out by rotating a fixed queue of 127
 * ids.
 */
using FrameWork;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 炮管模块
/// </summary>
public class GunMgr : MonoSingletonDes<GunMgr>
{
    //当前房间模板信息
    RoomTemplate m_curRoom;

    /// <summary>
    /// Holds the ids 0 to 126. GetBulletId rotates them in place, so the queue keeps its size.
    /// </summary>
    Queue<int> m_bulletIdPool;

    /// <summary>
    /// Rate bounds for the current room. InitGunMgr sets them, and the MinGunValue and MaxGunValue
    /// setters can overwrite them.
    /// </summary>
    int m_curMaxGunVal, m_curMinGunVal;

    //存储4个炮台的能量炮剩余时间
    float[] energyGuns = new float[4];

    int m_defaultType = 6001;

    /// <summary>
    /// When true, PlussGunRate and ReduceGunRate skip the SETFIREPANEL popup check and change the
    /// rate directly.
    /// </summary>
    public bool isReadUpFire;

    /// <summary>
    /// Money threshold for the popup check. It is read only in room 1050 and stays 0 in other
    /// rooms, so the check cannot pass there for a non-negative balance.
    /// </summary>
    ulong m_minMoney;

    /// <summary>
    /// 当前房间最低炮台倍率
    /// </summary>
    public int MinGunValue
    {
        get
        {
            return m_curMinGunVal;
        }
        set
        {
            m_curMinGunVal = value;
        }
    }

    /// <summary>
    /// 当前房间最大炮台倍率
    /// </summary>
    public int MaxGunValue
    {
        get { return m_curMaxGunVal; }
        set
        {
            m_curMaxGunVal = value;
        }
    }

    void Awake()
    {
        // Clears a seat's energy timer when its player quits.
        Utils.Register(UIGameMsgType.UINotify_Player_Quit, this, OnSomeOneQuit);

        if (Singleton<GameMgr>.Instance().RoomId == 1050)
        {
            RoomTemplate tempRoom = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[Singleton<GameMgr>.Instance().RoomId];
            // The threshold comes from this room's Limit entry and is parsed with
            // Utils.TryParseUlong.
            m_minMoney = Utils.TryParseUlong(tempRoom.Limit["1004"]);
        }
    }

    /// <summary>
    /// 初始化子弹ID
    /// </summary>
    public void InitGunMgr()
    {
        // Rebuilds the id pool on every init, so ids restart at 0 for each room.
        InitBulletIdPool();
        // If the room table has no entry, the missing id is only logged and m_curRoom stays null.
        TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic.CheckAndGet(Singleton<GameMgr>.Instance().RoomId, out m_curRoom);
        if (m_curRoom == null)
        {
            NGUIDebug.Log("room表中没有" + Singleton<GameMgr>.Instance().RoomId);
        }

        BattleTableTemplate tableTemp;

        if (Singleton<GameMgr>.Instance().RoomId == 1070)// 核战争
        {
            // The nuclear-war bounds come from the battle table row chosen by this table's
            // NuclearPaoType, not from the room template.
            tableTemp = TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>.Dic[Singleton<NuclearWarMgr>.Instance().m_dicTabAngType[Singleton<GameMgr>.Instance().TableId].NuclearPaoType];
            m_curMinGunVal = tableTemp.MinPao;
            m_curMaxGunVal = tableTemp.MaxPao;
        }
        else if (Singleton<GameMgr>.Instance().RoomId == 1100)// 摇钱树
        {
            // The cash-cow room takes its bounds from CashCowMgr.
            m_curMinGunVal = Singleton<CashCowMgr>.Instance().MinGunValue;
            m_curMaxGunVal = Singleton<CashCowMgr>.Instance().MaxGunValue;
        }
        else
        {
            // Every other room takes its bounds from its room template.
            m_curMinGunVal = m_curRoom.MinGunValue;
            m_curMaxGunVal = m_curRoom.MaxGunValue;
        }
    }

    //初始化子弹ID池
    void InitBulletIdPool()
    {
        m_bulletIdPool = new Queue<int>();
        for (int i = 0; i < 127; i++)
        {
            m_bulletIdPool.Enqueue(i);
        }
    }


    /// <summary>
    /// 获取子弹ID，用于射击
    /// </summary>
    /// <returns></returns>
    public int GetBulletId()
    {
        // Rebuilds the pool if it is empty before a dequeue.
        if (m_bulletIdPool.Count <= 0)
        {
            Debuger.Log("m_bulletIdPool has been clear");
            InitBulletIdPool();
        }
        // The id is moved to the back instead of removed, so ids come out in the cycle 0, 1, …,
        // 126, 0, and an id can be reused while a bullet that holds it is still alive.
        int id = m_bulletIdPool.Dequeue();
        m_bulletIdPool.Enqueue(id);
        return id;
    }

    /// <summary>
    /// 回收子弹ID
    /// </summary>
    /// <param name="id"></param>
    public void RecycleId(int id)
    {
        // An id handed out by GetBulletId is still in the queue, so recycling it does nothing and
        // no id ever appears twice.
        if (m_bulletIdPool.Contains(id)) return;
        m_bulletIdPool.Enqueue(id);
    }

    /// <summary>
    /// 随机设置炮台
    /// </summary>
    /// <param name="player"></param>
    public void SetRobotRate(Player player)
    {
        if (player == null || !player.IsRobot) return;

        // A room with no positive step always puts robots at the minimum rate.
        if (m_curRoom.ChangeStep <= 0)
        {
            player.CurGunRate = m_curMinGunVal;
        }
        else if (Singleton<GameMgr>.Instance().RoomKindId != GameType.Free_Room && Singleton<GameMgr>.Instance().RoomKindId != GameType.Prize_Room)
        {
            // Counts the steps from the minimum to the default rate. Example: min 100, default
            // 1000, step 100 gives maxValue 9, and the integer Random.Range(0, 9) picks 0 to 8, so
            // the rate is 100 to 900.
            int maxValue = (m_curRoom.DefaultGunValue - m_curMinGunVal) / m_curRoom.ChangeStep;
            int randomIndex = UnityEngine.Random.Range(0, maxValue);
            if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Regular_Room && m_curRoom.Limit.ContainsKey("1002"))
            {
                // In regular rooms whose Limit has the "1002" key, the range becomes 0 to 9, so
                // the default 1000 can also be picked.
                randomIndex = UnityEngine.Random.Range(0, maxValue + 1);
            }
            int g = m_curMinGunVal + randomIndex * m_curRoom.ChangeStep;
            player.CurGunRate = g;
        }
        else
        {
            // Free and prize rooms always start robots at the default rate.
            player.CurGunRate = m_curRoom.DefaultGunValue;
        }

        // Every robot branch ends with a gun-type notification for the robot's chair.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_GunType, player.ChairId);
    }

    /// <summary>
    /// 设置默认倍率
    /// </summary>
    /// <param name="player"></param>
    public void SetDefaultGun(Player player, bool isReconnet)
    {
        // Robots go through the random rate logic instead.
        if (player.IsRobot)
        {
            SetRobotRate(player);
            return;
        }

        // A human keeps the rate they had only on a reconnect where it is still within the room's
        // bounds. A first join, or an out-of-range rate, gets the room default.
        if (player.CurGunRate > m_curMaxGunVal || player.CurGunRate < m_curMinGunVal || !isReconnet)
        {
            player.CurGunRate = m_curRoom.DefaultGunValue;
        }

        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_GunType, player.ChairId);
    }

    /// <summary>
    /// 更换炮台
    /// </summary>
    /// <param name="player"></param>
    /// <param name="rate"></param>
    public void ChangeGun(Player player, int rate)
    {
        // Only the lower bound is enforced. A rate above the maximum is stored as given.
        if (rate < m_curMinGunVal)
        {
            player.CurGunRate = m_curMinGunVal;
        }
        else
        {
            player.CurGunRate = rate;
        }
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UInotify_Change_GunRate, player.ChairId);
    }

    /// <summary>
    /// 增加炮管倍率
    /// </summary>
    /// <param name="p"></param>
    public void PlussGunRate(Player p)
    {
        // A step of 0 means the rate cannot change, so the method returns without notifying.
        int val = GetCurrentRoomChangeStep(p.CurGunRate, true);
        if (val == 0) return;

        // Cycles upward. Example: min 100, max 1000, step 100: 850 goes to 950, 950 snaps to 1000
        // because it is within one step of the max, and 1000 wraps to 100.
        if (p.CurGunRate < m_curMaxGunVal - val)
        {
            // If the step would reach 100000 or more while the player's money is below m_minMoney,
            // the popup opens instead. LoadUIBarrel gets true for an increase, and the return
            // skips the notification.
            if (!isReadUpFire && p.Money < m_minMoney && p.CurGunRate + val >= 100000)
            {
                GameObject obj = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SETFIREPANEL);
                obj.GetComponent<PlussRatePop>().LoadUIBarrel(p, true);
                return;
            }

            p.CurGunRate += val;
        }
        else if (p.CurGunRate >= m_curMaxGunVal)
        {
            // At or above the maximum, the rate wraps around to the minimum.
            p.CurGunRate = m_curMinGunVal;
        }
        else
        {
            // The same popup check applies before snapping up to the maximum.
            if (!isReadUpFire && p.Money < m_minMoney && p.CurGunRate + val >= 100000)
            {
                GameObject obj = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SETFIREPANEL);
                obj.GetComponent<PlussRatePop>().LoadUIBarrel(p, true);
                return;
            }

            p.CurGunRate = m_curMaxGunVal;
        }

        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UInotify_Change_GunRate, p.ChairId);
    }

    /// <summary>
    /// 减少炮管倍率
    /// </summary>
    /// <param name="p"></param>
    public void ReduceGunRate(Player p)
    {
        int val = GetCurrentRoomChangeStep(p.CurGunRate, false);
        if (val == 0) return;

        // Mirrors PlussGunRate. Above min plus step the rate drops by one step, at or below the
        // minimum it wraps to the maximum, and in between it snaps to the minimum.
        if (p.CurGunRate > m_curMinGunVal + val)
        {
            p.CurGunRate -= val;
        }
        else if (p.CurGunRate <= m_curMinGunVal)
        {
            // Wrapping down to a maximum of 100000 or more can trigger the popup, with false
            // marking a decrease.
            if (!isReadUpFire && p.Money < m_minMoney && m_curMaxGunVal >= 100000)
            {
                GameObject obj = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SETFIREPANEL);
                obj.GetComponent<PlussRatePop>().LoadUIBarrel(p, false);
                return;
            }

            p.CurGunRate = m_curMaxGunVal;
        }
        else
        {
            p.CurGunRate = m_curMinGunVal;
        }

        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UInotify_Change_GunRate, p.ChairId);
    }

    /// <summary>
    /// 获取当前房间炮台倍率的调整步长
    /// </summary>
    /// <param name="currentRate"></param>
    /// <param name="isPluss"></param>
    /// <returns></returns>
    public int GetCurrentRoomChangeStep(int currentRate, bool isPluss)
    {
        // Rooms 1060 and 1070 use fixed tiers, chosen by m_curRoom.TemplateId. Example: raising
        // from 120000 adds 10000 and raising from 5000 adds 1000. At exactly 10000, raising uses
        // ChangeStep but lowering subtracts 1000, so 10000 goes down to 9000.
        if (m_curRoom.TemplateId == 1060 || m_curRoom.TemplateId == 1070)
        {
            // 增加
            if (isPluss)
            {
                // 如果当前倍率大于等于10万，则增加10000
                if (currentRate >= 100000)
                {
                    return 10000;
                }
                else if (currentRate < 10000)
                {
                    // 如果当前倍率小于10000，则增加1000
                    return 1000;
                }
                else return m_curRoom.ChangeStep;
            }
            else // 减少
            {
                if (currentRate >= 100000)
                {
                    return 10000;
                }
                // 如果当前倍率大于10000，则减少调整倍率
                else if (currentRate > 10000)
                {
                    return m_curRoom.ChangeStep;
                }
                else
                {
                    // 如果当前倍率小于等于10000，则减少1000
                    return 1000;
                }
            }
        }
        else if (m_curRoom.TemplateId == 1050)
        {
            // Room 1050 uses ChangeStep1 above MidGunValue. At MidGunValue itself, only an
            // increase uses ChangeStep1. Example: with mid 1000, raising from 1000 uses
            // ChangeStep1 and lowering from 1000 uses ChangeStep.
            if (currentRate > m_curRoom.MidGunValue || (currentRate == m_curRoom.MidGunValue && isPluss))
            {
                return m_curRoom.ChangeStep1;
            }
            else
            {
                return m_curRoom.ChangeStep;
            }
        }

        return m_curRoom.ChangeStep;
    }

    /// <summary>
    /// 自动降低炮台
    /// </summary>
    /// <param name="type"></param>
    /// <param name="p"></param>
    /// <returns></returns>
    public int AutoReduceGun(GameType type, Player p = null)
    {
        // With no player given, the method works on the local player.
        if (p == null)
        {
            p = Singleton<GameMgr>.Instance().Self;
        }

        int target;
        // The amount the rate must fit under depends on the room type: chips, nuclear energy or
        // money, cast to int.
        if (type == GameType.Free_Room || type == GameType.Prize_Room)
        {
            target = p.Chips;
        }
        else if (type == GameType.Nuclear_War)
        {
            target = (int)p.NuclearEnergy;
        }
        else
        {
            target = (int)p.Money;
        }

        // If the balance is at or below the minimum, it is returned as is, and the rate is left
        // unchanged with no notification.
        if (target <= m_curMinGunVal)
        {
            return target;
        }

        // The step is computed once from the starting rate and is not recomputed as the rate
        // falls.
        int originVal = GetCurrentRoomChangeStep(p.CurGunRate, false);
        // Lowers the rate by steps until it is at or below target. Example: min 100, step 100,
        // rate 1000, target 350 gives 900, …, 400, 300 and stops at 300. A step of 0 or less, or a
        // target below min plus step, jumps straight to the minimum.
        while (target < p.CurGunRate)
        {
            if (originVal <= 0 || target < m_curMinGunVal + originVal)
            {
                p.CurGunRate = m_curMinGunVal;
                break;
            }

            p.CurGunRate -= originVal;
        }

        // Notifies even when the loop never ran and the rate is unchanged.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UInotify_Change_GunRate, p.ChairId);

        return p.CurGunRate;
    }

    void Update()
    {
        for (int i = 0; i < 4; i++)
        {
            // Timers are in seconds and count down by frame time. A timer at 0 is idle.
            if (energyGuns[i] > 0f)
            {
                energyGuns[i] -= Time.deltaTime;

                if (energyGuns[i] <= 0f)
                {
                    // Clamps to exactly 0 so that OnGetEnergy sees the seat as idle, then stops
                    // the effect and closes the skill UI.
                    energyGuns[i] = 0f;
                    EffectMngr.Instance().StopEnergyEffect(i);
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Close_Energy_Skill, i);
                }
            }
        }
    }

    //吃到炸弹
    public void OnGetEnergy(int chairId)
    {
        // Only seats 0 to 3 exist in energyGuns.
        if (chairId < 0 || chairId > 3)
        {
            return;
        }

        UIPlayer uiPlayer = Singleton<GameMgr>.Instance().UIPlayerList[chairId];
        if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
        {
            // The skill UI and effect start only when the seat was idle. Another pickup while
            // active extends the timer by 20 seconds.
            if (energyGuns[chairId] == 0f)
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_Energy_Skill, chairId);
                EffectMngr.Instance().CreateEnergyEffect(chairId);
            }

            energyGuns[chairId] += 20f;
        }
    }
    
    //有玩家离线
    public void OnSomeOneQuit(object obj)
    {
        // Expects a boxed int chair id. Any other payload type makes the cast throw.
        int chairId = (int)obj;
        if (chairId < 0 || chairId > 3)
        {
            return;
        }

        // Zeroes the timer so Update skips the seat. The close-skill notification is not sent
        // here.
        if (energyGuns[chairId] > 0f)
        {
            energyGuns[chairId] = 0f;
            EffectMngr.Instance().StopEnergyEffect(chairId);
        }
    }
}
