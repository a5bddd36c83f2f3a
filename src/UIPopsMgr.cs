/*
 * Builds the game's pop-up UIs. Methods either build a UI through UIMgr right away or wrap the
 * creation in a lambda passed to UIPopBase.AddAction. The queued ones (achievement tips, level-up
 * animations, award pops, charge success and room unlock) appear one after another, and each UI is
 * only created when its turn comes. Several methods create a view when manager data exists and
 * destroy it otherwise. CreatePop maps each PopType to a prefab and its init call.
 */
using System;
using System.Collections.Generic;

using FrameWork;

using SimpleJson;

using UnityEngine;

public class UIPopsMgr : Singleton<UIPopsMgr>
{
    public Queue<Action> AwardPopEndAction = new Queue<System.Action>();

    #region 弹出成就的提示
    /// <summary>
    /// Captured once when this singleton is built; the player, table and room state are read
    /// through it.
    /// </summary>
    GameMgr _gameMgr = Singleton<GameMgr>.Instance();
    /// <summary>
    /// Only achievements with a template are queued. achieveId is captured, and the tip is built
    /// when the queue reaches it.
    /// </summary>
    public void CreateNewAchieveTip(int achieveId)
    {
        AchieveTemplate template = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[achieveId];
        if (template != null) 
            UIPopBase.AddAction(() => { MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NEWACHIEVETIP).GetComponent<UINewAchieveTip>().initView(achieveId); });
    }
    #endregion


    #region 升级、排位、段位升级动效
    public void CreateUpGradeAnimation(GRADEUP_TYPE typeId, int level)
    {
        // GRADEUP_TYPE values other than vipLevel and level queue nothing.
        switch (typeId)
        {
            case GRADEUP_TYPE.vipLevel:
                UIPopBase.AddAction(() => { MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UPVIPLEVELANI).GetComponent<UIGradeVipLevel>().SetUpType(level); });
                break;
            case GRADEUP_TYPE.level:
                UIPopBase.AddAction(() => { MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UPGRADEBOX).GetComponent<UIGradeUpView>().SetUpType(level); });
                break;
        }
    }
    #endregion

    /// <summary>
    /// 显示竞礼充值
    /// </summary>
    /// <param name="template"></param>
    /// <param name="goodstype"></param>
    public void CreateJingliChargeView(GoodsTemplate template, int goodstype)
    {
        // Opens immediately, outside the pop queue.
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.CHAREGESELECEVIEW).GetComponent<UIChargeSelect>().SetPayMessage(template, goodstype);
    }
    /// <summary>
    /// 弹的东西.
    /// </summary>
    /// <param name="awardList"></param>
    /// <param name="type"></param>
    /// <param name="action"></param>
    public void CreateAwardPop(List<Item> awardList, string type = null, Action action = null, int maxCountPer = -1)
    {
        //防止空
        if (awardList == null || awardList.Count <= 0) { return; }
        // The list, type and action are captured and handed to InitAward only when this pop's turn
        // in the queue comes.
        UIPopBase.AddAction(() => { MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETITEMANI).GetComponent<UIGetMuchItemView>().InitAward(awardList, type, action); });
    }

    /// <summary>
    /// 获取道具弹窗特殊显示效果
    /// </summary>
    /// <param name="awardList"></param>
    /// <param name="type"></param>
    /// <param name="action"></param>
    public void CreateAwardPopInstantly(List<Item> awardList, string type = null, Action action = null, int maxCountPer = -1)
    {
        //防止空
        if (awardList == null || awardList.Count <= 0) { return; }
        // Values of 1 or less become 1: -1 and 0 both become 1, while 3 stays 3.
        if (maxCountPer <= 1)
            maxCountPer = 1;
        UIPopBase.AddAction(() => { MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETITEMANI).GetComponent<UIGetMuchItemView>().InitAwardInstantly(awardList, type, action, maxCountPer); });
    }


    public void CreateAwardPop(int itemId, int itemNums, Action action = null, bool active = false)
    {
        // An active item skips the template check. Otherwise, an id with no item template queues
        // nothing.
        if (!active)
        {
            if (!TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(itemId))
                return;
        }
        //怕注销报错  写在lamdba里面
        UIPopBase.AddAction(() => { MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETITEMANI).GetComponent<UIGetMuchItemView>().InitSingleAward(itemId, itemNums, null, action, active); });
    }

    public void CreateAwardPop(Item item)
    {
        // Forwards the template id, count and Active flag to the single-item overload.
        CreateAwardPop(item.ItemTemplateId, item.Num, null, item.Active);
    }

    public void CreateAwardPop(JsonObject award, string type = null)
    {
        if (award == null || award.Count <= 0) return;
        List<Item> awrdList = new List<Item>();
        // Each key becomes the item id and each value the count through TryParseInt, so
        // {"1001":"5"} becomes Item(1001, 5). The list then goes through the queued list overload.
        Utils.ForEach(award, (k, v) =>
        {
            awrdList.Add(new Item(Utils.TryParseInt(k), Utils.TryParseInt(v)));
        });
        CreateAwardPop(awrdList, type, null);
    }
        
    public void CreateChargeSucessPop(ChargePop pop)
    {
        // Queued like the award pops, so a charge success pop waits for earlier pops to close.
        UIPopBase.AddAction(() => { MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.CHARGESUCESS).GetComponent<UIChargeSucess>().SetDiamondNums(pop); });

    }



    public void CreateBenefitPop()
    {
        // The view is checked before the request and again in the reply, since it may have opened
        // while the request was in flight.
        if (!MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.BENEFITVALUEPOPS))
        {
            Player user = Singleton<GameMgr>.Instance().Self;
            // The request carries the device id, table, chair and room, with isGetAmounts set to
            // true.
            JsonObject msg = new JsonObject();
            msg["deviceID"] = MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId;
            msg["tableID"] = _gameMgr.TableId;
            msg["chairID"] = user.ChairId;
            msg["roomID"] = _gameMgr.RoomId;
            msg["isGetAmounts"] = true;
            MonoSingleton<Net>.Instance().Request(RequestPro.gainAlms, msg, (js) =>
            {
                Debug.Log("gainAlms " + js + " msg " + msg);
                // A missing result reads as -1, so only an explicit 0 opens the view with the
                // returned gold.
                int result = Utils.GetInt(js, "result", -1);
                if (result == 0 && !MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.BENEFITVALUEPOPS))
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.BENEFITVALUEPOPS).GetComponent<UIBenfitValueView>().Init(Utils.GetULong(js, "gold"));
                }
            }, true, true);
        }
    }
    public void CreateBankruptPop()
    {
        // NONE means there is no guidance to offer, so no pop is created.
        GuideGetAwardType type = GetInitType();
        if (type == GuideGetAwardType.NONE)
            return;
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIBANKRUPTPOP).GetComponent<UIBankruptPop>().InitView(type);
    }

    public GuideGetAwardType GetInitType()
    {
        // Checks run in order. No player, or level 10 and above, gives NONE. A GetReward other
        // than 1 gives TURNTABLE when UserPanTimes is nonzero and DAILYSIGN otherwise. Otherwise a
        // lucky packet gives LUCKYPACKET, then any finished achievement or daily mission gives
        // MISSION, else NONE. For example, level 5 with GetReward 0 and UserPanTimes 2 gives
        // TURNTABLE.
        Player user = _gameMgr.Self;
        if (user == null)
        {
            return GuideGetAwardType.NONE;
        }
        if (user.Level >= 10)
        {
            return GuideGetAwardType.NONE;
        }
        if (user.GetReward != 1)//破产没领取破产补助
        {
            if (_gameMgr.Self.UserPanTimes != 0)
            {
                return GuideGetAwardType.TURNTABLE;
            }
            else
            {
                return GuideGetAwardType.DAILYSIGN;
            }
        }
        else//已经领取
        {
            if (Singleton<LuckyPaketMgr>.Instance().HasPacket)//如果有红包
            {
                return GuideGetAwardType.LUCKYPACKET;
            }
            if (Singleton<MissionMgr>.Instance().GetFinishedMissionNum(new MissionType[] {MissionType.ACHIEVE_MISSION, MissionType.DAILY_MISSION}) > 0)
            {
                return GuideGetAwardType.MISSION;
            }
        }
        return GuideGetAwardType.NONE;
    }


    #region 断线重连界面
    public void OnNetEx()
    {
        // Only one reconnecting tip is created at a time; repeated calls while it shows do
        // nothing.
        if (!MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.RECONNECTINGTIP))
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RECONNECTINGTIP).GetComponent<UIReconnectView>().InitView();
        }
    }
    #endregion

    #region 玩家领取奖励提示
    /// <summary>
    /// 玩家领取奖励提示
    /// </summary>
    /// <param name="item"></param>
    public void OnTipReceiveAward(Item item)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RECEIVEAWARDPOP).GetComponent<UIReceiveAwardPop>().InitMsg(item);
    }
    #endregion

    #region 对局任务
    public void OnRookieMission()
    {
        // Works as a refresh: called after game or mission state changes, it creates the view
        // while playing with a rookie mission and destroys it otherwise.
        if (_gameMgr.IsPlaying && Singleton<MissionMgr>.Instance().CurRookieMission != null)
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.ROOKIEMISSION).GetComponent<UIRookieMission>().InitView();
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.ROOKIEMISSION);
        }
    }
    #endregion

    #region 九层塔详情
    public void OnNineRoomInfo()
    {
        // Same create-or-destroy pattern, keyed on whether the nine-tower info exists; that info
        // is passed to InitView.
        if (Singleton<NineTowerMgr>.Instance().SelfNineInfo != null)
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UININETWINFO).GetComponent<UINineTWInfo>().InitView(Singleton<NineTowerMgr>.Instance().SelfNineInfo);
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UININETWINFO);
        }
    }
    #endregion
    
    #region 及时任务
    public void OnRealTimeMission()
    {
        // Only creates the view; it is removed through OnCloseRealTimeMission, not by calling this
        // again.
        if (_gameMgr.IsPlaying && Singleton<MissionMgr>.Instance().CurRealTimeMission != null)
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SINGLEMISSION).GetComponent<SingleRealMission>().InitMission();
        }
    }

    public void OnCloseRealTimeMission()
    {
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.SINGLEMISSION);
    }
    #endregion


    #region 表现
    public void StrategyOfPop(int totleRate, int money, bool isNecessary = false, bool isTriggerHYDT = false)
    {
        // No money, a non-necessary rate of 40 or less, or a triggered HYDT all show nothing.
        // Otherwise, rates under 100 pick at random, 100 to 199 show ZhuanFanLe, and 200 or more
        // show YiYeBaoFu. For example, rate 150 with money 500 shows ZhuanFanLe with 500.
        if (money <= 0) return;
        if (!isNecessary)//是否必要的
        {
            if (totleRate <= 40) return;//低于40倍，不作涨金币的表现
        }
        if (isTriggerHYDT) return;//如果触发了海盗船
        if (totleRate < 100)
        {
            // Random.Range with ints excludes the upper bound, so only enum value 0 or 1 is drawn.
            EffectMngr.Instance().PopJiangLi((PopJiangLiEnum)UnityEngine.Random.Range(0, 2), money);
        }
        else if (totleRate >= 100 && totleRate < 200)
        {
            EffectMngr.Instance().PopJiangLi(PopJiangLiEnum.ZhuanFanLe, money);
        }
        else if (totleRate >= 200)
        {
            EffectMngr.Instance().PopJiangLi(PopJiangLiEnum.YiYeBaoFu, money);
        }
    }
    #endregion

    public void OnFinishMission(PopObj pop)
    {
        // Passes the pop's text key and format args straight to the finish-mission view.
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.FINISHMISSION).GetComponent<UIFinishMissionPop>().InitMsg(pop.TextKey, pop.args);
    }

    /// <summary>
    /// 全服广播的弹窗   成就ID  玩家名字   成就文本（根据成就类型加奖励描述）
    /// </summary>
    /// <param name="json"></param>
    public void CreateAchieveBroadCastPop(JsonObject json)
    {
        // In the hall, a missing achievementID reads as -1. In any other scene, no pop is made and
        // TitleOnlineQueryMgr.CheckQuery runs instead.
        if (_gameMgr.CurScene == EN_SCENE_TYPE.HALL)
        {
            //先去模板看看看有没有这个成就
            AchieveTemplate broadTemplate = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[Utils.GetInt(json, "achievementID", -1)];
            //有成就再出来
            if (broadTemplate != null)
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.ACHIEVEBROADCAST).GetComponent<UIAchieveBroadcast>().Init(json);
            }
        }
        else
        {
            Singleton<TitleOnlineQueryMgr>.Instance().CheckQuery();
        }
    }

    /// <summary>
    /// 活动弹窗唯一借口
    /// </summary>
    /// <param name="pop"></param>
    /// <returns></returns>
    public GameObject CreateActivePop(PopObj pop)
    {
        GameObject ui = null;

        // Only Button2PopView produces a UI; any other type returns null, so callers must check
        // the result.
        if (pop.Type != PopType.Button2PopView)
            return ui;

        switch (pop.Type)
        {
            case PopType.Button2PopView:
                ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIACTIVEPOPVIEW);
                //活动礼包
                ui.GetComponent<UIActivePopView>().InitView(pop);
                break;
        }
        return ui;
    }

    public GameObject CreateCashPop(PopObj pop)
    {
        GameObject ui = null;

        // Same rule as CreateActivePop: types other than Button2PopView return null.
        if (pop.Type != PopType.Button2PopView)
            return ui;

        switch (pop.Type)
        {
            case PopType.Button2PopView:
                ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UICASHPOP);
                //话费卡
                ui.GetComponent<UICashPop>().InitView(pop);
                break;
        }
        return ui;
    }

    /// <summary>
    /// 和后台对接的弹窗统一借口
    /// </summary>
    /// <param name="pop"></param>
    /// <returns></returns>
    public GameObject CreatePop(PopObj pop)
    {
        GameObject ui = null;

        if (pop.Type < PopType.Button1PopView && pop.Type > PopType.UIBigMessageBox)   
            return ui;
        
        // Button2PopView and Button2PopViewButtonSpecial share the TWOBUTTONPOPVIEW prefab with
        // different init methods, and Button2MajorPopView also uses InitSpecialView.
        // UIBigMessageBox reuses UIOneButtonTipView on its own prefab. A type with no case returns
        // null.
        switch (pop.Type)
        {
            case PopType.Button2PopGameView:
                ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.TWOBUTTONPOPVIEWINPOP);
                ui.GetComponent<UI2ButtonPopingView>().InitViewInpop(pop);
                break;
            case PopType.Button2MajorPopView:
                ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.TWOBUTTONMAJORPOP);
                ui.GetComponent<UI2ButtonPopingView>().InitSpecialView(pop);
                break;
            case PopType.Button2PopView:
                ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.TWOBUTTONPOPVIEW);
                ui.GetComponent<UI2ButtonPopingView>().InitView(pop);
                break;
            case PopType.Button2PopViewButtonSpecial:
                ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.TWOBUTTONPOPVIEW);
                ui.GetComponent<UI2ButtonPopingView>().InitSpecialView(pop);
                break;
            case PopType.Button1PopView:
                ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.ONEBUTTONPOP);
                ui.GetComponent<UIOneButtonTipView>().InitView(pop);
                break;
            case PopType.NormalPopView:
                ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NORMALPOP);
                ui.GetComponent<UINormalPopView>().InitView(pop);
                break;
            case PopType.UIBigMessageBox:
                ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIBIGMESSAGEBOX);
                ui.GetComponent<UIOneButtonTipView>().InitView(pop);
                break;
        }

        return ui;
    }

    public void CreateNormalPop(string key, params string[] args)
    {
        // Wraps a text key and its args in a NormalPopView PopObj and sends it through CreatePop;
        // the created UI is not returned.
        var pop = new PopObj();
        pop.Type = PopType.NormalPopView;
        pop.args = args;
        pop.TextKey = key;
        CreatePop(pop);
    }

    
    /// <summary>
    /// 引导箭头特效(单独使用)
    /// </summary>
    /// <param name="Tf">箭头指向的物体</param>
    /// <param name="moveSpace">箭头移动距离   0 代表不移动</param>
    /// <param name="pos">箭头位置</param>
    /// <param name="times">特效存在时间</param>
    public void CreateGuideOnlyArrow(Transform Tf, float moveSpace = 50, EN_POS pos = EN_POS.NONE, float times = 5f)
    {
        // Targets that are null or inactive in the hierarchy get no arrow.
        if (Tf == null || !Tf.gameObject.activeInHierarchy) { return; }
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIGUIDEONLYARROW).GetComponent<UIGuideOnlyArrow>().SetInfo(Tf, moveSpace, pos, times);
    }

    /// <summary>
    /// 引导箭头特效
    /// </summary>
    /// <param name="tf">箭头所指向的物体</param>
    /// <param name="info">箭头提示的语言</param>
    /// <param name="moveSpace">箭头移动距离   0 代表不移动</param>
    /// <param name="pos">箭头位置</param>
    /// <param name="times">特效存在时间</param>
    public void CreateGuideArrow(Transform tf, string info, float moveSpace = 50, EN_POS pos = EN_POS.NONE, float times = 3.5f)
    {
        // Same guard as CreateGuideOnlyArrow. This arrow also carries a text hint and defaults to
        // 3.5 seconds instead of 5.
        if (tf == null || !tf.gameObject.activeInHierarchy) { return; }
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIGUIDEARROW).GetComponent<UIGuidePop>().SetInfo(tf, info, moveSpace, pos, times);
    }

    public void CreateActionPop(int chairId, string info)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIACTIONPOP).GetComponent<UIActionPop>().Init(chairId, info);
    }


    public void ShowVipLimitPop()
    {
        // Without a player nothing shows. The VIP template for the player's VIP level supplies the
        // level and the gold cap, formatted by FormartGoldNum, as the two text args.
        if (_gameMgr.Self == null) return;
        VipTemplate vt = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[_gameMgr.Self.VIP];
        if (vt != null)
            CreateNormalPop("TIPS_VIPGOLD", vt.VipLevel.ToString(), Utils.FormartGoldNum(vt.maxContainGold).ToString());
    }

    /// <summary>
    /// 代金券弹窗
    /// </summary>
    /// <param name="openType"></param>
    /// <param name="voucherNum"></param>
    /// <param name="action"></param>
    public void CreateVoucherPop(UIVoucherPop.OpenType openType, int voucherNum = 0, System.Action action = null)
    {
        // When the switch hides voucher pops, the action runs at once so the calling flow
        // continues without the pop.
        if (Singleton<VersionSwitch>.Instance().ShowVoucherPop)
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIVOUCHERPOP).GetComponent<UIVoucherPop>().InitView(openType, voucherNum, action);
        }
        else
        {
            if (action != null)
                action();
        }
    }

    /// <summary>
    /// 解锁场次
    /// </summary>
    /// <param name="popObj"></param>
    public void CreateRoomUnlockPop(PopObj popObj)
    {
        // Queued, so the unlock pop waits for pops already in the queue to close.
        UIPopBase.AddAction(() => 
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIROOMUNLOCKPOP).GetComponent<UIRoomUnlockPop>().InitView(popObj);
            });
    }

    /// <summary>
    /// 用户相关功能弹窗
    /// </summary>
    /// <param name="iniTpye"></param>
    public void CreateUserAgreement(UIUserAgreement.InitType iniTpye, System.Action actionOnConfirm = null)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIUSERAGREEMENT).GetComponent<UIUserAgreement>().InitView(iniTpye, actionOnConfirm);
    }

    /// <summary>
    /// 可选择性弹窗
    /// </summary>
    /// <param name="message"></param>
    /// <param name="confirm"></param>
    /// <param name="cancel"></param>
    public void CreateAskPop(string message,Action confirm,Action cancel = null)
    {
        PopObj popObj = new PopObj();
        popObj.Type = PopType.Button2PopView;
        popObj.TextKey = message ;
        // The confirm and cancel actions are wrapped to ignore the GameObject the view passes.
        // With no cancel action, the cancel callback stays unset. The message is stored as the
        // text key.
        popObj.CallBack = (obj) => confirm();
        if(cancel != null)
            popObj.CallBackOnCancel = (obj) => cancel();
        CreatePop(popObj);
    }

    public void ShowRuleDescribe(string title, string content)
    {
        // The three rule methods share UIRuleDescribe but open different prefabs.
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIRULEDESCRIBE).GetComponent<UIRuleDescribe>().InitView(title, content);
    }
    public void ShowActiveRule(string title, string content)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIACTIVERULE).GetComponent<UIRuleDescribe>().InitView(title, content);
    }
    public void ShowDragonRuleDescribe(string title, string content)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIDRAGONRULE).GetComponent<UIRuleDescribe>().InitView(title, content);
    }

    /// <summary>
    /// 传送带Boss
    /// </summary>
    /// <param name="IconType">头像类型</param>
    /// <param name="content">内容</param>
    /// <param name="fishType">Boss ID</param>
    public void ShowPlayBoss(int IconType,string content,int fishType=0)
    {
        // Opens the boss notice immediately; fishType only matters when IconType is 1.
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPOPPLAYBOSS).GetComponent<UIPopPlayBoss>().InitView(IconType,content,fishType);
    }

    /// <summary>
    /// 生成协议弹窗
    /// </summary>
    /// <param name="type"></param>
    public void CreateUIAgreementMsgPop(int type)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAGREEMENTMSGPOP).GetComponent<UIAgreementMsgPop>().IntiView(type);
    }
}
