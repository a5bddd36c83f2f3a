/*
 * Keeps the scene's live fish in mFish_ID_Dictionary, keyed by server fish id, and runs their
 * whole life cycle. Server spawn messages go through CreateFishAndRuning and its coroutines into
 * CreateFish, which picks a pooled prefab, places it on a path and registers it. Server kill, bomb
 * and prop results go through OnhitDie and the bomb handlers, which play effects and remove
 * entries. Bullets call RequestHitFish, which gathers the fish under a net and sends them to
 * NetMgr. Boss rooms track one boss in mCurBoss plus a part dictionary, and extra state covers the
 * highest-rate fish, a pool of high-value fish, speech bubbles and thunder lines. Awake must run
 * before any handler, because it sets the singleton, fills the type lists and caches GameMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FrameWork;
using SimpleJson;
using Hashtable = System.Collections.Hashtable;
public class FishPoolMngr : MonoBehaviour {
    
    /// <summary>
    /// Set only by the first Awake. Instance() returns null until then, and later instances never
    /// replace it.
    /// </summary>
    private static FishPoolMngr _instance = null;
    /// <summary>
    /// Holds a rolling counter per fish type. _updateFishIndex advances it before each spawn, and
    /// CreateFish passes it to SetFishType.
    /// </summary>
    private Dictionary<FishType, int> mFishIndexInLayer = new Dictionary<FishType, int>();                   // 记录每种鱼在场景内部的出现的位置编号
     
    /// <summary>
    /// Ordinary fish index this array directly by their FishType value, so slot n must hold the
    /// prefab for type n. Fish_Boss_Play uses slot 24.
    /// </summary>
    public Transform[] mFishPrefab; 
	/// <summary>
	/// loadBigBossFishAndPartPrefab fills these slots at runtime from the paths in _bossDic and
	/// _bossPartDic, and unloadBigBossFishAndPartPrefab empties them. They need at least 2 boss
	/// slots and 8 part slots.
	/// </summary>
	public Transform[] mBossPrefab;
    public Transform[] mBossPartPrefab;
    /// <summary>
    /// Indexed by FishType minus 87, so type 87 uses slot 0 and type 122 uses slot 35.
    /// </summary>
    public Transform[] mCashCowFish; 
	/// <summary>
	/// The set of live ordinary fish, keyed by server fish id. Every death path removes its entry.
	/// Loops that kill fish iterate copied key and value lists, because removing entries while
	/// enumerating the dictionary directly would throw.
	/// </summary>
	public Dictionary<int,GameObject> mFish_ID_Dictionary = new Dictionary<int, GameObject> (); 
    /// <summary>
    /// Boss parts by id. RequestHitFish tests bullets against these, and OnCatchPart removes the
    /// caught part.
    /// </summary>
    public Dictionary<int, GameObject> mBossPart_ID_Dictionary = new Dictionary<int, GameObject>();
	/// <summary>
	/// Filled in InitBossFishList. These type lists decide which fish bombs and props spare, which
	/// get the big death effect and which trigger the boss-coming warning.
	/// </summary>
	public List<FishType> BossFishList = new List<FishType>(); 
	public List<FishType> SuperBossFishList = new List<FishType>();
    public List<FishType> FishKingList = new List<FishType>();
	public List<FishType> TipFishComingList = new List<FishType>();
    public List<FishType> SpecialLineList = new List<FishType>();  
    private List<FishType> TipTypes = new List<FishType>() { FishType.fullScreen_Bomb, FishType.Puzzle_Fish_01, FishType.Puzzle_Fish_02, FishType.Puzzle_Fish_03, FishType.PangXie, FishType.Gold_Toad };
    /// <summary>
    /// Replaced in Awake by the dictionary that FishSynchronMgr exposes. Update reads it after a
    /// connect or reconnect to rebuild the dragon boss.
    /// </summary>
    private Dictionary<int,Fish> mSyschroFish = new Dictionary<int, Fish>();
    /// <summary>
    /// Freeze length set by OnCutDown, and reset to 0 by UnFreeze and OnQuit.
    /// </summary>
    private float m_freezeTime  = 0f;
    public GameObject mCurBoss = null;
    //大Boss对应的Prefab信息
    Dictionary<int, string> _bossDic = new Dictionary<int, string>();
    //大Boss部位对应的Prefab信息
    Dictionary<int, string> _bossPartDic = new Dictionary<int, string>();
	
    /// <summary>
    /// Fish whose FishExpMin is at least 40, collected by AddFishIntoSpecialFishPool.
    /// CheckLargeFish and ClearLargeFish add or remove a lock marker on them.
    /// </summary>
    public List<NormalFish> LargetExpFishPool = new List<NormalFish>();
    /// <summary>
    /// One shared speech-bubble manager. Update advances it and OnQuit hides it.
    /// </summary>
    private FishSpeak fs = new FishSpeak();
    /// <summary>
    /// Active thunder-line buffs. Update ticks each one, and a buff removes itself through
    /// RemoveThunder when its time runs out.
    /// </summary>
    private List<FishThunderBuff> buffList = new List<FishThunderBuff>();

	public FishPoolMngr() {}
	
	public static FishPoolMngr Instance()
	{
		return _instance;
	} 

    private GameObject _maxRateFish;
    /// <summary>
    /// 最高倍率的鱼
    /// 非海兽巢穴模式用到的
    /// </summary>
    public GameObject MaxRateFish
    {
        get
        {
            return _maxRateFish;
        }
        set
        {
            _maxRateFish = value;
        }
    }

    /// <summary>
    /// Called for each spawn. The new fish replaces the tracked one only when its FishExpMin is
    /// strictly higher, so ties keep the earlier fish. Example: current 30 and new 30 keeps the
    /// current fish; new 40 takes over.
    /// </summary>
    private GameObject _compareMaxRateFish(FishTemplate ft, GameObject newBornedfish)
	{
		if(MaxRateFish == null){
			MaxRateFish = newBornedfish;
		}else{
			NormalFish old = _maxRateFish.GetComponent<NormalFish>();
			FishTemplate oldFt = TemplateMgr<FishTemplateMgr,FishTemplate>.Dic[(int)old.FishType];
			if(oldFt == null){
				Debuger.LogWarning("@FishPoolMngr _compareMaxRateFish fishTemplate null!");
			}else if(oldFt.FishExpMin < ft.FishExpMin){
				MaxRateFish = newBornedfish;
			}
		}
		return MaxRateFish;
	}
    /// <summary>
    /// 断线重连，重置创建特效鱼的控制标识位
    /// </summary>
    public void ReconnetReset()
    {
        isSysFish = false;
    }

    /// <summary>
    /// 根据倍数获取场景中的鱼的列表
    /// </summary>
    /// <param name="flor"></param>
    /// <param name="top"></param>
    /// <returns></returns>
    public List<NormalFish> GetFishRange(int flor, int top)
    {
        List<NormalFish> list = new List<NormalFish>();
        var iter = mFish_ID_Dictionary.GetEnumerator();
        while (iter.MoveNext())
        {
            GameObject obj = iter.Current.Value;
            NormalFish nf = obj.GetComponent<NormalFish>();
            if (nf.IsFishDead)
            {
                continue;
            }
            FishTemplate ft = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)nf.FishType];
            if (ft == null)
            {
                continue;
            }
            if (top <= 0)
            {
                if (ft.FishExpMin >= flor)
                {
                    list.Add(nf);
                }
                continue;
            }
            if (ft.FishExpMin >= flor &&
                ft.FishExpMin <= top)
            {
                list.Add(nf);
            }
        }
        return list;
    }

    /// <summary>
    /// Scans all living fish for the highest FishExpMin. Because the test is &gt;=, the last fish
    /// met among equals wins. Returns null when no fish is alive or has a template.
    /// </summary>
    private GameObject _getMaxRateFish()
    {
        FishTemplate ft = null;
        GameObject fish = null;
        var iter = mFish_ID_Dictionary.GetEnumerator();
        while (iter.MoveNext())
        {
            GameObject obj = iter.Current.Value;
            NormalFish nf = obj.GetComponent<NormalFish>();
            if (nf.IsFishDead)
            {
                continue;
            }
            FishTemplate _ft = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)nf.FishType];
            if (_ft == null)
            {
                continue;
            }
            if (ft == null)
            {
                ft = _ft;
                fish = obj;
            }
            else
            {
                if (_ft.FishExpMin >= ft.FishExpMin)
                {
                    ft = _ft;
                    fish = obj;
                }
            }
        }
        return fish;
    }

    /// <summary>
    /// Recomputes only when the dying object is the tracked maximum. DestroyFish calls this after
    /// removing the fish from the dictionary, so the scan no longer sees it.
    /// </summary>
    private void _maxRateFishDieCheck(GameObject fishObj)
    {
        if (MaxRateFish == fishObj)
        {
            MaxRateFish = _getMaxRateFish();
        }
    }

    #region 属性
    public Dictionary<int, GameObject> Fish_ID_Dictionary
    {
        get { return mFish_ID_Dictionary; }
        set { mFish_ID_Dictionary = value; }
    }

    public Dictionary<int, Fish> Fish_SyschronDic
    {
          get { return mSyschroFish; }
          set { mSyschroFish = value; }        
    }
    public GameObject CurBoss
    {
        get { return mCurBoss; }
        set { mCurBoss = value; }
    }

    public Dictionary<int, GameObject> BossPart_ID_Dictionary
    {
        get { return mBossPart_ID_Dictionary; }
        set { mBossPart_ID_Dictionary = value; }
    }
    #endregion

    /// <summary>
    /// A fish counts as active when it exists, is active in the hierarchy and its NormalFish is not
    /// marked dead. The object must carry a NormalFish.
    /// </summary>
    public bool CheckFishIsActive(GameObject fish, bool checkIsVisible = true)
    {
        return fish != null && fish.gameObject.activeInHierarchy && fish.GetComponent<NormalFish>().IsFishDead == false;
    }

    /// <summary>
    /// Returns false for inactive or dead fish. Otherwise returns true when the world position
    /// leaves the box |x| ≤ 6.5, |y| ≤ 3.7. Example: (7, 0) is out and (6, 3) is in.
    /// </summary>
    public bool CheckFishIsOutOfScreen(GameObject fish)
    {
        bool active = CheckFishIsActive(fish, true);
        if (active == false)
        {
            return false;
        }

        Vector3 pos = fish.transform.position;
        return (Mathf.Abs(pos.x) > 6.5f) || (Mathf.Abs(pos.y) > 3.7f);
    }

	// 初始化 
	void Awake ()  
	{  
	
		// Only the first instance becomes the singleton.
		if( _instance == null )
			_instance = this; 
		
		mFishIndexInLayer = new Dictionary<FishType, int>();
		
		// The type lists must be filled before any spawn or hit message arrives, because
		// CreateFish and the bomb handlers test membership in them.
		InitBossFishList(); 
        initBigBossFishAndPart();

		// Registers handlers on the message bus for fish-coming tips, room quit, prop use and
		// opening the boss room.
		Utils.Register(UIGameMsgType.UINotify_Fish_Coming, this, FishFormationTip);		
		Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnQuit); 
		
		Utils.Register(UIGameMsgType.UINotify_onUseProp, this, OnUseProps);
        Utils.Register(UIGameMsgType.UINotify_Open_BossRoom, this, OnLoadBoss);
        // Takes the resync dictionary. Setting isSysFish to false lets Update rebuild from it on
        // the first frame that has entries.
        mSyschroFish = Singleton<FishSynchronMgr>.Instance().Fish_SyschronDic;
        isSysFish = false;
        // Cached here. Almost every method uses _gameMgr, so none of them can run before Awake.
        _gameMgr = Singleton<GameMgr>.Instance();
    }

    /// <summary>
    /// 初始化传入的bossFish List
    /// </summary>
    void InitBossFishList()
    {
        // These lists are appended to, never reset, so this must run only once per component.
        BossFishList.Add(FishType.BlueBird_Fish);
        BossFishList.Add(FishType.Angry_Fish);
        BossFishList.Add(FishType.Sea_Wolf);
        BossFishList.Add(FishType.Sea_Dragon);
        BossFishList.Add(FishType.Fish_Boss_Play);
		
        FishKingList.Add(FishType.FishKing_Gold);
        FishKingList.Add(FishType.FishKing_Diamond);
        FishKingList.Add(FishType.FishKing_Bomb);
        FishKingList.Add(FishType.FishKing_Nuclear);
		
		SuperBossFishList.Add(FishType.Ancient_Tortoise);
		SuperBossFishList.Add(FishType.NWBoss_MadShark);

		
		SpecialLineList.Add(FishType.Fish_Nuclear);
    }

    /// <summary>
    /// Keys run from 0 without gaps, because loadBigBossFishAndPartPrefab looks them up by loop
    /// index 0..Count−1. Part entries 0–3 and 4–7 belong to the two bosses.
    /// </summary>
    void initBigBossFishAndPart()
    {
        //大Boss
        _bossDic.Add(0, "Boss");
        _bossDic.Add(1, "MeiRenYu");
        //恶狼Boss部位
        _bossPartDic.Add(0, "BullPart/BullPart_1");
        _bossPartDic.Add(1, "BullPart/BullPart_2");
        _bossPartDic.Add(2, "BullPart/BullPart_3");
        _bossPartDic.Add(3, "BullPart/BullPart_4");
        //美人鱼Boss部位
        _bossPartDic.Add(4, "MeiRenYu_Part/MRYPart_1");
        _bossPartDic.Add(5, "MeiRenYu_Part/MRYPart_2");
        _bossPartDic.Add(6, "MeiRenYu_Part/MRYPart_3");
        _bossPartDic.Add(7, "MeiRenYu_Part/MRYPart_4");
    }

    /// <summary>
    /// Loads each resource path into the array slot with the same number. Runs on
    /// UINotify_Open_BossRoom.
    /// </summary>
    public void loadBigBossFishAndPartPrefab()
    {
        for (int i = 0; i < _bossDic.Count; i++)
        {
            mBossPrefab[i] = Resources.Load<Transform>(_bossDic[i]);
        }
        for (int i = 0; i < _bossPartDic.Count; i++)
        {
            mBossPartPrefab[i] = Resources.Load<Transform>(_bossPartDic[i]);
        }
    }

    /// <summary>
    /// Empties every slot but keeps the array lengths. OnQuit calls this.
    /// </summary>
    public void unloadBigBossFishAndPartPrefab()
    {
        for (int i = 0; i < mBossPrefab.Length; i++)
        {
            mBossPrefab[i] = null;
        }
        for (int i = 0; i < mBossPartPrefab.Length; i++)
        {
            mBossPartPrefab[i] = null;
        }
    }

	
	/// <summary>
	/// Opens the fish-coming tip UI for the FishType carried in the message. obj must box a
	/// FishType; null is ignored.
	/// </summary>
	private void FishFormationTip(System.Object obj)
	{
		if(obj == null)
			return ; 
		
		MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.FISHFORMATIONCOME).GetComponent<TipFishComing>().getTipType( (FishType) obj);
	}

	/// <summary>
	/// Tears down everything on room exit. Coroutines stop first so no spawn or delayed effect runs
	/// after clearing; then fish, boss, tips, thunder buffs, boss prefabs and speech bubbles go.
	/// Disabling the singleton component then triggers OnDisable, which clears again.
	/// </summary>
	private void OnQuit(System.Object obj)
	{ 
        //计时器复位
        m_freezeTime = 0f;
		StopAllCoroutines();
        ClearLargeExpFishPool();
		ClearFishList();
        ClearBoss();
		DestoryTip();
        ClearAllThunderBuff();
        unloadBigBossFishAndPartPrefab();
        fs.Hide();
        Instance().enabled = false;
    }

	/// <summary>
	/// Props run in a coroutine so the bomb animation can play before any fish dies.
	/// </summary>
	void OnUseProps(System.Object obj)
	{ 
		StartCoroutine(UsePropsDelay(obj as JsonObject));
	} 

    void OnLoadBoss(object obj)
    {
        loadBigBossFishAndPartPrefab();
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="jo"></param>
    /// <returns></returns>
	IEnumerator UsePropsDelay(JsonObject jo)
	{
        // Only torpedo, full-screen bomb and nuclear bomb props are handled. Any other item id,
        // including a missing one parsed as UnDefined, ends the coroutine.
        PropType type = Utils.ParseEnum<PropType>(Utils.GetInt(jo, "itemID", -1), PropType.UnDefined); 
        if (type != PropType.Torpedo && type != PropType.Full_Screen_Bomb && type != PropType.Nuclear_Bomb)
        {
            yield break;
        }
        int chairId = Utils.GetInt(jo, "chairID", -1);
        // Plays the prop effect, waits 1.5 s, then waits the length PropsBombFall returns before
        // any fish dies.
        EffectMngr.Instance().PropsEffect(type, EN_PREFAB_TYPE.NONE);
        yield return new WaitForSeconds(1.5f);

        float effectTime = EffectMngr.Instance().PropsBombFall(type);
        yield return new WaitForSeconds(effectTime);


        EffectMngr.Instance().CreateLiLianChangEffect(LiLianChangEffect.QuanPing_ZhaDan, 1.5f);
        // Player money and the total score sync only when the message has a top-level gold key.
        // Exp comes from the nested data object and is added to the player's exp, not assigned.
        JsonObject data = Utils.GetJson(jo, "data");
        ulong gold = Utils.GetULong(data, "gold", 0);
        ulong exp = Utils.GetULong(data, "exp", 0);
        int bet = Utils.GetInt(data, "bet", -1);
        // 同步炸弹效果
        if (jo.ContainsKey("gold"))
        {
            _gameMgr.GetPlayer(chairId).Money = Utils.GetULong(jo, "gold", 0);
            _gameMgr.GetPlayer(chairId).Exp += exp;
            // 钻石场同步全服总分数
            Singleton<InviteRoomMgr>.Instance().TotalFishScore = Utils.GetULong(jo, "totalFishScore", 0);
        }

        // Copies keys and values because OnhitDie removes entries from mFish_ID_Dictionary. A
        // Dictionary enumerates its Keys and Values in the same order, so keylist[index] is the id
        // of the current value.
        List<GameObject> valuelist = new List<GameObject>(mFish_ID_Dictionary.Values);
        List<int> keylist = new List<int>(mFish_ID_Dictionary.Keys);
        var fo = valuelist.GetEnumerator();
        int index = 0;
        while (fo.MoveNext())
        {
            Fish fish = new Fish();
            FishType ft = fo.Current.GetComponent<NormalFish>().FishType;
            fish.ChairId = chairId;
            fish.FishId = keylist[index];
            fish.FishType = ft;
            // Reads FishExpMin without a null check, so every fish type on screen needs a
            // template.
            int fishExp = TemplateMgr<FishTemplateMgr,FishTemplate>.Dic[(int)ft].FishExpMin;
            // Full-screen bomb fish, the dragon boss and pearl oysters never die from props. A
            // torpedo kills fish worth 20 or less, and both bombs kill everything outside the
            // boss, fish king and super boss lists. Each victim pays 1000 × FishExpMin (15 gives
            // 15000) and is announced through UINotify_Hit_To_Client.
            if (ft != FishType.fullScreen_Bomb &&
                fish.FishType != FishType.Fish_Boss_Dragon &&
                fish.FishType != FishType.Fish_PearlOyster)
            {
                if ((type == PropType.Torpedo && fishExp <= 20) ||
                    (type == PropType.Full_Screen_Bomb &&
                        !BossFishList.Contains(ft) &&
                        !FishKingList.Contains(ft) &&
                        !SuperBossFishList.Contains(ft)) ||
                    (type == PropType.Nuclear_Bomb &&
                        !BossFishList.Contains(ft) &&
                        !FishKingList.Contains(ft) &&
                        !SuperBossFishList.Contains(ft)
                    )
                )
                {
                    OnhitDie(fish, 1000 * fishExp, true);
                    _gameMgr.Notify(UIGameMsgType.UINotify_Hit_To_Client, fish);
                }
            }
            index++;
        }
        // Only the local player's seat gets the pop-up strategy and a lottery refresh.
        if (_gameMgr.CheckUserPlayerChairId(chairId))
        {
            Singleton<UIPopsMgr>.Instance().StrategyOfPop(bet, (int)gold, true, false);
            Singleton<LotteryMgr>.Instance().ReGetLotteryState();
        }
    }
	
	/// <summary>
	/// Applies a rage skill to one fish if its id is still in the dictionary. XI_SU_LIE_YAN slows
	/// the fish, the two TU_XI skills freeze it, and LIN_HUN_SUO_LIAN and SHUANG_BEI_JIN_XI only
	/// attach the buff effect. Other skill types do nothing.
	/// </summary>
	internal void AddBuffOnFish(int fishId, RageSkillTemplate rageSkillTemplate, float time) {
        if (mFish_ID_Dictionary.ContainsKey(fishId))
        {
            NormalFish fish = mFish_ID_Dictionary[fishId].GetComponent<NormalFish>();
            switch (rageSkillTemplate.Type)
            {
                case EN_RAGESKILL_TYPE.XI_SU_LIE_YAN:
                    fish.SlowDown(time);
                    fish.AddBuff(rageSkillTemplate.BuffPath, time);
                    break;
                case EN_RAGESKILL_TYPE.DIAN_GUANG_TU_XI:
                case EN_RAGESKILL_TYPE.BING_DAN_TU_XI:
                    fish.Frozen(time);
                    fish.AddBuff(rageSkillTemplate.BuffPath, time);
                    break;
                case EN_RAGESKILL_TYPE.LIN_HUN_SUO_LIAN:
                case EN_RAGESKILL_TYPE.SHUANG_BEI_JIN_XI:
                    fish.AddBuff(rageSkillTemplate.BuffPath, time);
                    break;
            }
        }
	}

    /// <summary>
    /// Freezes every fish except fish kings for obj seconds, requests a stop of IE_CreateFish, and
    /// starts UnFreeze to reset m_freezeTime later. Skipped while this object is inactive, since
    /// Unity cannot start a coroutine on an inactive object.
    /// </summary>
    void OnCutDown(float obj)
    {
        Debuger.Log("On FishPoolMangager CutDown");
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        m_freezeTime = obj;
        var itor = mFish_ID_Dictionary.Values.GetEnumerator();
        while (itor.MoveNext())
        {
            NormalFish nf = itor.Current.GetComponent<NormalFish>();
            if (FishKingList.Contains(nf.FishType))
            {
                continue;
            }
            nf.Frozen(m_freezeTime);
        }
        StopCoroutine("IE_CreateFish");

        StartCoroutine(UnFreeze(obj));
    }

    IEnumerator UnFreeze(float time)
    {
        yield return new WaitForSeconds(time);
        m_freezeTime = 0;
        StopCoroutine("UnFreeze");
    }

    /// <summary>
    /// Exceptions are only logged, so a failure does not propagate out of OnDisable. Steps after
    /// the failing one are skipped.
    /// </summary>
    public void OnDisable()
    {
        try
        {
            ClearFishList();
            StopAllCoroutines();
            DestoryTip();
        }catch(Exception e)
        {
            Debuger.Log(e);
        }
    }

    /// <summary>
    /// 销毁提示TIP
    /// </summary>
	private void DestoryTip()
	{
        MusicMngr.Instance().DestroyAllSound();
        _gameMgr.Notify(UIGameMsgType.UINotify_Display_BaoJiPop, null);
	}

	/// <summary>
	/// Movement and formation behaviours are switched off before each fish returns to FishPool. The
	/// dictionary is cleared only after the loop, because the foreach is enumerating it.
	/// </summary>
	public void ClearFishList()
	{
		StopCoroutine("IE_CreateFish");
		foreach (GameObject fish in mFish_ID_Dictionary.Values) {
			(fish.transform.GetComponent<hoMove>() as Behaviour).enabled = false; 
			fish.transform.GetComponent<hoMove>().Stop(); 
			if(fish.transform.GetComponent<FishForFormation>())
            	(fish.transform.GetComponent<FishForFormation>() as Behaviour).enabled = false; 
			PoolManager.Pools["FishPool"].Despawn(fish.transform); 
		}	
		mFish_ID_Dictionary.Clear (); 
	}

    /// <summary>
    /// Drops the boss reference and the part entries without despawning their objects.
    /// </summary>
    void ClearBoss()
    {
        mCurBoss = null;
        mBossPart_ID_Dictionary.Clear();
    }

    #region server message
    /// <summary>
    /// 展示全屏炸弹死亡效果--服务器控制
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="type"></param>
    /// <param name="money"></param>
    /// <returns></returns>
    public int OnSimilarBombDie(Fish fish, FishType type, int money = 0)
    {
        // The sound and the reward effect play even when the bomb fish id is unknown, in which
        // case 0 is returned.
        MusicMngr.Instance().PlayRandomWordsByFish(fish.FishType);
        EffectMngr.Instance().CreateJiangLiOnPlayr(fish.ChairId, money, fish.FishType);
        int count = 0;
        if (!mFish_ID_Dictionary.ContainsKey(fish.FishId))
        {
            return count;
        }
        GameObject obj = mFish_ID_Dictionary[fish.FishId];
        obj.GetComponent<ISwimObj>().hunterID = fish.ChairId;
        obj.GetComponent<SimilarBombFish>().OnDie(type, money, true);
        // The bomb is removed before the snapshot so it is neither killed again nor counted.
        mFish_ID_Dictionary.Remove(fish.FishId);

        List<GameObject> valuelist = new List<GameObject>(mFish_ID_Dictionary.Values);
        List<int> keylist = new List<int>(mFish_ID_Dictionary.Keys);
        FishTemplate ft = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)type];
        if (ft == null)
        {
            return count;
        }
        var fo = valuelist.GetEnumerator();
        int index = 0;
        while (fo.MoveNext())
        {
            if (fo.Current.GetComponent<NormalFish>().FishType == type)
            {
                Fish fishq = new Fish();
                fishq.FishId = keylist[index];
                fishq.ChairId = fish.ChairId;
                fishq.FishType = type;
                OnhitDie(fishq, money, true);
            }
            index++;
        }
        // Counts on the snapshot taken before the kills, so the victims are still included: 3
        // matching fish with FishExpMin 5 give 15. Returns 0 when the type has no template.
        count = valuelist.Count(o => o.GetComponent<NormalFish>().FishType == type) * ft.FishExpMin;

        return count;
    }

    /// <summary>
    /// 展示全屏炸弹死亡效果--服务器控制(聚宝盆模式)
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="type"></param>
    /// <param name="money"></param>
    /// <returns></returns>
    public int OnCashCowSimilarBombDie(Fish fish, FishType type, int money = 0, int totalMoney = 0)
    {
        // Same flow as OnSimilarBombDie, except the reward effect shows totalMoney while the bomb
        // and each victim receive money.
        MusicMngr.Instance().PlayRandomWordsByFish(fish.FishType);
        EffectMngr.Instance().CreateJiangLiOnPlayr(fish.ChairId, totalMoney, fish.FishType);
        int count = 0;
        if (!mFish_ID_Dictionary.ContainsKey(fish.FishId))
        {
            return count;
        }
        GameObject obj = mFish_ID_Dictionary[fish.FishId];
        obj.GetComponent<ISwimObj>().hunterID = fish.ChairId;
        obj.GetComponent<SimilarBombFish>().OnDie(type, money, true);
        mFish_ID_Dictionary.Remove(fish.FishId);

        List<GameObject> valuelist = new List<GameObject>(mFish_ID_Dictionary.Values);
        List<int> keylist = new List<int>(mFish_ID_Dictionary.Keys);
        FishTemplate ft = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)type];
        if (ft == null)
        {
            return count;
        }
        var fo = valuelist.GetEnumerator();
        int index = 0;
        while (fo.MoveNext())
        {
            if (fo.Current.GetComponent<NormalFish>().FishType == type)
            {
                Fish fishq = new Fish();
                fishq.FishId = keylist[index];
                fishq.ChairId = fish.ChairId;
                fishq.FishType = type;
                OnhitDie(fishq, money, true);
            }
            index++;
        }
        count = valuelist.Count(o => o.GetComponent<NormalFish>().FishType == type) * ft.FishExpMin;

        return count;
    }

    /// <summary>
    /// 死亡前按按钮出鱼----服务器控制
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="list"></param>
    /// <param name="money"></param>
    public void OnLocalBombDie(Fish fish, List<Fish> list, int money = 0)
    {
        // The reward effect plays before the existence check; the sound plays only after it.
        EffectMngr.Instance().CreateJiangLiOnPlayr(fish.ChairId, money, fish.FishType);
        if (!mFish_ID_Dictionary.ContainsKey(fish.FishId))
        {
            return;
        }
        MusicMngr.Instance().PlayRandomWordsByFish(fish.FishType);

        GameObject _fish = mFish_ID_Dictionary[fish.FishId];
        _fish.GetComponent<ISwimObj>().hunterID = fish.ChairId;
        _fish.GetComponent<BombFish>().OnDie(fish.FishType, money);
        mFish_ID_Dictionary.Remove(fish.FishId);

        // Victims come from the server's list, not from a distance test. Bosses, fish kings, super
        // bosses and pearl oysters are skipped, and every victim shows the same money. Ids already
        // gone are ignored by OnhitDie.
        var itor = list.GetEnumerator();

        while (itor.MoveNext())
        {
            if (!BossFishList.Contains(itor.Current.FishType)
                && !FishKingList.Contains(itor.Current.FishType)
                && (!SuperBossFishList.Contains(itor.Current.FishType))
                && (itor.Current.FishType != FishType.Fish_PearlOyster)
            )
            {
                OnhitDie(itor.Current, money, true);
            }
        }
    }

    /// <summary>
    /// 死亡前按按钮出鱼--服务器控制(聚宝盆模式)
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="list"></param>
    /// <param name="money"></param>
    public void OnCashCowLocalBombDie(Fish fish, List<Fish> list, List<int> winList, int money = 0, int totalMoney = 0)
    {
        if (!mFish_ID_Dictionary.ContainsKey(fish.FishId))
        {
            return;
        }
        BombFish bombFish = mFish_ID_Dictionary[fish.FishId].GetComponent<BombFish>();
        EffectMngr.Instance().CreateJiangLiOnPlayr(fish.ChairId, totalMoney, fish.FishType);
		MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.CASH_MUSIC_SUPERBOMB, false);
        bombFish.hunterID = fish.ChairId;
        bombFish.OnDie(fish.FishType, money);
        mFish_ID_Dictionary.Remove(fish.FishId);

        // list and winList pair up by index, and only fish with a matching win amount die, without
        // a reward effect. Example: 5 fish and 3 amounts kill list[0..2] with winList[0..2]; a
        // null winList kills none.
        int winCount = 0;
        if (winList != null)
        {
            winCount = winList.Count;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (i < winCount)
            {
                OnhitDie(list[i], winList[i], false);
            }
        }
    }

    /// <summary>
    /// 全屏炸弹死亡---服务器控制
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="money"></param>
    /// <returns></returns>
    public int OnFullScreenBombDie(Fish fish, int money = 0, int gunValue = 0)
    {
        EffectMngr.Instance().CreateJiangLiOnPlayr(fish.ChairId, money, fish.FishType);
        int count = 0;
        if (!mFish_ID_Dictionary.ContainsKey(fish.FishId))
        {
            return count;
        }
        GameObject obj = mFish_ID_Dictionary[fish.FishId];
        obj.GetComponent<ISwimObj>().hunterID = fish.ChairId;
        obj.GetComponent<BombFish>().OnDie(fish.FishType, money);
        mFish_ID_Dictionary.Remove(fish.FishId);

        // Room id 1100 plays its own sound and follows its own kill rule below.
        if (Singleton<GameMgr>.Instance().RoomId == 1100)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.CASH_MUSIC_SUPERBOMB, false);
        }
        else
        {
            MusicMngr.Instance().PlayRandomWordsByFish(fish.FishType);
        }

        // Snapshot lists again, because OnhitDie removes entries.
        List<GameObject> valuelist = new List<GameObject>(mFish_ID_Dictionary.Values);
        List<int> keylist = new List<int>(mFish_ID_Dictionary.Keys);
        var fo = valuelist.GetEnumerator();
        int index = 0;
        while (fo.MoveNext())
        {
            Fish fishq = new Fish();
            fishq.ChairId = fish.ChairId;
            fishq.FishId = keylist[index];
            FishType ft = fo.Current.GetComponent<NormalFish>().FishType;
            // In room 1100 every remaining fish dies, bosses included, for gunValue × FishExpMin
            // with no reward effect (gunValue 10 and FishExpMin 30 give 300). Elsewhere bosses,
            // fish kings, super bosses and pearl oysters are spared, and victims pay 1000 ×
            // FishExpMin with the effect.
            if (Singleton<GameMgr>.Instance().RoomId == 1100)
            {
                int fishExp = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)ft].FishExpMin;
                OnhitDie(fishq, gunValue * fishExp, false);
            }
            else
            {
                if (!BossFishList.Contains(ft) && !FishKingList.Contains(ft) && !SuperBossFishList.Contains(ft) && (ft != FishType.Fish_PearlOyster))
                {
                    int fishExp = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)ft].FishExpMin;
                    OnhitDie(fishq, 1000 * fishExp, true);
                }
            }
            index++;
        }

        return count;
    }

    /// <summary>
    /// 定屏炸弹死亡
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="time"></param>
    /// <param name="money"></param>
    public void OnFixScreenBombDie(Fish fish, float time, int money = 0)
    {
        // Only the bomb fish dies here; its death animation receives the freeze time. The screen
        // freeze itself runs through ProsFixScreenBombDie.
        if (!mFish_ID_Dictionary.ContainsKey(fish.FishId))
        {
            return;
        }
        MusicMngr.Instance().PlayRandomWordsByFish(fish.FishType);
        GameObject obj = mFish_ID_Dictionary[fish.FishId];
        obj.GetComponent<ISwimObj>().hunterID = fish.ChairId;
        obj.GetComponent<BombFish>().OnDie(fish.FishType, money, true, time);
        mFish_ID_Dictionary.Remove(fish.FishId);
    }

    public void ProsFixScreenBombDie(float time, Vector3 bombPos)
    {
        // Shows the snow and bomb effects, freezes fish through OnCutDown, and opens the countdown
        // UI for the same time.
        EffectMngr.Instance().CreateLiLianChangEffect(LiLianChangEffect.XueHua, time);
        EffectMngr.Instance().CreateLiLianChangEffect(LiLianChangEffect.DingPin_ZhaDan,time,bombPos);
        OnCutDown(time);
        UIFixScreenCD fixscreenCd = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.FIXSCREENCD).GetComponent<UIFixScreenCD>();
        fixscreenCd.OnInitTime(time);
    }

    /// <summary>
    /// 珊瑚礁死亡效果---聚宝盆模式
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="money"></param>
    public Transform OnCashCowCoralReefDie(Fish fish, Fish newFish, int money = 0)
    {
        // Swaps a fish for a new type in place. The old object is destroyed through ObjDestroy,
        // and a prefab for newFish.FishType is spawned at the old position and angles. The new
        // object is stored under the old fish id key, while its component takes newFish.FishId.
        // Returns null when the old id is unknown.
        if (mFish_ID_Dictionary.ContainsKey(fish.FishId))
        {
            GameObject nFish = mFish_ID_Dictionary[fish.FishId];
            NormalFish nf = nFish.GetComponent<NormalFish>();
            Vector3 originalPos = nf.Position;
            Vector3 originalPosNew = new Vector3(originalPos.x, originalPos.y, originalPos.z);
            Vector3 originalAngle = nf.transform.eulerAngles;
            Vector3 originalAngleNew = new Vector3(originalAngle.x, originalAngle.y, originalAngle.z);

            nf.ObjDestroy();
            int fishNum  =(int) newFish.FishType;

            // The cash-cow slot is the type minus 87, so type 90 uses mCashCowFish[3].
            Transform t = PoolManager.Pools["FishPool"].Spawn(mCashCowFish[fishNum - 87]);
            t.position = originalPosNew;
            t.gameObject.SetActive(true);
            t.Rotate(Vector3.up, 90, Space.World);
            Vector3 tAngle = t.gameObject.transform.eulerAngles;
            tAngle.x = originalAngleNew.x;
            tAngle.y = originalAngleNew.y;
            tAngle.z = originalAngleNew.z;
            t.gameObject.transform.eulerAngles = tAngle;
            mFish_ID_Dictionary[fish.FishId] = t.gameObject;
            NormalFish nfNew = t.GetComponent<NormalFish>();

            _updateFishIndex(newFish.FishType);

            nfNew.FishId = newFish.FishId;
            nfNew.FishType = newFish.FishType;
            // Path movement is disabled, and the transform is returned to the caller.
            hoMove move = t.GetComponent<hoMove>();
            (move as Behaviour).enabled= false;
            return t;
        }
        return null;
    }

    /// <summary>
    /// Plays the death animation with money after a one-second delay.
    /// </summary>
    IEnumerator onCoralReefDie(NormalFish fish, int money)
    {
         yield return new WaitForSeconds(1f);
        fish.DoDieAnim(money);
    }

    /// <summary>
    /// 鱼被击中死亡---服务器控制
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="money"></param>
    /// <param name="isCreateJiangLi"></param>
    /// <param name="isAccident"></param>
    public void OnhitDie(Fish fish, int money = 0, bool isCreateJiangLi = true, bool isAccident = false)
    {
        EffectMngr eMng = EffectMngr.Instance();
        // Ids not in the dictionary are ignored, so repeated or late kill messages do nothing. The
        // fish type is read from the live object and replaces the type in the message.
        if (mFish_ID_Dictionary.ContainsKey(fish.FishId))
        {
            GameObject fishObj = mFish_ID_Dictionary[fish.FishId];
            fish.FishType = fishObj.GetComponent<NormalFish>().FishType;
            ISwimObj swimObj = fishObj.GetComponent<ISwimObj>();
            swimObj.hunterID = fish.ChairId;
            // Marked dead before the animation, so range queries, hit tests and the max-rate scan
            // skip the fish while it is still in the dictionary.
            swimObj.IsFishDead = true;
            swimObj.DoDieAnim(money);
            // Pearl oysters and types 120–122 get an extra death effect at the fish position, even
            // for accidental kills.
            if (fish.FishType == FishType.Fish_PearlOyster)
            {
                eMng.CreatePearlOysterDieEffect(fishObj.transform.position);
            }
            else if ((int)fish.FishType >= 120 && (int)fish.FishType <= 122)
            {
                eMng.CreateParticleEffect(fishObj.transform.position, EN_PREFAB_TYPE.TONGLEIZHADAN_EFFECT_01);
            }
            // Accidental kills skip the reward and big-fish effects below.
            if (!isAccident)
            {
                if (fishObj.GetComponent<ISwimObj>().FishConfig.CanRound)
                {
                    // For CanRound fish, a money of 0 returns here unless the fish is a poker fish
                    // caught by the local player. Returning skips the reward, the big-fish effects
                    // and the dictionary removal at the end of the method.
                    if (fish.FishType != FishType.Fish_Poker || _gameMgr.Self.ChairId != fish.ChairId)
                    {
                            if (money == 0)
                                return;
                    }

                    if (isCreateJiangLi)
                    {
                        eMng.CreateJiangLiOnPlayr(fish.ChairId, money, fish.FishType);
                    }
                }
                
               
                // Effect by type value: 10–17, 63–66, poker and red packet use BossFishDie, and
                // 35–40 use JuBu_ZhaDan. The boss lists, gold shark, dolphin and gold toad use
                // BossFishDieBig plus ShakeCamera(0.3f, 1.5f).
                if(((int)fish.FishType >= 10 && (int)fish.FishType <= 17)
                   ||
                    ((int)fish.FishType >= 63 && (int)fish.FishType <= 66)
                    || fish.FishType == FishType.Fish_Poker
                    || fish.FishType == FishType.Fish_RedPacket)
                {
                    eMng.CreateLiLianChangEffect(LiLianChangEffect.BossFishDie, 2f, fishObj.transform.position);
                }
                else if ((int)fish.FishType >= 35 && (int)fish.FishType <= 40)
                {
                    eMng.CreateLiLianChangEffect(LiLianChangEffect.JuBu_ZhaDan, 2f, fishObj.transform.position);
                }
                else if (
                    BossFishList.Contains(fish.FishType)
                    || FishKingList.Contains(fish.FishType)
                    || SuperBossFishList.Contains(fish.FishType) 
                    ||
                    fish.FishType == FishType.Fish_GoldShark ||
                    fish.FishType == FishType.Fish_Dolphin ||
                    fish.FishType == FishType.Gold_Toad
                    )
                {
                    eMng.CreateLiLianChangEffect(LiLianChangEffect.BossFishDieBig, 2f, fishObj.transform.position);
                    eMng.ShakeCamera(0.3f, 1.5f);
                }
            }
            // Removed here; this method does not despawn the object.
            mFish_ID_Dictionary.Remove(fish.FishId);
        }
    }
     
    /// <summary>
    /// Needs mCurBoss set, because every effect is placed at its position. Only the local seat gets
    /// the flying coins. When the seat is present, player money, score and exp are assigned the
    /// server values.
    /// </summary>
    public void OnGetOnGetMoneyByShootBoss(int chairId, ulong money, ulong score, ulong exp, int award)
    {
        EffectMngr eMng = EffectMngr.Instance();
        eMng.CreateCoinPoolEffect(EN_PREFAB_TYPE.COINEFFECT, mCurBoss.transform.position, .6f, award); 
        eMng.ShowScore(mCurBoss.transform.position, award, chairId, false);
        if (chairId == _gameMgr.Self.ChairId)
        {
            eMng.ShowGoldCoin(20, mCurBoss.transform.position, chairId, -1);
        }
        if (_gameMgr.HasPlayer(chairId))
        {
            _gameMgr.GetPlayer(chairId).Money = money;
            _gameMgr.GetPlayer(chairId).Score = score;
            _gameMgr.GetPlayer(chairId).Exp = exp;
        }
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_006_GOLDLITTLE, false);
    }

    public void OnCatchPart(Fish fish, int award, JsonObject itemList)
    {
        EffectMngr eMng = EffectMngr.Instance();
        if (mBossPart_ID_Dictionary.ContainsKey(fish.FishId))
        {
			MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_007_GOLDMUCH, false);

            GameObject _part = mBossPart_ID_Dictionary[fish.FishId];
            Debuger.Log("捕获物体道具数量" + itemList.Count);
            int count = 0;
            int j = itemList.Count;
            // Each item id and count pair flies from the part to the player, with its running
            // number and the total count passed along. Keys and values are parsed as integers.
            foreach (string s in itemList.Keys)
            {
                eMng.RoundFlyToPlayer(new Item(Utils.TryParseInt(s), Utils.TryParseInt(itemList[s])), fish.ChairId, _part.transform.position, count++, j);
            }
            _part.GetComponent<ISwimObj>().hunterID = fish.ChairId;
            fish.FishType = FishType.BossPart;
            eMng.CreateCoinPoolEffect(EN_PREFAB_TYPE.COINEFFECT, _part.transform.position, .6f, award);
            eMng.CreateCoinPoolEffect(EN_PREFAB_TYPE.COIN_JIANGLI, _part.transform.position, 2f, award); 
            eMng.CreateCoinPoolEffect(EN_PREFAB_TYPE.UILABEL, _part.transform.position, 2f, award); 
            // The part leaves the dictionary at once so later bullets ignore it, while the despawn
            // waits one second in PartDelayDestory.
            StartCoroutine(PartDelayDestory(_part));
            mBossPart_ID_Dictionary.Remove(fish.FishId);
        }
    }

    IEnumerator PartDelayDestory(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        PoolManager.Pools["FishPool"].Despawn(obj.transform);
    }

    /// <summary>
    /// Clears bullets, plays the boss death and hands off to DestroyBoss, which despawns after 3 s
    /// and reports the kill.
    /// </summary>
    public void OnBossHitDie(Fish fish, int award)
    {
        if (mCurBoss == null)
            return;
        _gameMgr.Notify(UIGameMsgType.UINotify_Clear_Bullet, null);
        Transform animator = mCurBoss.transform.Find("Animator");
        animator.GetComponent<BossObj>().BossDie();
        StartCoroutine(DestroyBoss(mCurBoss, fish, 3f, true));
    }

    /// <summary>
    /// Ends at once if mCurBoss is null. Otherwise, after the delay it despawns whatever mCurBoss
    /// holds, waits 0.7 s, clears mCurBoss and logs the challenge with fish.FishId. It then
    /// notifies either a kill, with the Fish, or an escape, with the id.
    /// </summary>
    IEnumerator DestroyBoss(GameObject boss, Fish fish, float time = 2, bool iscacth = true)
    {
        if (mCurBoss == null)
            yield break;
        yield return new WaitForSeconds(time);
        PoolManager.Pools["FishPool"].Despawn(mCurBoss.transform);
        yield return new WaitForSeconds(0.7f);
        mCurBoss = null;
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerBossChallengeEvents(fish.FishId);
        if (iscacth)
        {
            _gameMgr.Notify(UIGameMsgType.UINotify_Boss_Been_Killed, fish);
        }
        else
        {
            _gameMgr.Notify(UIGameMsgType.UINotify_Boss_Escape, fish.FishId);
        }
    }
    /// <summary>
    ///  Boss逃走        
    /// </summary>
    public void OnBossEscape()
    {
        if (mCurBoss == null)
            return;
        _gameMgr.Notify(UIGameMsgType.UINotify_Clear_Bullet, null);
        Transform animator = mCurBoss.transform.Find("Animator");
        animator.GetComponent<BossObj>().BossSurvival();
        // The boss is moved to the origin, and its id is wrapped in a bare Fish so DestroyBoss can
        // report the escape after 4.5 s.
        mCurBoss.transform.position = Vector3.zero;
        int fishId = mCurBoss.GetComponent<NormalFish>().FishId;
        Fish fish = new Fish();
        fish.FishId = fishId;
        StartCoroutine(DestroyBoss(mCurBoss, fish, 4.5f, false));
    }

    /// <summary>
    /// Destroys the given transform after five seconds.
    /// </summary>
    IEnumerator OnBossEscapeDelayTime(Transform bos)
    {
        yield return new WaitForSeconds(5);
        DestroyObject(bos);
    }

    /// <summary>
    /// Ignored when no boss is present; otherwise the skill goes to the BossObj on the Animator
    /// child.
    /// </summary>
    public void OnBossFire(Skill skill)
    {
        if (mCurBoss == null)
            return;
        mCurBoss.transform.Find("Animator").GetComponent<BossObj>().BossSkill(skill);
    }
	
    #endregion

    #region internal method
	
	/// <summary>
	/// Counts living fish of one type. CreateFish compares this with the template's MaxFishNum.
	/// </summary>
	private int GetFishNumByType(FishType type) {
        int ret = 0;

        Utils.ForEach(mFish_ID_Dictionary, (int i, GameObject f) =>
        {
            NormalFish nf = f.GetComponent<NormalFish>();
            if (nf.IsFishDead)
            {
                return;
            }
            if (nf.FishType == type)
            {
                ret++;
            }
        });

        return ret;
	}

	/// <summary>
	/// 创建并初始化路径
	/// </summary>
	/// <param name="fish">Fish.</param>
	/// <param name="pathNum">Path container.</param>
	/// <param name="isFishFomation">是否鱼阵创建.</param>
	public Transform CreateFish(Fish fish, PathManager pathNum = null, bool isFishFomation = false)
	{   
		// Spawn is refused in this order. First, in the dragon-nest room, for anything but the
		// dragon boss when the dragon status template is not 1 and CheckOverTime is positive. Then
		// in the Major room, for type values outside 1–122, for types without a template, for ids
		// already present, and for types already at MaxFishNum (0 or less means no cap).
		DragonNestMgr DrnestMag = Singleton<DragonNestMgr>.Instance(); 
		if(_gameMgr.RoomKindId ==GameType.DragonNest_Room
			&& DrnestMag.CurDragonStatus.TemplateId != 1
			&& DrnestMag.CheckOverTime(DrnestMag.FromStateTime, DrnestMag.SitDownSendTime) > 0
			&& fish.FishType != FishType.Fish_Boss_Dragon)
		{
			return null; 
		}
		if (_gameMgr.RoomKindId == GameType.Major_Room)
		{
			return null;
		}
		int fishType = (int)fish.FishType;
		if (fishType <= 0 || fishType >= 123)
			return null;
		FishTemplate oft = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[fishType];
		if (oft == null)
		{
			return null;
		}
		if (mFish_ID_Dictionary.ContainsKey(fish.FishId))
		{
			return null;
		}
		if (oft.MaxFishNum > 0)
		{
			if (this.GetFishNumByType(fish.FishType) >= oft.MaxFishNum)
				return null;
		}
		// Outside room id 1090, bosses, super bosses and nuclear fish play the warning sound
		// twice, and all but Fish_Boss_Play also raise the fish-coming tip.
		if (_gameMgr.RoomId != 1090)
		{
			if (BossFishList.Contains(fish.FishType) || SuperBossFishList.Contains(fish.FishType) || fish.FishType == FishType.Fish_Nuclear)
			{	// Boss提示播放音效
				//播放Boss驾到
				//BossFish提示
				if (fish.FishType != FishType.Fish_Boss_Play)
				{
					_gameMgr.Notify(UIGameMsgType.UINotify_Fish_Coming, fish.FishType);
				}
                StartCoroutine(RepeatPlaySound());
				
			}
		}

        // Only one fish king at a time. The manager switches to a new king type once, and a spawn
        // is refused while the previously recorded king id is still in the dictionary.
        if (FishKingList.Contains(fish.FishType) && _gameMgr.RoomId != 1090)
        {
            FishKingMgr fkm = Singleton<FishKingMgr>.Instance();
            if (fkm.CurrentFishType != fish.FishType)
            {
                fkm.CurrentFishType = fish.FishType;
                fkm.IsAlive = true;

                fkm.GetCurrentInfo(fish.FishType);
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Fish_Coming, fish.FishType);
            }

            if (mFish_ID_Dictionary.ContainsKey(fkm.CurFishKingId))
            {
                return null;
            }
            fkm.CurFishKingId = fish.FishId;
            
            StartCoroutine(RepeatPlaySound());
        }
		// Any exception while spawning or placing returns null and leaves the fish unregistered.
		try{
			Transform pre ;
			// Prefab choice: Fish_Boss_Play uses mFishPrefab[24], types 87–122 use
			// mCashCowFish[type − 87], and every other type uses mFishPrefab[type].
			if(fish.FishType == FishType.Fish_Boss_Play)
			{
				pre = PoolManager.Pools["FishPool"].Spawn(mFishPrefab[24]);
			}
            else if (fishType > 86 && fishType <= 122)
			{
                pre = PoolManager.Pools["FishPool"].Spawn(mCashCowFish[fishType - 87]);
            }
			else
			{
				pre = PoolManager.Pools["FishPool"].Spawn(mFishPrefab[fishType]);
			}
			// Pooled objects keep their last scale, so the sign of y is set on each spawn:
			// negative when the view is rotated, positive otherwise.
			Vector3 preRot =  pre.localScale;
			if(_gameMgr.IsRotated)
			{
				if(preRot.y > 0)
				{
					preRot.y = -preRot.y;
				}
			}
			else
			{
				if(preRot.y<0)
				{
					preRot.y = -preRot.y;
				}
			}
			pre.localScale = preRot;
			_compareMaxRateFish(oft, pre.gameObject);
			NormalFish ft = pre.GetComponent<NormalFish>(); 
			
			// The counter advances before it is read, so the first fish of a type in a counted
			// range gets 1 or 3, not 0.
			_updateFishIndex(fish.FishType);
			
			ft.FishId = fish.FishId;
			ft.FishType = fish.FishType;
			ft.SetFishType(ft.FishType, mFishIndexInLayer[fish.FishType]);
			
			hoMove move = pre.GetComponent<hoMove>(); 
			move.Reset(); 
			if (pre.GetComponent<FishForFormation>())
				(pre.GetComponent<FishForFormation>() as Behaviour).enabled = isFishFomation; 
			
			// Formation fish have path movement off and are driven by FishForFormation. Other fish
			// use the path only when MoveType is 0; fish with any other MoveType get no path or
			// position here.
			if (isFishFomation)
				(move as Behaviour).enabled = false; 
			else // 根据 MoveType判断是否需要发送新的轨迹
			if (move && ft.FishConfig.MoveType == 0)
			{
			    (move as Behaviour).enabled = true;
			   
		        move.pathContainer = pathNum;
				// FishTime becomes hoMove's speed. A LiveTime other than −1 or 0 places a fish
				// already under way at the waypoint matching the time that has passed.
				move.speed = fish.FishTime; 
				move.Start();
				if (fish.LiveTime != -1 && fish.LiveTime != 0)
				{
					// posIndex = floor(waypoint count × LiveTime / FishTime), kept between 0 and
					// count − 2. Example: with 20 waypoints and LiveTime at or beyond FishTime,
					// the result of 20 or more is clamped to 18.
					int posIndex = Math.Max(((int)(Math.Floor(pathNum.waypoints.Length * (fish.LiveTime / fish.FishTime)))), 0);
					if (posIndex > pathNum.waypoints.Length - 2)
					{
						posIndex = pathNum.waypoints.Length - 2;	// 特定情况下，posIndex会超出范围，此处设置最大值
					}
					pre.position = pathNum.waypoints[posIndex].position;
					move.currentPoint = posIndex;
					move.reCurrentPoint = posIndex;
				}
				else
				{
					pre.position = pathNum.waypoints[0].position;
				}
			}
			ft.DoSwimAnim();
			// Registered only after full setup, so a spawn that throws leaves no entry.
			mFish_ID_Dictionary[ft.FishId] = pre.gameObject;
			// May add the fish to the high-value pool and show a birth speech bubble.
			AddFishIntoSpecialFishPool(ft);
			return pre;
		}catch{
			return null;
		}
	}

	/// <summary>
	/// Raises the fish-coming tip two seconds later.
	/// </summary>
	private IEnumerator waitNotifyFishComing(FishType type)
	{
		yield return new WaitForSeconds(2f); 
		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Fish_Coming, type);
	}
	
	/// <summary>
	/// // 鱼阵中删除鱼
	/// </summary>
	/// <param name="fishId">Fish id.</param>
	public void DeleteFishForFormation(int fishId)
	{
		// Matches on the component's FishId, not the key. The loop breaks right after Remove,
		// because continuing to enumerate a changed dictionary would throw.
		foreach (GameObject fish in mFish_ID_Dictionary.Values) {
			if (fish.GetComponent<NormalFish>().FishId == fishId){
				(fish.transform.GetComponent<hoMove>() as Behaviour).enabled = false; 
				(fish.transform.GetComponent<FishForFormation>() as Behaviour).enabled = false; 
				PoolManager.Pools["FishPool"].Despawn(fish.transform);
				mFish_ID_Dictionary.Remove(fishId); 
				break;
			}
		}
	}



	/// <summary>
	/// 根据送过来的鱼类创建鱼并运行
	/// </summary>
	/// <param name="fish">Fish.</param>
	public void CreateFishAndRuning(Fish fish,List<int> fishList)
	{
        // Spawn messages are dropped unless a game is running.
        if (!_gameMgr.IsPlaying)
        {
            return;
        }
		FishTemplate oft = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)fish.FishType];
		// Path fish (MoveType 0) choose their path set by type. Valid PthType is 0–3 for fish
		// kings, special lines and pearl oysters, 0–87 for cash-cow types 87–122, and 0–99
		// otherwise. Single fish use the first id; groups go through coroutines.
		if (oft.MoveType == 0)
        {
            // In NineTw_Room a fish king falls through to the later branches.
            if (FishKingList.Contains(fish.FishType) && _gameMgr.RoomKindId != GameType.NineTw_Room)
            {
                if (fish.PthType < 0 || fish.PthType > 3)
                {
                    return;
                }
                if (fishList.Count <= 0)
                {
                    return;
                }
                fish.FishId = fishList[0];
                CreateFish(fish, FishPathMngr.Instance().GetFishKingPath(fish.PthType), false);
            }
			else if (SpecialLineList.Contains(fish.FishType))
			{
				if (fish.PthType < 0 || fish.PthType > 3)
				{
					return;
				}
				if (fishList.Count <= 0)
				{
					return;
				}
				fish.FishId = fishList[0];
				CreateFish(fish, FishPathMngr.Instance().GetBossFishPath(fish.PthType), false);
			}
            else if (fish.FishType == FishType.Fish_PearlOyster)
            {
				
                if (fish.PthType < 0 || fish.PthType > 3)
                {
                    return;
                }
				if (fishList.Count <= 0)
				{
					return;
				}
                fish.FishId = fishList[0];
                CreateFish(fish, FishPathMngr.Instance().GetPearlOysterPath(fish.PthType), false);
            }
            else if ((int)fish.FishType > 86 && (int)fish.FishType <= 122)
            {
                if (fish.PthType < 0 || fish.PthType > 87)
                {
                    return;
                }
                if (fishList.Count <= 0)
                {
                    return;
                }
                StartCoroutine(IE_CreateCashCowFish(fish, fishList));
            }
            else
            {
                if (fish.PthType < 0 || fish.PthType > 99)
                {
                    return;
                }
                StartCoroutine(IE_CreateFish(fish, fishList));
            }
        }
		else 
        {
			// Self-moving fish take the first id and get no path.
			if (fishList.Count <= 0)
			{
				return;
			}
			fish.FishId = fishList[0];
			CreateFish(fish);
		}
	}

    /// <summary>
    /// A single id spawns one fish on its cash-cow path. With more ids, shrimp and grass spawn in
    /// one frame on small-fish paths numbered PthType × 9 + i (PthType 2 gives 18–26 for nine
    /// fish). Other types spawn one per getCashCowFishWaitTime interval. The loop ends if the game
    /// stops playing.
    /// </summary>
    IEnumerator IE_CreateCashCowFish(Fish fish, List<int> fishList)
    {
        if (fishList.Count == 1)
        {
            fish.FishId = fishList[0];
            CreateFish(fish, FishPathMngr.Instance().GetCashCowPath(fish.PthType), false);
            yield return null;
        }
        else
        {
            if (fish.FishType == FishType.YQS_Fish_Shrimp || fish.FishType == FishType.YQS_Fish_Grass)
            {
                int pthType = fish.PthType;
                for (int i = 0; i < fishList.Count; i++)
                {
                    if (!_gameMgr.IsPlaying)
                    {
                        StopCoroutine("IE_CreateFish");
                        yield break;
                    }
                    // The same Fish object is reused with a new id each round. CreateFish copies
                    // the id and type into the spawned component, so earlier fish keep theirs.
                    fish.FishId = fishList[i];

                    // PthType is overwritten each round, so the original value was saved in
                    // pthType first.
                    fish.PthType = pthType * 9 + i;
                    CreateFish(fish, FishPathMngr.Instance().GetSmallFishPath(fish.PthType), false);
                }
            }
            else
            {
                for (int i = 0; i < fishList.Count; i++)
                {
                    if (!_gameMgr.IsPlaying)
                    {
                        StopCoroutine("IE_CreateFish");
                        yield break;
                    }
                    fish.FishId = fishList[i];
                    CreateFish(fish,FishPathMngr.Instance().GetCashCowPath(fish.PthType), false);
                    yield return new WaitForSeconds(getCashCowFishWaitTime(fish.FishType));
                }
            }
            StopCoroutine("IE_CreateCashCowFish");
        }
    }

	/// <summary>
	/// Same pattern for ordinary fish. Grass and shrimp groups spawn in one frame on small-fish
	/// paths PthType × 9 + i, and other types spawn one every _getFishWaitTime seconds on
	/// GetFishPath(PthType).
	/// </summary>
	IEnumerator IE_CreateFish(Fish fish,List<int> fishList)
	{
        if ((fish.FishType == FishType.Fish_Grass || fish.FishType == FishType.Fish_Shrimp) &&
             (fishList.Count >= 2 || fishList.Count <= 9))
        {
            int pthType = fish.PthType;
            for (int i = 0; i < fishList.Count; i++)
            {
                if (!_gameMgr.IsPlaying)
                {
                    StopCoroutine("IE_CreateFish");
                    yield break;
                }
                fish.FishId = fishList[i];

                fish.PthType = pthType * 9 + i;
                CreateFish(fish, FishPathMngr.Instance().GetSmallFishPath(fish.PthType), false);
            }
        }
        else
        {
            for (int i = 0; i < fishList.Count; i++)
            {
                if (!_gameMgr.IsPlaying)
                {
                    StopCoroutine("IE_CreateFish");
                    yield break;
                }
                fish.FishId = fishList[i];
                Debuger.Log("fish.PthType:"+fish.PthType);
                CreateFish(fish,FishPathMngr.Instance().GetFishPath(fish.PthType), false);
                yield return new WaitForSeconds(_getFishWaitTime(fish.FishType));
            }
        }

        StopCoroutine("IE_CreateFish");
	}

    /// <summary>
    /// Plays the boss-coming sound twice, 1.1 s apart.
    /// </summary>
    IEnumerator RepeatPlaySound()
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_029_BOSSCOMING, false);
        yield return new WaitForSeconds(1.1f);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_029_BOSSCOMING, false);
    }

    /// <summary>
    /// 创建boss部位分数
    /// </summary>
    /// <param name="award"></param>
    /// <param name="chairId"></param>
    public void CreateBossPartScore(int award, int chairId)
    {
        // Does nothing without a boss. Otherwise shows the award and 20 coins at the boss for the
        // given seat.
        if (mCurBoss == null)
            return;
        EffectMngr eMng = EffectMngr.Instance();
        eMng.ShowScore(mCurBoss.transform.position, award, chairId, false);
        eMng.ShowGoldCoin(20, mCurBoss.transform.position, chairId, -1);
    }

    /// <summary>
    /// Delegates to the BossObj under the current boss; errors are logged, not thrown.
    /// </summary>
    public void CreateBossPart(int partId, Vector3 pos, bool isSync, int pathPoint, float speed = 0.3f)
    {
        try
        {
            if (mCurBoss == null)
                return;
            Debuger.Log("产生BossPartId是" + partId);
			MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_004_NMW_DROP, false);
            mCurBoss.GetComponentInChildren<BossObj>().CreateBossPart(partId, pos, isSync, pathPoint, speed);

        }
        catch (Exception e)
        {
            Debuger.LogError("@error  :" + e);
        }
    }

	/// <summary>
	/// Instantiates a fresh copy of the part prefab at the origin, not through PoolManager, and
	/// tags it bosspart.
	/// </summary>
	public Transform CreateBossPartFromPool(int partID)
	{

        Transform _part = UnityEngine.Object.Instantiate(mBossPartPrefab[partID], Vector3.zero, Quaternion.identity) as Transform;
        _part.tag = "bosspart";
		return _part;
	}

    public void CreateBossFish(int bossId, Vector3 pos, bool isSync, int pathPoint, float speed = 0.3f)
    {
        try
        {
        	// Boss ids map to prefab and path slots by subtracting 2001: boss 2001 uses
        	// mBossPrefab[0] and boss path 0, and boss 2002 uses slot 1.
        	// loadBigBossFishAndPartPrefab must have filled these slots.
        	Transform Boss = UnityEngine.Object.Instantiate(mBossPrefab[bossId - 2001], Vector3.zero, Quaternion.identity) as Transform ;
            PathManager pathManager = FishPathMngr.Instance().GetBossFishPath(bossId - 2001);
            // The path goes to whichever mover the prefab carries. BossObj then receives the id,
            // path, sync flag, path point, position and speed.
            if (Boss.GetComponent<iMove>())
            {
                Boss.GetComponent<iMove>().pathContainer =
                pathManager;
            }
            if (Boss.GetComponent<hoMove>())
            {
                Boss.GetComponent<hoMove>().pathContainer =
                    pathManager;
                (Boss.GetComponent<hoMove>() as Behaviour).enabled = true;
            }
            Boss.GetComponentInChildren<BossObj>().SetPath(bossId, pathManager, isSync, pathPoint, pos, speed);

			// In a rotated view, the Animator child is turned 180° about x.
			if (_gameMgr.IsRotated)
			{
				Transform tran = Boss.transform.Find("Animator");
				Vector3 vec = tran.localEulerAngles;
				tran.localEulerAngles = new Vector3(vec.x + 180, vec.y, vec.z);
			}

            // The boss is stored in mCurBoss, not in mFish_ID_Dictionary, with FishType.Boss and
            // layer index 2.
            NormalFish boss = Boss.GetComponent<NormalFish>();
            boss.FishId = bossId;
            boss.IsBoss = true;
            boss.FishType = FishType.Boss;
            boss.IsFishDead = false;
            boss.SetFishType(boss.FishType, 2);
            Singleton<BossRoomMgr>.Instance().IsBossAlive = true;
            mCurBoss = Boss.gameObject;

            AddFishIntoSpecialFishPool(boss);
        }
        catch (Exception e)
		{ 
			Debuger.LogError("@error  :" + e);
		}
	}


	/// <summary>
	/// Only formation values 1–15 start a formation.
	/// </summary>
	public void ShowFormation(FISH_FORMATION type, Dictionary<int, FishType> fisharrayBoss = null)
	{
		if((int)type > 0 && (int)type < 16)
            Formation.Instance().initFormation(type, fisharrayBoss);
	}

    #region private method

    /// <summary>
    /// Advances the per-type layer counter CreateFish uses. Types 0–19 cycle 1..10, then 0. Types
    /// 20–29, the listed specials, 68–71, 107–116 and 117–122 step 3, 6, …, 30, then 0. Types
    /// 87–106 cycle 1..30, then 0, and all other types stay at 0.
    /// </summary>
    private void _updateFishIndex(FishType fishTyp) {
		if (!mFishIndexInLayer.ContainsKey(fishTyp))
		{
			mFishIndexInLayer[fishTyp] = 0;
		}

		// [0,9]
		if ((int)fishTyp >= 0 && (int)fishTyp <= 19)
		{
			if (mFishIndexInLayer[fishTyp] < 10)
			{
				mFishIndexInLayer[fishTyp]++;
			}
			else
			{
				mFishIndexInLayer[fishTyp] = 0;
			}
		}
		else if ((int)fishTyp >= 20 && (int)fishTyp <= 29)
		{
            if (mFishIndexInLayer[fishTyp] < 29)
            {
                mFishIndexInLayer[fishTyp] += 3;
            }
            else
            {
                mFishIndexInLayer[fishTyp] = 0;
            }
		}
		else if (fishTyp == FishType.Fish_PearlOyster
			|| fishTyp == FishType.Gold_Toad
			|| fishTyp == FishType.Ancient_Tortoise
            || ((int)fishTyp >= 68 && (int)fishTyp <= 71)
			)
		{
            if (mFishIndexInLayer[fishTyp] < 29)
            {
                mFishIndexInLayer[fishTyp] += 3;
            }
            else
            {
                mFishIndexInLayer[fishTyp] = 0;
            }
		}
        else if ((int)fishTyp >= 87 && (int)fishTyp <= 106)
        {
            if (mFishIndexInLayer[fishTyp] < 30)
            {
                mFishIndexInLayer[fishTyp]++;
            }
            else
            {
                mFishIndexInLayer[fishTyp] = 0;
            }
        }
        else if ((int)fishTyp >= 107 && (int)fishTyp <= 116)
        {
            if (mFishIndexInLayer[fishTyp] < 29)
            {
                mFishIndexInLayer[fishTyp] += 3;
            }
            else
            {
                mFishIndexInLayer[fishTyp] = 0;
            }
        }
		else if ((int)fishTyp >= 117 && (int)fishTyp <= 122)
		{
			if (mFishIndexInLayer[fishTyp] < 29)
			{
				mFishIndexInLayer[fishTyp] += 3;
			}
			else
			{
				mFishIndexInLayer[fishTyp] = 0;
			}
		}
    }
	
    /// <summary>
    /// Seconds between spawns in a group of ordinary fish; 2 s by default.
    /// </summary>
    private float _getFishWaitTime(FishType fishType)
    {
        switch (fishType)
        {
            case FishType.Fish_Shrimp:
				//长虾
                return 1f;
            case FishType.Fish_Grass:
				//水草
                return 1f;
            case FishType.Fish_Zebra:
				//斑马
                return 1.5f;
            case FishType.Fish_BigEars:
				//蝙蝠
                return 1.2f;
            case FishType.Fish_YellowSpot:
				//黄斑
                return 1.7f;
            case FishType.Fish_Ugly:
				//丑三
                return 1.7f;
            case FishType.Fish_Hedgehog:
				//刺猬
                return 1.6f;
            case FishType.Fish_BlueAlgae:
                return 2f;
            case FishType.Fish_Lamp:
				//灯笼
                return 2f;
            case FishType.Fish_Turtle:
				//海龟
                return 2.1f;
            case FishType.Fish_Trailer:
				//流沙
                return 2.1f;
            case FishType.Fish_Butterfly:
				//波纹
                return 2.3f;
            default:
                return 2f;
        }
    }

    /// <summary>
    /// Seconds between spawns in a group of cash-cow fish; 2 s by default.
    /// </summary>
    private float getCashCowFishWaitTime(FishType fishType)
    {
        switch (fishType)
        {
            case FishType.YQS_Fish_Shrimp:
                return 1.5f;
            case FishType.YQS_Fish_Grass:
                return 1.5f;
            case FishType.YQS_Fish_Zebra:
                return 1.5f;
            case FishType.YQS_Fish_BigEars:
                return 1.3f;
            case FishType.YQS_Fish_YellowSpot:
                return 1.6f;
            case FishType.YQS_Fish_Hedgehog:
                return 1.6f;
            case FishType.YQS_Fish_Ugly:
                return 1.6f;
            case FishType.YQS_Fish_Turtle:
                return 2f;
            case FishType.YQS_Fish_Butterfly:
                return 2f;
            default:
                return 2f;
        }
    }

    #endregion

   // 销毁鱼，清除鱼数组
	public void DestroyFish(GameObject fish)
	{
		// An ordinary fish is unhooked from movement and removed from the dictionary. A boss whose
		// id matches mCurBoss only clears that reference. Either way the max-rate fish is
		// rechecked and the object returns to FishPool, even when its id was unknown.
		int fishID = fish.GetComponent<ISwimObj>().FishId; 
		
		if (mFish_ID_Dictionary.ContainsKey(fishID) && fish.GetComponent<ISwimObj>().IsBoss == false)
		{
			if (fish.transform.GetComponent<hoMove>())
				(fish.transform.GetComponent<hoMove>() as Behaviour).enabled = false; 
			if(fish.transform.GetComponent<FishForFormation>())
		        (fish.transform.GetComponent<FishForFormation>() as Behaviour).enabled = false; 
			mFish_ID_Dictionary.Remove(fishID);

		}
		else if (mCurBoss != null && mCurBoss.GetComponent<ISwimObj>().FishId == fishID)
		{
			mCurBoss = null;
		}
        _maxRateFishDieCheck(fish);
		PoolManager.Pools["FishPool"].Despawn(fish.transform);
	}
    
	/// <summary>
	/// Distance in the x–y plane only; z is dropped. Example: (0,0,5) to (3,4,−2) gives 5.
	/// </summary>
	private float DirectionPosAToPosB(Vector3 startPos, Vector3 targetPos)
	{
		Vector3 sPos = new Vector3(startPos.x, startPos.y, 0); 
		Vector3 tPos = new Vector3(targetPos.x, targetPos.y, 0); 
		return Vector3.Distance(sPos, tPos); 
	}

	/// <summary>
	/// Adds every other fish within 3.6 units of the bomb to m_bombFishList as id → type; an id
	/// already present is overwritten.
	/// </summary>
	private void OnCatchSpacielFish(GameObject bomb, ref Dictionary<int, int> m_bombFishList)
	{
		foreach (int fkey in mFish_ID_Dictionary.Keys)
		{
			GameObject gFish = mFish_ID_Dictionary[fkey];
			if(bomb == gFish)
				continue; 
			NormalFish nFish = gFish.GetComponent<NormalFish>();
			float distanceFishBomb = DirectionPosAToPosB (gFish.transform.position, bomb.transform.position);

			if (distanceFishBomb <= 3.6f)
				m_bombFishList[fkey] = (int)nFish.FishType;
		}
	}

	/// <summary>
	/// 请求击中鱼，若获得打中鱼的返回则销毁鱼和子弹
	/// </summary>
	/// <param name="self">Bullet self.</param>
	/// <param name="fishes">Fishes.</param>
	/// <param name="bulletPosition">Bullet position.</param>
	public void RequestHitFish(Bullet self, List<NormalFish> fishes, Vector3 bulletPosition)
	{   
		// 鱼击中炸弹接口
        Player attackedPeople = _gameMgr.GetPlayer(self.ChairId);
        // Only bullets belonging to a seated human or robot player are reported.
        if (attackedPeople == null)
        {
            return;
        }
	
        if (!attackedPeople.IsPlayer && !attackedPeople.IsRobot)
        {
            return;
        }
		var list = new Dictionary<int, int>();
		var m_bombFishList = new Dictionary<int, int>(); 
		var ragerList = new Dictionary<int, int>();
        int fishId = -1;

		// With a net range of 0 or less, or a locked bullet, exactly the touched fish are
		// reported, plus the neighbours of any local or limited bombs among them.
		if (self.Data.netRange <= 0 || self.isLockState)
		{
			for (int i = 0; i < fishes.Count; i++)
			{
				list[fishes[i].FishId] = (int)fishes[i].FishType;
				if (fishes[i].FishType == FishType.local_Bomb || fishes[i].FishType == FishType.YQS_Fish_LimitedBomb)
				{
					//遍历场景中我的所有鸡豆草的坐标，满足条件的鱼将作为请求传过去
					OnCatchSpacielFish (fishes[i].gameObject, ref m_bombFishList);
				}
			}
		}
		else
		{
                // Net bullets measure distance from the first touched fish, or from the bullet
                // position when none was touched.
                NormalFish nFish = fishes.Count > 0 ? fishes[0] : null;
				Vector3 pos = fishes.Count > 0 ? fishes[0].transform.position : bulletPosition;
            
				// In the boss room the boss comes first, when touched or within net range. The
				// list is sent with OnHitBossToSever, and the method ends if it holds entries.
				// Otherwise parts are tried the same way, recorded under the value 20, and sent
				// again.
				if (_gameMgr.RoomKindId == GameType.Boss_room)
				{	//大Boss
                    if (nFish != null && nFish.FishType == FishType.Boss && CurBoss.gameObject == nFish.gameObject)
					{
						list[nFish.FishId] = (int)nFish.FishType;
					}
					else if (CurBoss != null)
					{	//这个地方之前的倍率大Boss逻辑有问题 但因为大Boss有自己的协议，所以能进这个循环，但是直接传了NULL进来，所以大Boss只能通过服务器返回值才能知道自己倍率是否变更
						GameObject curBoss = CurBoss;
                        NormalFish nFishBoss = curBoss.transform.GetComponent<NormalFish>();
                        if (nFishBoss.IsFishDead)
                        {
                            return;
                        }
                        Vector3 bossTargetPos = curBoss.transform.position;
                        float distanceBossBullet = DirectionPosAToPosB(bossTargetPos, pos);
                        if (distanceBossBullet < self.Data.netRange)
                        {
                            list[nFishBoss.FishId] = (int)nFishBoss.FishType;
                        }
					}
					MonoSingleton<NetMgr>.Instance().OnHitBossToSever(list, self);
					if (list.Count > 0)
					    return;
                    if (nFish != null && nFish.FishType == FishType.BossPart && mBossPart_ID_Dictionary.ContainsValue(nFish.gameObject))
					{
						list[nFish.FishId] = (int)nFish.FishType;
					}
					else if (mBossPart_ID_Dictionary.Count > 0)
					{
						Dictionary<int, GameObject>.KeyCollection iter = mBossPart_ID_Dictionary.Keys;
						foreach (int key in iter)
						{
							GameObject obj = mBossPart_ID_Dictionary[key];
							NormalFish nf = obj.GetComponent<NormalFish>();
                            if (nf.IsFishDead)
                            {
                                continue;
                            }
							float distanceBossBullet = DirectionPosAToPosB(obj.transform.position, pos);
							//大Boss的Part特殊处理
							if (distanceBossBullet < self.Data.netRange && (mBossPart_ID_Dictionary.ContainsValue(obj)))
							{
                                list[nf.FishId] = 20;
							}
						}
					}
					MonoSingleton<NetMgr>.Instance().OnHitBossToSever(list, self);
					if (list.Count > 0)
						return;
				}

                // In room id 1100, all touched fish are listed and distances are measured from the
                // bullet.
                if (Singleton<GameMgr>.Instance().RoomId == 1100)
                {
                    pos = bulletPosition;
                    // 聚宝盆 打中鱼按照最高倍率处理，击中的鱼必然为网内唯一一条，此处不单独处理nFish，全部包含在mFish_ID_Dictionary的list里
                    for (int i = 0; i < fishes.Count; i++)
                    {
                        list[fishes[i].FishId] = (int)fishes[i].FishType;
                    }
                }
                

				// Adds other living fish inside netRange, stopping once the list holds 10 entries.
				// Bombs among them bring in their neighbours.
				foreach (int fkey in mFish_ID_Dictionary.Keys)
				{
					GameObject gFish = mFish_ID_Dictionary[fkey];
					NormalFish nFishSec = gFish.GetComponent<NormalFish>();

                    if (nFishSec.IsFishDead)
                    {
                        continue;
                    }
					if (list.ContainsKey(fkey))
						continue; 
					float distanceFishBullet = DirectionPosAToPosB(gFish.transform.position, pos);
					if (distanceFishBullet > self.Data.netRange)
					{
						continue;
					}
                    if (list.Count >= 10)
                    {	// 若list鱼的数量超过10条，则打断遍历
                        break;
                    }
                    list[fkey] = (int)nFishSec.FishType;
					if (nFishSec.FishType == FishType.local_Bomb || nFishSec.FishType == FishType.YQS_Fish_LimitedBomb)
					{
                        OnCatchSpacielFish(gFish, ref m_bombFishList);
					}
				}
				// Rage bullets also pick random extra fish. None are picked when 6 or fewer fish
				// are on screen; otherwise each living fish is taken with chance 6 / count, up to
				// 10. Example: with 30 fish each has about a one-in-five chance.
				if (self.RageSkill != null)
				{ 
					foreach (int fkey in mFish_ID_Dictionary.Keys)
					{
						GameObject gFish = mFish_ID_Dictionary[fkey];
						NormalFish nFishSec = gFish.GetComponent<NormalFish>();

                        if (nFishSec.IsFishDead)
                        {
                            continue;
                        }
						float distanceFishBullet = DirectionPosAToPosB(gFish.transform.position, pos);
						if(mFish_ID_Dictionary.Count <= 6 || (UnityEngine.Random.value > 6f/mFish_ID_Dictionary.Count))
						{
							continue;
						}
                        if (ragerList.Count >= 10)
                        {
                            break;
                        }
						ragerList[fkey] = (int)nFishSec.FishType;
					}
				}
				// The touched fish is added to both lists and sent as the main target, unless it
				// is a boss or part or is already listed.
				if (nFish != null && nFish.FishType != FishType.Boss && nFish.FishType != FishType.BossPart && !list.ContainsKey(nFish.FishId))
				{
					list[nFish.FishId] = (int)nFish.FishType;
					ragerList[nFish.FishId] = (int)nFish.FishType;
					fishId = nFish.FishId;
				}
		}
		// Normal shots are sent only when something was hit; skill shots are sent even with an
		// empty list.
		if (self.Skill == null || self.Skill.isNormal)
		{
			if (list.Count > 0)
			{   
				// Warning 寻找非Boss类型的鱼进行打击
				MonoSingleton<NetMgr>.Instance().OnHitFishToSever(list, self, m_bombFishList, ragerList, fishId);
			}
		}
		else
		{
			MonoSingleton<NetMgr>.Instance().OnHitFishToSeverBySkill(list, self.ChairId, m_bombFishList);
		}
	}

	/// <summary>
	/// Resolved from ResLoadManager the first time a lock marker is added or removed.
	/// </summary>
	private string lockFishPath;
	/// <summary>
	/// Puts a lock-marker buff with time 1 on every active fish in LargetExpFishPool. Inactive fish
	/// are skipped but stay in the pool.
	/// </summary>
	public void CheckLargeFish()
	{
		if (string.IsNullOrEmpty(lockFishPath))
		{
            lockFishPath = ResLoadManager<EN_PREFAB_TYPE, Transform>.GetPath(EN_PREFAB_TYPE.LILIANCHANG_SUODINGONFISH);
		}
		if (LargetExpFishPool.Count <= 0)
		{
			return;
		}
		lock (LargetExpFishPool)
		{
            foreach (NormalFish fish in LargetExpFishPool)
            {
                if (fish.gameObject.activeInHierarchy == false)
                {
                    continue;
                }
                fish.AddBuff(lockFishPath, 1);
            }
        }
    }

    /// <summary>
    /// Removes the lock marker from every pooled fish, active or not.
    /// </summary>
    public void ClearLargeFish()
    {
        if (string.IsNullOrEmpty(lockFishPath))
        {
            lockFishPath = ResLoadManager<EN_PREFAB_TYPE, Transform>.GetPath(EN_PREFAB_TYPE.LILIANCHANG_SUODINGONFISH);
        }
        if (LargetExpFishPool.Count <= 0)
        {
            return;
        }
        lock (LargetExpFishPool)
        {
            foreach (NormalFish fish in LargetExpFishPool)
            {
                fish.RemoveBuff(lockFishPath);
            }
        }
    }

	public void RemoveFishFromLargeExpFishPool(NormalFish fish)
	{
		if (LargetExpFishPool.Contains(fish))
		{
			LargetExpFishPool.Remove(fish);
		}
	}

    /// <summary>
    /// Runs for each spawn, but only while the regular-room or nuclear-war-room UI is shown. Fish
    /// with FishExpMin of 40 or more join LargetExpFishPool. A birth speech shows when
    /// FishBornSpeakRate ≥ Random.value, so a rate of 0.25 shows on roughly a quarter of spawns.
    /// </summary>
    private void AddFishIntoSpecialFishPool(NormalFish fish)
    {
        if (fish == null || fish.IsFishDead || fish.gameObject.activeInHierarchy == false)
        {
            return;
        }
        if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.REGULARROOM) == false &&
            MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.NUCLEARWARROOM) == false)
        {
            return;
        }

        FishTemplate ft = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)fish.FishType];
        if (ft.FishExpMin >= 40)
        {
            LargetExpFishPool.Add(fish);
        }

        if (ft.FishBornSpeakRate >= UnityEngine.Random.value)
        {
            this.fs.StartShow(fish.gameObject, ft.FishBornSpeakTime, ft.FishBornSpeakContent);
        }
    }

    /// <summary>
    /// Deactivates the pooled high-value fish before emptying the list.
    /// </summary>
    private void ClearLargeExpFishPool()
    {
        if (LargetExpFishPool.Count <= 0)
        {
            return;
        }
        foreach (NormalFish nf in LargetExpFishPool)
        {
            if (nf != null)
            {
                nf.gameObject.SetActive(false);
            }
        }
        LargetExpFishPool.Clear();
    }

    /// <summary>
    /// In regular rooms, a hit shows the hit speech with probability FishHitSpeakRate.
    /// </summary>
    public void HitFishSpeak(NormalFish nf)
    {
        if (_gameMgr.IsInRegularRooms)
        {
            FishTemplate ft = nf.FishConfig;
            if (ft != null && ft.FishHitSpeakRate >= UnityEngine.Random.value)
            {
                this.fs.StartShow(nf.gameObject, ft.FishHitSpeakTime, ft.FishHitSpeakContent);
            }
        }
    }

    /// <summary>
    /// Builds a thunder line through the fish named in fishIdList, starting at the target fish when
    /// it is present. Needs at least two ids and a skill type with a color; KUANG_NU_FEI_DAN and
    /// unlisted types add nothing. time becomes the largest value in the list.
    /// </summary>
    public void AddThunderBuff(JsonObject fishIdList, EN_RAGESKILL_TYPE skillType, int targetFishId)
    {
        if (fishIdList.Count <= 1)
        {
            return;
        }
        if (skillType == EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN)
        {
            return;
        }
        float time = 0;
        List<GameObject> fishList = new List<GameObject>();
        if (mFish_ID_Dictionary.ContainsKey(targetFishId))
        {
            fishList.Add(mFish_ID_Dictionary[targetFishId]);
        }
        Utils.ForEach(fishIdList, (string k, object v) =>
        {
            int key = Utils.TryParseInt(k);
            if (mFish_ID_Dictionary.ContainsKey(key) && targetFishId != key)
            {
                fishList.Add(mFish_ID_Dictionary[key]);
            }
            time = Math.Max(time, Utils.TryParseFloat(v));
        });
        // Each listed skill type gets its own line color.
        UnityEngine.Color color = UnityEngine.Color.white;
        switch (skillType)
        {
            case EN_RAGESKILL_TYPE.BING_DAN_TU_XI:
                color = NGUIMath.HexToColor(1993211903u);
                break;
            case EN_RAGESKILL_TYPE.DIAN_GUANG_TU_XI:
                color = NGUIMath.HexToColor(3849519103u);
                break;
            case EN_RAGESKILL_TYPE.SHUANG_BEI_JIN_XI:
                color = NGUIMath.HexToColor(4283976191u);
                break;
            case EN_RAGESKILL_TYPE.LIN_HUN_SUO_LIAN:
                color = NGUIMath.HexToColor(1912559359u);
                break;
            case EN_RAGESKILL_TYPE.XI_SU_LIE_YAN:
                color = NGUIMath.HexToColor(4292169215u);
                break;
            default:
                return;
        }
        FishThunderBuff ftb = new FishThunderBuff(fishList, color, time);
        buffList.Add(ftb);
    }

    private void RemoveThunder(FishThunderBuff ftb)
    {
        if (buffList.Contains(ftb))
        {
            buffList.Remove(ftb);
        }
    }

    /// <summary>
    /// Destroys every buff's line object before dropping the list.
    /// </summary>
    public void ClearAllThunderBuff()
    {
        buffList.ForEach(b =>
        {
            b.Clear();
        });
        buffList.Clear();
    }

	void Update () {
        // Speech bubbles and thunder lines advance only while playing with the regular-room UI
        // shown.
        if (_gameMgr.IsPlaying && MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.REGULARROOM))
        {
            fs.UpdateShow();
            // An index loop is used because a buff's Update can call RemoveThunder and shrink
            // buffList; a foreach would throw on that change.
            for (int i = 0; i < buffList.Count; i++)
            {
                buffList[i].Update();
            }
        }
        // Runs once after Awake or ReconnetReset, on the first frame the resync dictionary has
        // entries. It marks the game as playing and rebuilds the dragon boss from it; other synced
        // fish are not created in this block.
        if (isSysFish == false && Fish_SyschronDic != null && Fish_SyschronDic.Count > 0)
        {
            isSysFish = true;
            _gameMgr.IsPlaying = true;
            DragonNestMgr dnm = Singleton<DragonNestMgr>.Instance();
            Utils.ForEach(Fish_SyschronDic, (int i, Fish f) => {
                var tempShowLists = new List<int>();
                tempShowLists.Add(Utils.TryParseInt(i));
                if (f.FishType == FishType.Fish_Boss_Dragon)
                {
                    CreateFishAndRuning(f, tempShowLists);
                    if (dnm.DragonSyn == null)
                        dnm.DragonSyn = new DragonSyncInfo();
                    dnm.DragonSyn.FishId = f.FishId;
                    dnm.DragonSyn.LiveTime = f.LiveTime;
                    dnm.DragonSyn.SendTime = f.SendTime;
                    dnm.DragonSyn.Runtime = f.Runtime; 
                    if (dnm.DragonSyn.DragonFish == null)
                        dnm.DragonSyn.DragonFish = new Fish();
                    dnm.DragonSyn.DragonFish = f;
                    //同步特效鱼
                    GameObject dragonObj = mFish_ID_Dictionary[f.FishId];
                    dragonObj.GetComponent<FishBossDragon3D>().OnChangeDragon(null);
                    var DragonFish = f;
                    dragonObj.GetComponent<FishBossDragon3D>()._doSync(Vector3.zero, (float)DragonFish.Runtime, 0f, dnm.SitDownSendTime, string.Empty);
                }
            });
        }
	}

    /// <summary>
    /// Queues a poker-fish action built from fixed sample data.
    /// </summary>
    void TestFishPokerAction(int typeId)
    {
        FishPokerData data = new FishPokerData();
        data.TypeId = typeId;
        data.Rate = 100;
        data.Money = 1000000;
        data.Awards = new List<Item>();
        data.Awards.Add(new Item(1001, 10000));
        data.Awards.Add(new Item(2001, 1000));

        Singleton<FishActionMgr>.Instance().Add(() =>
            {
            FishActionMgr.PlayFishPokerAction(data);
       });
    }

    /// <summary>
    /// Spawns a fish of the given type on path 84 with FishTime 10 and the default id.
    /// </summary>
    void TestCreateFish(FishType fishType)
    { 
		Fish fish = new Fish();
		System.Random rd = new System.Random();
        
        fish.FishType = fishType;
        fish.PthType = 84;
        fish.FishTime = 10;
        CreateFish(fish, FishPathMngr.Instance().GetFishPath(fish.PthType), false);
    }

    /// <summary>
    /// Guards the one-time resync in Update; ReconnetReset clears it.
    /// </summary>
    bool isSysFish = false;
    GameMgr _gameMgr;
    //类鱼斯语
    private class FishSpeak
    {
        /// <summary>
        /// One bubble: the fish it follows, its slot number, its UI element and the seconds left.
        /// </summary>
        private  class singleFishSpeak
        {
            public GameObject go;
            public int index;
            public UIFishSpeak gp;
            public float time = 0.5f;
        }

        /// <summary>
        /// Created on first use from the speech-bubble UI prefab.
        /// </summary>
        Utils.SimplePool<UIFishSpeak> pool = null;
        /// <summary>
        /// Rotates through slots 0..MAX−1. The first bubble gets slot 1, then 2, 3, 0, 1 and so on.
        /// </summary>
        int curIndex = 0;
        private const int MAX = 4;
        /// <summary>
        /// Keyed by fish object, so a fish has at most one bubble. Entries stay until they are
        /// evicted or Hide runs.
        /// </summary>
        Dictionary<GameObject, singleFishSpeak> list = new Dictionary<GameObject, singleFishSpeak>();

        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="showFish"></param>
        /// <param name="totalTime"></param>
        /// <param name="curContent"></param>
        public void StartShow(GameObject showFish, float totalTime, string curContent)
        {
            if (pool == null)
            {
                pool = new Utils.SimplePool<UIFishSpeak>(MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.UIFISHSPEAK).transform);
            }
            // A fish that already has a bubble only has it repositioned; its text and timer stay.
            if (list.ContainsKey(showFish))
            {
                list[showFish].gp.ResetPos(EffectMngr.Instance().SceneToUiPos(showFish.transform.position));
            }
            else
            {
                curIndex++;
                if (curIndex >= MAX)
                {
                    curIndex = 0;
                }

                // When four bubbles exist, the entry holding the slot about to be reused is
                // dropped.
                if (list.Count >= MAX)
                {
                    GameObject delObj = null;
                    foreach (var pair in list)
                    {
                        if (pair.Value.index == curIndex)
                        {
                            delObj = pair.Key;
                        }
                    }
                    //websocket偶尔会出现新鱼过来时，旧鱼没有销毁，导致出现操作死锁，这里重置一下方式操作死锁
                    if (delObj!=null)
                    {
                        list.Remove(delObj);
                    }
                }
                list[showFish] = new singleFishSpeak();
                list[showFish].go = showFish;
                list[showFish].index = curIndex;
                // The pooled UI element is requested with the slot number as its name.
                list[showFish].gp = pool.Create(curIndex.ToString(), UIMgr.UIRoot , Vector3.one);
                list[showFish].gp.SetInfo(EffectMngr.Instance().SceneToUiPos(showFish.transform.position), curContent);
                list[showFish].time = totalTime;
            }
        }

        /// <summary>
        /// 帧更新
        /// </summary>
        public void UpdateShow()
        {
             // Counts down each bubble. A bubble whose fish is gone, inactive or out of time is
             // hidden and its timer held at 0; the rest follow their fish in UI space.
             lock (list)
            {
                foreach (var pair in list.Values)
                {
                    pair.time -= Time.deltaTime;
                    if (pair.go == null || !pair.go.activeInHierarchy || pair.time <= 0)
                    {
                        pair.time = 0;
                        if (pair.gp != null && pair.gp.gameObject.activeInHierarchy)
                        {
                            Utils.SetActive(pair.gp, false);
                        }
                        continue;
                    }
                    pair.gp.ResetPos(EffectMngr.Instance().SceneToUiPos(pair.go.transform.position));
                }
            }
        }

        /// <summary>
        /// Destroys all pooled bubbles and forgets every entry.
        /// </summary>
        public void Hide()
        {
            if (pool != null)
            {
                pool.DestoryAll();
            }
            list.Clear();
        }
    }

    //闪电效果
    private class FishThunderBuff
    {
        /// <summary>
        /// The fish the line links, in order. Missing or inactive fish are pruned in Update.
        /// </summary>
        public List<GameObject> fishes; 
        public LineRenderer lines;
        /// <summary>
        /// Seconds left; the constructor sets it to 3.
        /// </summary>
        private float time;
        private bool isDirty;
        

        private FishThunderBuff() { }

        /// <summary>
        /// Creates nothing with fewer than two fish. Otherwise it instantiates the line prefab and
        /// starts IEShowThunder on the FishPoolMngr singleton, because this class is not a
        /// MonoBehaviour.
        /// </summary>
        public FishThunderBuff(List<GameObject> fishList, Color color, float t)
        {
            if (fishList.Count <= 1)
            {
                return;
            }
            Transform obj = UnityEngine.Object.Instantiate(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.LINERAGESKILL)) as Transform;
            this.lines = obj.GetComponent<LineRenderer>(); 

            this.fishes = fishList;
            this.time = 3;
            FishPoolMngr.Instance().StartCoroutine(IEShowThunder(color));
        }
        ~FishThunderBuff()
        {
            this.Clear();
        }

        /// <summary>
        /// Reveals the line one fish every 0.1 s, skipping missing or inactive fish.
        /// </summary>
        public IEnumerator IEShowThunder(Color color) 
        {
            int index = 0;
            this.lines.SetWidth(0.8f, 0.8f);
            this.lines.SetVertexCount(this.fishes.Count);
            this.lines.SetColors(color, color);
            for (int i = 0; i < this.fishes.Count; i++)
            {
                if (this.fishes[i] == null || !this.fishes[i].activeInHierarchy)
                {
                    continue;
                }
                this.lines.SetPosition(index++, this.fishes[i].transform.position);

                yield return new WaitForSeconds(0.1f);
            }
        }

        /// <summary>
        /// When time runs out, the line is destroyed and the buff removes itself from the manager's
        /// list. Otherwise it drops missing or inactive fish and redraws one vertex per remaining
        /// fish each frame.
        /// </summary>
        public void Update() 
        {
            if (this.time <= 0)
            {
                this.Clear();
                FishPoolMngr.Instance().RemoveThunder(this);
                return;
            }
            this.time -= Time.deltaTime;
            this.isDirty = false;
            for (int i = this.fishes.Count - 1; i >= 0; i--)
            {
                if (this.fishes[i] == null || !this.fishes[i].activeInHierarchy)
                {
                    this.fishes.RemoveAt(i);
                    this.isDirty = true;
                }
            }
            if (this.isDirty)
            {
                // When a fish was dropped, the old positions are reset before the redraw.
                this.lines.SetPositions(new Vector3[] { Vector3.zero });
            }
            if (this.fishes.Count >= 1)
            {
                GameObject pre = this.fishes[0];

                this.lines.SetVertexCount(this.fishes.Count);
                for (int i = 0; i < this.fishes.Count; i++)
                {
                    this.lines.SetPosition(i, this.fishes[i].transform.position);
                }
            }
        }

        public void Clear()
        {
            if (this.fishes != null)
            {
                this.fishes.Clear();
            }
            if (this.lines != null)
            {
                UnityEngine.Object.Destroy(this.lines.gameObject);
            }
        }
    }
    #endregion

}
