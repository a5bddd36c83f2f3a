/*
 * Runs the boss-room screen on top of the shared fishing-room behaviour. InitRoom subscribes to
 * the boss-killed, boss-escape, award and close messages and forwards each one to a
 * UIBossRoomEndView obtained from UIMgr. It also reads the SDK supply-package config to decide
 * whether a supply button shows, and keeps its cooldown label in step with the SUPPLYCDTIME clock.
 * ResetRoom writes the room name and passes the current boss id to the rank panel.
 */
using System;
using UnityEngine;
using FrameWork;
using SimpleJson;

[AddComponentMenu("Game/UIBossRoom")]
public class UIBossRoom : UIFishingRoom
{

    private Transform m_bossFail;
    private Transform m_top;
    private GameObject m_leaveRoomPop;
    [SerializeField]
    private Transform _btnSupply;
    [SerializeField]
    private UIBossRoomRank m_rank;
    private GameMgr _gameMgr = Singleton<GameMgr>.Instance();

    private SupplyPackageInfo _supplyInfo;
    private UILabel _supplyCDTime;
    #region 生成与销毁

    protected override void InitRoom()
    {
        base.InitRoom();
        m_top = this.transform.Find("top");
        _gameMgr.Register(UIGameMsgType.UINotify_Boss_Been_Killed, this, OnBossKilled);
        _gameMgr.Register(UIGameMsgType.UINotify_Boss_Escape, this, OnBossEscape);
        _gameMgr.Register(UIGameMsgType.UINotify_BossAwardMessage, this, BossAwardMsg);
        _gameMgr.Register(UIGameMsgType.UINotify_Close_BossRoom, this, CloseBossRoom);

        // The cdTime label must exist under the serialized supply button, since checkSupplyInfo
        // can write to it straight away.
        _supplyCDTime = _btnSupply.Find("cdTime").GetComponent<UILabel>();
        checkSupplyInfo();

        LotteryTicketMgr.Instance().ShowUI(true);
    }

    public void checkSupplyInfo()
    {
        JsonObject cfgObj = SdkMgr.Get.getCfgInfo(SdkConfig.SupplyPackageCfg);
        if (cfgObj != null)
        {
            // If the config exists but CanRecharge fails, no show or hide notice is sent and the
            // button keeps its state.
            if (FrameWork.ConditionMgr.CanRecharge(0, 2))   //免费补给
            {
                cfgObj = cfgObj["supplyPackage"] as JsonObject;
                // The package counts only while remainTime parses above 0; zero or less hides the
                // button.
                if (cfgObj != null && int.Parse(cfgObj["remainTime"].ToString()) > 0)
                {
                    _supplyInfo = SupplyPackageInfo.CreateFromJsonObject(cfgObj);

                    Utils.Register(UIGameMsgType.UINotify_Refresh_Second, this, onRefreshSupplyTime);
                    Utils.Register(UIGameMsgType.UINotify_Time_Over, this, onSupplyTimeOver);
                    // Fills the label at once from the running clock instead of waiting for the
                    // first per-second tick.
                    onRefreshSupplyTime(Clock.Get(EN_CLOCK_TYPE.SUPPLYCDTIME));
                    _gameMgr.Notify(UIGameMsgType.UINotify_Show_SupplyBtn, true);
                }
                else
                {
                    _gameMgr.Notify(UIGameMsgType.UINotify_Show_SupplyBtn, false);
                }
            }
        }
    }

    private void onRefreshSupplyTime(System.Object obj)
    {
        // The per-second message carries any clock, so a hidden screen and ticks for other keys
        // are ignored; a negative leftSecond leaves the last text shown.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        Clock clock = (Clock)obj;
        if (clock.Key != EN_CLOCK_TYPE.SUPPLYCDTIME)
            return;
        if (clock.leftSecond >= 0)
        {
            _supplyCDTime.text = Utils.FomatTime(clock.leftSecond);
        }
    }

    private void onSupplyTimeOver(System.Object obj)
    {
        // Hides the button on any time-over message.
        Utils.SetActive(_btnSupply, false);
    }


    private void CloseBossRoom(object obj)
    {
        UIBossRoomEndView end = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIBOSSROOMENDVIEW).GetComponent<UIBossRoomEndView>();
        end.CloseBossRoom(obj);
    }

    protected override void ResetRoom(bool isReconnnet)
    {
        base.ResetRoom(isReconnnet);
        m_top.Find("RoomName").GetComponent<UILabel>().text = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[Singleton<GameMgr>.Instance().RoomId].Name;
        m_rank.InitRankView(Singleton<BossRoomMgr>.Instance().CurBossId);
    }
    protected override void UIListener()
    {
        Utils.OnClick(_btnSupply, onBtnSupply, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Show_SupplyBtn, this, onShowSupplyBtn);
    }

    private void onShowSupplyBtn(System.Object obj)
    {
        // A null or false payload hides the button, and either way the SUPPLYCDTIME clock is
        // stopped.
        Utils.SetActive(_btnSupply, obj != null && (bool)obj);
        Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
    }


    private void onBtnSupply(GameObject obj)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SUPPLYGIFTBAG).GetComponent<UISupplyGiftBag>().initView(_supplyInfo);
    }

    #endregion;
    /// <summary>
    /// Boss从玻璃那里逃走
    /// </summary>
    /// <param name="obj"></param>
    void OnBossEscape(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        // The escape payload is the boss id itself. RoomEndMsg only records that the fight ended;
        // the failure panel appears once the award message has also been handled.
        int bossID = (int)obj;
        MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_007_FISH_SPECH, false);
        UIBossRoomEndView failBossView = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIBOSSROOMENDVIEW).GetComponent<UIBossRoomEndView>();
        failBossView.m_playerIsSuccess = false;
        failBossView.m_bossID = bossID;
        failBossView.RoomEndMsg();
    }

    void OnBossKilled(System.Object obj)
    {
        // The defeat sound plays before the active check, so it is heard even while this screen is
        // hidden.
        MusicMngr.Instance().PlayBossGameSound(EN_MUSIC_TYPE.MUSIC_006_NMW_DEFEAT, false);
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        // The kill payload is the boss Fish, and its FishId becomes the end view's boss id.
        Fish m = (Fish)obj;
        UIBossRoomEndView successBossView = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIBOSSROOMENDVIEW).GetComponent<UIBossRoomEndView>();
        successBossView.m_playerIsSuccess = true;
        successBossView.m_bossID = m.FishId;
        successBossView.RoomEndMsg();
    }
    void BossAwardMsg(System.Object objs)
    {
        // The payload is passed on as is; the end view casts it to JsonObject.
        UIBossRoomEndView end = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIBOSSROOMENDVIEW).GetComponent<UIBossRoomEndView>();
        end.AwardMessage(objs);
    }
}
