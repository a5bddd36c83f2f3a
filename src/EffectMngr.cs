/*
 * Drives most of the game's transient visuals from pooled prefabs: coin showers and score labels
 * when a fish dies, queued reward banners per seat, items flying to a player's cannon, bomb,
 * cannon-change and dragon effects, and camera or background shakes. Nearly every effect is
 * spawned from a named PoolManager pool, placed in scene or UI space through
 * SceneToUiPos/UiToScenePos, and given a lifetime through ParticleLayer.OnSpawn, RemoveFromList or
 * a delay coroutine. Per-seat state lives in the reward queues, the luck pearl and energy arrays,
 * and singleObjList for one-per-type bomb effects. Awake must run first to cache GameMgr and
 * subscribe to the quit and boss notifications. Start caches the camera used for shaking.
 * DestroyALLEffect stops every coroutine and empties the queues and the five effect pools.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using System;
using SimpleJson;

public class EffectMngr : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance(). Only the first EffectMngr whose Awake runs sets it; later
    /// instances leave it pointing at the first.
    /// </summary>
    private static EffectMngr G_particle_Manager = null;

    /// <summary>
    /// Filled from Camera.main in Start and moved by ShakeCamera and _shakeEnd, so shakes must not
    /// be triggered before Start has run.
    /// </summary>
    private Camera cameraScene;  //摄像机

    private GameMgr _gameMgr;

    public bool isInLargePowerFishAwardAnimation;

    public List<Item> itemsInLargePowerFishAwardAnimation = new List<Item>();

    //基础特效与炸弹特效
    EN_PREFAB_TYPE[] liLianChangEffectObjs =
    {
        EN_PREFAB_TYPE.LINE,                       //连线
        EN_PREFAB_TYPE.LLC_LOCALBOMB,              //局部
        EN_PREFAB_TYPE.LILIANCHANG_EXPLOSION,      //全屏火焰球
        EN_PREFAB_TYPE.ICE,                        //冰冻
        EN_PREFAB_TYPE.SNOW,                       //雪花
        EN_PREFAB_TYPE.BOSSFISH_DIE_S,             //boss死亡S
        EN_PREFAB_TYPE.BOSSFISH_DIE_B              //boss死亡B
    };

    //单例对象池
    Dictionary<int, Transform> singleObjList = new Dictionary<int, Transform>();
    /// <summary>
    /// One pending reward banner for a seat. CreateJiangLiOnPlayr queues it in playerRoundDic, and
    /// JiangLiOnplayerDelay shows and dequeues it.
    /// </summary>
    public struct RoundOnPlayStruct
    {
        public int score;
        public FrameWork.FishType fishsTpye;
    }

    //玩家奖励队列
    Dictionary<int, Queue<RoundOnPlayStruct>> playerRoundDic = new Dictionary<int, Queue<RoundOnPlayStruct>>();

    //清空玩家奖励队列
    private static Action<int, Queue<RoundOnPlayStruct>> playerRoundAct1 = (int s, Queue<RoundOnPlayStruct> o) =>
    {
        // Empties one seat's queue. Utils.ForEach applies it to each dictionary entry and the key
        // argument is ignored.
        o.Clear();
    };
    /// <summary>
    /// Same clearing action; DestroyALLEffect passes this one to Utils.ForEach.
    /// </summary>
    private static Action<int, Queue<RoundOnPlayStruct>> playerRoundAct2 = (int s, Queue<RoundOnPlayStruct> o) =>
    {
        o.Clear();
    };

    /// <summary>
    /// Caches GameMgr and clears the reward queues. It routes quit-room, boss-killed and
    /// boss-escape notifications to DestroyALLEffect, and single-player quits to OnSomeOneQuit,
    /// before claiming the static instance.
    /// </summary>
    void Awake()
    {
        _gameMgr = Singleton<GameMgr>.Instance();
        Utils.ForEach(playerRoundDic, playerRoundAct1);
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, DestroyALLEffect);
        Utils.Register(UIGameMsgType.UINotify_Boss_Been_Killed, this, DestroyALLEffect);
        Utils.Register(UIGameMsgType.UINotify_Boss_Escape, this, DestroyALLEffect);
        Utils.Register(UIGameMsgType.UINotify_Player_Quit, this, OnSomeOneQuit);
        // A later instance still registers its handlers above but does not replace the global one.
        if (null == G_particle_Manager)
        {
            G_particle_Manager = this;
        }
    }

    void Start()
    {
        // Read once here; the shake methods use this cached camera, while the coordinate
        // conversions read Camera.main directly.
        cameraScene = Camera.main;
    }

    //获取单例对象
    public static EffectMngr Instance()
    {
        return G_particle_Manager;
    }

    public int LastFullScreenBombCount { get; set; }

    /// <summary>
    /// Maps the last full-screen bomb count to a rate: 0→0, 5→0.03, 10→0.05, 50→0.07. Any other
    /// count, such as 7 or 20, falls into the default case and gives 0.
    /// </summary>
    public float LastFullScreenBombRate
    {
        get
        {
            switch (this.LastFullScreenBombCount)
            {
                case 0:
                    return 0f;

                case 5:
                    return 0.03f;

                case 10:
                    return 0.05f;

                case 50:
                    return 0.07f;

                default:
                    return 0f;
            }
        }
    }

    /// <summary>
    /// Despawns the luck pearl effect of seats 0 to 3, the four slots of m_luckPearlEffects.
    /// </summary>
    public void OnDisconnected()
    {
        //处理所有玩家好运珍珠特效
        for (int i = 0; i < 4; i++)
        {
            StopLuckPearlEffect(i);
        }
    }

    /// <summary>
    /// Handler for UINotify_Player_Quit. It is ignored while this object is inactive in the
    /// hierarchy or when the payload is null.
    /// </summary>
    public void OnSomeOneQuit(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        if (null == obj)
        {
            return;
        }
        // Unboxing: the payload must be a boxed int chair id, otherwise the cast throws
        // InvalidCastException. StopLuckPearlEffect itself ignores ids outside 0 to 3.
        int chairId = (int)obj;

        //处理退出玩家好运珍珠特效
        StopLuckPearlEffect(chairId);
    }

    /// <summary>
    /// Despawns into CoinPool even when the coin is not tracked, then drops it from curCoinPool so
    /// the 150-coin cap in ShowGoldCoin counts only live coins.
    /// </summary>
    public void RemoveCoin(FlyObj flyObj)
    {
        PoolManager.Pools["CoinPool"].Despawn(flyObj.transform);
        if (this.curCoinPool.Contains(flyObj))
        {
            this.curCoinPool.Remove(flyObj);
        }
    }

    /// <summary>
    /// Coins spawned by ShowGoldCoin that are still tracked; ShowGoldCoin evicts random entries
    /// from it once it holds 150.
    /// </summary>
    List<FlyObj> curCoinPool = new List<FlyObj>();
    /// <summary>
    /// Flies goldNum coins from pos to the seat's battery. The target is converted from UI to scene
    /// space, then shakes are chosen, the count is reduced, and one coin is spawned per index i,
    /// which the coin uses for its own staggering.
    /// </summary>
    public void ShowGoldCoin(int goldNum, Vector3 pos, int playerID, int fT = -1)
    {
        // playerID must be a key of UIPlayerList; the dictionary indexer throws
        // KeyNotFoundException otherwise.
        Vector3 vector = this.UiToScenePos(this._gameMgr.UIPlayerList[playerID].PosBattrey);
        // Pulls the target 20% toward x = 0 and flattens z. For example, x = 5 becomes 4.
        vector = new Vector3(vector.x * 0.8f, vector.y, 0f);
        // Shake tiers use the count before any reduction: 15 to 30 shakes the background, 50 or
        // more shakes the camera, and 31 to 49 or below 15 does not shake.
        if (goldNum >= 15 && goldNum < 31)
        {
            this.ShakeBg(0.3f, 0.5f);
        }
        if (goldNum >= 50)
        {
            this.ShakeCamera(0.3f, 0.5f);
        }
        if (FrameWork.Define.IS_LOW_MECHINE)
        {
            // Integer division: 10 coins become 3, and 2 coins become 0, so nothing is spawned.
            goldNum = goldNum / 3;
        }
        int isSliverCoin = 0;
        // In room 1100 a count above 9 becomes silver coins, ceil(n/5) capped at 10. For example,
        // 12 → ceil(2.4) = 3, and 60 → 12 → 10. Counts of 9 or less stay gold. The cash sound
        // plays once per call, not once per coin.
        if (Singleton<GameMgr>.Instance().RoomId == 1100)
        {
            if (goldNum > 9)
            {
                int tempGoldNum = (int)System.Math.Ceiling((goldNum / 5f));
                goldNum = System.Math.Min(tempGoldNum, 10);
                isSliverCoin = 1;
            }

            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.CASH_MUSIC_SLIVERCOIN, false);
        }
        for (int i = 0; i < goldNum; i++)
        {
            // Keeps roughly 150 coins alive by despawning a random tracked coin before each new
            // spawn. A null entry at the chosen index is left in place and nothing is freed for
            // that coin.
            if (this.curCoinPool.Count >= 150)
            {
                int index = UnityEngine.Random.Range(0, this.curCoinPool.Count);
                if (this.curCoinPool[index] != null)
                {
                    RemoveCoin(this.curCoinPool[index]);
                }
            }

            FlyObj obj;
            if (Singleton<GameMgr>.Instance().RoomId == 1100)
            {
                EN_PREFAB_TYPE gold_prefType = (isSliverCoin == 1) ? EN_PREFAB_TYPE.CASHCOIN_SILVER : EN_PREFAB_TYPE.CASHCOIN_GOLD;
                obj = PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(gold_prefType)).GetComponent<FlyObj>();
                // Silver coins are spread wider and rise upward, while gold coins step slightly
                // downward. These factors scale with the coin count when the start point is
                // computed below.
                float shiftX = isSliverCoin == 1 ? 0.8f : 0.5f;
                float shiftY = isSliverCoin == 1 ? 0.08f : -0.07f;

                bool isDragonMode = false;

                int tableID = this._gameMgr.UIPlayerList[playerID].inTableID;
                // Flips the coin 180° for seats on the far side of the table: table id 0 or 1 when
                // the view is rotated, or table id 2 or 3 when it is not.
                if (((this._gameMgr.IsRotated && tableID < 2) || (!this._gameMgr.IsRotated && tableID > 1)))
                {
                    isDragonMode = true;
                }
                obj.transform.eulerAngles = new Vector3(0, 0, (isDragonMode == true ? 180 : 0));

                // Start point is offset by shiftX*n/2 to the left and shiftY*n vertically. For n =
                // 4 silver this gives x−1.6, y+0.32; for n = 4 gold it gives x−1.0, y−0.28.
                Vector3 waitForStart = new Vector3(pos.x - shiftX * (float)goldNum * 0.5f, pos.y + shiftY * (float)goldNum, 0);
                // The final flag is true when fewer than 5 coins fly or the count is a multiple of
                // 5; FlyObj decides how it is used.
                obj.CashCoinWaitFlyTo(isSliverCoin, waitForStart, i, vector, fT, (goldNum < 5 || (goldNum % 5 == 0)));
            }
            else
            {
                obj = PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.COINGOLD)).GetComponent<FlyObj>();
                obj.WaitFlyTo(goldNum, pos, i, vector, fT, (goldNum < 5 || (goldNum % 5 == 0)));
            }
            // Every spawned coin is tracked so the cap above can evict it.
            this.curCoinPool.Add(obj);
        }
    }

    /// <summary>
    /// Room 1100 spawns the cash score label, which is told the chair. Other rooms spawn the plain
    /// label, which gets the critical flag. Both come from CoinPool.
    /// </summary>
    public void ShowScore(Vector3 pos, int mScore, int chairID, bool isCtritical = false)
    {
        if (Singleton<GameMgr>.Instance().RoomId == 1100)
        {
            PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.CASHSCORE)).GetComponent<ScoreObj>().CashScoreAnimation(pos, mScore, chairID);
            return;
        }

        PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.SCORE)).GetComponent<ScoreObj>().ScoreAnimation(isCtritical, pos, mScore);
    }

    /// <summary>
    /// Derives the coin count from the fish template's FishExpMin and optionally shows the money
    /// label first. The fish type must exist in the template dictionary, since it is read with the
    /// indexer.
    /// </summary>
    public void ShowCoinScore(FishType fishTy, Vector3 position, int playID, int money, bool isCritical = false, bool bShowScore = true)
    {
        int coinNum = 0;

        var temp = FrameWork.TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)fishTy];
        int basicExp = temp.FishExpMin;    //经验值,金币值
        if (money > 0)
        {
            // The label appears only for money > 0 and only for the local player's seat, a
            // critical hit or room 1100, and only if bShowScore is set.
            bool checkPlayer = this._gameMgr.CheckUserPlayerChairId(playID) || isCritical
                || Singleton<GameMgr>.Instance().RoomId == 1100;
            if (checkPlayer && bShowScore)
            {
                ShowScore(position, money, playID, isCritical);
            }
        }
        if (Singleton<GameMgr>.Instance().RoomId == 1100)
        {
            // Room 1100 uses FishExpMin as the coin count directly; ShowGoldCoin then turns counts
            // above 9 into silver.
            coinNum = basicExp;
        }
        else
        {
            // Tier table from FishExpMin to coins. For example, 7 gives 5 coins and 150 gives 40.
            // A value of 0 or below matches no tier, leaves 0 coins, and ShowGoldCoin spawns
            // nothing.
            if (basicExp < 3 && basicExp > 0)
            {
                coinNum = 2;
            }
            else if (basicExp < 6 && basicExp >= 3)
            {
                coinNum = 3;
            }
            else if (basicExp < 10 && basicExp >= 6)
            {
                coinNum = 5;
            }
            else if (basicExp < (20) && basicExp >= (10))
            {
                coinNum = 8;
            }
            else if (basicExp < (30) && basicExp >= (20))
            {
                coinNum = 12;
            }
            else if (basicExp < (41) && basicExp >= (30))
            {
                coinNum = 20;
            }
            else if (basicExp < (101) && basicExp >= (41))
            {
                coinNum = 25;
            }
            else if (basicExp < (200) && basicExp >= (101))
            {
                coinNum = 40;
            }
            else if (basicExp >= 200)
            {
                coinNum = 60;
            }

            // Outside room 1100 the dragon boss always gets 12 coins, whatever its tier.
            if (fishTy == FishType.Fish_Boss_Dragon)
            {
                coinNum = 12;
            }
        }

        // The fish type travels to each coin as fT.
        ShowGoldCoin(coinNum, position, playID, (int)fishTy);
    }

    /// <summary>
    /// 创建Boss快要逃走时的特效
    /// </summary>
    /// <param name="bossEffect"></param>
    /// <param name="position"></param>
    public Transform CreateBossEffect(EN_PREFAB_TYPE bossEffect, Vector3 position, Transform par = null)
    {
        Transform goBossFrame = PoolManager.Pools["BossEffectPools"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(bossEffect));
        if (null != par)
        {
            goBossFrame.parent = par;
        }
        goBossFrame.localScale = Vector3.one;
        goBossFrame.localPosition = position;

        return goBossFrame;
    }

    /// <summary>
    /// Creates the player-position marker UI under tf and zeroes its local position and rotation,
    /// with unit scale, so it sits on tf's origin.
    /// </summary>
    public void ShowPlayerPositon(Transform tf)
    {
        int chairId = this._gameMgr.Self.ChairId;
        GameObject playerPos = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISHOWPLAYERPOSITION);
        playerPos.transform.parent = tf;
        playerPos.transform.localPosition = Vector3.zero;
        playerPos.transform.localEulerAngles = Vector3.zero;
        playerPos.transform.localScale = Vector3.one;

        playerPos.GetComponent<UIShowPlayerPosition>().Init(Vector2.zero);
    }

    /// <summary>
    /// UILABEL instances get the money text, are moved under the UI root and placed at the UI point
    /// matching the scene position. Other prefabs stay in scene space at pos. Pool name and
    /// lifetime are then handed to ParticleLayer.
    /// </summary>
    public Transform CreateCoinPoolEffect(EN_PREFAB_TYPE Num, Vector3 pos, float lastTime, int money)
    {
        Transform transform = PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(Num));
        if (Num == EN_PREFAB_TYPE.UILABEL)
        {
            transform.GetComponent<UILabel>().text = money.ToString();
            transform.parent = UIMgr.UIRoot;
            transform.localScale = Vector3.one;
            transform.position = SceneToUiPos(pos);
        }
        else
        {
            transform.position = pos;
        }
        transform.GetComponent<ParticleLayer>().OnSpawn("CoinPool", lastTime);
        return transform;
    }

    /// <summary>
    /// Queues a banner for a seat and starts the display coroutine only when this enqueue makes the
    /// queue length 1. While a banner shows, the coroutine keeps it at the head, so later calls
    /// just wait in line.
    /// </summary>
    public void CreateJiangLiOnPlayr(int playerId, int _num, FrameWork.FishType fType)
    {
        if (!this.playerRoundDic.ContainsKey(playerId))
        {
            // The queue is created before the template check, so a rejected fish type still leaves
            // an empty queue for the seat.
            this.playerRoundDic[playerId] = new Queue<RoundOnPlayStruct>();
        }

        if (!FrameWork.TemplateMgr<FishTemplateMgr, FishTemplate>.Dic.CheckID((int)fType))
        {
            return;
        }
        var temp = new RoundOnPlayStruct();
        temp.fishsTpye = fType;
        temp.score = _num;
        this.playerRoundDic[playerId].Enqueue(temp);
        if (this.playerRoundDic[playerId].Count == 1)
        {
            base.StartCoroutine(this.JiangLiOnplayerDelay(playerId, _num));
        }
    }

    /// <summary>
    /// Adds a pillar item on the seat's UI when the player list exists, holds the seat, and that
    /// player's object is active.
    /// </summary>
    public void CreatePillarOnPlayr(int playerId, int fishBet, int score)
    {
        if (null == this._gameMgr.UIPlayerList || !this._gameMgr.UIPlayerList.ContainsKey(playerId))
        {
            return;
        }
        UIPlayer uiPlayer = this._gameMgr.UIPlayerList[playerId];
        if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
        {
            uiPlayer.m_pillCtr.addPillarItem(fishBet, score);
        }
    }

    /// <summary>
    /// One luck pearl effect per seat 0 to 3. A non-null slot means an effect is showing: Create
    /// skips occupied slots, and Stop despawns the effect and clears the slot.
    /// </summary>
    private Transform[] m_luckPearlEffects = new Transform[4];

    public void CreateLuckPearlEffect(int playerId)
    {
        // Ids outside 0 to 3 or an occupied slot do nothing, so repeated calls do not stack
        // effects.
        if ((playerId >= 0 && playerId <= 3) && m_luckPearlEffects[playerId] == null)
        {
            UIPlayer uiPlayer = this._gameMgr.UIPlayerList[playerId];
            if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
            {
                Transform bagArea = PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.EFFECTLUCKPEARL));
                bagArea.transform.parent = UIMgr.UIRoot;
                {
                    // Moves PosEffect.y 0.1 further from zero in its own sign direction: y = −2
                    // gives −2.1 and y = 1.5 gives 1.6.
                    float offsetY = uiPlayer.PosEffect.y + uiPlayer.PosEffect.y / Mathf.Abs(uiPlayer.PosEffect.y) * 0.1f;
                    bagArea.position = new Vector3(uiPlayer.PosBattrey.x, offsetY, uiPlayer.PosEffect.z);
                }
                ((EffectLuckPearl)bagArea.gameObject.GetComponent<EffectLuckPearl>()).RoundOnPlayer();

                // Recording the transform lets StopLuckPearlEffect despawn exactly this instance
                // later.
                m_luckPearlEffects[playerId] = bagArea;
            }
        }
    }

    public void StopLuckPearlEffect(int playerId)
    {
        if ((playerId >= 0 && playerId <= 3))
        {
            Transform luckPearlEffect = m_luckPearlEffects[playerId];
            if (luckPearlEffect != null)
            {
                PoolManager.Pools["CoinPool"].Despawn(luckPearlEffect);
                m_luckPearlEffects[playerId] = null;
            }
        }
    }

    /// <summary>
    /// Uses the same prefab as the luck pearl but calls Init instead of RoundOnPlayer. It is placed
    /// at the UI point of a scene position and is not tracked, so StopLuckPearlEffect does not
    /// touch it.
    /// </summary>
    public void CreatePearlOysterDieEffect(Vector3 pos)
    {
        Transform bagArea = PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.EFFECTLUCKPEARL));
        bagArea.parent = UIMgr.UIRoot;
        bagArea.position = SceneToUiPos(pos);
        bagArea.gameObject.GetComponent<EffectLuckPearl>().Init();
    }

    /// <summary>
    /// 大鱼死亡特效
    /// </summary>
    public void OnActiontEnd(int chairId, bool isRobot, List<Item> item)
    {
        // Runs as a coroutine so the robot delay does not block the caller; DestroyALLEffect's
        // StopAllCoroutines cancels it.
        StartCoroutine(DelayOnActiontEnd(chairId, isRobot, item));
    }

    private IEnumerator DelayOnActiontEnd(int chairId, bool isRobot, List<Item> item)
    {
        UIPlayer uiPlayer = this._gameMgr.UIPlayerList[chairId];

        if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
        {
            // Robots wait 5 s before their items fly; others wait zero seconds, which still yields
            // until the next frame. The seat check happens before the wait, not after.
            yield return new WaitForSeconds(isRobot ? 5f : 0f);

            for (int i = 0; i < item.Count; i++)
            {
                // Each item starts from the seat's PosEffect. isInUI is left false, so
                // RoundFlyToPlayer converts that point with SceneToUiPos.
                RoundFlyToPlayer(item[i], chairId, uiPlayer.PosEffect);
            }
        }
    }

    /// <summary>
    /// 处理展示格子功能
    /// </summary>
    public void OnActionStart(int chairId, EN_FISH_DEAD_ACTION aciton)
    {
        // Seats without a player are ignored.
        if (!this._gameMgr.HasPlayer(chairId))
        {
            return;
        }

        // The local seat reacts only to PRECIOUS, opening the precious UI once its action data
        // arrives through the callback. Any action on another seat shows a generic 5 s effect at
        // that seat's PosEffect instead.
        if (this._gameMgr.CheckUserPlayerChairId(chairId))
        {
            if (aciton == EN_FISH_DEAD_ACTION.PRECIOUS)
            {
                Singleton<FishDeadActionMgr>.Instance().GetActionData(EN_FISH_DEAD_ACTION.PRECIOUS, (js) =>
                {
                    // The auto-fire state is read into the data before the notification below
                    // turns auto fire off, so the UI receives the state from before it opened.
                    js.Add("isAutoFire", IsPlayerAutoFire());
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPRECIOUS).GetComponent<UIPrecious>().Init(js);
                    Utils.Notify(UIGameMsgType.UINotify_AutoFire, false);
                });
            }
        }
        else
        {
            UIPlayer uiPlayer = this._gameMgr.UIPlayerList[chairId];
            if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
            {
                Transform effect = PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.ROUNDONPLAYER));
                // Scale is set again after reparenting below, so the effect keeps unit local scale
                // under the UI root.
                effect.localScale = Vector3.one;
                effect.parent = UIMgr.UIRoot;
                effect.localScale = Vector3.one;
                effect.position = uiPlayer.PosEffect;
                effect.GetComponent<ParticleLayer>().OnSpawn("CoinPool", 5f);
            }
        }
    }

    /// <summary>
    /// False when the local player's UIPlayer entry is null.
    /// </summary>
    private bool IsPlayerAutoFire()
    {
        var self = _gameMgr.UIPlayerList[_gameMgr.Self.ChairId];
        return self != null && self.IsAuto;
    }

    //BOSS分开不同上下左右屏幕
    private IEnumerator JiangLiOnplayerDelay(int pId, int _score)
    {
        while (playerRoundDic[pId].Count > 0)
        {
            if (!this._gameMgr.UIPlayerList.ContainsKey(pId))
            {
                playerRoundDic[pId].Clear();
                yield break;
            }
            UIPlayer uiPlayer = this._gameMgr.UIPlayerList[pId];

            if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
            {
                Transform playRound;
                // Peek rather than Dequeue keeps the banner in the queue while it shows. That
                // non-zero length is what stops CreateJiangLiOnPlayr from starting a second
                // coroutine for the seat.
                RoundOnPlayStruct rop = playerRoundDic[pId].Peek();
                var fishTmp = FrameWork.TemplateMgr<FishTemplateMgr, FishTemplate>.Dic;
                FishTemplate ft = fishTmp[(int)rop.fishsTpye];

                if (ft != null)
                {
                    if (Singleton<GameMgr>.Instance().RoomId == 1100)
                    {
                        playRound = PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.ROUNDONPLAYERCASH));
                    }
                    else
                    {
                        playRound = PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.ROUNDONPLAYER2));
                    }

                    playRound.parent = UIMgr.UIRoot;
                    playRound.localScale = new Vector3(0.8f, 0.8f, 1f);

                    float offsetY = uiPlayer.PosEffect.y + uiPlayer.PosEffect.y / Mathf.Abs(uiPlayer.PosEffect.y) * 0.1f;
                    // Table ids 2 and 3 shift toward zero instead: y = 3 gives 2.9.
                    if (uiPlayer.inTableID == 2 || uiPlayer.inTableID == 3)
                    {
                        offsetY = uiPlayer.PosEffect.y - uiPlayer.PosEffect.y / Mathf.Abs(uiPlayer.PosEffect.y) * 0.1f;
                    }
                    playRound.position = new Vector3(uiPlayer.PosBattrey.x, offsetY, uiPlayer.PosEffect.z);

                    float _delayTime = 0;
                    if (Singleton<GameMgr>.Instance().RoomId == 1100)
                    {
                        // Room 1100 banners run at full scale and full panel alpha and hold the
                        // seat for 5.2 s.
                        playRound.localScale = new Vector3(1f, 1f, 1f);
                        playRound.GetComponent<RoundOnPlayer>().PlayCashRound(rop.score, ft, uiPlayer.inTableID);
                        playRound.GetComponent<UIPanel>().alpha = 1f;
                        _delayTime = 5.2f;
                    }
                    else
                    {
                        playRound.GetComponent<RoundOnPlayer>().PlayRoundOnPlayerAnimation(rop.score, ft);
                        // The length still includes the current banner, so 2 or more means another
                        // is waiting; it then gets 2 s instead of 3 s to speed the line up.
                        _delayTime = playerRoundDic[pId].Count >= 2 ? 2f : 3f;
                    }
                    playRound.GetComponent<ParticleLayer>().OnSpawn("CoinPool", _delayTime);
                    yield return new WaitForSeconds(_delayTime);
                    // Removing only after the wait keeps the invariant above until the banner's
                    // time is over.
                    playerRoundDic[pId].Dequeue();
                }
                else
                {
                    playerRoundDic[pId].Clear();
                    yield break;
                }
            }
            else
            {
                playerRoundDic[pId].Clear();
                yield break;
            }
        }
    }

    //场景坐标转UI坐标
    public Vector3 SceneToUiPos(Vector3 scenePositon)
    {
        var sP = Camera.main.WorldToScreenPoint(scenePositon);
        sP.z = 0;
        var tPos = UICamera.currentCamera.ScreenToWorldPoint(sP);

        return tPos;
    }

    //UI坐标转场景坐标
    public Vector3 UiToScenePos(Vector3 uiPosition)
    {
        var ucam = UICamera.currentCamera.WorldToScreenPoint(uiPosition);
        ucam.z = 0;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(ucam);

        return worldPos;
    }

    /// <summary>
    /// Parents the cannon-change effect to par, places it locally, copies par's world rotation, and
    /// gives it a lifetime of time seconds in CannonEffect.
    /// </summary>
    public void CreateCannonEffect(Vector3 pos, Transform par, float time = 0.1f)
    {
        Transform ctEffectObj = PoolManager.Pools["CannonEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.CHANGEPAOTAI));
        var layer = ctEffectObj.GetComponent<ParticleLayer>();
        ctEffectObj.parent = par;
        ctEffectObj.localPosition = pos;
        ctEffectObj.rotation = par.rotation;
        layer.OnSpawn("CannonEffect", time);
    }

    //创建立炼场炸弹和局部炸弹
    public void CreateLiLianChangEffect(FrameWork.LiLianChangEffect typeLLC, float time, Vector3 pos = default(Vector3))
    {
        if (typeLLC == LiLianChangEffect.JuBu_ZhaDan)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_020_LOCAL_BOMB);
        }
        if (typeLLC == LiLianChangEffect.QuanPing_ZhaDan)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_021_FULLSCREEN_BOMB);
            this.ShakeCamera(0.5f, 2.5f);
        }
        if (typeLLC == LiLianChangEffect.DingPin_ZhaDan)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_018_FIXSCREEN_BOMB); //播放冻结爆破的音效
        }
        // Keeps one instance per effect type: a still-recorded earlier instance is despawned
        // before the new one is spawned and recorded.
        if (singleObjList.ContainsKey((int)typeLLC) && singleObjList[(int)typeLLC] != null)
        {
            PoolManager.Pools["LiLianChangEffect"].Despawn(singleObjList[(int)typeLLC]);
        }

        Transform LLCEffectObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(liLianChangEffectObjs[(int)typeLLC]));
        LLCEffectObj.position = pos;
        singleObjList[(int)typeLLC] = LLCEffectObj;
        LLCEffectObj.GetComponent<ParticleLayer>().OnSpawn("LiLianChangEffect", time);
    }

    /// <summary>
    /// Chain effect: a local bomb at the start point and a camera shake, then one line per target
    /// from the start to that target. Each line is despawned after lastTime.
    /// </summary>
    public void TongLeiXing_ZhaDan(Transform startPoint, float lastTime, List<Transform> objTrans)
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_019_COMBINATIONFISH);
        this.CreateLiLianChangEffect(FrameWork.LiLianChangEffect.JuBu_ZhaDan, 2f, startPoint.position);
        this.ShakeCamera(0.3f, 0.8f);
        if (objTrans.Count > 0)
        {
            foreach (Transform tran in objTrans)
            {
                Transform lineObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.LINE));
                LineRenderer line = lineObj.GetComponent<LineRenderer>();
                line.SetPosition(0, startPoint.position);
                line.SetPosition(1, tran.position);
                line.SetWidth(0.4f, 0.4f);
                // Line effects draw at sorting order 644; the armor-break effect uses 645 to sit
                // above them.
                line.GetComponent<Renderer>().sortingOrder = 644;
                RemoveFromList("LiLianChangEffect", lineObj, lastTime);
            }
        }
    }

    //飘出奖励物品
    public void PopBombMatrixAward(List<Item> bombItem, int cID, float delayTime = 3f)
    {
        // Delays the seat-oriented award animation by delayTime; DestroyALLEffect cancels it if it
        // is still pending.
        base.StartCoroutine(AwardsShowAnimation(bombItem, cID, delayTime));
    }

    /// <summary>
    /// //一般奖励最开始的飘字
    /// </summary>
    /// <param name="bombItem"></param>
    /// <param name="v3"></param>
    /// <param name="delayTime"></param>
    /// <param name="isBomb"></param>
    public void PopMatrixAward(List<Item> bombItem, Vector3 v3, float delayTime = 2.8f, bool isBomb = false)
    {
        // Either scene spawns the same UIMATRIXAWARD prefab from LiLianChangEffect.
        Transform SimpleUIObj;
        if (_gameMgr.CurScene == EN_SCENE_TYPE.FISHING)
        {
            SimpleUIObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.UIMATRIXAWARD));
        }
        else
        {
            SimpleUIObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.UIMATRIXAWARD));
        }

        SimpleUIObj.parent = UIMgr.UIRoot;
        SimpleUIObj.localScale = Vector3.one;
        // Anchored at the UI point of the scene origin; the award view then uses v3 for its own
        // placement.
        SimpleUIObj.position = EffectMngr.Instance().SceneToUiPos(Vector3.zero);
        if (isBomb)
        {
            SimpleUIObj.GetComponent<UIMatrixAward>().InitViewBomb(bombItem, v3, delayTime);
            return;
        }
        // Non-bomb mode shows only the first item, so bombItem must contain at least one entry.
        SimpleUIObj.GetComponent<UIMatrixAward>().InitViewSingleItem(bombItem[0], v3, delayTime);
    }

    //特效飘一排大的奖品
    public void PopListAward(List<Item> items, float scale, Vector3 pos, Vector3 endPos, float delayTime = 2.8f, bool isUpDown = true)
    {
        Transform SimpleUIObj;
        if (_gameMgr.CurScene == EN_SCENE_TYPE.FISHING)
        {
            SimpleUIObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.UIMATRIXAWARD));
        }
        else
        {
            SimpleUIObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.UIMATRIXAWARD));
        }


        SimpleUIObj.parent = UIMgr.UIRoot;
        SimpleUIObj.localScale = Vector3.one;
        SimpleUIObj.position = EffectMngr.Instance().SceneToUiPos(Vector3.zero);
        SimpleUIObj.GetComponent<UIMatrixAward>().InitListItems(items, scale, pos, endPos, delayTime, isUpDown);
    }

    /// <summary>
    /// Spawns the award pop under the UI root at local (0, 70, 0) and starts it. It plays the
    /// big-win sound only for YiYeBaoFu, otherwise the gold sound, and despawns the pop after
    /// lastTime.
    /// </summary>
    public void PopJiangLi(PopJiangLiEnum type, int score, float lastTime = 6f, float showTime = 1f)
    {
        Transform PopJiangLi = PoolManager.Pools["PopJiangLi"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.POPJIANGLI));
        // The local variable shares its name with the component class, so global:: is needed to
        // reach the type.
        global::PopJiangLi component = PopJiangLi.GetComponent<global::PopJiangLi>();
        PopJiangLi.parent = UIMgr.UIRoot;      //特效飘出来的物品挂载到UIMgr下面
        PopJiangLi.localPosition = new Vector3(0, 70, 0);
        component.StartPop(type, score, showTime);
        if (type == FrameWork.PopJiangLiEnum.YiYeBaoFu)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_034_ONENIGHTMUCHMONEY);
        }
        else
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_010_GETGOLD);
        }
        base.StartCoroutine(PopJiangLiDelay(PopJiangLi, lastTime));

    }

    /// <summary>
    /// Despawns one pop after time seconds; StopAllCoroutines in DestroyALLEffect cancels it, and
    /// that method's DespawnAll of PopJiangLi reclaims the object instead.
    /// </summary>
    private IEnumerator PopJiangLiDelay(Transform objs, float time)
    {
        yield return new WaitForSeconds(time);
        PoolManager.Pools["PopJiangLi"].Despawn(objs);
    }

    /// <summary>
    /// Shows the YiYeBaoFu pop for money with a 6 s lifetime and 1 s show time.
    /// </summary>
    public void LargePowerFishAnimation(int money, float length)
    {
        this.PopJiangLi(FrameWork.PopJiangLiEnum.YiYeBaoFu, money, 6f, 1f);
    }

    //延时后按座位方向播放奖励动画
    public IEnumerator AwardsShowAnimation(List<Item> items, int chairId, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        Vector3 endPos = Singleton<GameMgr>.Instance().UIPlayerList[chairId].PosBattrey;
        int selfId = Singleton<GameMgr>.Instance().Self.ChairId;
        int typeID;
        if (selfId == 0 || selfId == 1)
        {
            typeID = chairId;
        }
        else
        {
            switch (chairId)
            {
                case 0:
                    typeID = 2;
                    break;

                case 1:
                    typeID = 3;
                    break;

                case 2:
                    typeID = 0;
                    break;

                default:
                    typeID = 1;
                    break;
            }
        }
        Singleton<HongYunDangTouMgr>.Instance().ShowAwardAnimation(typeID, chairId, items, endPos);
    }

    /// <summary>
    /// Waits time seconds, then queues the fish's banner on the fish's own chair.
    /// </summary>
    private IEnumerator CreateCircleJiangLi(float time, int money, Fish fish)
    {
        yield return new WaitForSeconds(time);
        CreateJiangLiOnPlayr(fish.ChairId, money, fish.FishType);
    }

    /// <summary>
    /// Clears the reward queues before stopping coroutines. The stopped banner coroutines would
    /// otherwise leave their heads in the queues and block new ones. DespawnAll then reclaims
    /// objects whose timed despawn coroutines were just cancelled.
    /// </summary>
    public void DestroyALLEffect(object obj)
    {
        Utils.ForEach(playerRoundDic, playerRoundAct2);
        this.StopAllCoroutines();
        PoolManager.Pools["PopJiangLi"].DespawnAll();
        PoolManager.Pools["CoinPool"].DespawnAll();
        PoolManager.Pools["LiLianChangEffect"].DespawnAll();
        PoolManager.Pools["CannonEffect"].DespawnAll();
        PoolManager.Pools["BossEffectPools"].DespawnAll();
    }

    //移除特效
    public void RemoveFromList(string poolName, Transform obj, float time = 0)
    {
        if (time <= 0)
        {
            PoolManager.Pools[poolName].Despawn(obj.transform);
        }
        else
        {
            base.StartCoroutine(this.IRemoveFromList(poolName, obj, time));
        }
    }

    /// <summary>
    /// Deferred despawn for RemoveFromList; cancelled by StopAllCoroutines, after which
    /// DestroyALLEffect's DespawnAll covers the object.
    /// </summary>
    private IEnumerator IRemoveFromList(string poolName, Transform obj, float time)
    {
        yield return new WaitForSeconds(time);
        PoolManager.Pools[poolName].Despawn(obj.transform);
    }

    //摄像机震动
    public void ShakeCamera(float power = 0.3f, float lTime = 0.5f)
    {
        iTween.ShakePosition(cameraScene.gameObject, iTween.Hash(new object[]{
        "amount", new Vector3(power, power, 10),
        "time", lTime,
        "oncomplete", "_shakeEnd",
        "oncompletetarget", this.gameObject
        }));

    }

    /// <summary>
    /// Shakes the background object with the same settings. Its completion also runs _shakeEnd,
    /// which resets the camera, not the background.
    /// </summary>
    public void ShakeBg(float power = 0.3f, float lTime = 0.5f)
    {
        iTween.ShakePosition(ChangeScene.GetSingleton().bg, iTween.Hash(new object[]{
        "amount", new Vector3(power, power, 10),
        "time", lTime,
        "oncomplete", "_shakeEnd",
        "oncompletetarget", this.gameObject
        }));
    }

    /// <summary>
    /// Fixed camera rest position restored after every shake, whatever the camera's position before
    /// it.
    /// </summary>
    private Vector3 m_camPosOriginal = new Vector3(0f, 0f, -60f);

    //把摄像机校准到原始点
    private void _shakeEnd()
    {
        cameraScene.transform.position = m_camPosOriginal;
    }

    //奖励飘到玩家面前
    public void RoundFlyToPlayer(Item item, int cID, Vector3 originalPos, int index = 0, int totalindex = 0, bool isInUI = false)
    {
        if (!FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(item.ItemTemplateId))
        {
            return;
        }
        UIPlayer uiPlayer = this._gameMgr.UIPlayerList[cID];
        if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
        {
            if (item.ItemTemplateId == 4201
                   || item.ItemTemplateId == 4202
                   || item.ItemTemplateId == 4203
                   || item.ItemTemplateId == 4205
                   || item.ItemTemplateId == 4021
                   || item.ItemTemplateId == 4014
                   || item.ItemTemplateId == 2001)
            {
                MusicMngr.Instance().Play("Sounds/SkillSound/gem", false);
            }

            Transform roundFlyToObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.ROUNDONPLAYER3));
            roundFlyToObj.parent = UIMgr.UIRoot;
            roundFlyToObj.localScale = Vector3.one;

            if (isInUI)
            {
                roundFlyToObj.localPosition = originalPos;
            }
            else
            {
                roundFlyToObj.position = SceneToUiPos(originalPos);
            }

            // Copies the resolved world position of the spawned object as the flight start.
            Vector3 vec = new Vector3(roundFlyToObj.position.x, roundFlyToObj.position.y, roundFlyToObj.position.z);

            // For template 4206 the local player's item goes to the fixed point (−1.6, 5, 0)
            // instead of the battery; everyone else's still goes to the battery.
            if (item.ItemTemplateId == 4206)
            {
                if (Singleton<GameMgr>.Instance().CheckUserPlayerChairId(cID))
                {
                    roundFlyToObj.GetComponent<RoundOnPlayer>().PlayRoundFlyTo(item, vec, new Vector3(-1.6f, 5f, 0f), index, totalindex, cID);
                }
                else
                {
                    roundFlyToObj.GetComponent<RoundOnPlayer>().PlayRoundFlyTo(item, vec, uiPlayer.PosBattrey, index, totalindex, cID);
                }
            }
            else
            {
                roundFlyToObj.GetComponent<RoundOnPlayer>().PlayRoundFlyTo(item, vec, uiPlayer.PosBattrey, index, totalindex, cID);
            }
        }
    }

    /// <summary>
    /// 能量条飞行到玩家面前
    /// </summary>
    /// <param name="item"></param>
    /// <param name="originalPos"></param>
    /// <param name="chairID"></param>
    public void EnergyFlyToPlayer(Item item, Vector3 originalPos, int chairID)
    {
        if (!FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(item.ItemTemplateId))
        {
            return;
        }
        UIPlayer uiPlayer = this._gameMgr.UIPlayerList[chairID];
        if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
        {
            Vector3 vec = new Vector3(originalPos.x, originalPos.y, originalPos.z);

            Transform roundFlyToObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.ROUNDONPLAYER5));
            roundFlyToObj.parent = UIMgr.UIRoot;
            roundFlyToObj.position = SceneToUiPos(vec);
            var energy = roundFlyToObj.GetComponent<EnergyOnPlayer>();
            energy.FlyToCannon(vec, uiPlayer.PosBattrey, chairID);
        }
    }

    /// <summary>
    /// Energy effect per seat 0 to 3. CreateEnergyEffect stores the newest effect for a seat, and
    /// StopEnergyEffect closes it and clears the slot.
    /// </summary>
    private EnergyOnPlayer[] m_cashCowEnergyEffects = new EnergyOnPlayer[4];
    /// <summary>
    /// 创建能量条木桩
    /// </summary>
    public void CreateEnergyEffect(int chairID)
    {
        // Seats outside 0 to 3 are ignored here and in StopEnergyEffect.
        if (chairID < 0 || chairID > 3)
        {
            return;
        }
        UIPlayer uiPlayer = this._gameMgr.UIPlayerList[chairID];
        if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
        {
            Transform effect = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.ROUNDONPLAYER5));
            effect.parent = UIMgr.UIRoot;
            Vector3 pos = uiPlayer.PosEnergy;
            Vector3 vec = new Vector3(pos.x, pos.y, pos.z);
            effect.position = vec;
            var energyOnplayer = effect.GetComponent<EnergyOnPlayer>();
            energyOnplayer.RotateOnPlayer(vec, chairID);
            m_cashCowEnergyEffects[chairID] = energyOnplayer;
        }
    }

    /// <summary>
    /// 停止播放能量条特效
    /// </summary>
    /// <param name="chairID"></param>
    public void StopEnergyEffect(int chairID)
    {
        if (chairID < 0 || chairID > 3)
        {
            return;
        }
        EnergyOnPlayer cashCowEnergyEffect = m_cashCowEnergyEffects[chairID];
        // OnClose runs only on an active effect, but the slot is cleared in either case.
        if (cashCowEnergyEffect != null && cashCowEnergyEffect.gameObject.activeInHierarchy)
        {
            cashCowEnergyEffect.OnClose();
        }
        m_cashCowEnergyEffects[chairID] = null;
    }

    //奖励飘到玩家面前
    public void MidRoundFlyToPlayer(Item item, int cID, Vector3 originalPos, int index = 0, int totalindex = 0, bool isInUI = false)
    {
        if (!FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(item.ItemTemplateId))
        {
            return;
        }
        UIPlayer uiPlayer = Singleton<GameMgr>.Instance().UIPlayerList[cID];
        if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
        {
            Transform fireParticle = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.ROUNDONPLAYER4));
            fireParticle.parent = UIMgr.UIRoot;
            fireParticle.localScale = Vector3.one;

            if (isInUI)
                fireParticle.localPosition = originalPos;
            else
                fireParticle.position = SceneToUiPos(originalPos);

            fireParticle.GetComponent<RoundOnPlayer>().MidPlayRoundFlyTo(item, uiPlayer.PosInScene, index, totalindex, cID);
        }
    }

    /// <summary>
    /// Unlike RoundFlyToPlayer, originalPos is used as a world position as given, with no
    /// scene-to-UI conversion.
    /// </summary>
    public void ItemFlyDirectToPlayer(Item item, int cID, Vector3 originalPos, int index = 0, int totalindex = 0, bool isInUI = false)
    {
        if (!FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(item.ItemTemplateId))
        {
            return;
        }
        UIPlayer uiPlayer = this._gameMgr.UIPlayerList[cID];
        if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
        {
            if (item.ItemTemplateId == 4201
                   || item.ItemTemplateId == 4202
                   || item.ItemTemplateId == 4203
                   || item.ItemTemplateId == 4205
                   || item.ItemTemplateId == 4205)
            {
                MusicMngr.Instance().Play("Sounds/SkillSound/gem", false);
            }

            Transform roundFlyToObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.ROUNDONPLAYER3));
            roundFlyToObj.parent = UIMgr.UIRoot;
            roundFlyToObj.localScale = Vector3.one;
            roundFlyToObj.position = originalPos;
            roundFlyToObj.GetComponent<RoundOnPlayer>().PlayItemFlyDirectTo(item, uiPlayer.PosBattrey, index, totalindex, cID);
        }
    }

    //台服等级奖励飘向面板
    public void GradeAwardToPlayer(Item item, int cID, int index = 0, int totalindex = 0)
    {
        if (!FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(item.ItemTemplateId))
        {
            return;
        }
        UIPlayer uiPlayer = this._gameMgr.UIPlayerList[cID];
        if (uiPlayer != null && uiPlayer.gameObject.activeInHierarchy)
        {
            Transform roundFlyToObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.ROUNDONPLAYER3));
            roundFlyToObj.parent = UIMgr.UIRoot;
            roundFlyToObj.localScale = Vector3.one;
            roundFlyToObj.position = SceneToUiPos(Vector3.zero);
            roundFlyToObj.GetComponent<RoundOnPlayer>().GraderAwardFlyTo(item, uiPlayer.PosBattrey, index, totalindex);
        }
    }

    /// <summary>
    /// Lock_Fish with the lock label reuses one persistent UI instance, and other lock effect ids
    /// spawn from the pool. The three bomb types play their warning and return null, as do all
    /// other prop types.
    /// </summary>
    public Transform PropsEffect(FrameWork.PropType propType, EN_PREFAB_TYPE effectID = EN_PREFAB_TYPE.NONE)
    {
        Transform effectT = null;
        switch (propType)
        {
            case FrameWork.PropType.Lock_Fish:
                if (effectID == EN_PREFAB_TYPE.LILIANCHANG_SUODINGLABEL)
                {
                    effectT = this.CreateUIEffect(EN_PREFAB_TYPE.LILIANCHANG_SUODINGLABEL);
                }
                else
                {
                    effectT = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(effectID));
                }
                break;

            case FrameWork.PropType.Full_Screen_Bomb:
            case FrameWork.PropType.Torpedo:
            case FrameWork.PropType.Nuclear_Bomb:
                this.CreateBombWarn(propType);
                break;
        }
        return effectT;
    }

    /// <summary>
    /// Plays the sound for the bomb type, then shows the centered warning overlay under the UI root
    /// and despawns it after 1.5 s.
    /// </summary>
    private void CreateBombWarn(PropType propType)
    {
        //魚雷播放音效
        switch (propType)
        {
            case PropType.Torpedo: //魚雷
                MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_041_FULLSCREEN_BOMB1);
                break;

            case PropType.Full_Screen_Bomb: //全屏炸彈
                MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_048_FULLSCREEN_BOMB2);
                break;

            case PropType.Nuclear_Bomb: //核彈
                MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_049_FULLSCREEN_BOMB3);
                break;
        }

        Transform PropsHeDanObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.LILIANCHANG_PROPSHEDAN));
        PropsHeDanObj.SetParent(UIMgr.UIRoot);
        PropsHeDanObj.localPosition = Vector3.zero;
        PropsHeDanObj.localScale = Vector3.one;
        PropsHeDanObj.GetComponent<PropsHeDan>().InitView(propType);
        RemoveFromList("LiLianChangEffect", PropsHeDanObj, 1.5f);
    }

    /// <summary>
    /// Spawns the falling-bomb effect for torpedo (0.6 s), full-screen bomb (1.2 s) or nuclear bomb
    /// (2 s) and returns that time for the caller's timing. Other types spawn nothing and return
    /// 0.1. The particle lives 0.2 s longer than the returned time.
    /// </summary>
    public float PropsBombFall(PropType propType)
    {
        float effectTime = 0.1f; //道具特效时间
        EN_PREFAB_TYPE propsEffectType = EN_PREFAB_TYPE.NONE;

        switch (propType)
        {
            case PropType.Torpedo: //魚雷
                propsEffectType = EN_PREFAB_TYPE.LILIANCHANG_PROPSFULLSCREENBOMB_1;
                effectTime = 0.6f;
                break;

            case PropType.Full_Screen_Bomb: //全屏炸彈
                propsEffectType = EN_PREFAB_TYPE.LILIANCHANG_PROPSFULLSCREENBOMB_2;
                effectTime = 1.2f;
                break;

            case PropType.Nuclear_Bomb: //核彈
                propsEffectType = EN_PREFAB_TYPE.LILIANCHANG_PROPSFULLSCREENBOMB_3;
                effectTime = 2f;
                break;

            default:
                break;
        }

        if (propsEffectType != EN_PREFAB_TYPE.NONE)
        {
            Transform PropsOrdinaryObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(propsEffectType));
            // Flipped 180° when the table view is rotated so the effect faces the local player.
            PropsOrdinaryObj.localEulerAngles = this._gameMgr.IsRotated ? new Vector3(0f, 0f, 180f) : new Vector3(0f, 0f, 0f);
            PropsOrdinaryObj.GetComponent<ParticleLayer>().OnSpawn("LiLianChangEffect", effectTime + 0.2f);
        }

        return effectTime;
    }

    /// <summary>
    /// Five explosions 0.2 s apart at the listed positions, then the full-screen blast at 0.6 + 5 ×
    /// 0.2 = 1.6 s.
    /// </summary>
    public void DragonBomb()
    {
        float _effectTime = 0.6f;
        float _dicTime = 0.2f;
        int _num = 5;
        Vector3[] _pos = new Vector3[_num];
        _pos[0] = Vector3.zero;
        _pos[1] = new Vector3(-1.3f, 2.5f, 0f);
        _pos[2] = new Vector3(3f, 1.5f, 0f);
        _pos[3] = new Vector3(-2.5f, -3f, 0f);
        _pos[4] = new Vector3(1.7f, -1.5f, 0f);

        base.StartCoroutine(DragonBombs(_effectTime, _dicTime, _pos, _num));
        base.StartCoroutine(DragonBombDelay(_effectTime + _num * _dicTime));
    }

    /// <summary>
    /// Recursive coroutine: each step spawns at pos[5 − num], so num = 5 uses pos[0] and num = 1
    /// uses pos[4]. It then waits dicTime and starts the next step with num − 1. The index formula
    /// assumes exactly five positions.
    /// </summary>
    private IEnumerator DragonBombs(float effectTime, float dicTime, Vector3[] pos, int num)
    {
        if (num > 0)
        {
            Transform PropsOrdinaryObjBomb = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.DRAGONBOMB));
            PropsOrdinaryObjBomb.localEulerAngles = this._gameMgr.IsRotated ? new Vector3(0f, 0f, 180f) : new Vector3(0f, 0f, 0f);
            PropsOrdinaryObjBomb.GetComponent<ParticleLayer>().OnSpawn("LiLianChangEffect", effectTime + 0.2f);
            PropsOrdinaryObjBomb.position = pos[5 - num];
            num--;
            yield return new WaitForSeconds(dicTime);
            base.StartCoroutine(DragonBombs(effectTime, dicTime, pos, num));
        }
    }

    private IEnumerator DragonBombDelay(float effectTime)
    {
        yield return new WaitForSeconds(effectTime);
        this.ShakeCamera(0.5f, 0.8f);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_020_LOCAL_BOMB);
        // Index 2 of liLianChangEffectObjs is the full-screen fireball. Recording it in
        // singleObjList[2] lets a later CreateLiLianChangEffect of enum value 2 despawn it first.
        // Its lifetime reuses the 1.6 s delay.
        Transform LLCEffectObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(liLianChangEffectObjs[2]));
        LLCEffectObj.position = Vector3.zero;
        singleObjList[2] = LLCEffectObj;
        LLCEffectObj.GetComponent<ParticleLayer>().OnSpawn("LiLianChangEffect", effectTime);
    }

    /// <summary>
    /// Keeps one persistent instance per type, made with Instantiate rather than a pool, so
    /// DestroyALLEffect's DespawnAll does not reach it. A destroyed instance compares equal to null
    /// and is recreated; each call resets its placement and activates it.
    /// </summary>
    private Transform CreateUIEffect(EN_PREFAB_TYPE type)
    {
        if (!m_UIDic.ContainsKey(type) || m_UIDic[type] == null)
        {
            m_UIDic[type] = GameObject.Instantiate(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(type));
            m_UIDic[type].parent = UIMgr.UIRoot;
        }
        m_UIDic[type].localPosition = Vector3.zero;
        m_UIDic[type].localScale = Vector3.one;
        m_UIDic[type].gameObject.SetActive(true);
        return m_UIDic[type];
    }

    private Dictionary<EN_PREFAB_TYPE, Transform> m_UIDic = new Dictionary<EN_PREFAB_TYPE, Transform>();

    /// <summary>
    /// Sends sync mode 1 if the sit-down was sent less than 3 s ago, otherwise mode 2, and starts
    /// the transition sequence. Invoke finds SetDragon_Syn by name after 12 s, and
    /// StopAllCoroutines does not cancel an Invoke.
    /// </summary>
    public void ChangeDragonProgress()
    {
        DateTime now = DateTime.Now;
        if ((now - Singleton<DragonNestMgr>.Instance().SitDownSendTime).TotalSeconds < 3)
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_Dragon_Syn, 1);
        }
        else
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_Dragon_Syn, 2);
        }
        Invoke("SetDragon_Syn", 12f);
        base.StartCoroutine(OnDragontransit());
    }

    public void SetDragon_Syn()
    {
        Utils.Notify(UIGameMsgType.UINotify_Switch_Dragon_Syn, null);
    }

    /// <summary>
    /// Shakes the dragon and fires the bomb sequence, then steps through the notifications. After
    /// the armor stage the sequence takes 4.5 + 4 + 2 + 1.5 = 12 s, otherwise 2 + 4 + 2 + 1.5 = 9.5
    /// s. The dragon is then reactivated and synced from its runtime and the sit-down time.
    /// </summary>
    private IEnumerator OnDragontransit()
    {
        // The dragon must be registered in Fish_ID_Dictionary under the synced id, or the indexer
        // throws KeyNotFoundException.
        GameObject fishObj = FishPoolMngr.Instance().Fish_ID_Dictionary[Singleton<DragonNestMgr>.Instance().DragonSyn.FishId];
        fishObj.GetComponent<FishBossDragon3D>().OnShake();
        EffectMngr.Instance().DragonBomb();
        if (Singleton<DragonNestMgr>.Instance().CurDragonProgress == DragonProgress.DestroyArmor)
        {
            yield return new WaitForSeconds(4.5f);
        }
        else
        {
            yield return new WaitForSeconds(2f);
        }
        Utils.Notify(UIGameMsgType.UINotify_Switch_DragonNestOver, true);
        yield return new WaitForSeconds(4f);
        Utils.Notify(UIGameMsgType.UINotify_Dragon_Over, true);
        yield return new WaitForSeconds(2f);
        Utils.Notify(UIGameMsgType.UINotify_Switch_Dragon_Pop_Join, true);
        yield return new WaitForSeconds(1.5f);
        Utils.Notify(UIGameMsgType.UINotify_Switch_Dragon_Syn, null);
        fishObj.SetActive(true);
        fishObj.GetComponent<FishBossDragon3D>()._doSync(Vector3.zero, Singleton<DragonNestMgr>.Instance().DragonSyn.Runtime, 0f, Singleton<DragonNestMgr>.Instance().SitDownSendTime, string.Empty);
    }

    /// <summary>
    /// Places the armor-break effect at pos with z flattened, flipped for a rotated table. Sorting
    /// order 645 draws it above the 644 chain lines.
    /// </summary>
    public void DragonFallAmrro(Vector3 pos)
    {
        Transform destoryObj = PoolManager.Pools["LiLianChangEffect"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.DESTROYARMOR));
        destoryObj.localEulerAngles = this._gameMgr.IsRotated ? new Vector3(0f, 0f, 180f) : new Vector3(0f, 0f, 0f);
        destoryObj.GetComponent<ParticleLayer>().OnSpawn("LiLianChangEffect", 1f);
        destoryObj.position = new Vector3(pos.x, pos.y, 0f);
        destoryObj.GetComponent<ParticleLayer>().SortingOrder = 645;
    }

    /// <summary>
    /// Attaches the effect under partf at vect, as a local position when isLoction is set and a
    /// world position otherwise, and despawns it after delaytime.
    /// </summary>
    public void CreatEnergystroPar(Transform partf, Vector3 vect, float delaytime, bool isLoction)
    {
        Transform his = PoolManager.Pools["CoinPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.VFX_QIANGHUASHI_FANKUI));
        his.parent = partf;
        if (isLoction)
        {
            his.localPosition = vect;
        }
        else
        {
            his.position = vect;
        }
        his.localScale = Vector3.one;
        base.StartCoroutine(DestroyEnergystroPar(his, delaytime));
    }

    /// <summary>
    /// Deactivates, then despawns into CoinPool once the delay has passed.
    /// </summary>
    public IEnumerator DestroyEnergystroPar(Transform tf, float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        tf.SetActive(false);
        PoolManager.Pools["CoinPool"].Despawn(tf);
    }

    public void CreateParticleEffect(Vector3 pos, EN_PREFAB_TYPE effectType)
    {
        base.StartCoroutine(this.ParticleEffectCoroutine(pos, effectType));
    }

    /// <summary>
    /// Spawns the effect from ParticlePool at pos and ends after one frame. ParticlePool is not
    /// among the pools that DestroyALLEffect empties.
    /// </summary>
    public IEnumerator ParticleEffectCoroutine(Vector3 pos, EN_PREFAB_TYPE effectType)
    {
        Transform effect = PoolManager.Pools["ParticlePool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(effectType));
        effect.position = pos;
        yield return null;
    }
}
