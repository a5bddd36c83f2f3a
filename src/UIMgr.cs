/*
 * Opens, hides and tracks the game's UI screens, keyed by EN_UI_TYPE. LoadUI loads a prefab from
 * Resources, clones it under the scene's UIRoot and caches it. CreateUI activates the cached
 * screen and DestoryUI only deactivates it, so a screen is built once and then reused. Awake
 * builds the set of screens that skip the depth controller, registers message handlers with
 * GameMgr and Utils, and then builds the click-bubble effect, which Update replays on each Fire1
 * press. Each handler turns one object payload into CreateUI or DestoryUI calls, often inside a
 * manager's data callback, and what a null payload means differs from handler to handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using FrameWork;
using SimpleJson;

/// <summary>
/// Scene component used as a singleton; other code reaches it through
/// MonoSingleton&lt;UIMgr&gt;.Instance(), and Awake assigns _instance from that call.
/// </summary>
[AddComponentMenu("Game/UIMgr")]
public class UIMgr : MonoSingleton<UIMgr>
{
	/// <summary>
	/// Cached transform of the scene's UIRoot, shared by all callers through the static UIRoot
	/// property, which looks it up again whenever it is missing or inactive.
	/// </summary>
	private static Transform _uiRoot;
	/// <summary>
	/// Click-bubble particle effect that CreatePop clones under UIRoot; Update shows, moves and
	/// replays it on each press, and rebuilds it if it has been destroyed.
	/// </summary>
	private ParticleLayer ClickPop;
	private Vector3 clickVec;
	/// <summary>
	/// UI types that CreateUI opens without asking for a UIPanelControllor. The set is filled once
	/// in initUIDepthControlIgnoreList during Awake, and CreateUI reads it, so no screen can be
	/// created through CreateUI before Awake has run.
	/// </summary>
	private HashSet<EN_UI_TYPE> m_UIDepthControlIgnoreList;

	/// <summary>
	/// One slot per UI type, holding either a scene instance or, when filled through GetPrefab, the
	/// prefab asset itself. Hidden screens stay here, and that is how CreateUI reuses them instead
	/// of reloading them.
	/// </summary>
	Dictionary<EN_UI_TYPE, GameObject> cache = new Dictionary<EN_UI_TYPE, GameObject>(); //缓存

	/// <summary>
	/// Overwrites any existing entry for the type; in this class it is called from LoadUI after a
	/// cache miss.
	/// </summary>
	void MyAdd(EN_UI_TYPE uiType, GameObject go)
	{
        cache[uiType] = go;
	}

	/// <summary>
	/// Forgets the cached object for one type but leaves the GameObject in the scene, so a later
	/// LoadUI for that type loads and clones a new copy. A type that is not cached returns at once.
	/// </summary>
	public void clear(EN_UI_TYPE uiType)
	{
		if (cache.ContainsKey(uiType) == false)
		{
			return;
		}

		if( null != cache[uiType])
		{
				cache[uiType] = null;
		}
		cache.Remove(uiType);

	}

	/// <summary>
	/// Works on a snapshot of the keys because clear removes entries, and a Dictionary cannot be
	/// changed while its Keys collection is being enumerated; the final Clear empties anything
	/// left.
	/// </summary>
	public void clearAll()
    {
		List<EN_UI_TYPE> uiList = new List<EN_UI_TYPE>(cache.Keys);

		while (uiList.Count > 0) {
			clear (uiList[0]);
			uiList.RemoveAt (0);
		}

		cache.Clear ();
	}

    /// <summary>
    /// Returns null when the type is absent or when its object has been destroyed, because
    /// UnityEngine.Object's overloaded null test treats destroyed objects as null; LoadUI then
    /// reloads such a type.
    /// </summary>
    public GameObject GetLoad(EN_UI_TYPE uiType)
    {
        if(cache.ContainsKey(uiType) && null != cache[uiType])
        {
            return cache[uiType];
        }

        return null;
    }
	
	//加载GameObject
	public GameObject LoadUI(EN_UI_TYPE uiType, bool isNeedInstantiate = true)
	{
		// A cached object is returned whether it is active or not, and only a miss loads the
		// prefab again. The first caller decides what the slot holds: after GetPrefab, LoadUI for
		// the same type returns the prefab asset, and after LoadUI, GetPrefab returns the scene
		// instance.
		GameObject result = GetLoad(uiType);
		if(result == null)
		{
			// The Resources path comes from UIDefine.uiDic; a type missing from that dictionary
			// makes the indexer throw KeyNotFoundException.
			result = Resources.Load<GameObject>(UIDefine.uiDic[uiType]);
			if (isNeedInstantiate)
			{
				// Clones the prefab's transform with UIRoot and Vector3.zero as arguments and
				// keeps the clone's GameObject, so the cache then holds the scene instance rather
				// than the asset.
				result = Utils.Clone<Transform>(result.transform, UIRoot, Vector3.zero).gameObject;
			}

			// The slot is filled on both paths, instantiated or not.
			MyAdd(uiType, result);

        }

		return result;
	}

    /// <summary>
    /// Returns the raw prefab for callers that instantiate copies themselves, as OnTipNBAchieveCome
    /// does; it shares its cache slot with LoadUI and CreateUI for the same type.
    /// </summary>
    public GameObject GetPrefab(EN_UI_TYPE uiType)
    {
        return LoadUI(uiType, false);
    }

    /// <summary>
    /// 当前ui是否显示
    /// </summary>
    /// <param name="uiType"></param>
    /// <returns></returns>
	public bool IsShow(EN_UI_TYPE uiType)
	{
		// Uses activeInHierarchy, so a screen whose own flag is on but whose parent is inactive
		// counts as not shown; a screen that is cached but hidden also returns false.
		if( cache.ContainsKey(uiType) && null != cache[uiType] && cache[uiType].gameObject.activeInHierarchy)
		{
			return true;
		}

		return false;

    }
    //** 得到ui 所在 的 panel的depth
    public int GetUIPannelDepth(EN_UI_TYPE uiType)
    {
        // Callers get -100 when the screen is not shown; otherwise they get the depth of the
        // UIPanel on the screen's root object.
        int depth = -100;
        if (IsShow(uiType))
        {
            UIPanel panel = cache[uiType].gameObject.GetComponent<UIPanel>();
            depth = panel.depth;
        }
        return depth;
    }

    /// <summary>
    /// Maps a base screen name to the skin variant chosen by Define.HpName. For example,
    /// "MAINVIEWV1" gives MAINVIEWV1ZENRATIX when HpName is 1, MAINVIEWV3 when it is 2, and
    /// MAINVIEWV1 for any other value. "UILOGIN" with HpName 2 stays UILOGIN, because only 1 has a
    /// variant there. Define.HpName must be set first, which initUIDepthControlIgnoreList does
    /// before its own call.
    /// </summary>
    public EN_UI_TYPE GetHpUI(string uiName)
    {   
        if (uiName == "REGULARROOMLIST"){
            EN_UI_TYPE type = EN_UI_TYPE.REGULARROOMLIST;
            if (Define.HpName == 1){           
                type = EN_UI_TYPE.REGULARROOMLISTHP1;
            }
            return type;
        }else if (uiName == "MAINVIEWV1"){
            EN_UI_TYPE type = EN_UI_TYPE.MAINVIEWV1;
            if (Define.HpName == 1){ 
                type = EN_UI_TYPE.MAINVIEWV1ZENRATIX;
            } else if (Define.HpName == 2) {
                type = EN_UI_TYPE.MAINVIEWV3;
            }
            return type;         
        }else if(uiName == "UILOGIN"){
            EN_UI_TYPE type = EN_UI_TYPE.UILOGIN;
            if (Define.HpName == 1){ 
                type = EN_UI_TYPE.UILOGINQPCJ;
            }
            return type;          
        }   
        // Any other name logs a message and returns ACHIEVEVIEW, so a caller passing an unknown
        // name ends up acting on that screen.
        Debug.Log("未找到换皮预制体");
        return EN_UI_TYPE.ACHIEVEVIEW;
    }

	/// <summary>
	/// Returns the same Resources path for the loading background whatever the skin.
	/// </summary>
	public string GetHpLoadTex()
	{
        string pref = "Texture/BG_Loading";
		return pref;
	}

    //创建ui，已显示则直接返回
    public GameObject CreateUI(EN_UI_TYPE uiType)
	{
		// An already visible screen comes back untouched: no reload, no depth-controller step and
		// no SetActive. Calling CreateUI on a shown screen is therefore how handlers reach its
		// component for InitView or RefreshView.
		if (IsShow(uiType))
		{
			return cache[uiType];
		}
			
		// A cached but hidden screen comes back from LoadUI as the same instance and is
		// reactivated below, so it keeps whatever state it had when it was hidden.
		GameObject result = LoadUI(uiType);
		
		//为ui设置深度控制器
		if (!m_UIDepthControlIgnoreList.Contains(uiType))
		{
            // For types outside the ignore set, the root is passed to Utils.TryGetComponents for a
            // UIPanelControllor. This runs on each reopen, not only on the first load.
            Utils.TryGetComponents<UIPanelControllor>(result.transform);
        }	
		result.SetActive (true);

		return result;
	}

	/// <summary>
	/// Only deactivates the cached screen and returns it, so the object and its cache entry stay
	/// for CreateUI to reuse. A null result means the type was never loaded or its object has been
	/// destroyed.
	/// </summary>
	public GameObject DestoryUI (EN_UI_TYPE uiType) 
	{
		if (cache.ContainsKey(uiType) && null != cache[uiType]) 
		{
			cache [uiType].SetActive (false);
			return cache [uiType];
		}

		return null;
	}

	/// <summary>
	/// Hides every cached screen except those in exceptUI and the three this method always skips:
	/// PAOMADENG, UIGM and UISKIP. With no arguments exceptUI is an empty array, IndexOf returns -1
	/// for every type, and only those three stay visible.
	/// </summary>
	public void DestoryAllUIExcept(params EN_UI_TYPE[] exceptUI)
	{
		// The keys are copied first so the walk runs over a fixed list.
		List<EN_UI_TYPE> remove_order_list = new List<EN_UI_TYPE>(cache.Keys);

		remove_order_list.ForEach(delegate(EN_UI_TYPE ui)
		{
			if (ui != EN_UI_TYPE.PAOMADENG && ui != EN_UI_TYPE.UIGM && ui!= EN_UI_TYPE.UISKIP)
			{
				if (Array.IndexOf(exceptUI, ui) < 0)
				{
					DestoryUI(ui);
				}
			}
		});
	}

	/// <summary>
	/// 总接口
	/// </summary>
	public GameObject ShowUI(EN_UI_TYPE uiType, bool isShow)
	{
		// Shared entry for the on/off handlers: true goes through CreateUI and returns the shown
		// screen, and false goes through DestoryUI and returns the hidden screen or null.
		if (isShow)
		{
			return CreateUI(uiType);
		}
        return DestoryUI(uiType); 
	}

	void Awake()
	{
		// _instance is assigned from Instance() first; initUIDepthControlIgnoreList below reaches
		// GetHpUI through MonoSingleton<UIMgr>.Instance().
		_instance = Instance();
		// The ignore set is built before any handler is registered, because most handlers open
		// screens through CreateUI, which reads the set.
		initUIDepthControlIgnoreList();
		_instance.RegistNotify();
		// CreatePop reads the UIRoot property, so an active UIRoot must already exist in the scene
		// when Awake runs.
		CreatePop();
    }

	/// <summary>
	/// Creates the set anew and lists the fixed popups, tips, room views and hall pieces that open
	/// without a UIPanelControllor.
	/// </summary>
	private void initUIDepthControlIgnoreList()
	{
		m_UIDepthControlIgnoreList = new HashSet<EN_UI_TYPE>();
		m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.NORMALPOP);
		m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UIGM);
		m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UIGUIDEARROW);
		m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UISKIP);
		m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UIWAITING);
		m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.RECONNECTINGTIP);
		m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.PAOMADENG);
		// The skin index is set first because GetHpUI on the next line reads Define.HpName; with
		// the two lines swapped, the lookup would use whatever value HpName held before.
		Define.HpName = Define.GetSkinType ();
		// Only the main-view variant for the current skin goes into the set; a skin change after
		// Awake leaves the set as it is.
		m_UIDepthControlIgnoreList.Add(MonoSingleton<UIMgr>.Instance().GetHpUI ("MAINVIEWV1"));
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.GRANDPRIX);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.REGULARROOM);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.BOSSROOM);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.NUCLEARWARROOM);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.CASHCOWROOM);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.DRAGONNESTROOM);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.TWOBUTTONMAJORPOP);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.TWOBUTTONPOPVIEW);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.TWOBUTTONPOPVIEWINPOP);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.ONEBUTTONPOP);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.HALLBUTTONS);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UIFISHSPEAK);
        //** 装备弹窗ui置顶不挡住
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UIPOPBACKGROUND);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.ROOKIEMISSION);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.LILIANCHANGMAXGOLD);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UIFISHKINGROOMINFO);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UIFISHPOKERACTION);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.FISHFORMATIONCOME);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UIPOPFISHKINGATTACKEND);
        m_UIDepthControlIgnoreList.Add(EN_UI_TYPE.UIPOPFISHKINGYIELD);
	}

	/// <summary>
	/// Gets the CLICKBUBBLE prefab from ResLoadManager, clones it under UIRoot at Vector3.zero, and
	/// keeps it hidden until the first click.
	/// </summary>
	private void CreatePop(){
		ClickPop = Utils.Clone<ParticleLayer>(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.CLICKBUBBLE), UIRoot, Vector3.zero);
		Utils.SetActive(ClickPop, false);
	}

    /// <summary>
    /// Checks Fire1 every frame; each press shows the bubble, moves it to the pointer and replays
    /// it.
    /// </summary>
    private void Update()
    {
        if (Input.GetButtonDown("Fire1")) {
			// Unity's null test is also true for a destroyed ParticleLayer, so a bubble that was
			// destroyed together with its parent is rebuilt here before use.
			if (ClickPop == null){
				CreatePop();
			}
			
            Utils.SetActive(ClickPop, true);
            // When Define.IsMovePlateform is set, the first touch's position is used, otherwise
            // the first mouse button's; the screen position is converted to a world point through
            // UICamera.currentCamera.
            ClickPop.transform.position = UICamera.currentCamera.ScreenToWorldPoint(Define.IsMovePlateform ? UICamera.GetTouch(0).pos : UICamera.GetMouse(0).pos);
			ClickPop.Replay ();
		}
    }

    #region UI外部静态变量
    /// <summary>
    /// Lazy lookup that runs again when the cached root is gone or its GameObject is inactive
    /// itself. FindObjectOfType returns only active objects, so the lookup lands on a currently
    /// active UIRoot.
    /// </summary>
    public static Transform UIRoot
	{
		get
		{
			if (null == _uiRoot || !_uiRoot.gameObject.activeSelf)
			{
				_uiRoot = GameObject.FindObjectOfType<UIRoot>().transform;
			}
			return _uiRoot;
		}
	}

	#endregion

	#region 收到协议后的UI业务注册

	/// <summary>
	/// Binds each UIGameMsgType to a handler method of this object. Every handler takes the single
	/// object sent with the message, and the payload must match the cast that handler performs,
	/// such as bool, int, Vector3, string or JsonObject.
	/// </summary>
	void RegistNotify()
	{
		GameMgr gameMgr = Singleton<GameMgr>.Instance();




		// These first bindings go through GameMgr.Register with the message type, this object as
		// owner, and a NotifyCallBack.
		gameMgr.Register(UIGameMsgType.UINotify_Open_Url, this, new NotifyCallBack(OnOpenUrl));
        gameMgr.Register(UIGameMsgType.UINotify_Waitting_For_Sevr, this, new NotifyCallBack(OnLoadingWait));
        gameMgr.Register(UIGameMsgType.UINotify_Waitting, this, new NotifyCallBack(OnWaiting));
        gameMgr.Register(UIGameMsgType.UINotify_Recharge_Waitting, this, new NotifyCallBack(OnRechargeWaiting));

        gameMgr.Register(UIGameMsgType.UINotify_Mission_View, this, new NotifyCallBack(OnMissionView));
        gameMgr.Register(UIGameMsgType.UINotify_Open_PlayerInfo_View, this, new NotifyCallBack(OpenPlayerInfoView));

        gameMgr.Register(UIGameMsgType.UINotify_Open_RegularRoom, this, new NotifyCallBack(OnOpenRegular));
        gameMgr.Register(UIGameMsgType.UINotify_Open_BossRoom, this, new NotifyCallBack(OnOpenBoss));
        gameMgr.Register(UIGameMsgType.UINotify_Open_GrandPrixRoomView, this, new NotifyCallBack(OpenGrandPrix));

        gameMgr.Register(UIGameMsgType.UINotify_Open_BossRoomList, this, new NotifyCallBack(OpenBossRoomList));

        gameMgr.Register(UIGameMsgType.UINotify_Open_NuclearWarRoom, this, new NotifyCallBack(OnOpenNuclearWar));
        gameMgr.Register(UIGameMsgType.UINotify_Open_CashCowRoom, this, new NotifyCallBack(OnOpenCashCow));

		gameMgr.Register(UIGameMsgType.UINotify_Open_DragonNestRoom, this, new NotifyCallBack(OnOpenDragonNestRoom));

		gameMgr.Register (UIGameMsgType.UINotify_Open_PrizeRoom, this, new NotifyCallBack (OpenAwardRoomList));

        gameMgr.Register(UIGameMsgType.UINotify_Close_RegularRoom, this, new NotifyCallBack(OnCloseRegular));
        gameMgr.Register(UIGameMsgType.UINotify_Close_BossRoom, this, new NotifyCallBack(OnCloseBoss));

        gameMgr.Register(UIGameMsgType.UINotify_Close_BossRoomList, this, new NotifyCallBack(OnCloseBossList));

        gameMgr.Register(UIGameMsgType.UINotify_Close_PrizeRoomList, this, new NotifyCallBack(OnClosePrizeRoomList));

        //注册充值页面的显示信息
        gameMgr.Register(UIGameMsgType.UINotify_Open_RechargeView,this,new NotifyCallBack(OnOpenRechargeView));
        gameMgr.Register(UIGameMsgType.UINotify_Close_RechargeView,this,new NotifyCallBack(OnCloseRechargeView));
        //邮件
        gameMgr.Register(UIGameMsgType.UINotify_Switch_EmailView, this, new NotifyCallBack(OnSwitchEmailView));
        gameMgr.Register(UIGameMsgType.UINotify_Open_RedPacketForNewbee, this, new NotifyCallBack(OnOpenRedPacketForNewBee));

        gameMgr.Register(UIGameMsgType.UINotify_Open_RegularRoomList, this, new NotifyCallBack(OpenRegularList));
        gameMgr.Register(UIGameMsgType.UINotify_Close_RegularRoomList, this, new NotifyCallBack(CloseRegularList));

        gameMgr.Register(UIGameMsgType.UINotify_Open_MaintainTime, this, new NotifyCallBack(OpenMaintainTime));
        gameMgr.Register(UIGameMsgType.UINotify_Close_MaintainTime, this, new NotifyCallBack(CloseMaintainTime));

        gameMgr.Register (UIGameMsgType.UINotify_VIP_LevelUp, this, new NotifyCallBack (playVipAnimation));
        gameMgr.Register (UIGameMsgType.UINotify_Change_level ,this, new NotifyCallBack (playLevelAnimation));

        gameMgr.Register(UIGameMsgType.UINotify_MatchStart,this,new NotifyCallBack(OnTipMatchStart));
        // 分享优惠分享
        gameMgr.Register(UIGameMsgType.UINotify_Switch_ShareView, this, new NotifyCallBack(SwitchShare));
        // 邀请好友
        gameMgr.Register(UIGameMsgType.UINotify_Switch_InviteFriendsView, this, new NotifyCallBack(SwitchInviteFriends));

        gameMgr.Register(UIGameMsgType.UINotify_Switch_ScreentView, this, new NotifyCallBack(SwitchScreent));

		gameMgr.Register (UIGameMsgType.UINotify_Close_PrizeRoom, this, new NotifyCallBack (OnClosePrizeRoom));

		// 活动界面
		gameMgr.Register (UIGameMsgType.UINotify_OPen_Avtivity_View, this, new NotifyCallBack (OnActivity));

		//注册充值引导界面的显示信息
		gameMgr.Register (UIGameMsgType.UINotify_Show_Recharge_Guide,this,new NotifyCallBack(OnSwitchChargeView));
        
		// 邀请好友主页邀请成功后返回的信息
		gameMgr.Register (UIGameMsgType.UINotify_InviteFriendsHomePage_Success, this, new NotifyCallBack (OnHomePageSuccess));

		//装备锻造界面
		gameMgr.Register(UIGameMsgType.UINotify_Equipment_View, this, new NotifyCallBack(OnEquipmentView));
		gameMgr.Register(UIGameMsgType.UINotify_Open_Donate_View, this, new NotifyCallBack(OnOpenDonate));
		gameMgr.Register(UIGameMsgType.UINotify_Close_Donate_View, this, new NotifyCallBack(OnCloseDonate));
		gameMgr.Register(UIGameMsgType.UINotify_Room_Quickstart, this, new NotifyCallBack(OnQuickstartRoom));

        gameMgr.Register(UIGameMsgType.UINotify_Open_ExchangeView,this,new NotifyCallBack(OnOpenExchangeView));
        gameMgr.Register(UIGameMsgType.UINotify_Open_PayWebView, this, new NotifyCallBack(OnOpenPayView));

        gameMgr.Register(UIGameMsgType.UINotify_TipNewAchieve, this, new NotifyCallBack(OnTipNewAchieve));
        gameMgr.Register(UIGameMsgType.UINotify_TipNBAchieveCome, this, new NotifyCallBack(OnTipNBAchieveCome));
        gameMgr.Register(UIGameMsgType.UINotify_TipSBDAchieveCome, this, new NotifyCallBack(OnTipSBDAchieveCome));
        gameMgr.Register(UIGameMsgType.UINotify_Display_RoomLabTip, this, new NotifyCallBack(OnShowRoomLab));
        gameMgr.Register(UIGameMsgType.UINotify_LuckyPacketView_Toggle, this, new NotifyCallBack(OnPacketViewToggle));

        gameMgr.Register(UIGameMsgType.UINotify_Net_Tip, this, new NotifyCallBack(OnConnectResult));


        //明日有礼
        gameMgr.Register(UIGameMsgType.UINotigy_Open_Tomorrow_View, this, new NotifyCallBack(OnOpenTomorrow));
        //月卡
        gameMgr.Register(UIGameMsgType.UINotigy_Open_MonthCard_View,this,new NotifyCallBack(OnOpenMonthCard));

        gameMgr.Register(UIGameMsgType.UINotify_Popup_Login_View,this,new NotifyCallBack(PopupLoginView));

        gameMgr.Register(UIGameMsgType.UINotify_PrizeRoom_JumpAnother_Tip,this,new NotifyCallBack(OnJumpAnotherTip));

        gameMgr.Register(UIGameMsgType.UINotigy_Open_Forge_View,this,new NotifyCallBack(OnOpenForge));
        gameMgr.Register(UIGameMsgType.UINotify_Close_Forge_View,this,new NotifyCallBack(OnCloseForgeView));

        gameMgr.Register(UIGameMsgType.UINotify_Switch_RookiePackage,this,new NotifyCallBack(SwitchRookiePackage));
        gameMgr.Register(UIGameMsgType.UINotify_Switch_RookiePackageSuspend,this,new NotifyCallBack(SwitchRookiePackageSuspend));

        gameMgr.Register(UIGameMsgType.UINotify_Open_TurnTable_View,this,new NotifyCallBack(OnOpenTurnTable));
        gameMgr.Register(UIGameMsgType.UINotify_Close_TurnTable_View,this,new NotifyCallBack(OnCloseTurnTable));

		//怒气技能
		gameMgr.Register(UIGameMsgType.UINotify_Open_RageSkill_View, this, new NotifyCallBack(OnOpenRageSkill));
		gameMgr.Register(UIGameMsgType.UINotify_Close_RageSkill_View, this, new NotifyCallBack(OnCloseRageSkill));

        gameMgr.Register(UIGameMsgType.UINotify_Open_RagePaoTaiSelect_View, this, new NotifyCallBack(OpenRagePaoTaiSelect));
        gameMgr.Register(UIGameMsgType.UINotify_Close_RagePaoTaiSelect_View, this, new NotifyCallBack(CloseRagePaoTaiSelect));

        gameMgr.Register(UIGameMsgType.UINotify_Open_RageGuide, this, new NotifyCallBack(OpenRageGuide));
        gameMgr.Register(UIGameMsgType.UINotify_Close_RageGuide, this, new NotifyCallBack(CloseRageGuide));



        gameMgr.Register(UIGameMsgType.UINotify_PearlLuckDrawResult, this, new NotifyCallBack(OnPearlLuckDrawResult));
        gameMgr.Register(UIGameMsgType.UINotify_PearlLuckDrawThreeSecondCountdown, this, new NotifyCallBack(OnPearlLuckDrawThreeSecondCountdown));
        gameMgr.Register(UIGameMsgType.UINotify_PearlLuckDrawThirtySecondCountdown, this, new NotifyCallBack(OnPearlLuckDrawThirtySecondCountdown));

        // From here on, bindings go through Utils.Register, taking the same message, owner and
        // callback arguments as GameMgr.Register above.
        Utils.Register(UIGameMsgType.UINotify_GetAchievementList_Success, this, new NotifyCallBack(OnGetAchievementListSuccess));
        Utils.Register(UIGameMsgType.UINotify_Swich_PuzzleUI, this, new NotifyCallBack(OnSwitchPuzzleUI));
        Utils.Register(UIGameMsgType.UINotify_Switch_PuzzleExchange, this, new NotifyCallBack(OnSwitchPuzzleExchangeUI));
		Utils.Register(UIGameMsgType.UINotify_Switch_TomorrowGiftAction, this, new NotifyCallBack(SwitchTomorrowGiftAction));

		Utils.Register(UIGameMsgType.UINotify_Open_EmailTextView, this, new NotifyCallBack(OpenEmailTextView));
		Utils.Register(UIGameMsgType.UINotify_Receive_NewEmail, this, new NotifyCallBack(OnReceiveNewMail));
		Utils.Register(UIGameMsgType.UINotify_Switch_InviteRoomCreate, this, new NotifyCallBack(OnOpenInviteRoomCreate));
		Utils.Register(UIGameMsgType.UINotify_Switch_UserFeedback, this, new NotifyCallBack(SwitchUserFeedback));

		Utils.Register(UIGameMsgType.UINotify_Switch_GuildEntry, this, new NotifyCallBack(SwitchGuildEntry));
		Utils.Register(UIGameMsgType.UINotify_Switch_GuildHall, this, new NotifyCallBack(SwitchGuildHall));
		Utils.Register(UIGameMsgType.UINotify_Switch_GuildMembers, this, new NotifyCallBack(SwitchGuildMembers));
		Utils.Register(UIGameMsgType.UINotify_Switch_GuildSetting, this, new NotifyCallBack(SwitchGuildSetting));
		Utils.Register(UIGameMsgType.UINotify_Switch_GuildUpgrade, this, new NotifyCallBack(SwitchGuildUpgrade));
		Utils.Register(UIGameMsgType.UINotify_Switch_GuildAgreeList, this, new NotifyCallBack(SwitchGuildAgreeList));
		Utils.Register(UIGameMsgType.UINotify_Switch_GuildRedPacket, this, new NotifyCallBack(SwitchGuildRedPacket));

		Utils.Register(UIGameMsgType.UINotify_Switch_GuildPromotion, this, new NotifyCallBack(SwitchGuildPromotion));
		Utils.Register(UIGameMsgType.UINotify_Switch_GuildModifyName, this, new NotifyCallBack(SwitchGuildModifyName));
		Utils.Register(UIGameMsgType.UINotify_Switch_GuildExchange, this, new NotifyCallBack(SwitchGuildExchange));
		Utils.Register(UIGameMsgType.UINotify_Switch_GuildMission, this, new NotifyCallBack(SwitchGuildMission));

        // fishKing
        Utils.Register(UIGameMsgType.UINotify_Switch_FishKingRanking, this, new NotifyCallBack(SwitchFishKingRanking));

        //** nuclear century
        Utils.Register (UIGameMsgType.UINotify_Switch_NuclearRaceRank, this, new NotifyCallBack (SwitchUINuclearRaceRank));
        Utils.Register (UIGameMsgType.UINotify_Switch_NuclearRaceEntry, this, new NotifyCallBack (SwitchUINuclearRaceEntry));
		Utils.Register (UIGameMsgType.UINotify_Switch_NuclearRaceAward, this, new NotifyCallBack (SwitchNuclearRaceAward));
		Utils.Register (UIGameMsgType.UINotify_Switch_NuclearRaceSettle, this, new NotifyCallBack (SwitchNuclearRaceSettle));
        Utils.Register(UIGameMsgType.UINotify_Switch_NuclearCompose, this, new NotifyCallBack(SwitchNuclearCompose));

		Utils.Register (UIGameMsgType.UINotify_Switch_NuclearWarUpdate, this, new NotifyCallBack (SwitchNuclearWarUpdate));
		Utils.Register (UIGameMsgType.UINotify_Switch_NuclearWarConvert, this, new NotifyCallBack (SwitchNuclearWarConvert));
		Utils.Register (UIGameMsgType.UINotify_Open_NuclearFuDai, this, new NotifyCallBack (OpenNuclearFuDai));


        Utils.Register(UIGameMsgType.UINotify_Switch_FifteenFreeCost, this, new NotifyCallBack(SwitchFifteenFreeCost));
        Utils.Register(UIGameMsgType.UINotify_Switch_LimitEnergy, this, new NotifyCallBack(SwitchLimitEnergy));
        Utils.Register(UIGameMsgType.UINotify_Switch_SelectTable, this, new NotifyCallBack(SwitchSelectTable));
        Utils.Register(UIGameMsgType.UINotify_Switch_NuclearSelectRoom, this, new NotifyCallBack(SwitchNuclearSelectRoom));

		Utils.Register(UIGameMsgType.UINotify_Switch_DragonNestCreate, this, new NotifyCallBack(SwitchDragonNestCreate));
		Utils.Register(UIGameMsgType.UINotify_Switch_DragonNestEntry, this, new NotifyCallBack(SwitchDragonNestEntry));
		Utils.Register(UIGameMsgType.UINotify_Switch_DragonNestList, this, new NotifyCallBack(SwitchDragonNestList));
		Utils.Register(UIGameMsgType.UINotify_Switch_DragonNestRank, this, new NotifyCallBack(SwitchDragonNestRank));
		Utils.Register(UIGameMsgType.UINotify_Switch_DragonNestOver, this, new NotifyCallBack(SwitchDragonNestOver));
		Utils.Register(UIGameMsgType.UINotify_Switch_DragonNestCount, this, new NotifyCallBack(SwitchDragonNestCount));
		Utils.Register(UIGameMsgType.UINotify_Switch_Dragon_Pop, this, new NotifyCallBack(SwitchDragonPop)); 
		Utils.Register(UIGameMsgType.UINotify_Switch_FriendsRecruitment, this, new NotifyCallBack(SwitchFriendsRecruitment));
		Utils.Register(UIGameMsgType.UINotify_Switch_FriendsRecruitment_Store, this, new NotifyCallBack(SwitchFriendsRecruitmentStore));
        Utils.Register(UIGameMsgType.UINotify_Switch_Dragon_Pop_Join, this, new NotifyCallBack(SwitchDragonPopJoin));
        Utils.Register(UIGameMsgType.UINotify_Switch_Dragon_Syn, this, new NotifyCallBack(SwitchDragonSyn));
        // The GM-type switch message is bound to CallQQ, which shows or hides UICALLQQ.
        Utils.Register(UIGameMsgType.UINotify_Switch_GMType, this, new NotifyCallBack(CallQQ));
        Utils.Register(UIGameMsgType.UINotify_Switch_FifHuaJuan, this, new NotifyCallBack(SwitchUIFifhuaCome));


        Utils.Register(UIGameMsgType.UINotify_Switch_GreatRank, this, new NotifyCallBack(SwitchUIGreatRank));
        Utils.Register(UIGameMsgType.UINotify_Switch_WorshipRecord, this, new NotifyCallBack(SwitchUIWorshipRecord));

 
        Utils.Register(UIGameMsgType.UINotify_Switch_BroadPop, this, new NotifyCallBack(SwitchBroadPop));
        Utils.Register(UIGameMsgType.UINotify_Switch_BroadRecord, this, new NotifyCallBack(SwitchUIBroadRecord));

        Utils.Register(UIGameMsgType.UINotify_Switch_DailySuperGift, this, new NotifyCallBack(SwitchUIDailySuperGift));

		Utils.Register(UIGameMsgType.UINotify_Open_NineTwEntry, this, new NotifyCallBack(SwitchUINineTwEntry));
		Utils.Register(UIGameMsgType.UINotify_Open_NineTwRank, this, new NotifyCallBack(SwitchUINineTwRank));
		Utils.Register(UIGameMsgType.UINotify_Switch_NineTwInvite, this, new NotifyCallBack(SwitchUINineTwInvite));
		Utils.Register(UIGameMsgType.UINotify_Switch_NineTwInvited, this, new NotifyCallBack(SwitchUINineTwInvited));
		Utils.Register(UIGameMsgType.UINotify_Switch_NineTwTrans, this, new NotifyCallBack(SwitchUINineTwTrans));

		Utils.Register(UIGameMsgType.UINotify_Switch_NewAnnouncement, this, new NotifyCallBack(SwitchUINewAnnouncement));

		Utils.Register(UIGameMsgType.UINotify_Switch_NewPlayGuide, this, new NotifyCallBack(SwitchUINewPlayGuide));

		Utils.Register(UIGameMsgType.UINotify_Open_NewPlayAccRechange, this, new NotifyCallBack(OpenNewPlayAccRechange));


        Utils.Register(UIGameMsgType.UINotify_RefreshSelectRoom, this, new NotifyCallBack(RefreshSelectTable));
        Utils.Register(UIGameMsgType.UINotify_OpenGMMessageLog, this, new NotifyCallBack(OpenGMMessageLog));
    }

    #endregion

    /// <summary>
    /// Does nothing while SKYFAILBOON is already shown, so no second request is sent while that
    /// screen is open.
    /// </summary>
    private void OpenGMMessageLog(object obj)
    {
        if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.SKYFAILBOON)) {
            return;
        }

        JsonObject jsonObject = new JsonObject();
        jsonObject["type"] = 1;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetGMMessage, jsonObject, delegate (JsonObject js)
        {
            GetGMMessageInfo getGmLogInfo = new GetGMMessageInfo(js);
            // Only a result of 0 goes on; isleft then chooses between the message view (initView
            // with both flags false) and the log view (initLogView(true)).
            if (getGmLogInfo.result == 0) {
                if (getGmLogInfo.gmMessageInfo.isleft) {
                    Debug.Log("有消息");
                    //** 请求下来的信息根据isleft 显示不同内容
                    UIActionBase.AddAction(() =>{
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SKYFAILBOON).GetComponent<UISkyFailBoon>().initView(getGmLogInfo.gmMessageInfo, false, false);
                    });
                } else {
                    Debug.Log("没消息");
                    UIActionBase.AddAction(() =>
                    {
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SKYFAILBOON).GetComponent<UISkyFailBoon>().initLogView(true);
                    });
                }
            }
        });
    }


	/// <summary>
	/// A non-null payload must be a Vector3, which is unboxed and passed to InitView; null hides
	/// the guide.
	/// </summary>
	void SwitchUINewPlayGuide(object obj)
	{
		if (obj != null){
			CreateUI(EN_UI_TYPE.UINEWPLAYGUIDE).GetComponent<UINewPlayGuide>().InitView((Vector3)obj);
		} else {
			DestoryUI(EN_UI_TYPE.UINEWPLAYGUIDE);
		}
	}

	void SwitchUINewAnnouncement(object obj)
	{
		// Any non-null payload opens the announcement with InitView(true); the payload's value is
		// not read.
		if (obj != null){
			CreateUI(EN_UI_TYPE.NEWANNOUNCEMENT).GetComponent<UINewAnnouncement>().InitView(true);
		} else {
			DestoryUI(EN_UI_TYPE.NEWANNOUNCEMENT);
		}
	}

	void SwitchUINineTwTrans(object obj)
	{
		if (obj != null){
			// The payload must be a NinePopType; the popup also receives the player's current
			// layer from NineTowerMgr.SelfNineInfo.
			CreateUI(EN_UI_TYPE.UININETWPOP).GetComponent<UINineTwPop>().InitView((NinePopType)obj, Singleton<NineTowerMgr>.Instance().SelfNineInfo.CurLayer);
		} else {
			DestoryUI(EN_UI_TYPE.UININETWPOP);
		}
	}

	void SwitchUINineTwInvited(object obj)
	{
		if (obj != null){
			// The payload must be the NineRoomInviteInfo to show.
			CreateUI(EN_UI_TYPE.UININETWINVITED).GetComponent<UINineTwInvited>().InitView((NineRoomInviteInfo)obj);
		} else {
			DestoryUI(EN_UI_TYPE.UININETWINVITED);
		}
	}

	void SwitchUINineTwInvite(object obj)
	{
		if (obj != null){
			// Opening only shows the screen and fetches its component; the payload's value is not
			// read.
			var script = CreateUI(EN_UI_TYPE.UININETWINVITE).GetComponent<UINineTwInvite>();
		} else {
			DestoryUI(EN_UI_TYPE.UININETWINVITE);
		}
	}

	void SwitchUINineTwRank(object obj)
	{
		if (obj != null){
			// The rank list and the player's own entry come from NineTowerMgr in a callback, and
			// the screen is created only inside it, so it appears once the data has arrived.
			Singleton<NineTowerMgr>.Instance().GetNineTwRank((Dictionary<int, NineTowerRankItem> rankList, NineTowerRankItem rankSelf) =>
			{
				var script = CreateUI(EN_UI_TYPE.UININETOWERRANK).GetComponent<UINineTowerRank>();
				script.InitView(rankList ,rankSelf);
			});
		} else {
			DestoryUI(EN_UI_TYPE.UININETOWERRANK);
		}
	}

	void SwitchUINineTwEntry(object obj)
	{
		if (obj != null){
			// NineTowerMgr first fetches the player's own tower info; the entry screen is created
			// and initialised in that callback.
			Singleton<NineTowerMgr>.Instance().GetNineTwSelfInfo(() =>
			{
				var script = CreateUI(EN_UI_TYPE.UININETOWERENTRY).GetComponent<UINineTowerEntry>();
				script.InitView();
			});
		} else {
			DestoryUI(EN_UI_TYPE.UININETOWERENTRY);
		}
	}


    private void OnOpenPayView(object obj)
    {
        // The payload is the URL string; null is ignored and nothing opens.
        if (obj == null)
            return;
        CreateUI(EN_UI_TYPE.WEBVIEW).GetComponent<UIWebView>().Init(PageType.pay, (string)obj);
    }

    // 每日超级礼包
    private void SwitchUIDailySuperGift(object obj)
    {
        // The payload is a mode number read with Convert.ToInt32, which turns null into 0. Mode 0
        // opens the gift with DaySupergiftMgr's current info. Mode 1 hides it, sends the gold
        // recharge message and sets CloseNum to 2. Mode 2 only hides it, and any other value does
        // nothing.
        if (Convert.ToInt32(obj)==0)
        {
            CreateUI(EN_UI_TYPE.UIDAYSUPERGIFT).GetComponent<UIDaySuperGift>().InitView(Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo);
        }
        else if(Convert.ToInt32(obj) == 1)
        {
            DestoryUI(EN_UI_TYPE.UIDAYSUPERGIFT);
            Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold);
            Singleton<DaySupergiftMgr>.Instance().CloseNum = 2;
        }
        else if(Convert.ToInt32(obj) == 2)
        {
            DestoryUI(EN_UI_TYPE.UIDAYSUPERGIFT);
        }
    }


    //排行榜
    private void SwitchUIGreatRank(object obj)
    {
        if (obj != null)
        {
            // The rank is fetched first, and the screen opens in the callback with
            // GreatRankMgr.CurGreatRank.
            Singleton<GreatRankMgr>.Instance().GetGreatRank(()=>
            {
                CreateUI(EN_UI_TYPE.UIGREATRANK).GetComponent<UIGreatRank>().InitView(Singleton<GreatRankMgr>.Instance().CurGreatRank);
            });
        }
        else
        {
            DestoryUI(EN_UI_TYPE.UIGREATRANK);
        }
    }

    //膜拜记录
    private void SwitchUIWorshipRecord(object obj)
    {
        if (obj != null)
        {
            // The record screen opens only when the fetch reports success; a failure shows
            // nothing.
            Singleton<GreatRankMgr>.Instance().GetWorshipReco((bool IsOk, List<WorshipRecordInfo> RecoInfo)=>
            {
                if (IsOk)
                {
                    CreateUI(EN_UI_TYPE.UIWORSHIPRECORD).GetComponent<UIWorshipRecord>().InitView(RecoInfo);
                }
                        
            });
        }
        else
        {
            DestoryUI(EN_UI_TYPE.UIWORSHIPRECORD);
        }
    }


    private void SwitchBroadPop(object obj)
    {
        if (obj != null)
        {   	
            // The payload is the broadcast JsonObject. BroadcastRecordMgr.CheckPaomadeng decides
            // whether it is shown and supplies the BroadPopInfo, and the popup opens only when it
            // reports success.
            Singleton<BroadcastRecordMgr>.Instance().CheckPaomadeng((JsonObject)obj,(bool IsOk, BroadPopInfo broadPopInfo)=>
            {
                if (IsOk)
                {
                    CreateUI(EN_UI_TYPE.UIBROADPOP).GetComponent<UIBroadPop>().GetTipType(broadPopInfo);
                }
            });
        }
        else
        {
            DestoryUI(EN_UI_TYPE.UIBROADPOP);
        }
    }

    private void SwitchUIBroadRecord(object obj)
    {
        if (obj != null)
        {
            // The screen opens only on a successful fetch and is filled from the manager's
            // BroadcastFirst and BroadcastRecoList.
            Singleton<BroadcastRecordMgr>.Instance().GetBroadcastRecord((bool IsOk) =>
            {
                if (IsOk)
                {
                    CreateUI(EN_UI_TYPE.BROADCASTRECORD).GetComponent<UIBroadcastRecord>().InitView(Singleton<BroadcastRecordMgr>.Instance().BroadcastFirst, Singleton<BroadcastRecordMgr>.Instance().BroadcastRecoList);
                }

            });
        }
        else
        {
            DestoryUI(EN_UI_TYPE.BROADCASTRECORD);
        }
    }


    //免费赚话费
    private void SwitchUIFifhuaCome(object obj)
    {
        if (obj != null)
        {
            // A non-null payload must be a bool, which is passed to InitView together with
            // FifteenFreeCostMgr's m_fetchHfInfo.
            CreateUI(EN_UI_TYPE.UIFIFHUACOME).GetComponent<UIFifHuaCome>().InitView(Singleton<FifteenFreeCostMgr>.Instance().m_fetchHfInfo,(bool)obj);
        }
        else
        {
            DestoryUI(EN_UI_TYPE.UIFIFHUACOME);
        }
    }


    void CallQQ(object obj)
    {
        // Any non-null payload shows UICALLQQ; null hides it.
        if (obj != null)
        {
            CreateUI(EN_UI_TYPE.UICALLQQ);

        }
        else
        {
            DestoryUI(EN_UI_TYPE.UICALLQQ);
        }
    }

	/// <summary>
	/// 好友招募---招募店
	/// </summary>
	/// <param name="obj">Object.</param>
	private void SwitchFriendsRecruitmentStore(object obj)
	{
        // Any non-null payload shows the recruitment store; null hides it.
        if (obj != null)
        {
            CreateUI(EN_UI_TYPE.UIRECRUITMENTSTORE);
        }
        else
        {
            DestoryUI(EN_UI_TYPE.UIRECRUITMENTSTORE);
        }
	}

    /// <summary>
    /// 好友招募
    /// </summary>
    /// <param name="obj">Object.</param>
    private void SwitchFriendsRecruitment(object obj)
    {
        if (obj != null)
        {
            CreateUI(EN_UI_TYPE.UIFRIENDRECRUITMENT);
        }
        else
        {
            DestoryUI(EN_UI_TYPE.UIFRIENDRECRUITMENT);
        }
    }

	private void SwitchDragonSyn(object obj)
	{
		if (obj != null){
			// A non-null payload must be an int, which is passed to InitView.
			CreateUI(EN_UI_TYPE.UIPOPDRAGONSYN).GetComponent<UIPopDragonSyn>().InitView((int)obj);
		} else {
            DestoryUI(EN_UI_TYPE.UIPOPDRAGONSYN);
        }
	}

    private void SwitchDragonPopJoin(object obj)
    {
        if (obj != null)
        {
            // Opens with DragonNestMgr's current progress; the payload's value is not read.
            CreateUI(EN_UI_TYPE.UIPOPJOINDRAGON).GetComponent<UIPopJoinDragon>().InitView(Singleton<DragonNestMgr>.Instance().CurDragonProgress);
        }
        else
        {
            DestoryUI(EN_UI_TYPE.UIPOPJOINDRAGON);
        }
    }

    private void SwitchDragonPop(object obj)
    {
		if (obj != null) {
			// The popup receives the rank from DragonNestMgr.SelfCountInfo.
			CreateUI (EN_UI_TYPE.UIPOPPASSDRAGONNEST).GetComponent<UIPopPassDragonNest> ().Init(Singleton<DragonNestMgr>.Instance().SelfCountInfo.Rank);
		} else {
			DestoryUI(EN_UI_TYPE.UIPOPPASSDRAGONNEST);
		}
    }
    private void SwitchDragonNestOver(object obj)
    {
        // Opens with DragonNestMgr's current status and progress; null hides the screen.
        if (obj != null)
            CreateUI(EN_UI_TYPE.UIDRAGONNESTOVER).GetComponent<UIDragonNestOver>().InitView(Singleton<DragonNestMgr>.Instance().CurDragonStatus, Singleton<DragonNestMgr>.Instance().CurDragonProgress);
        else
            DestoryUI(EN_UI_TYPE.UIDRAGONNESTOVER);
    }
    private void OnOpenDragonNestRoom(object obj)
    {
        // Room views open only in the FISHING scene, and the message is dropped elsewhere. Null is
        // read as false for EnterRoom, and FishPoolMngr is enabled after the room is shown.
        if (Singleton<GameMgr>.Instance().CurScene != EN_SCENE_TYPE.FISHING)
            return;
        
        CreateUI(EN_UI_TYPE.DRAGONNESTROOM).GetComponent<UIDragonNestRoom>().EnterRoom(obj == null ? false : (bool)obj);
        FishPoolMngr.Instance().enabled = true;
    }
    private void SwitchDragonNestCreate(object obj = null)
    {
        // Null or false hides and true shows. Handlers using this obj == null ? false : (bool)obj
        // pattern throw InvalidCastException on any payload that is not a bool.
        ShowUI(EN_UI_TYPE.UIDRAGONNESTCREATE, obj == null ? false : (bool)obj);
    }
    private void SwitchDragonNestEntry(object obj)
    {
        // The background is shown on every entry message, including one that hides the entry
        // screen, and it is not hidden here.
        CreateUI(EN_UI_TYPE.UIDRAGONNESTBG);
        ShowUI(EN_UI_TYPE.UIDRAGONNESTENTRY, obj == null ? false : (bool)obj);
    }
    private void SwitchDragonNestList(object obj)
    {
		ShowUI(EN_UI_TYPE.UIDRAGONNESTLIST, obj == null ? false : (bool)obj);
    }
    private void SwitchDragonNestRank(object obj)
    {
        ShowUI(EN_UI_TYPE.UIDRAGONNESTRANK, obj == null ? false : (bool)obj);
    }
    private void SwitchDragonNestCount(object obj)
    {
        if (obj != null)
            CreateUI(EN_UI_TYPE.DRAGONNESTCOUNT).GetComponent<UIDragonNestCount>().InitView(Singleton<DragonNestMgr>.Instance().DragonNestCountInfo);
        else
            DestoryUI(EN_UI_TYPE.DRAGONNESTCOUNT);
    }
    private void SwitchNuclearSelectRoom(object obj)
    {
		ShowUI (EN_UI_TYPE.PANELHEBAOSLE, obj == null ? false : (bool)obj);
    }
    /// <summary>
    /// The payload is a room template ID looked up in RoomTemplateMgr's dictionary;
    /// Utils.CheckLimit receives the template's Limit and a callback that picks the table data by
    /// TemplateId. Template 1070 uses NuclearWarMgr's m_dicTabAngType after GetChangeTableInfo,
    /// template 1100 fills MONEYTREERSELECTTAB from CashCowMgr, and any other ID fills
    /// NUCLEARWARSELECTTAB from RoomMgr.GetSelectRoomData.
    /// </summary>
    private void SwitchSelectTable(object obj)
    {
        if (obj != null)
        {
            RoomTemplate rt = FrameWork.TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[(int)obj];
            Utils.CheckLimit(rt.Limit, () =>
            {
                if (rt.TemplateId==1070)
                {
                    Singleton<NuclearWarMgr>.Instance().GetChangeTableInfo(() =>
                    {
                        CreateUI(EN_UI_TYPE.NUCLEARWARSELECTTAB).GetComponent<UINuclearWarSelectTab>().InitView(rt.TemplateId, Singleton<NuclearWarMgr>.Instance().m_dicTabAngType, false);
                    });
                }
                else if (rt.TemplateId==1100)
                {
                    Singleton<CashCowMgr>.Instance().GetChangeTableInfo((Dictionary< int, SelectRoomTableInfo> tableDic) =>
                    {
                        CreateUI(EN_UI_TYPE.MONEYTREERSELECTTAB).GetComponent<UINuclearWarSelectTab>().InitView(rt.TemplateId, tableDic, false);
                    });
                }
                else
                {
                    Singleton<RoomMgr>.Instance().GetSelectRoomData(rt.TemplateId, (Dictionary<int, SelectRoomTableInfo> tableDic) =>
                    {
                        CreateUI(EN_UI_TYPE.NUCLEARWARSELECTTAB).GetComponent<UINuclearWarSelectTab>().InitView(rt.TemplateId, tableDic, false);
                    });
                }
            },true);
        }
        else
        {
            // Null hides both select-table screens, whichever of the two is open.
            DestoryUI(EN_UI_TYPE.NUCLEARWARSELECTTAB);
            DestoryUI(EN_UI_TYPE.MONEYTREERSELECTTAB);
        }
    }

    /// <summary>
    /// Follows the same branching as SwitchSelectTable, but each callback calls RefreshView only
    /// when the matching screen is already shown. Since CreateUI returns a shown screen untouched,
    /// this updates it in place and never opens a closed one.
    /// </summary>
    private void RefreshSelectTable(object obj)
    {
        if (obj != null)
        {
            RoomTemplate rt = FrameWork.TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[(int)obj];
            Utils.CheckLimit(rt.Limit, () =>
            {
                if (rt.TemplateId == 1070)
                {
                    Singleton<NuclearWarMgr>.Instance().GetChangeTableInfo(() =>
                    {
                        if (IsShow(EN_UI_TYPE.NUCLEARWARSELECTTAB))
                        {
                            CreateUI(EN_UI_TYPE.NUCLEARWARSELECTTAB).GetComponent<UINuclearWarSelectTab>().RefreshView(rt.TemplateId, Singleton<NuclearWarMgr>.Instance().m_dicTabAngType, true);
                        }
                    });
                }
                else if (rt.TemplateId == 1100)
                {
                    Singleton<CashCowMgr>.Instance().GetChangeTableInfo((Dictionary<int, SelectRoomTableInfo> tableDic) =>
                    {
                        if (IsShow(EN_UI_TYPE.MONEYTREERSELECTTAB))
                        {
                            CreateUI(EN_UI_TYPE.MONEYTREERSELECTTAB).GetComponent<UINuclearWarSelectTab>().RefreshView(rt.TemplateId, tableDic, true);
                        }
                       
                    });
                }else
                {
                    Singleton<RoomMgr>.Instance().GetSelectRoomData(rt.TemplateId, (Dictionary<int, SelectRoomTableInfo> tableDic) =>
                    {
                        if (IsShow(EN_UI_TYPE.NUCLEARWARSELECTTAB))//** 核战场选柱子界面
                        {
                            CreateUI(EN_UI_TYPE.NUCLEARWARSELECTTAB).GetComponent<UINuclearWarSelectTab>().RefreshView(rt.TemplateId, tableDic, true);
                        }
                    });
                }
            }, true);
        }
        else
        {
            // Null hides only NUCLEARWARSELECTTAB, whereas SwitchSelectTable also hides
            // MONEYTREERSELECTTAB.
            DestoryUI(EN_UI_TYPE.NUCLEARWARSELECTTAB);
        }
    }
	

    //15费换花费
    private void SwitchFifteenFreeCost(object obj)
    {
        if (obj != null)
        {
            // The screen opens only when the fetch succeeds and returns a non-null progress
            // dictionary.
            Singleton<FifteenFreeCostMgr>.Instance().GetFifteenHfMission((bool IsSucc, Dictionary<int, FifteenHfMissionProgress> _missionProgress)=>
            {
                if (IsSucc)
                {
                    if (_missionProgress != null)
                    {
                        CreateUI(EN_UI_TYPE.UIFIFTEENCOST).GetComponent<UIFifteenCost>().InitView(_missionProgress);
                    }

                }
            });

        }
        else
        {
            DestoryUI(EN_UI_TYPE.UIFIFTEENCOST);
        }
    }

    private void SwitchLimitEnergy(object obj)
    {
        if (obj != null)
        {
            // Requests the HistoryGift energy message; the screen opens only when the fetch
            // succeeds and the message is non-null.
            Singleton<NuclearWarMgr>.Instance().GetLimitEnergyMes((bool IsSucc, LimitEnergyMessage _LimitEnergyMessge) =>
            {
                if (IsSucc)
                {
                    if (_LimitEnergyMessge != null)
                    {
                        CreateUI(EN_UI_TYPE.UILIMITEDENERGY).GetComponent<UILimitedEnergy>().InitView(_LimitEnergyMessge);
                    }
		                

                }
            },FishingLimitEnergyType.HistoryGift);
        }
        else
        {
            DestoryUI(EN_UI_TYPE.UILIMITEDENERGY);
        }
    }
	/// <summary>
	/// 炮台升级主界面
	/// </summary>
	/// <param name="obj">Object.</param>
    private void SwitchNuclearWarUpdate(object obj)
	{
		// Null or false hides the battery upgrade screen and true shows it.
		ShowUI (EN_UI_TYPE.UINUCLEARBATTERYUPDATE,obj == null ? false : (bool)obj);
	}

    private void SwitchNuclearWarConvert(object obj)
	{
		ShowUI (EN_UI_TYPE.UINUCLEARENERGYCONVERT,obj == null ? false : (bool)obj);
    }
	private void OpenNuclearFuDai(object obj)
	{
		ShowUI (EN_UI_TYPE.UINUCLEARFUDAI,obj == null ? false : (bool)obj);
	}

    //合成界面
    private void SwitchNuclearCompose(object obj)
    {
		ShowUI (EN_UI_TYPE.UINUCLEARCOMPOSE,obj == null ? false : (bool)obj);
    }


	//核能竞速结算界面
	private void SwitchNuclearRaceSettle(object obj)
	{
		if (obj != null)
		{
			CreateUI(EN_UI_TYPE.UINUCLEARRACESETTLE).GetComponent<UINuclearRaceSettle>().InitView((MatchRoomSettleAccount)obj);
		}
		else
		{
			DestoryUI(EN_UI_TYPE.UINUCLEARRACESETTLE);
		}
	}

    // 核能争霸主界面
    private void SwitchNuclearRaceAward(object obj)
    {
		ShowUI (EN_UI_TYPE.UINUCLEARRACEAWARD,obj == null ? false : (bool)obj);
    }


	//核能竞速角色界面
	private void SwitchUINuclearRaceEntry(object obj)
    {
		ShowUI (EN_UI_TYPE.UINUCLEARRACEENTRY,obj == null ? false : (bool)obj);
    }

	//核能竞速排行榜界面
	private void SwitchUINuclearRaceRank(object obj)
    {
		ShowUI (EN_UI_TYPE.UINUCLEARRACERANK,obj == null ? false : (bool)obj);
    }

	//雷电将主界面
	private void SwitchFishKingRanking(object obj)
	{

		ShowUI (EN_UI_TYPE.UIFISHKINGRANKING,obj == null ? false : (bool)obj);
		
	}

	//公会兑换
	private void SwitchGuildExchange(object obj)
	{
		// Here null means open. Opening is refused with a popup while the player's guild has
		// IsPuzzleLocked set; otherwise the payload goes unchanged to OnSwitchPuzzleUI, which also
		// reads null as open and applies its own level check. Closing skips the lock check.
		bool isOpen = obj == null ? true : (bool)obj;
		if (isOpen && Singleton<GuildMgr>.Instance().SelfGuildInfo.IsPuzzleLocked)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_PUZZLE_ISLOCKED");
		}
		else
		{
			OnSwitchPuzzleUI(obj);
		}
	}

	//公会晋升界面
	private void SwitchGuildPromotion(object obj)
	{
		ShowUI(EN_UI_TYPE.UIGUILDPROMOTION,obj == null ? false : (bool)obj);
	}

	//公会红包界面
	private void SwitchGuildRedPacket(object obj)
	{
		ShowUI(EN_UI_TYPE.UIGUILDREDPACKET,obj == null ? false : (bool)obj);
	}

	//公会同意列表界面
    private void SwitchGuildAgreeList(object obj)
	{
		ShowUI(EN_UI_TYPE.UIGUILDAGREELIST,obj == null ? false : (bool)obj);
	}


	//公会升级界面
	private void SwitchGuildUpgrade(object obj)
	{
		ShowUI(EN_UI_TYPE.UIGUILDUPGRADE,obj == null ? false : (bool)obj);
	}


	//公会设置界面
	private void SwitchGuildSetting(object obj)
	{
		// Any non-null payload shows guild settings; null hides it.
		if (obj != null){
			CreateUI(EN_UI_TYPE.UIGUILDSETTING);
		} else {
			DestoryUI(EN_UI_TYPE.UIGUILDSETTING);
		}
	}


	//公会改名界面
	private void SwitchGuildModifyName(object obj)
	{
		if (obj != null){
			CreateUI(EN_UI_TYPE.UIGUILDMODIFYNAME);
		} else {
			DestoryUI(EN_UI_TYPE.UIGUILDMODIFYNAME);
		}
	}

	//公会任务界面
	private void SwitchGuildMission(object obj)
	{
		if (obj != null)
		{
            CreateUI(EN_UI_TYPE.UIGUILDMISSION);
		}
		else
		{
			DestoryUI(EN_UI_TYPE.UIGUILDMISSION);
		}
	}

	//公会界面
	private void SwitchGuildEntry(object obj)
	{
		// Null or false hides the screen; true opens it and switches it to its APPLY page.
		bool isOpen = obj == null ? false : (bool)obj;
		if (isOpen)
		{
			var script = CreateUI(EN_UI_TYPE.UIGUILDENTRY).GetComponent<UIGuildEntry>();
			script.SetPage(UIGuildEntry.PageType.APPLY);
		}
		else
		{
			DestoryUI(EN_UI_TYPE.UIGUILDENTRY);
		}
	}

	//大厅主页
	private void SwitchGuildHall(object obj)
	{
		ShowUI(EN_UI_TYPE.UIGUILDHALL,obj == null ? false : (bool)obj);
	}

	//公会成员
	private void SwitchGuildMembers(object obj)
	{
      	ShowUI(EN_UI_TYPE.UIGUILDMEMBERS,obj == null ? false : (bool)obj);
	}

	//意见反馈
	void SwitchUserFeedback(object obj)
	{
        // The feedback message shows or hides the email text view, the same screen
        // OpenEmailTextView uses.
        ShowUI(EN_UI_TYPE.UIEMAILTEXTVIEW, obj == null ? false : (bool)obj);
	}

	void OpenEmailTextView(object obj)
	{
        // The payload must be an int template ID, and a null payload throws when unboxed; the
        // screen is shown first and then given the ID.
        var script = CreateUI(EN_UI_TYPE.UIEMAILTEXTVIEW).GetComponent<UIEmailTextView>();
        script.ExchangeTemplateFromServ((int)obj);
	}
	//收到新邮件
	void OnReceiveNewMail(object obj)
	{
        // The new-mail message shows or hides MAILENTER: null or false hides it, true shows it.
        ShowUI(EN_UI_TYPE.MAILENTER, obj == null ? false : (bool)obj);
	}

	void OnSwitchPuzzleUI(object obj)
	{
		// Null means open. Players below level 5 get the TEXT_PUZZLE_TIPS001 popup instead, so a
		// level 4 player sees only the tip. From level 5 upward, PuzzleMgr.GetInfo runs first and
		// the puzzle screen opens in its callback.
		bool isSwitch = obj == null ? true : (bool)obj;
		if (isSwitch) {
			if (Singleton<GameMgr>.Instance().Self.Level < 5) {
				Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PUZZLE_TIPS001");
			} else {
				Singleton<PuzzleMgr>.Instance().GetInfo(delegate {
					CreateUI(EN_UI_TYPE.UIPUZZLE);
				});
			}
		} else {
			DestoryUI(EN_UI_TYPE.UIPUZZLE);
		}
	}

	void OnSwitchPuzzleExchangeUI(object obj)
	{
		// Any non-null payload shows the exchange screen; null hides it.
		if (obj != null) {
			CreateUI(EN_UI_TYPE.UIPUZZLEEXCHANGE);
		} else {
            DestoryUI(EN_UI_TYPE.UIPUZZLEEXCHANGE);
        }
	}

    private void OnGetAchievementListSuccess(object obj)
    {
        // Skipped while this manager's GameObject is inactive in the hierarchy. The payload must
        // be a bool, and false leaves the view closed.
        if (!gameObject.activeInHierarchy)
            return;

		bool isNextSuccess = (bool)obj;

		if (!isNextSuccess)
		{
			return;
		}
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.ACHIEVEVIEW);
    
        // RequestAchievePlayed is sent only when AchieveMgr.newAchieveNum is above zero after the
        // view opens.
        if (Singleton<AchieveMgr>.Instance().newAchieveNum() > 0)
        {
            MonoSingleton<NetMgr>.Instance().RequestAchievePlayed();
        }

    }

    private void OnOpenUrl(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        // Skipped while this manager is inactive; the payload is the URL string for a normal web
        // page.
        CreateUI(EN_UI_TYPE.WEBVIEW).GetComponent<UIWebView>().Init(PageType.normalurl, (string)obj);
    }

    /// <summary>
    /// The payload is a text key shown in a two-button popup, and the popup's callback closes over
    /// it. LEVEL_LIMIT tweens the main view, returns to main, closes the prize room list and
    /// requests a regular room. ADMISSION_LIMIT does the same without entering a room. GOLD_LIMIT,
    /// DIAMOND_LIMIT and VIP_LEVEL_LIMIT open the matching recharge tab, and any other key does
    /// nothing.
    /// </summary>
    private void OnJumpAnotherTip(object obj)
    {
        string Key = (string)obj;
        PopObj popObj;
        popObj = new PopObj();
        popObj.Type = PopType.Button2PopView;
        popObj.TextKey = Key;
        popObj.CallBack = delegate (object o)
        {
            GameMgr gameMgr = Singleton<GameMgr>.Instance();
            NetMgr netMgr = MonoSingleton<NetMgr>.Instance();
            switch (Key)
            {
                case "LEVEL_LIMIT":
                    gameMgr.Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, false);
                    netMgr.RequestBackToMain();
                    gameMgr.Notify(UIGameMsgType.UINotify_Close_PrizeRoomList, null);
                    netMgr.RequestEnterRoom(GameType.Regular_Room, null);
                    break;
                case "GOLD_LIMIT":
                    gameMgr.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold);
                    break;
                case "DIAMOND_LIMIT":
                    gameMgr.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Diamod);
                    break;
                case "VIP_LEVEL_LIMIT":
                    gameMgr.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Vip);
                    break;
                case "ADMISSION_LIMIT":
                    gameMgr.Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, false);
                    netMgr.RequestBackToMain();
                    gameMgr.Notify(UIGameMsgType.UINotify_Close_PrizeRoomList, null);
                    break;
            }
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
    }

    //关闭装备锻造
    private void OnCloseForgeView(object obj)
    {
        DestoryUI(EN_UI_TYPE.FORGEVIEW);
    }
    /// <summary>
    /// Null or false hides. True asks LuckyPaketMgr for the packet list and opens only when args[0]
    /// is a non-empty Dictionary&lt;uint, LuckyPacket&gt;; an empty or missing list shows the
    /// NoActicity popup and keeps the screen hidden.
    /// </summary>
    private void OnPacketViewToggle(object obj)
    {
        if (obj == null)
        {
            DestoryUI(EN_UI_TYPE.LUCKYPACKET);
            return;
        }

        if ((bool)obj)
        {
            Singleton<LuckyPaketMgr>.Instance().RequirPacketsList(delegate (object[] args)
            {
                Dictionary < uint,LuckyPacket> luckyPackets = args[0] as Dictionary<uint, LuckyPacket>;
                if (luckyPackets == null || luckyPackets.Count <= 0)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("NoActicity");
                    DestoryUI(EN_UI_TYPE.LUCKYPACKET);
                    return;
                }
                CreateUI(EN_UI_TYPE.LUCKYPACKET).GetComponent<UILuckyPacketVIew>().InitView(luckyPackets);
            });
        }
        else
        {
            DestoryUI(EN_UI_TYPE.LUCKYPACKET);
        }
    }

    private void OnShowRoomLab(object obj)
    {
        // Null means show, but the screen appears only while GameMgr.IsPlaying is true, and hiding
        // has no such check.
        bool isShow = obj == null ? true : (bool)obj;

        if (isShow)
        {
            if(Singleton<GameMgr>.Instance().IsPlaying)
            {
                // When RoomMgr holds no regular rooms, the Regular_Room list is requested first
                // and stored through OnShowRegularRoomList, and the screen opens in that response
                // so it has data to read.
                if (Singleton<RoomMgr>.Instance().RegularRoomList.Count <= 0)
                {
                    JsonObject jsobj = new JsonObject();
                    jsobj["kindID"] = GameType.Regular_Room;
                    MonoSingleton<Net>.Instance().Request(RequestPro.getRoomList, jsobj, delegate (JsonObject jsObj)
                    {
                        Singleton<RoomMgr>.Instance().OnShowRegularRoomList(new getRoomList(jsObj).roomList,false);
                        CreateUI(EN_UI_TYPE.LILIANCHANGMAXGOLD);
                    });
                }
                else
                {
                    CreateUI(EN_UI_TYPE.LILIANCHANGMAXGOLD);
                }
            }           
        }
        else
        {
            DestoryUI(EN_UI_TYPE.LILIANCHANGMAXGOLD);
        }
    }

    /// <summary>
    /// 任务界面响应
    /// </summary>
    /// <param name="obj">Object.</param>
    void OnMissionView(object obj)
    {
        // Null is ignored. The two separate ifs test the same bool, so exactly one runs: false
        // hides the screen, and true fetches the mission list for Main's Uid and opens the view
        // with the returned args.
        if (obj == null)
            return;

        if (!(bool)obj)
        {
            ShowUI(EN_UI_TYPE.MISSION, false);
        }
        if ((bool)obj)
        {
			Singleton<MissionMgr>.Instance().GetMissionList(MonoSingleton<Main>.Instance().Uid, delegate (object[] args)
			{
				CreateUI(EN_UI_TYPE.MISSION).GetComponent<UIMissionView>().InitView(args);
			});
        }
    }

	void OnOpenDonate(object obj)
	{
		// The payload is the Item to show; null is ignored.
		if (obj == null)
			return;
		Item item = (Item)obj;
        CreateUI(EN_UI_TYPE.DONATEVIEW).GetComponent<UIDonateView>().ShowItem(item);
	}

	void OnCloseDonate(object obj)
	{
		// Any non-null payload hides the donate view, and null is ignored.
		if (obj == null)
			return;
        DestoryUI(EN_UI_TYPE.DONATEVIEW);
	}

    void OnTipNewAchieve(object obj)
    {
        // The payload is the achievement ID as an int. With the achievement view shown, a tip
        // popup appears; otherwise, and only while playing, a MissTitle message is sent with kind
        // 1 and the ID. When neither holds, nothing happens.
        if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.ACHIEVEVIEW))
        {
            Singleton<UIPopsMgr>.Instance().CreateNewAchieveTip((int)obj);
        }else if(Singleton<GameMgr>.Instance().IsPlaying)
        {
            JsonObject jsonobj = new JsonObject();
            jsonobj["kind"] = 1;
            jsonobj["achieveId"] = (int)obj;
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_MissTitle, jsonobj);
        }
    }

    void OnTipNBAchieveCome(object obj)
    {
        string name = obj.ToString();
        // Each call instantiates a fresh copy from the prefab instead of using CreateUI, so
        // several can exist at once and none is tracked by the cache or reached by DestoryUI. Each
        // copy is put under UIRoot at (0, 260, 0) with unit scale, and its name is passed to
        // InitView.
        Transform go = GameObject.Instantiate(GetPrefab(EN_UI_TYPE.NBACHIEVECOME), Vector3.zero, Quaternion.identity).transform;
        go.parent = UIRoot;
        go.localScale = Vector3.one;
        go.localPosition = new Vector3(0, 260, 0);
        go.name = "NBAchieveCome";
        go.GetComponent<UINBAchieveComeView>().InitView(name);
    }

    void OnTipSBDAchieveCome(object obj)
    {
        // Uses the single cached instance, puts it under UIRoot at (0, 50, 0) with unit scale, and
        // passes the JsonObject payload to InitView.
        Transform go = CreateUI(EN_UI_TYPE.SBDACHIEVECOME).transform;
        go.parent = UIRoot;
        go.localScale = Vector3.one;
        go.localPosition = new Vector3(0, 50, 0);
        go.name = "SBDAchieveCome";
        go.GetComponent<UISBDAchieveCome>().InitView((JsonObject)obj);
    }
    /// <summary>
    /// 装备界面响应
    /// </summary>
    /// <param name="obj">Object.</param>
	void OnEquipmentView(object obj)
	{
        // Null means open; the screen opens after Equipments has fetched the equipment list.
        bool isOpen = obj == null ? true : (bool)obj;
        if (isOpen){
            Singleton<Equipments>.Instance().GetEquipmengList(() =>
            {
                CreateUI(EN_UI_TYPE.EQUIPMENTVIEW);
            });
        }
        else{
            DestoryUI(EN_UI_TYPE.EQUIPMENTVIEW);
        }
	}

	//主页邀请成功通知回调
	void OnHomePageSuccess(object obj)
	{
        // Acts only while this manager is active; it sends the invite-friends switch message with
        // true, the message registered to SwitchInviteFriends.
        if (!gameObject.activeInHierarchy)
            return;
		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_InviteFriendsView, true);
	}
	/// <summary>
	/// 活动界面响应
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnActivity(object obj)
	{
		// Nothing happens while VersionSwitch.OpenAppraisal is set. Null means open, and
		// ActiveMgr.OpenWebActive chooses between the web view on the active page and the native
		// UIACTIVEPAGE. Closing reads the flag again, so if it changed while the page was open,
		// the other screen is the one hidden.
		if (Singleton<VersionSwitch>.Instance ().OpenAppraisal) {
			return;
		}
		bool isOpen = obj == null ? true : (bool)obj;
        if (isOpen){
			if (Singleton<ActiveMgr>.Instance().OpenWebActive){
                CreateUI(EN_UI_TYPE.WEBVIEW).GetComponent<UIWebView>().Init(PageType.active, "");
            }
            else{
                CreateUI(EN_UI_TYPE.UIACTIVEPAGE);
            }
        }
		else {
			ShowUI((Singleton<ActiveMgr>.Instance().OpenWebActive ? EN_UI_TYPE.WEBVIEW : EN_UI_TYPE.UIACTIVEPAGE), false);
		}
	}


    void OnSwitchChargeView(object obj)
    {
		// Null means show; RechargeCommonApi checks VIP state before the guide is shown, and not
		// when it is hidden.
		bool isShow = obj == null ? true : (bool)obj;
		if (isShow)
		{
			RechargeCommonApi.Instance().CheckVip();
		}

		ShowUI(EN_UI_TYPE.UIRECHARGEGUIDE, isShow);
    }

	private void SwitchScreent(object obj)
	{
        // Null means show; the same null-as-open rule holds for the share and invite handlers
        // below.
        bool isOpen = obj == null ? true : (bool)obj;
        ShowUI(EN_UI_TYPE.SCREENTSHARE, isOpen);
	}

	private void SwitchShare(object obj)
	{
        bool isOpen = obj == null ? true : (bool)obj;
        ShowUI(EN_UI_TYPE.SHAREVIEW, isOpen);
	}
	private void SwitchInviteFriends(object obj)
	{
        bool isOpen = obj == null ? true : (bool)obj;
        ShowUI(EN_UI_TYPE.INVITEFRIENDS, isOpen);
	}

    private void OnTipMatchStart(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        // Skipped while inactive. The payload must be a PrizeRoom, and its RoomID and RoomName
        // fill the tip.
        PrizeRoom prizeRoom = (PrizeRoom)obj;
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.MATCHSTARTTIP).GetComponent<UITipMatchStart>().InitMsg(prizeRoom.RoomID, prizeRoom.RoomName);
    }

    void playLevelAnimation(object obj){
        // Null or true plays the upgrade animation with the player's current level; false does
        // nothing. playVipAnimation below does the same with the VIP level.
        bool on = obj == null ? true : (bool)obj;

        if (!on)
            return;

        Singleton<UIPopsMgr> .Instance().CreateUpGradeAnimation( GRADEUP_TYPE.level , Singleton<GameMgr>.Instance().Self.Level);
    }

    void playVipAnimation(object obj){
        bool on = obj == null ? true : (bool)obj;

        if (!on)
            return;

        Singleton<UIPopsMgr> .Instance().CreateUpGradeAnimation( GRADEUP_TYPE.vipLevel , Singleton<GameMgr>.Instance().Self.VIP);
    }

    void CloseRegularList(object obj)
    {
        // Hall scene only; hides the regular room list variant for the current skin.
        if (Singleton<GameMgr>.Instance().CurScene != EN_SCENE_TYPE.HALL)
            return;
        
        MonoSingleton<UIMgr>.Instance().DestoryUI(MonoSingleton<UIMgr>.Instance().GetHpUI("REGULARROOMLIST"));
    }

    void OpenRegularList(object obj)
    {
        if (Singleton<GameMgr>.Instance().CurScene != EN_SCENE_TYPE.HALL)
            return;
        
        // Hall scene only; shows the skin's regular room list and sends the main-view tween
        // message with true.
        CreateUI(MonoSingleton<UIMgr>.Instance().GetHpUI("REGULARROOMLIST"));
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, true);
    }

    private void OnOpenTurnTable(object obj)
    {       
        CreateUI(EN_UI_TYPE.UITURNTABLE);
    }

    private void OnCloseTurnTable(object obj)
    {
        DestoryUI(EN_UI_TYPE.UITURNTABLE);
    }

	void OnOpenRageSkill(object obj)
    { 
		// The payload goes unchanged to UIRageSkill.Init.
		CreateUI(EN_UI_TYPE.UIRAGESKILL).GetComponent<UIRageSkill>().Init(obj);
	}

	void OnCloseRageSkill(object obj)
	{
		DestoryUI(EN_UI_TYPE.UIRAGESKILL);
	}

    void OpenRagePaoTaiSelect(object obj)
    {
		// A null payload places the selector at Vector3.zero; otherwise the payload must be a
		// Vector3.
		Vector3 batteryPosition = obj == null ? Vector3.zero : (Vector3)obj;
        CreateUI(EN_UI_TYPE.UIRAGEPAOTAISELECT).GetComponent<UIRagePaoTaiSelect>().Init(batteryPosition);
    }

    void CloseRagePaoTaiSelect(object obj)
    {
        DestoryUI(EN_UI_TYPE.UIRAGEPAOTAISELECT);
    }

    void OpenRageGuide(object obj)
    {
        // The opening is handed to UIPopBase.AddAction, and the JsonObject cast happens inside the
        // lambda, when that action runs.
        UIPopBase.AddAction(()=> {
            CreateUI(EN_UI_TYPE.UIRAGEGUID).GetComponent<UIRageGuid>().Init((JsonObject)obj);
        });       
    }

    void CloseRageGuide(object obj)
    {
        DestoryUI(EN_UI_TYPE.UIRAGEGUID);
    }

    void OpenMaintainTime(object obj)
    {
        CreateUI(EN_UI_TYPE.UIMAINTAINTIME);
    }

    void CloseMaintainTime(object obj)
    {
        DestoryUI(EN_UI_TYPE.UIMAINTAINTIME);
    }
    private void OnSwitchEmailView(object obj)
    {
        bool isOpen = obj == null ? true : (bool)obj;
        ShowUI(EN_UI_TYPE.UIEMAILVIEW, isOpen);
    }

    private void OnOpenRedPacketForNewBee(object obj)
    {
        bool isOpen = obj == null ? true : (bool)obj;
        ShowUI(EN_UI_TYPE.UIREDPACKETFORNEWBEE, isOpen);
    }

    #region 打开监听所有各个充值接口
    private void OnOpenRechargeView(object e)
    {
        // Null is ignored. Convert.ToInt32 accepts a boxed CHARGE_TYPE as well as a number, so
        // senders can pass the enum; VIP state is checked before the recharge view opens on that
        // tab.
        if (e == null)
            return;
        RechargeCommonApi.Instance().CheckVip();
        int id = System.Convert.ToInt32(e);
        CreateUI(EN_UI_TYPE.RECHARGEVIEW).GetComponent<UIRechargeView>().OpenRechagre(id);
    }


    #region 关闭充值界面的监听
    private void OnCloseRechargeView(object e)
    {
        DestoryUI(EN_UI_TYPE.RECHARGEVIEW);
    }
    #endregion

    #endregion

    private void OnCloseBossList(object obj)
    {
        // Hall scene only; shows the main view for the current skin again and then hides boss room
        // selection.
        if (Singleton<GameMgr>.Instance().CurScene != FrameWork.EN_SCENE_TYPE.HALL)
            return;
        CreateUI(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1"));
        DestoryUI(EN_UI_TYPE.BOSSSELECTROOM);
    }

    private void OnClosePrizeRoomList(object obj)
    {
        // Hall scene only; shows the main view for the current skin again and then hides the prize
        // room selection.
        if (Singleton<GameMgr>.Instance().CurScene != FrameWork.EN_SCENE_TYPE.HALL)
            return;
        CreateUI(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1"));
        DestoryUI(EN_UI_TYPE.AWARDSELECTROOM);
    }

    private void OnCloseBoss(object obj)
    {
        // Fishing scene only; hides the boss room, the hall buttons and the boss end view.
        if (Singleton<GameMgr>.Instance().CurScene != EN_SCENE_TYPE.FISHING)
        {
            return;
        }
        DestoryUI(EN_UI_TYPE.BOSSROOM);
        DestoryUI(EN_UI_TYPE.HALLBUTTONS);
        DestoryUI(EN_UI_TYPE.UIBOSSROOMENDVIEW);
    }

    private void OnCloseRegular(object obj)
    {
        // Fishing scene only; hides the hall buttons and the regular room.
        if (Singleton<GameMgr>.Instance().CurScene != FrameWork.EN_SCENE_TYPE.FISHING)
            return;
        DestoryUI(EN_UI_TYPE.HALLBUTTONS);
        DestoryUI(EN_UI_TYPE.REGULARROOM);
    }

    private void OnOpenRegular(object obj)
    {
        if (Singleton<GameMgr>.Instance().CurScene != FrameWork.EN_SCENE_TYPE.FISHING)
            return;
        // Fishing scene only. Null means EnterRoom(false); the hall buttons open alongside the
        // room, and the fish pool is enabled.
        bool isPlay = obj == null ? false : (bool)obj;
        CreateUI(EN_UI_TYPE.REGULARROOM).GetComponent<UIRegularRoom>().EnterRoom(isPlay);
        CreateUI(EN_UI_TYPE.HALLBUTTONS);
        FishPoolMngr.Instance().enabled = true;
    }

    private void OpenBossRoomList(object obj)
    {
        // Hall scene only; makes sure the skin's main view is shown, opens boss selection over it,
        // and sends the main-view tween with true.
        if (Singleton<GameMgr>.Instance().CurScene != FrameWork.EN_SCENE_TYPE.HALL)
            return;
        CreateUI(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1"));
        CreateUI(EN_UI_TYPE.BOSSSELECTROOM);
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, true);
    }


    private void OnClosePrizeRoom(object obj)
    {
        // Fishing scene only; hides the grand prix view, the hall buttons and the game-over view.
        if (Singleton<GameMgr>.Instance().CurScene != EN_SCENE_TYPE.FISHING)
        {
            return;
        }
        DestoryUI(EN_UI_TYPE.GRANDPRIX);
        DestoryUI(EN_UI_TYPE.HALLBUTTONS);
        DestoryUI(EN_UI_TYPE.UIGRANDGAMEOVER);
    }

    private void OpenAwardRoomList(object obj)
    {
        // Hall scene only; shows the skin's main view and the prize room selection, then sends the
        // main-view tween with true.
        if (Singleton<GameMgr>.Instance().CurScene != FrameWork.EN_SCENE_TYPE.HALL)
            return;
        CreateUI(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1"));
        CreateUI(EN_UI_TYPE.AWARDSELECTROOM);
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, true);
    }

    private void OpenGrandPrix(object obj)
    {
        if (Singleton<GameMgr>.Instance().CurScene != EN_SCENE_TYPE.FISHING)
        {
            return;
        }
        // Null means EnterRoom(false); the hall buttons open alongside, and the fish pool is
        // enabled.
        CreateUI(EN_UI_TYPE.GRANDPRIX).GetComponent<UIGrandPrixView>().EnterRoom(obj == null ? false : (bool)obj);
        CreateUI(EN_UI_TYPE.HALLBUTTONS);
        FishPoolMngr.Instance().enabled = true;
    }

    private void OnOpenBoss(object obj)
    {
        if (Singleton<GameMgr>.Instance().CurScene != EN_SCENE_TYPE.FISHING)
        {
            return;
        }
        CreateUI(EN_UI_TYPE.BOSSROOM).GetComponent<UIBossRoom>().EnterRoom(obj == null ? false : (bool)obj);
        CreateUI(EN_UI_TYPE.HALLBUTTONS);
        FishPoolMngr.Instance().enabled = true;
    }


    //** 打开核战场界面
    private void OnOpenNuclearWar(object obj)
    {
        if (Singleton<GameMgr>.Instance().CurScene != EN_SCENE_TYPE.FISHING)
        {
            return;
        }
		// Null means EnterRoom(false); the hall buttons open alongside, and the fish pool is
		// enabled.
		CreateUI(EN_UI_TYPE.NUCLEARWARROOM).GetComponent<UINuclearWarRoom>().EnterRoom(obj == null ? false : (bool)obj);
        CreateUI(EN_UI_TYPE.HALLBUTTONS);
        FishPoolMngr.Instance().enabled = true;
    }

    //**  摇钱树
    private void OnOpenCashCow(object obj)
    {
        if (Singleton<GameMgr>.Instance().CurScene != EN_SCENE_TYPE.FISHING)
        {
            return;
        }
        // Unlike the other room openers, this one does not open HALLBUTTONS.
        CreateUI(EN_UI_TYPE.CASHCOWROOM).GetComponent<UICashCowRoom>().EnterRoom(obj == null ? false : (bool)obj);
        FishPoolMngr.Instance().enabled = true;
    }

    private void OpenPlayerInfoView(object obj)
    {
        // The payload must be an int, which is passed to UIPlayerMsgView.OnOpen.
        CreateUI(EN_UI_TYPE.PLAYERMSG).GetComponent<UIPlayerMsgView>().OnOpen((int)obj);
    }

	/// <summary>
	/// 大厅按钮快速开始一局响应
	/// </summary>
	private void OnQuickstartRoom(object obj)
    {
		// Asks RoomMgr for a quick start in a Regular_Room; the payload is not read.
		Singleton<RoomMgr> .Instance().OnRequireQuickStart(GameType.Regular_Room);
    }

    void OnLoadingWait(object obj)
    {
        // Null means show. Hiding is delayed by a coroutine rather than done at once.
        bool isShow = obj == null ? true : (bool)obj;
        if (isShow)
        {       
            CreateUI(EN_UI_TYPE.LOADINGWAIT);
        }
        else
        {
            StartCoroutine(OnDestoryLoading());
        }
    }

    private IEnumerator OnDestoryLoading()
    {
        StopCoroutine("OnDestoryLoading");
        // After the 0.1-second wait DestoryUI runs regardless, so a show message that arrives
        // during the wait still ends with the screen hidden.
        yield return new WaitForSeconds(0.1f);
        DestoryUI(EN_UI_TYPE.LOADINGWAIT);
    }

	//打开兑换界面
	private void OnOpenExchangeView(object obj)
	{
		// Null means open the exchange web page; false hides WEBVIEW, which other web pages also
		// use.
		bool isOpen = obj == null ? true : (bool)obj;
		if(isOpen)
		{
			CreateUI(EN_UI_TYPE.WEBVIEW).GetComponent<UIWebView>().Init(PageType.exchange, "");
		}
		else
		{
			DestoryUI(EN_UI_TYPE.WEBVIEW);
		}
	}


    void OnConnectResult(object obj)
    {
        // Null is ignored; otherwise the payload goes unchanged to
        // UIReconnectView.OnConnectResult.
        if(obj == null)
        {
            return;
        }
        CreateUI(EN_UI_TYPE.RECONNECTINGTIP).GetComponent<UIReconnectView>().OnConnectResult(obj);
    }

    void OnOpenTomorrow(object e)
    {
        // Null selects SHOW_AWARD; otherwise the payload must be an INIT_TYPE. The screen opens in
        // UITommorrowMgr.GetData's callback.
        UITomorrowAward.INIT_TYPE state = e == null ? UITomorrowAward.INIT_TYPE.SHOW_AWARD : (UITomorrowAward.INIT_TYPE)e;
        Singleton<UITommorrowMgr>.Instance().GetData(() =>
        {
            CreateUI(EN_UI_TYPE.UITOMORROW).GetComponent<UITomorrowAward>().Init(state);
        });

    }

    void OnOpenMonthCard(object e)
    {
        bool isOpen = e == null ? true : (bool)e;
        ShowUI(EN_UI_TYPE.UIMONTHCARD, isOpen);
    }


	void OnOpenForge(object obj)
	{
		Singleton<Equipments>.Instance().GetEquipmengList(()=>
        {
            // The template ID is worked out inside the callback: a null payload uses the ID of the
            // player's equipped gun template.
            int templateID = obj == null ? Singleton<GameMgr>.Instance().Self.Equipment.GunTemplate.ID : (int)obj;
            CreateUI(EN_UI_TYPE.FORGEVIEW).GetComponent<UIForgeView>().ToEquipmentFormTemID(templateID);
        });
	}

	void PopupLoginView(object obj)
	{
		// Null means pop up. The skin's login view is shown only in the LOGIN scene; any other
		// case, including a pop-up request outside that scene, hides it.
		bool isPopup = (obj == null) ? true : (bool)obj;
		if (isPopup && Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.LOGIN) {
			CreateUI (MonoSingleton<UIMgr>.Instance().GetHpUI("UILOGIN"));
		} else {
			DestoryUI (MonoSingleton<UIMgr>.Instance().GetHpUI("UILOGIN"));
		}
	} 

    void OnWaiting(object obj)
    {
        // Null closes the waiting screen, but only when it is shown, so closing never loads or
        // activates the screen just to close it. A non-null payload must be a WaitingObj.
        if (obj == null)
        {
            if (IsShow(EN_UI_TYPE.UIWAITING))
            {
                CreateUI(EN_UI_TYPE.UIWAITING).GetComponent<UIWaiting>().CloseWaiting();
            }
            return;
        }
        CreateUI(EN_UI_TYPE.UIWAITING).GetComponent<UIWaiting>().StartWaiting((WaitingObj)obj);
    }

    void OnRechargeWaiting(object obj)
    {
        // Same rule as OnWaiting: null closes only a shown screen, and any other payload must be a
        // WaitingObj.
        if (obj == null)
        {
            if (IsShow(EN_UI_TYPE.UIRECHARGEWAITING))
            {
                CreateUI(EN_UI_TYPE.UIRECHARGEWAITING).GetComponent<UIRechargeWaiting>().CloseWaiting();
            }
            return;
        }
        CreateUI(EN_UI_TYPE.UIRECHARGEWAITING).GetComponent<UIRechargeWaiting>().StartWaiting((WaitingObj)obj);
    }

	private void SwitchRookiePackage(object obj)
	{
		// Null means open. Opening is skipped while RechargeCommonApi's rookie package info is
		// inactive, and closing always goes through.
		bool isOpenPackage = obj == null ? true : (bool)obj;
		if (isOpenPackage && !RechargeCommonApi.Instance().mRookiePackageInfo.isActive)
		{
			return;
		}
		
		ShowUI(EN_UI_TYPE.ROOKIEPACKAGE, isOpenPackage);
	}

    private void SwitchRookiePackageSuspend(object obj)
    {
    }

	private void SwitchTomorrowGiftAction(object obj)
	{
		// Null means show the gift action screen; false hides it.
		bool isShow = obj == null ? true : (bool)obj;
		ShowUI(EN_UI_TYPE.UITOMORROWGIFTACTION, isShow);
	}

    public void ShowGameManager()
    {
        // The GM tool opens only in Debug or Alpha builds and only when Define.IsTest is set.
        if (Define.VERSION_TYPE == VersionType.Debug || Define.VERSION_TYPE == VersionType.Alpha)
        {
			if (Define.IsTest) {
				CreateUI (EN_UI_TYPE.UIGM);
			}
        }
    }

	void OnOpenInviteRoomCreate(object obj)
	{
		// A non-null payload must be a UIInviteRoomCreate.PageType, which is passed to InitView.
		if (obj != null)
		{
			CreateUI(EN_UI_TYPE.UIINVITEROOMCREATE).GetComponent<UIInviteRoomCreate>().InitView((UIInviteRoomCreate.PageType)obj);
		}
		else
		{
            DestoryUI(EN_UI_TYPE.UIINVITEROOMCREATE);
		}
	}

    public void OpenInviteRoomInputNo(string code="",int chaird=65535,string checkCode="")
    {
        // The default arguments go unchanged to UIInputRoomNo.InitView.
        CreateUI(EN_UI_TYPE.UIINPUTROOMNO).GetComponent<UIInputRoomNo>().InitView(code,chaird,checkCode);
    }

	public void OpenNewPlayAccRechange(object reso)
	{
		// The payload must be a GetNewPlayAccRechangeInfo, and its newPlayAccRechangeInfo fills
		// the view.
		GetNewPlayAccRechangeInfo accRechange = (GetNewPlayAccRechangeInfo)reso;
		CreateUI(EN_UI_TYPE.NEWPLAYACCRECHARGE).GetComponent<UINewPlayAccRecharge>().initView(accRechange.newPlayAccRechangeInfo);
	}


    //异象珠抽奖
    public void OnPearlLuckDrawResult(object obj)
    {
        // Each result message shows the draw screen, or reuses it if shown, and calls
        // OnDrawResult; the payload is not read.
        CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAW).GetComponent<UIPearlLuckDraw>().OnDrawResult();
    }

    public void OnPearlLuckDrawThreeSecondCountdown(object obj)
    {
        // Shows or reuses the draw screen and starts its countdown; the payload is not read.
        CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAW).GetComponent<UIPearlLuckDraw>().StartCountdown();
    }


    public void OnPearlLuckDrawThirtySecondCountdown(object obj)
    {

    }
}
