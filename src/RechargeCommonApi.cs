/*
 * Runs the client side of in-game purchases. It refreshes charge status, VIP level, month-card and
 * rookie-package state from the server. It sends a purchase either to a server-side exchange or to
 * the payment SDK, then turns the server's charge result into award pops. Reset and _buyGoods
 * record the VIP level and first-charge flag before a payment, and VIP-change notifications
 * compare later levels with that record. GoodsJson from GetStatus is read by GetDiamondOrGoldAwrad
 * to decide whether a first-charge double applies.
 */
using System;
using System.Collections;
using SimpleJson;
using UnityEngine;
using FrameWork;
using System.Collections.Generic;
public class RechargeCommonApi : MonoSingleton<RechargeCommonApi>
{
    /// <summary>
    /// Set when the component is created. Reset and _buyGoods read GameMgr.Self again, so later
    /// uses see the current player object.
    /// </summary>
    private FrameWork.Player player = Singleton<GameMgr>.Instance().Self;

    /// <summary>
    /// Holds the goods-ID keys returned by getAllChargeStatus. A goods ID missing from it counts as
    /// never charged when GetDiamondOrGoldAwrad applies the first-charge double.
    /// </summary>
    public SimpleJson.JsonObject GoodsJson { get; set; }
    /// <summary>
    /// Only ever set to true, by CheckWelfareChannel; nothing in this class sets it back to false.
    /// </summary>
    public bool isWelfareChannel = false;
    private bool m_firstChargeBefore;
    /// <summary>
    /// The VIP level whose award pops have last been shown. It is -1 after logout, which makes
    /// OnChangeVIPLevel ignore VIP notifications until Reset or _buyGoods records the level again.
    /// </summary>
    private int m_formatVip;
    /// <summary>
    /// Filled by RequestRookiePackageId and read by CheckCurRookiePackageId after each refresh.
    /// </summary>
    public RookiePackageInfo mRookiePackageInfo = new RookiePackageInfo();
    private void Start()
    {
        // VIP-exp changes drive the award chain in isHasVipAward, and the logout delegate turns
        // that chain off by setting -1.
        Utils.Register(UIGameMsgType.UINotify_Change_VIPExp, this, OnChangeVIPLevel);
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(delegate { m_formatVip = -1; });
    }

    /// <summary>
    /// Debounce flag for BuyGoods: cleared by each accepted click and set back by ClickDelay one
    /// second later.
    /// </summary>
    private bool isClick = true;
    private bool isSelfRecharge = true;

    public void Reset()
    {
        // Records VIP and first-charge state before sending the requests, so VIP notifications
        // that arrive later are compared with this level.
        player = Singleton<GameMgr>.Instance().Self;
        m_formatVip = player.VIP;
        m_firstChargeBefore = player.FirstAcitivity;
        RequestRookiePackageId();
        BuyMonthCardInfor();
        GetStatus();
        CheckWelfareChannel();
    }

    public void CheckWelfareChannel()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.CheckWelfareChannel, new JsonObject(), (js) => {
            Debug.Log("CheckWelfareChannel " + js);

            // The flag is set only when result is 0 and welfareChannel is true; a failed or
            // negative reply leaves the earlier value in place.
            if (Utils.GetInt(js, "result", -1) == 0)
            {
                if (Utils.GetBool(js, "welfareChannel", false))
                {
                    isWelfareChannel = true;
                }
            }
        }, false);
    }

    public void GetLimitFaceInfo()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetLimitFaceInfo, new JsonObject(), (js) => {
            Debug.Log("GetLimitFaceInfo " + js);

            if (Utils.GetInt(js, "result", -1) == 0)
            {
                // FaceRemainingTime is written only when the reply carries the key, so a reply
                // without it keeps the old value.
                if (js.ContainsKey("faceRemainingTime"))
                {
                    var val = Utils.GetInt(js, "faceRemainingTime", -1);
                    Singleton<GameMgr>.Instance().Self.FaceRemainingTime = val;
                }
            }
        }, false);
    }

    public void ShowRechargeConent(object o = null)
    {
        // VersionSwitch decides both whether the pop appears and which text key it shows; with the
        // switch off, nothing happens.
        if (Singleton<VersionSwitch>.Instance().ShowRechargeContent)
        {
            PopObj obj = new PopObj
            {
                Type = FrameWork.PopType.UIBigMessageBox,
                TextKey = Singleton<VersionSwitch>.Instance().RechargeContent,
                TitleKey = "TEXT_RECHARGE_SHOW"
            };
            Singleton<UIPopsMgr>.Instance().CreatePop(obj);
        }
    }

    public void SetChargeSelectView(FrameWork.CHARGE_TYPE type = FrameWork.CHARGE_TYPE.Gold)
    {
        int VIP = Singleton<GameMgr>.Instance().Self.VIP;
        // The VIP level is compared with the template count minus one; for example, with 16 VIP
        // templates, VIP 15 or above opens the recharge view directly and skips the guide chain
        // below.
        if (VIP >= (FrameWork.TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.Count - 1))
        {
            Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Open_RechargeView, type);
        }
        else
        {
            // If any of these three panels is already showing, the method returns without opening
            // or queuing anything.
            if(MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIRECHARGEGUIDE)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.NEWPLAYACCRECHARGE)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIDAYSUPERGIFT))
            {
                return;
            }
            // Pending UI actions are cleared and the pop-series manager runs its pops first; the
            // actions queued in the callback below then run in the order they are added.
            UIActionBase.ClearAction();
            MonoSingleton<UIPopSeriesMgr>.Instance().ProcessFiveBillPop();
            MonoSingleton<UIPopSeriesMgr>.Instance().ProcessSmallGiftPop();
            MonoSingleton<UIPopSeriesMgr>.Instance().ProcessFiveBillGuideLast();

            JsonObject js1 = new JsonObject();
            js1["type"] = 1;
            js1["getDay"] = 0;
            // Queries type 1, day 0. On a null reply, the daily super gift (if not bought and
            // open) is queued, then the recharge view. On result 0, the new-player panel comes
            // first. Any other result queues nothing.
            Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(js1, delegate(GetNewPlayAccRechangeInfo res) {
                // The countdown clock is stopped whatever the reply is.
                Clock.StopClock(EN_CLOCK_TYPE.NEWPLAYACCRECHANGECDTIME);
                if (res == null)
                {
                    if (Singleton<DaySupergiftMgr>.Instance().IsBuyFinshed() == false && Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo != null && Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo.IsOpen == true)
                    {
                        UIActionBase.AddAction(delegate() {
                            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_DailySuperGift, 0);
                        });
                    }
                    UIActionBase.AddAction(delegate() {
                        Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold);
                    });
                }
                else
                {
                    if(res.result == 0)
                    {
                        // isFinish values 2 and 3 skip the new-player panel; any other value shows
                        // it.
                        if (res.newPlayAccRechangeInfo.isFinish != 3 && res.newPlayAccRechangeInfo.isFinish != 2)
                            UIActionBase.AddAction(delegate () {
                            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_NewPlayAccRechange, res);
                        });
                        if (Singleton<DaySupergiftMgr>.Instance().IsBuyFinshed() == false && Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo != null && Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo.IsOpen == true)
                        {
                            UIActionBase.AddAction(delegate () {
                                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_DailySuperGift, 0);
                            });
                        }
                        UIActionBase.AddAction(delegate () {
                            Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold);
                        });
                    }
                }
            });
        }
    }

    public void CheckVip()
    {
        var gameMgr = Singleton<GameMgr>.Instance();
        // The server is asked only while VIP is 10 or below and VipExp has reached the VipRmb of
        // the VIP 11 template.
        if (gameMgr.Self.VIP <= 10 && gameMgr.Self.VipExp >= TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[11].VipRmb)
        {
            var lastvip = gameMgr.Self.VIP;
            MonoSingleton<Net>.Instance().Request(RequestPro.checkVipLevel, new JsonObject(), (js) => {
                var newVip = Utils.GetInt(js, "vip_level", -1);
                // VIP is raised only if the server level is above the level read when the request
                // was sent, so a stale or -1 reply never lowers it.
                if(newVip > lastvip)
                {
                    gameMgr.Self.VIP = newVip;
                    gameMgr.Notify(UIGameMsgType.UINotify_VIP_LevelUp, true);
                }
            }, false);
        }
    }
    /// <summary>
    /// Only passes the template to the anti-indulgence manager; it does not start a purchase
    /// itself.
    /// </summary>
    public void BeforeBuyGoods(GoodsTemplate template)
    {
        Singleton<AntiIndulgenceMgr>.Instance().Trigger(template);
    }
    public void BuyGoods(GoodsTemplate template)
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_001_BUTTON, false);
        if (!isClick)
            return;
        isClick = false;
        StartCoroutine("ClickDelay");
        // MallItemType 0 goes to the server exchange in RequestRechargeData. Other types first
        // query daily charge info, which may ask for confirmation before paying.
        if (template.MallItemType == 0)//钻石
        {
            RequestRechargeData(template);
        }
        else
        {
            MonoSingleton<Net>.Instance().Request(RequestPro.queryDailyChargeInfo, new JsonObject(), msg => {
                var queryDaily = new queryDailyChargeInfo(msg);
                if (queryDaily.needShow)
                {
                    var popobj = new PopObj();
                    popobj.Type = PopType.Button2PopView;
                    popobj.TextKey = queryDaily.showString;
                    // The purchase goes on from the pop's cancel callback; the pop sets no other
                    // callback here.
                    popobj.CallBackOnCancel = (a) => {
                        _buyGoods(template);
                    };
                    Singleton<UIPopsMgr>.Instance().CreatePop(popobj);
                }
                else
                {
                    _buyGoods(template);
                }
            }, true);
        }
    }

    private void _buyGoods(GoodsTemplate template) {
        // Payment starts only after a fresh status reply parses. VIP and first-charge state are
        // recorded inside that callback, so the VIP pops after payment compare with the level just
        // before paying.
        GetStatus(() =>
        {
            player = Singleton<GameMgr>.Instance().Self;
            m_formatVip = player.VIP;
            m_firstChargeBefore = player.FirstAcitivity;
            Debuger.Log("Start To Pay TemplateId is " + template.ID);
            // In test or QA builds, confirming the pop sends testForCharge with goodsType 1
            // instead of calling the SDK.
            if (MonoSingleton<SDKManager>.Instance().IsTest || MonoSingleton<SDKManager>.Instance().IsQA)
            {
                Debuger.Log("Start UnReal Recharge");
                var pop = new PopObj() { Type = PopType.Button2PopView, TextKey = "TEXT_UNREAL_CHARGE" };
                pop.CallBack = (o) =>
                {
                    JsonObject js = new JsonObject();
                    js["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
                    js["goodsID"] = template.ID;
                    js["goodsType"] = 1;
                    MonoSingleton<Net>.Instance().Request(RequestPro.testForCharge, js, null, true);
                };
                Singleton<UIPopsMgr>.Instance().CreatePop(pop);
            }
            else
            {
                // PayType 2 opens the pay-selection panel. Any other value shows a 90-second
                // waiting overlay and calls the SDK Pay directly.
                if (Singleton<VersionSwitch>.Instance().PayType == 2)
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.PAYSELECTPANEL).GetComponent<UIPaySelect>().Init(template);
                }
                else
                {
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Waitting, new WaitingObj("TEXT_IS_CHARGING", 90f));
                    MonoSingleton<SDKManager>.Instance().Pay(template);
                }
            }

        });
    }

    IEnumerator ClickDelay()
    {
        yield return new WaitForSeconds(1.0f);
        isClick = true;
        // Runs after isClick is reset; the coroutine ends after this step either way.
        StopCoroutine("ClickDelay");
    }


    /// <summary>
    /// Exchanges on the server for the goods ID. On a parsed, successful reply it shows an award
    /// pop for item 1001 with the template's RealNums.
    /// </summary>
    private void RequestRechargeData(GoodsTemplate template)
    {
        JsonObject js = new JsonObject();
        js["uid"] = player.Uid;
        js["goodsID"] = template.ID;
        MonoSingleton<Net>.Instance().Request(RequestPro.gianGoodsByCost, js, (ret) =>
        {
            ON_SysChargeResult analysis = new ON_SysChargeResult(ret);
            if (analysis.AnalysisDone && analysis.result)
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(1001, template.RealNums);
            }
        }, true);
    }

    /// <summary>
    /// Handles a pushed charge result. The waiting, refresh and success notifications are sent
    /// whenever the message parses, even when the result is a failure.
    /// </summary>
    public void ResponseRechargeData(JsonObject msg)
    {
        UnityEngine.Debug.Log("ResponseRechargeData");
        UnityEngine.Debug.Log(msg);

        ON_SysChargeResult analysis = new ON_SysChargeResult(msg);
        if (analysis.AnalysisDone)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Recharge_Waitting, null);

            Utils.Notify(UIGameMsgType.UINotify_Refresh_ActiveNew, null);
            Utils.Notify(UIGameMsgType.UINotify_Recharge_Sucess, null);
            if (analysis.result)
            {
                // Goods IDs unknown to the template table get no award pop and no SDK message, but
                // the queued UI actions are still cleared.
                if (TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic.CheckID(analysis.goodsId))
                {
                    var goods = TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[analysis.goodsId];
                    // Type 0 shows the goods' own item as an award. Every other type goes through
                    // GetDiamondOrGoldAwrad.
                    if (goods.MallItemType == 0)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateAwardPop(Utils.TryParseInt(goods.ItemId), goods.RealNums);
                    }
                    else
                    {
                        GetDiamondOrGoldAwrad(goods, analysis);
                    }
                    // sdk op
                    if (MonoSingleton<SDKManager>.Instance().IsMonitor())
                    {
                        // The message field holds the price object as a JSON string nested inside
                        // the outer message.
                        JsonObject messageMap = new JsonObject();
                        messageMap.Add("messageType", "onOrderPayed");

                        JsonObject message = new JsonObject();
                        message.Add("price", goods.Price);
                        messageMap.Add("message", message.ToString());

                        MonoSingleton<SDKManager>.Instance().SendGameMessage(messageMap.ToString());
                    }
                }
                UIActionBase.ClearAction();
            }
            else
            {
                var pop = new PopObj() { Type = PopType.Button1PopView, TextKey = "TEXT_CHARGE_FAIL" };
                Singleton<UIPopsMgr>.Instance().CreatePop(pop);
            }
        }
    }
    private void onNewPlayAccRechange()
    {
        // PlayerPrefs keeps the long date string of the last showing, so the panel appears at most
        // once a day. The date is written only when the panel is actually shown.
        string tmpDate = PlayerPrefs.GetString("NEWPLAYACCRECHARGE", string.Empty);
        if(tmpDate != null)
        {
            if(tmpDate != System.DateTime.Now.ToString("D"))
            {
                JsonObject js = new JsonObject();
                js["type"] = 1;
                js["getDay"] = 0;
                Singleton<ActivityGiftMgr>.Instance().requestNewPlayAccRechange(js, delegate(GetNewPlayAccRechangeInfo res) {
                    if (res == null)
                        return;
                    if (res.result == 0)
                    {
                        if (res.newPlayAccRechangeInfo.isFinish != 3 && res.newPlayAccRechangeInfo.isFinish != 2)
                        {
                            PlayerPrefs.SetString("NEWPLAYACCRECHARGE", System.DateTime.Now.ToString("D"));
                            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NEWPLAYACCRECHARGE).GetComponent<UINewPlayAccRecharge>().initView(res.newPlayAccRechangeInfo);
                        }
                    }
                });
            }
        }
    }

    private void GetDiamondOrGoldAwrad(GoodsTemplate goods, ON_SysChargeResult js = null)
    {
        // Amount rule: a welfare channel with type 1 or 3 uses QunRealNums. Otherwise, goods not
        // yet in GoodsJson with IsDoubleInFirstCharge get BaseNum times 2 (for example 60 becomes
        // 120), and all others get RealNums.
        var popitem = new ChargePop();
        if (MonoSingleton<RechargeCommonApi>.Instance().isWelfareChannel
            && (goods.MallItemType == 1
            || goods.MallItemType == 3))
        {
            popitem.itemNums = goods.QunRealNums;
        }
        else
        {
            if (!MonoSingleton<RechargeCommonApi>.Instance().GoodsJson.ContainsKey(goods.ID.ToString()) && goods.IsDoubleInFirstCharge)
            {
                popitem.itemNums = goods.BaseNum * 2;
            }
            else
            {
                popitem.itemNums = goods.RealNums;
            }
        }

        popitem.itemPrice = goods.Price;
        popitem.itemType = goods.MallItemType;
        popitem.itemDes = goods.DescFormJs;
        // Month cards replace the amount with the card's GainDays and refresh month-card info.
        if (goods.MallItemType == 5)
        {
            popitem.itemNums = TemplateMgr<MonthCardTemplateMgr, MonthCardTemplate>.Dic[goods.ID].GainDays;
            BuyMonthCardInfor();
        }
        if (goods.MallItemType == 6)
        {
            RequestRookiePackageId();
        }

        // Type 12 small gifts skip the generic success pop and instead show the gift's own awards,
        // if SmallGiftMessage lists them.
        if (goods.MallItemType != 12)
        {
            Singleton<UIPopsMgr>.Instance().CreateChargeSucessPop(popitem);
        }

        if (goods.MallItemType == 10)
        {
            Utils.Notify(UIGameMsgType.UINotify_Show_SupplyBtn, false);
            Singleton<UIPopsMgr>.Instance().CreateAwardPop(TemplateMgr<SupplyTemplateMgr, SupplyTemplate>.Dic[goods.ID].awardItems);
        }

        if (goods.MallItemType == 12)
        {
            Utils.Notify(UIGameMsgType.UINotify_BuySmallGiftResult, goods.ID);
            var info = Singleton<ActivityGiftMgr>.Instance().SmallGiftMessage;
            if (info != null && info.giftInfos.ContainsKey(goods.ID))
            {
                List<Item> items = info.giftInfos[goods.ID].awards;
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(items);
            }
        }
        // Flag 1 queues the first-charge award pop from goods template 88888 after the pops above.
        if (js != null && js.flag == 1) // 新区先展示首充奖励
        {
            UIPopBase.AddAction(isFirstActivity);
        }
        if (goods.MallItemType == 11)
        {
            Utils.Notify(UIGameMsgType.UINotify_BuyFiveYuanBillSucc, null);
        }

        // Ends by refreshing status so GoodsJson includes this purchase, which turns off the
        // first-charge double for it next time.
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerBuySucessEvents(goods);
        GetStatus();
    }

    private void OnChangeVIPLevel(object obj)
    {
        // A value of -1 means logged out or not yet reset, so level changes are ignored.
        if (m_formatVip == -1)
        {
            return;
        }
        UIPopBase.AddAction(isHasVipAward);
    }

    private void isFirstActivity()
    {
        Singleton<UIPopsMgr>.Instance().CreateAwardPop(TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[88888].AwardList, "TEXT_FIRST_CHARGE_LABEL");
        Utils.Notify(UIGameMsgType.UINotify_Show_Recharge_Guide, false);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_TurnTableButton, null);
    }

    /// <summary>
    /// Walks the level up one step per queued action. Example: recorded 3, current 5 gives a
    /// difference of 2, so it shows the VIP 4 award, queues itself and records 4. On the next run
    /// the difference is 1, so it shows the VIP 5 award and the upgrade animation, then records 5.
    /// </summary>
    private void isHasVipAward()
    {
        // Returns when no template exists above the recorded level, so Dic[m_formatVip + 1] is
        // never read past the top level.
        if (m_formatVip > TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.Count - 2)
        {
            return;
        }
        int currentVip = Singleton<GameMgr>.Instance().Self.VIP;
        VipTemplate item = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[m_formatVip + 1];
        string name = string.Format(Localization.Get("TEXT_VIP_ITEM"), m_formatVip + 1);
        Debuger.Log("CurrentVip:" + currentVip + " LastVip:" + m_formatVip);
        if (currentVip - m_formatVip == 1)
        {
            Singleton<UIPopsMgr>.Instance().CreateAwardPop(item.AwardList, name, null, -1);
            Singleton<UIPopsMgr>.Instance().CreateUpGradeAnimation(FrameWork.GRADEUP_TYPE.vipLevel, player.VIP);

            // From VIP 6 up, the recharge content pop is queued after the final level's award.
            if (currentVip >= 6)
            {
                UIPopBase.AddAction(() =>
                {
                    ShowRechargeConent();
                });
            }
            m_formatVip = currentVip;
        }
        else if (currentVip - m_formatVip > 1)
        {
            Singleton<UIPopsMgr>.Instance().CreateAwardPop(item.AwardList, name, null, -1);
            UIPopBase.AddAction(isHasVipAward);
            m_formatVip++;
        }
    }

    public void BuyMonthCardInfor()
    {
        // Both notifications are sent only when the month-card reply parses.
        MonoSingleton<NetMgr>.Instance().ReqeustGetPlayerMonthCardInfo((js) => {
            var month = new GetMonthCard(js);
            if (month.AnalysisDone)
            {
                Utils.Notify(UIGameMsgType.UINotify_Change_Welfare_Status, null);
                Utils.Notify(UIGameMsgType.UINotify_Recharge_Sucess, null);
            }
        });
    }

    public void GetStatus(System.Action action = null)
    {
        // The action runs only after the reply parses. If it never parses, callers such as
        // _buyGoods never go on to payment.
        MonoSingleton<Net>.Instance().Request(RequestPro.getAllChargeStatus, new JsonObject(), msg =>
        {
            var statusInfo = new getAllChargeStatus(msg);
            if (statusInfo.AnalysisDone)
            {
                GoodsJson = statusInfo.goodsJson;
                Utils.Notify(UIGameMsgType.UINotify_Recharge_Sucess, null);
                if (action != null)
                {
                    action();
                }
            }
        }, true);
    }


    /// <summary>
    /// 新手礼包检查当前id是否有效
    /// </summary>
    public void CheckCurRookiePackageId(int curId, System.Action<bool> action = null)
    {
        // Passes true only when the package is active and its server ID equals curId. No action
        // means the request only refreshes state.
        RequestRookiePackageId(b =>{
            if (action != null)
            {
                bool _b = mRookiePackageInfo.id == curId;
                action(b && _b);
            }
        });
    }

    /// <summary>
    /// 请求新手礼包id信息
    /// </summary>
    public void RequestRookiePackageId(System.Action<bool> action = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.getRookiePackageID, new JsonObject(), msg =>
        {
            Debuger.Log(RequestPro.getRookiePackageID + "/" + msg);
            mRookiePackageInfo.id = Utils.GetInt(msg, "id", -1);
            if (TemplateMgr<RookiePackageTemplateMgr, RookiePackageTemplate>.Dic.CheckID(mRookiePackageInfo.id))
            {
                // With activateTime and Clock.TIMERequest in milliseconds, LastTime days are added
                // and the total is divided into seconds. Example: activated one day ago with
                // LastTime 3 gives (-86,400,000 + 259,200,000) / 1000 = 172,800 seconds.
                mRookiePackageInfo.leftSecond = (Utils.GetLong(msg, "activateTime", 0) - Clock.TIMERequest + TemplateMgr<RookiePackageTemplateMgr, RookiePackageTemplate>.Dic[mRookiePackageInfo.id].LastTime * 24 * 3600 * 1000) / 1000;
            }
            else
            {
                mRookiePackageInfo.leftSecond = -1;
            }
            // Active needs both a positive ID and positive remaining time; an ID with no template
            // always gets leftSecond -1.
            mRookiePackageInfo.isActive = mRookiePackageInfo.id > 0 && mRookiePackageInfo.leftSecond > 0;
            if (mRookiePackageInfo.isActive)
            {
                // Each tick copies the clock's remaining seconds back. When the clock ends, the
                // request is sent again, and that reply then turns the package off if it has
                // expired.
                Clock.CreateClock(EN_CLOCK_TYPE.ROOKIE, (int)mRookiePackageInfo.leftSecond, (mc) =>
                {
                    mRookiePackageInfo.leftSecond = mc.leftSecond;
                }, (c) =>
                {
                    RequestRookiePackageId();
                });
            }
            else
            {
                // When inactive, the clock stops and the package button, suspend icon and panel
                // are all switched off.
                Clock.StopClock(EN_CLOCK_TYPE.ROOKIE);
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_RookiePackage, false);
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_RookiePackageSuspend, false);
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Close_RookiePackage, null);
            }
            if (action != null)
            {
                action(mRookiePackageInfo.isActive);
            }
        }, false);
    }
}
