/*
 * Room screen for room 1070, hooked into UIFishingRoom through InitRoom, UIListener and ResetRoom.
 * InitRoom binds fields and loads the 1070 room template that ResetRoom later reads for the room
 * name. It also requests GetNuclearFuDai so that SetNuclearRoomBtn can show or hide m_trNuclearBtn
 * from the reply. The supply button opens a gift-bag view and is shown or hidden by a
 * notification.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UINuclearWarRoom : UIFishingRoom
{
    #region 属性绑定

    [NguiBufField(0)]
    private UILabel m_labRoomName;
    [NguiBufField(4)]
    private Transform _btnSupply;
    private SupplyPackageInfo _supplyInfo;
    private UILabel _supplyCDTime;


    private RoomTemplate m_roomTemplate;
    [SerializeField]
    private Transform m_trNuclearBtn;

    #endregion 属性绑定

    #region 生命周期

    private void OnEnable()
    {
    }

    protected override void InitRoom()
    {
        base.InitRoom();
        NguiBuf.Instance.DeSerilize(this, gameObject);
        // ResetRoom reads m_roomTemplate on a fresh entry, so this lookup must run before
        // ResetRoom.
        TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic.CheckAndGet(1070, out m_roomTemplate);
        // Item and gun-upgrade notices are registered only when the gun template table has an
        // entry for the next gun level.
        if (TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic.CheckID(Singleton<NuclearWarMgr>.Instance().GunLevel + 1))
        {
            Utils.Register(UIGameMsgType.UINotify_New_Item, this, new NotifyCallBack(ShowNew));
            Utils.Register(UIGameMsgType.UINotify_On_NuclearGunLevelUp, this, new NotifyCallBack(ShowNew));
        }
        else
        {
        }

        //检测福袋开启状态
        MonoSingleton<Net>.Instance().Request(RequestPro.GetNuclearFuDai, null, SetNuclearRoomBtn);

        // The countdown label is found by the child name cdTime, so the supply button needs a
        // child with that name or GetComponent is called on null.
        _supplyCDTime = _btnSupply.Find("cdTime").GetComponent<UILabel>();
        // The lottery UI is hidden only when a new-player guide is needed and this is the first
        // nuclear-war entry.
        Singleton<LotteryTicketMgr>.Instance().ShowUI(!(Singleton<GuideMgr>.Instance().NeedNewGuide && Singleton<GuideMgr>.Instance().IsFirstNuclearWar));

    }

    public void checkSupplyInfo()
    {
    }

    private void onRefreshSupplyTime(object obj)
    {
        // Ticks are ignored while the screen is hidden and for any clock other than SUPPLYCDTIME,
        // and negative seconds leave the label unchanged.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        Clock clock = obj as Clock;
        if (clock.Key != EN_CLOCK_TYPE.SUPPLYCDTIME)
        {
            return;
        }

        if (clock.leftSecond >= 0)
        {
            _supplyCDTime.text = Utils.FomatTime(clock.leftSecond);
        }
    }

    private void onSupplyTimeOver(object obj)
    {
        Utils.SetActive(_btnSupply, false);
    }

    private void onShowSupplyBtn(object obj)
    {
        // A null or false payload hides the button, and the supply clock is stopped in every case.
        Utils.SetActive(_btnSupply, obj != null && (bool)obj);
        Clock.StopClock(EN_CLOCK_TYPE.SUPPLYCDTIME);
    }

    private void SetNuclearRoomBtn(JsonObject message)
    {
        FuDaiInfo info = new FuDaiInfo(message);
        Utils.SetActive(m_trNuclearBtn, info.isOpened);
    }

    #endregion 生命周期

    #region 界面事件响应

    protected override void UIListener()
    {
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, new NotifyCallBack(OnQuitRoom));
        Utils.OnClick(_btnSupply, onBtnSupply, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Show_SupplyBtn, this, new NotifyCallBack(onShowSupplyBtn));
    }

    private void onBtnSupply(GameObject obj)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.SUPPLYGIFTBAG).GetComponent<UISupplyGiftBag>().initView(_supplyInfo);
    }

    private void OnQuitRoom(object obj)
    {
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.HALLBUTTONS);
        gameObject.SetActive(false);
    }

    private void ShowNew(object obj)
    {
    }

    protected override void ResetRoom(bool isReconnect)
    {
        base.ResetRoom(isReconnect);
        // The background changes on every reset, but the room name and the music are set only on a
        // fresh entry and not on reconnect.
        ChangeScene.GetSingleton().ChangeCurrentScene((int)EN_SCENE_TYPE.ChangeBG_NuclearWar, isReconnect);
        if (!isReconnect)
        {
            m_labRoomName.text = m_roomTemplate.Name;
            MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_NUCLEARWAR, true);
        }
    }

    #endregion 界面事件响应
}
