/*
 * Drives the shop screen: tabs for gold, diamonds, exchange, a mystery mall and physical-goods
 * conversion, plus a banner showing VIP progress. OpenRechagre is the entry point. It maps a tab
 * number to which panels are visible and to one builder, and each builder clears its pooled cards
 * and refills a grid from template tables or, for conversion, from a server reply. Awake has to
 * run first, because it resolves the child transforms, creates the three card pools and registers
 * the message handlers that refresh the banner and the phone-card count. Closing goes through
 * OnCloseCurrentView, which also runs the callback stored by the latest OpenRechagre call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Utils;
using FrameWork;
using SimpleJson;

public class UIRechargeView : MonoBehaviour
{
    Vector3 numPos1 = new Vector3(0, -25, 0);
    Vector3 numPos2 = new Vector3(0, -60, 0);

    #region
    Transform m_openVipView;            //开通VIP
    Transform m_backButton;             //退出按钮
    Transform m_scrollbar;              //滚动条

    UIScrollView m_scrollviewCharge;    //充值滚动列表
    Transform m_tfscoView1Bg;           //钻石套餐背景
    UIGrid m_gridCharge;                //充值格子
    UIScrollView m_scrollviewMall;      //商城滚动列表
    UIGrid m_gridMall;                  //商城格子
    /// <summary>
    /// Assigned in the inspector rather than looked up in Awake; Awake shows it only from player
    /// level 10 and opens the exchange-info view on click.
    /// </summary>
    [SerializeField]
    Transform m_trExchangeInfoBtn;
    Transform m_ExchangeRecord;


    UILabel m_phoneItemNum;             //话费卷数量
    UILabel m_phoneItemNum_price;      //折现价格
    UILabel m_phoneDes;                //兑换描述

    UIToggle m_diamondToggle;           //钻石
    UIToggle m_goldToggle;              //金币
    UIToggle m_exchangeToggle;          //兑换
    UIToggle m_mysteryShopToggle;       //神秘商城
    UIToggle m_EntityConversionToggle;  //实物兑换
    Transform m_notDiamond;
    [SerializeField]
    UISprite m_spAtlas0;

    //VIP充值
    Transform m_first;
    Transform m_normal;
    Transform m_max;

    Transform m_viptop;
    Transform m_conversionTop;

    Transform m_topLabFrame;
    UILabel m_labelLeft;
    UILabel m_labelRight;

    UISprite m_icon;
    Transform m_hf;
    Vector3 pos;
    UISprite m_hfIcon;

    /// <summary>
    /// These prefabs are handed to the three pools in Awake, so they need to be assigned in the
    /// inspector.
    /// </summary>
    public Transform m_GoodsPrefabs;
    public Transform m_MaillPrefabs;
    public Transform m_HeadGoodPrefab;
    #endregion
    #region
    Transform m_trExchangeInfo;
    List<MallTemplate> m_AllShopTemplate = new List<MallTemplate>();
    List<GoodsTemplate> m_AllExchangeTemplate = new List<GoodsTemplate>();
    List<VipTemplate> viptemplates;

    /// <summary>
    /// Read once when the component is created; the rest of the class uses this reference, except
    /// OnCloseCurrentView, which reads GameMgr's Self again.
    /// </summary>
    Player player = Singleton<GameMgr>.Instance().Self;
    SimplePool<UINewSingleShopGoodsCard> mRechargePool;
    SimplePool<UISingleShopGoodsCard> mMallPool;
    SimplePool<UIHeadGoodsCard> mHeadRechargePool;
    #endregion

    /// <summary>
    /// Set from each getExchangeGoods reply. When the reply's data has no key "31010",
    /// InitRealShopsCard leaves out the shop entry with ID 31010.
    /// </summary>
    bool HasThird;

    private void Awake()
    {
        // Goods types 1 and 3 go to the head pool; all other goods and the conversion shop entries
        // go to mRechargePool; mall entries use mMallPool.
        mRechargePool = new SimplePool<UINewSingleShopGoodsCard>(m_GoodsPrefabs);
        mMallPool = new SimplePool<UISingleShopGoodsCard>(m_MaillPrefabs);
        mHeadRechargePool = new SimplePool<UIHeadGoodsCard>(m_HeadGoodPrefab);
        #region UIToggle
        m_viptop = transform.Find ("TopLabFrame");
        m_conversionTop = transform.Find ("EntityConversionPart");

        m_openVipView = transform.Find ("TopLabFrame/VipRight");
        m_backButton = transform.Find ("BgFrame/Head/BackButton");
        m_scrollviewCharge = transform.Find ("ScrollView1").GetComponent<UIScrollView> ();
        m_gridCharge = transform.Find ("ScrollView1/Grid").GetComponent<UIGrid> ();
        // Each Reposition of a grid resets its scroll view, so a newly built list starts from its
        // initial scroll position.
        m_gridCharge.onReposition = delegate () {
            m_scrollviewCharge.ResetPosition ();
        };
        m_tfscoView1Bg = transform.Find ("ScrollView1Bg");
        m_scrollviewMall = transform.Find ("ScrollView2").GetComponent<UIScrollView> ();
        m_gridMall = transform.Find ("ScrollView2/Grid").GetComponent<UIGrid> ();
        m_gridMall.onReposition = delegate () {
            m_scrollviewMall.ResetPosition ();
        };
        m_diamondToggle = transform.Find ("TopFrame/DiamondToggle").GetComponent<UIToggle> ();
        m_goldToggle = transform.Find ("TopFrame/GoldToggle").GetComponent<UIToggle> ();
        m_exchangeToggle = transform.Find ("TopFrame/ExchangeToggle").GetComponent<UIToggle> ();
        // The exchange and conversion tabs are hidden by version switches. OpenRechagre also
        // redirects tab 6 to tab 1 when conversion is off.
        m_exchangeToggle.SetActive (Singleton<VersionSwitch>.Instance().ShowExchange);
        m_mysteryShopToggle = transform.Find ("TopFrame/MysteryShopToggle").GetComponent<UIToggle> ();
        m_EntityConversionToggle = transform.Find ("TopFrame/EntityConversionToggle").GetComponent<UIToggle> ();
        m_EntityConversionToggle.SetActive (Singleton<VersionSwitch>.Instance().OpenItemexchange);
        m_icon = m_EntityConversionToggle.transform.Find ("Icon").GetComponent<UISprite> ();
        m_hf = m_icon.transform.Find ("Sprite");
        m_ExchangeRecord = transform.Find ("EntityConversionPart/recordButton");
        m_phoneItemNum = transform.Find ("EntityConversionPart/PboneItemAmount").GetComponent<UILabel> ();
        m_phoneItemNum_price = transform.Find ("EntityConversionPart/PboneItemAmount/Label1").GetComponent<UILabel> ();
        m_hfIcon = transform.Find ("EntityConversionPart/PboneItemAmount/Sprite").GetComponent<UISprite>();
        m_phoneDes = transform.Find ("EntityConversionPart/PboneItemAmount/des").GetComponent<UILabel> ();
        m_topLabFrame = transform.Find ("TopLabFrame");
        m_normal = m_topLabFrame.Find ("NormalRecharge");
        m_first = m_topLabFrame.Find ("FirstRecharge");
        m_max = m_topLabFrame.Find ("MaxVip");
        m_labelLeft = m_normal.Find ("Label2").GetComponent<UILabel> ();
        m_labelRight = m_normal.Find ("Label4").GetComponent<UILabel> ();

        // The list index serves as the VIP level: ChangeVipNeedDiamond treats Count - 1 as the top
        // level and reads index VIP + 1 as the next level.
        viptemplates = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.GetTotalDic;
        #endregion
        UIListener();
        ChangeVipNeedDiamond();

        if (Singleton<GuideMgr>.Instance().NeedNewGuide && Singleton<GuideMgr>.Instance().m_curGuidePage == GuidePage.HuaFei_1)
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, new Vector3(0, 0, 0));
        }

        m_trExchangeInfoBtn.SetActive(player.Level >= 10);
        m_trExchangeInfoBtn.OnClick(delegate (GameObject a)
        {
            var ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIHFRECHARGEINFO);
            ui.GetComponent<UIHFRechargeInfo>().GetExchangeInfo(null, null);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// Refreshes the conversion header from the bag count of item 8201. It is reached from the
    /// UINotify_New_Item message and from CalculateEntityConversionMethod. The message argument is
    /// cast to int as an asset id.
    /// </summary>
    private void UpdatePhoneCard(object obj = null)
    {
        if (obj != null)
        {
            int curGetAssetId = (int)obj;
            // For asset id 4208 it creates a recharge view through UIMgr and opens that view on
            // the mystery-mall tab before refreshing the count.
            if(curGetAssetId == 4208)
            {
                var shopUI = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RECHARGEVIEW);
                shopUI.GetComponent<UIRechargeView>().OpenRechagre(5);
            }
        }

        var num = Singleton<Bag>.Instance().GetItemNum(8201);
        m_phoneItemNum.text = string.Format(Localization.Get("EXCHANGEPHONECARD"), num);
        m_phoneItemNum_price.SetActive(Utils.CheckHFVip());
        m_hfIcon.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[8201].Icon;
        // The count is divided by 10 in floating point, so 25 items show 2.5. This label is
        // visible only when CheckHFVip is true.
        m_phoneItemNum_price.text = string.Format(Localization.Get("EXCHANGEPHONECARD_001"), num * 1.0f / 10);
        m_phoneDes.text = string.Format(Localization.Get("EXCHANGEHINT_010"));
    }

    private void UIListener()
    {
        m_backButton.OnClick(OnCloseCurrentView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_openVipView.OnClick(OnOpenVipView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_ExchangeRecord.OnClick(OnRecord, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Tab clicks pass no callback, so each click clears any end action stored by an earlier
        // OpenRechagre call.
        m_diamondToggle.transform.OnClick(delegate(GameObject g)
        {
            OpenRechagre(2);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        
        m_goldToggle.transform.OnClick(delegate(GameObject g)
        {
            OpenRechagre(1);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_exchangeToggle.transform.OnClick(delegate(GameObject g)
        {
            OpenRechagre(4);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_mysteryShopToggle.transform.OnClick(delegate(GameObject g)
        {
            OpenRechagre(5);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_EntityConversionToggle.transform.OnClick(delegate (GameObject g)
        {
            OpenRechagre(6);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Three VIP-related messages all re-run the banner update. Quitting the room runs the same
        // close path as the back button.
        Utils.Register(UIGameMsgType.UINotify_Recharge_Sucess, this, ChangeVipNeedDiamond);
        Utils.Register(UIGameMsgType.UINotify_VIP_LevelUp, this, ChangeVipNeedDiamond);
        Utils.Register(UIGameMsgType.UINotify_Change_VIPExp, this, ChangeVipNeedDiamond);
        Utils.Register(UIGameMsgType.UINotify_New_Item, this, UpdatePhoneCard);
        Utils.Register (UIGameMsgType.UINotify_Player_Quit_Room,this,OnCloseCurrentView);
    }

    void OnRecord(GameObject sender)
    {
        JsonObject msg = new JsonObject();
        // The reply is parsed into ExchangeGoodsRecordResp; the record view opens only when
        // parsing succeeds, otherwise only an error is logged.
        msg["needContent"] = true;

        MonoSingleton<Net>.Instance().Request(RequestPro.getExchangeRecord, msg, delegate (JsonObject js)
        {
            UnityEngine.Debug.Log("getExchangeRecord " + js + " msg " + msg);
            var resp = new ExchangeGoodsRecordResp(js);
            if (resp.AnalysisDone)
            {
                var ui = (MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.EXCHANGERECORDVIEW)).GetComponent<UIExchangeRecord>();
                ui.Display(resp.records);
            }
            else
            {
                Debuger.LogError("Load Exchange Record Error !");
            }
        }, true, true);
    }

    void OnOpenVipView(GameObject go)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIVIPSHOWVIEW);
        // The screen is hidden rather than closed, so the close callback and the close
        // notification are not run here.
        gameObject.SetActive(false);
    }

    Action _endAction = null;
    /// <summary>
    /// Each call replaces the stored end action, even with null, and OnCloseCurrentView runs only
    /// the latest one.
    /// </summary>
    public void OpenRechagre(int toggle, Action action = null)
    {
        _endAction = action;

        // With item exchange switched off, a request for the conversion tab shows the gold tab
        // instead.
        if( !Singleton<VersionSwitch>.Instance().OpenItemexchange && toggle == 6 )
        {
            toggle = 1;
        }

        // Tab 6 swaps the VIP banner for the conversion header, and tab 5 swaps the charge list
        // and its background for the mall list. For every other tab, InitGoodsCard may still hide
        // the background after this.
        m_viptop.SetActive (toggle != 6);
        m_conversionTop.SetActive (toggle == 6);
        m_scrollviewCharge.SetActive(toggle != 5);
        m_tfscoView1Bg.SetActive(toggle != 5);
        m_scrollviewMall.SetActive(toggle == 5);

        // Tab to builder: 1 and 3 build goods of type 3, 2 builds type 1, 4 builds type 0, 5
        // builds mall type 1, and 6 fetches conversion goods. For example, OpenRechagre(2) checks
        // the diamond toggle and builds every shown goods template whose MallItemType is 1.
        switch (toggle)
        {
            case 1:
                m_goldToggle.value = true;
                InitGoodsCard(3);
                break;
            case 2:
                m_diamondToggle.value = true;
                InitGoodsCard(1);
                break;
            case 3:
                m_goldToggle.value = true;
                InitGoodsCard(3);
                break;
            case 4:
                m_exchangeToggle.value = true;
                InitGoodsCard(0);
                break;
            case 5:
                m_mysteryShopToggle.value = true;
                InitMallCard(1);
                break;
            case 6:
                m_EntityConversionToggle.value = true;
                CalculateEntityConversionMethod ();
                break;
            // An unknown tab number only checks the gold toggle and leaves the grids as they were.
            default:
                m_goldToggle.value = true;
                break;
        }

    }

    /// <summary>
    /// Clears the head cards at once, then asks the server for the conversion goods and builds shop
    /// types 1 to 3 only when the reply's result is 0.
    /// </summary>
    void CalculateEntityConversionMethod(){
        mHeadRechargePool.DestoryAll ();

        MonoSingleton<Net>.Instance().Request(RequestPro.getExchangeGoods, new JsonObject(), (JsonObject msg) =>
        {
            int result = Convert.ToInt32(msg["result"]);
            if (result == 0)
            {
                JsonObject data = msg.GetJson("data");
                // HasThird must be set before InitRealShopsCard runs, because that method filters
                // on it.
                HasThird = data.ContainsKey("31010");
                    var goodsResp = new GetExchangeGoodsListResp (msg);
                InitRealShopsCard (1, 2, 3);
            }

        }, true, true);
            // This runs right after the request is issued, not inside the callback, so the
            // phone-card header is filled whatever the reply.
            UpdatePhoneCard ();
    }


    /// <summary>
    /// Clears both charge pools, then adds every template that is shown, is not a test item (unless
    /// the build is a test build) and whose MallItemType is in type. At least one type is required,
    /// because type[0] is read afterwards.
    /// </summary>
    void InitGoodsCard(params int[] type)
    {
        List<GoodsTemplate> Allgoods = TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic.GetTotalDic;
            
        mRechargePool.DestoryAll();
        mHeadRechargePool.DestoryAll ();
        foreach (var g in Allgoods)
        {
            if(g.IsShow)
            {
                if (!g.IsTest || Singleton<VersionSwitch>.Instance().IsTest)
                {
                    if (System.Array.IndexOf(type, g.MallItemType) >= 0)
                    {
                        InitSingleGoodsCard(g);
                    }
                }
            }
        }

        // When the first type is 1 or 3, the background is hidden and cells are 322 wide;
        // otherwise the background is shown and cells are 225 wide. For example, InitGoodsCard(3)
        // gives 322 with no background.
        bool showBg = type[0] == 1 || type[0] == 3;
        m_tfscoView1Bg.SetActive(!showBg);
        m_gridCharge.cellWidth = showBg ? 322 : 225;
        m_gridCharge.Reposition();
    }

    /// <summary>
    /// Fills the mall grid with entries that are shown, are not on tab 1 (tab 1 belongs to the
    /// conversion list) and match one of the types.
    /// </summary>
    void InitMallCard(params int[] type)
    {
        List<MallTemplate> AllShop = TemplateMgr<MallTemplateMgr, MallTemplate>.Dic.GetTotalDic;

        mMallPool.DestoryAll();
        foreach (var g in AllShop)
        {
            if (g.isShow && g.TabId != 1 && System.Array.IndexOf(type, g.Type) >= 0)
            {
                //判断奖励推荐官商品是否显示
                if (g.ID == 30073 && !Singleton<FriendRecruitmentMgr>.Instance().FriendConfig.disPlayRecruitmentOrder )
                {
                    // When the recruitment config hides the order, the entry is dropped only for
                    // CheckFriendCom results 1 and 3; any other result still shows it.
                    if (Singleton<FriendRecruitmentMgr>.Instance().CheckFriendCom() == 1 || Singleton<FriendRecruitmentMgr>.Instance().CheckFriendCom() == 3)
                        continue;
                }
                InitSingleMallCardItem(g);
            }
        }
        m_gridMall.Reposition();
    }

    /// <summary>
    /// Builds the conversion list from mall entries on tab 1 that pass ShowShopGoods, the ID 31010
    /// check, the VIP threshold and the type filter.
    /// </summary>
    void InitRealShopsCard(params int[] type)
    {
        List<MallTemplate> AllShop = TemplateMgr<MallTemplateMgr, MallTemplate>.Dic.GetTotalDic;

        mRechargePool.DestoryAll();
        mHeadRechargePool.DestoryAll ();
        foreach (var g in AllShop)
        {
            if (g.TabId == 1 && Utils.ShowShopGoods(m_spAtlas0,g))
            {
                if (g.ID == 31010 && !HasThird)
                {
                    continue;
                }
                // For example, an entry with VipShow 3 is skipped for a VIP 2 player and shown
                // from VIP 3.
                if (player.VIP < g.VipShow)
                {
                    continue;
                }
                if (System.Array.IndexOf(type, g.Type) >= 0)
                {
                    InitSingleShopCardItem(g);
                }
            }
        }

        // The cell width is reset to 225 here, because an earlier goods tab may have left it at
        // 322.
        m_gridCharge.cellWidth = 225;
        m_gridCharge.Reposition();
    }

    /// <summary>
    /// Types 1 and 3 use the head card; everything else uses the normal card. The last argument is
    /// the ID plus 100 as text, so ID 5 gives "105".
    /// </summary>
    void InitSingleGoodsCard(GoodsTemplate template)
    {
        if (template.MallItemType == 1 || template.MallItemType == 3)
        {
            mHeadRechargePool.Create(template.ID.ToString(), m_gridCharge.transform, Vector3.zero, (template.ID+100).ToString ()).Set (template);
        }
        else
        {            
            mRechargePool.Create(template.ID.ToString(), m_gridCharge.transform, Vector3.zero, (template.ID+100).ToString()).Set(template);
        }
    }

    void InitSingleMallCardItem(MallTemplate template)
    {
        mMallPool.Create(template.ID.ToString(), m_gridMall.transform, Vector3.zero, template.ID.ToString()).Set(template, true);
    }

    void InitSingleShopCardItem(MallTemplate template)
    {
        // Unlike the goods cards, the last argument here is the template's Order as text.
        mRechargePool.Create(template.ID.ToString(), m_gridCharge.transform, Vector3.zero, template.Order.ToString()).Set(template,false);
    }

    /// <summary>
    /// Back-key handler pushed in OnEnable; besides closing, it re-queries the guide when the guide
    /// is on page HuaFei_1.
    /// </summary>
    void UIRechargeView_BackMessageEvent(object obj)
    {
        OnCloseCurrentView(gameObject);
        if (Singleton<GuideMgr>.Instance().m_curGuidePage == GuidePage.HuaFei_1) //如果是新手引导界面1，按了返回按钮
        {
            Singleton<GuideMgr>.Instance().CheckQuery();
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
        }
    }

    // 关闭当前的界面
    void OnCloseCurrentView(object obj)
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Close_RechargeView, null);
        // The benefit popup opens only for a player with no money who is in a regular room, has
        // alms left and is flagged to see it. The flag is cleared first, so the popup is not
        // offered again until something sets it back.
        if (Singleton<GameMgr>.Instance().Self.Money <= 0 && Singleton<GameMgr>.Instance().IsInRegularRooms &&
            Singleton<GameMgr>.Instance().Self.AlmsTimes > 0 && Singleton<GameMgr>.Instance().NeedOpenBene)
        {
            Singleton<GameMgr>.Instance().NeedOpenBene = false;
            Singleton<UIPopsMgr>.Instance().CreateBenefitPop();
        }
        // Runs the callback passed to the latest OpenRechagre; it stays stored, so a later close
        // runs it again unless a new OpenRechagre replaces it.
        if (_endAction != null)
        {
            _endAction();
        }
    }

    //更换VIP显示数据
    public void ChangeVipNeedDiamond(object o = null)
    {
        // Messages that arrive while the view is hidden are ignored; OnEnable calls this again to
        // bring the banner up to date.
        if (!gameObject.activeInHierarchy)
            return;
        // At the top level only the max banner shows; below it, players without FirstAcitivity see
        // the first-recharge banner instead of the progress numbers.
        if (player.VIP == viptemplates.Count - 1)
        {

            m_normal.gameObject.SetActive(false);
            m_first.gameObject.SetActive(false);
            m_max.gameObject.SetActive(true);
        }
        else
        {
            if (!player.FirstAcitivity)
            {
                m_normal.gameObject.SetActive(false);
                m_first.gameObject.SetActive(true);
                m_max.gameObject.SetActive(false);

            }
            else
            {
                m_normal.gameObject.SetActive(true);
                m_first.gameObject.SetActive(false);
                m_max.gameObject.SetActive(false);
                // 更新Vip状态
                VipTemplate template = viptemplates[player.VIP + 1];
                // The remaining amount is the next level's VipRmb minus the current VipExp. For
                // example, VIP 2 with VipExp 320 and a VipRmb of 500 at index 3 shows 180.
                m_labelLeft.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_05"), template.VipRmb - player.VipExp);
                m_labelRight.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_10"), player.VIP + 1);
            }
        }
    }


    void OnEnable()
    {
        // The conversion tab icon and its marker follow CheckHFVip each time the view is shown.
        m_icon.spriteName = Utils.CheckHFVip() ? "icon_huafei" : "huafeiquan";
        m_hf.SetActive(Utils.CheckHFVip());
        ChangeVipNeedDiamond();
        // Registers the back-key handler each time the view becomes active.
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, UIRechargeView_BackMessageEvent);

    }
}
