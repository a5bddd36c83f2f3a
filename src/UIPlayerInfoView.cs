/*
 * Shows the local player's profile: avatar, name, sex, uid, gold, diamonds, exchange points,
 * fatigue, level progress, VIP, achievement frame, the countdown for the id-21 avatar, and
 * authentication state. Awake finds the child nodes by path, registers message handlers, binds the
 * fixed buttons and fills the view. OnEnable re-queries authentication and redraws on every show.
 * Most message handlers do nothing while the object is inactive in the hierarchy. The icon list
 * feeds this view through UINotify_Change_Player_Icon and UINotify_Change_Info, and clock messages
 * drive the avatar countdown.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

[AddComponentMenu("Game/UIPlayerInfoView")]
public class UIPlayerInfoView : MonoBehaviour
{
    /// <summary>
    /// Read from GameMgr.Self once, when the component instance is created. InitPlayerInfo draws
    /// from this stored reference, while OnResetIcon and the face-time checks read Self again each
    /// time.
    /// </summary>
    private FrameWork.Player m_Player = Singleton<GameMgr>.Instance().Self;
    private Transform m_left;
    private Transform m_right;
    private Transform m_pops;

    /// <summary>
    /// UI prefab for getting object component
    /// </summary>
    private UISprite m_icon;
    private GameObject m_changeIcon;
    private UILabel m_face_cd_time;
    
    private UILabel m_name;
    private Transform m_sex;
    private UILabel m_sexName; 

    private UILabel m_uidLabel;
    private Transform m_copyUidBtn;

    private Transform m_level;
    private Transform m_vip;

    private UILabel m_money;
    private UILabel m_diamod;
    private UILabel m_exchagePoint;

    private UISlider m_fatigue;
    private UILabel m_PressLeft;

    private Transform m_logout;
    private Transform m_changeName;
    private Transform m_buyVIP;
	private Transform m_inviteBtn;
	private Transform m_Authentication;
    private UILabel m_AuthenticationLabel;
    private Transform m_iconList;
    private Transform m_changeinfoView;
    private Transform m_buy;
    private Transform m_buy_;
    private UISprite m_acheiveFaceId;
    private Transform m_safeCenter;

    /// <summary>
    /// Assigned in the inspector rather than found by path. SetAuthen and SetAutenSatus drive these
    /// two.
    /// </summary>
    [SerializeField] private Transform m_trAuthenBtn;
    [SerializeField] private UILabel m_labAuthenText;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake(){
        //get transform
        m_left = transform.Find ("Left");
        m_right = transform.Find ("Right");
        m_pops = transform.Find ("Pops");
        // Every path below is relative to the Left, Right or Pops nodes. A missing child makes
        // Find return null and the chained GetComponent throw.
        m_icon = m_left.Find ("icon").GetComponent<UISprite>();
        m_iconList = m_pops.Find ("IconList");
        m_changeinfoView = m_pops.Find ("ChangeName");
        m_face_cd_time = m_left.Find ("face_cd_time").GetComponent<UILabel> ();
        m_acheiveFaceId = m_left.Find ("VipBg").GetComponent<UISprite> ();

        m_name = m_right.Find("Name/name").GetComponent<UILabel>();
        m_changeName = m_right.Find ("Name/changeName");
        m_sex = m_right.Find ("Sex");
        m_sexName = m_sex.Find ("SexName").GetComponent<UILabel> ();

        m_uidLabel = m_right.Find("ID/Content").GetComponent<UILabel>();
        m_copyUidBtn = m_right.Find("ID/CopyBtn");
        m_Authentication = m_right.Find("Name/Authentication");
        m_AuthenticationLabel = m_Authentication.Find("Label").GetComponent<UILabel>();
        m_level = m_right.Find ("Level");
        m_vip = m_right.Find ("VIP");
        m_buyVIP = m_level.Find ("BuyVIP");

        m_money = m_right.Find ("Money/Num").GetComponent<UILabel>();
        m_diamod = m_right.Find ("Diamod/Num").GetComponent<UILabel>();
        m_exchagePoint = m_right.Find ("Exchange Points/Num").GetComponent<UILabel>();
        m_fatigue = m_right.Find("Fatigue/Press").GetComponent<UISlider>();
        m_PressLeft = m_fatigue.transform.Find("Thumb/Label").GetComponent<UILabel>();
        m_logout = m_right.Find ("Logout");
		m_inviteBtn = m_right.Find("InviteFriends");
        
        m_buy = m_right.Find ("Money/Buy");
        m_buy_ = m_right.Find ("Diamod/Buy");
        m_safeCenter = m_right.Find ("Safecenter");
		// The safe-center entry is shown only when the SDK reports its own account system and
		// OpenAppraisal is off.
		Utils.SetActive(m_safeCenter, MonoSingleton<SDKManager>.Instance().GAME_HAS_SELF_ACCOUT && !Singleton<VersionSwitch>.Instance().OpenAppraisal);
        
        // Icon and info changes come from the icon list panel. Fresh_Time carries Clock objects
        // that OnRefreshFaceTime filters by key.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_Player_Icon, this, ChangeIcon);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeInfo);
        Singleton<GameMgr>.Instance().Register (UIGameMsgType.UINotify_Change_Authentication_Status, this, ChangeAuthenticationStatus);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Fresh_Time, this, OnRefreshFaceTime);
        //Listener
        Listener();
        //show
        InitPlayerInfo();

        // Both visibility switches are applied after the first InitPlayerInfo, so they decide the
        // final state of these nodes.
        m_Authentication.gameObject.SetActive (Singleton<VersionSwitch>.Instance ().OpenAuthentication);
        Utils.SetActive(m_changeName, Singleton<ServerSwitch>.Instance().OpenNicknameModify);

        // The button starts hidden; SetAuthen shows it again only when ShowCommonAntiIndulgence is
        // on.
        Utils.SetActive(m_trAuthenBtn, false);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Refresh_AuthenStatus, this, SetAutenSatus);
        SetAuthen();
    }

    /// <summary>
    /// When the anti-indulgence flag is on, this shows the button and binds it to open UIAUTHEN
    /// with Init(true).
    /// </summary>
    private void SetAuthen()
    {
        if (Singleton<VersionSwitch>.Instance().ShowCommonAntiIndulgence)
        {
            Utils.SetActive(m_trAuthenBtn, true);
            Utils.OnClick(m_trAuthenBtn, (go) =>
            {
                MonoSingleton<UIMgr>.Instance().ShowUI(EN_UI_TYPE.UIAUTHEN, true).GetComponent<UIAuthen>().Init(true);
            },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
    }

    /// <summary>
    /// Called from OnEnable. Result 0 passes isCertification == 1 on to SetAutenSatus; any other
    /// result shows a popup whose text is the numeric code.
    /// </summary>
    private void SetAuthenBtnStatus()
    {
        if (!Singleton<VersionSwitch>.Instance().ShowCommonAntiIndulgence) return;
        MonoSingleton<NetMgr>.Instance().QueryAutenInfo(jo =>
        {
            GetAuthenInfo info = new GetAuthenInfo(jo);
            if (info.result == 0)
            {
                SetAutenSatus(info.isCertification == 1);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("" + info.result);
            }
        });
    }

    /// <summary>
    /// Also reached through UINotify_Refresh_AuthenStatus, so the payload must be a boxed bool.
    /// Returns while the button is inactive, as it is when the flag is off. Once authenticated, the
    /// collider is disabled so the button can't be clicked again.
    /// </summary>
    private void SetAutenSatus(object isAuthen)
    {
        if (!m_trAuthenBtn.gameObject.activeInHierarchy) return;
        bool authened = (bool)isAuthen;
        m_trAuthenBtn.GetComponent<BoxCollider>().enabled = !authened;
        m_labAuthenText.text = authened ? Localization.Get("TEXT_PLAYERMSG_ISAUTHEN") : Localization.Get("TEXT_PLAYERMSG_NOTAUTHEN");
    }

    /// <summary>
    /// A full redraw from m_Player, skipped while the view is hidden.
    /// </summary>
    private void OnChangeInfo(object obj){
        if (false == gameObject.activeInHierarchy) {
            return;
        }
        InitPlayerInfo();
    }

    /// <summary>
    /// Changes the icon.
    /// </summary>
    /// <param name="obj">Object.</param>
    private void ChangeIcon(object obj){
        if (false == gameObject.activeInHierarchy) {
            return;
        }
        if (null == obj) {
            return;
        }
        // The payload is the int template id broadcast by UIPlayerIconList.OnTipResult.
        int _iconID = (int)obj;
        OnResetIcon (_iconID);
    }

    /// <summary>
    /// Ons the reset icon.
    /// </summary>
    /// <param name="id">Identifier.</param>
    private void OnResetIcon(int id){
        // A null template leaves both the sprite and Self.Icon untouched.
        PlayerIconTemplate _tem = TemplateMgr<PlayerIconTemplateMgr, PlayerIconTemplate>.Dic[id];
        if (null == _tem) {
            return;
        }
        // Self.Icon is updated here so later face-time checks see the new avatar. The countdown
        // label follows id 21 alone, without checking the remaining time.
        Singleton<GameMgr>.Instance ().Self.Icon = id;
        m_icon.spriteName = _tem.Icon;
        Utils.SetActive (m_face_cd_time, id == 21);
    }

    /// <summary>
    /// Redraws on every show. Because Awake also calls InitPlayerInfo, the first show draws twice.
    /// </summary>
    private void OnEnable(){
        SetAuthenBtnStatus();
        InitPlayerInfo();
    }

    /// <summary>
    /// Inits the player info.
    /// 初始化玩家资料
    /// </summary>
    public void InitPlayerInfo(){
        m_icon.spriteName = Utils.GetFaceId (m_Player.Icon);
        m_name.text = m_Player.NickName;
        // Sex 0 gives "TEXT_MALE"; any other value gives "TEXT_FEMALE".
        m_sexName.text = m_Player.Sex == 0 ? "TEXT_MALE" : "TEXT_FEMALE";

        m_uidLabel.text = m_Player.Uid.ToString ();
        // The handler is rebound on each redraw and reads the label at click time, so it copies
        // the uid currently shown.
        Utils.OnClick(m_copyUidBtn, (go) =>
        {
            MonoSingleton<SDKManager>.Instance().CopyTextMsg(m_uidLabel.text);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_money.text = Utils.FormartGoldNum(m_Player.Money);
        m_diamod.text = Utils.FormartGoldNum(m_Player.Diamond);
        m_exchagePoint.text = m_Player.ExchangePoint.ToString ();
        // The countdown shows only when a GOLDFACE clock exists, time remains and the current icon
        // is 21. ReIniFaceTime runs the same test and also fills in the text.
        Utils.SetActive (m_face_cd_time, Clock.CheckClock (EN_CLOCK_TYPE.GOLDFACE) && Singleton<GameMgr>.Instance ().Self.FaceRemainingTime > 0 && Singleton<GameMgr>.Instance ().Self.Icon == 21);

        Utils.OnClick(m_buy, OnBuyMoney,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_buy_, OnBuy,EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Fatigue is scaled against a fixed cap of 999: e.g. 333 gives a slider value of 0.333 and
        // the text "333/999".
        m_fatigue.value = (float) m_Player.Fatigue / 999f;
        m_PressLeft.text = string.Format("{0}/{1}", m_Player.Fatigue, 999);
        // Both the adult and kid authentication types count as authenticated; any other type shows
        // the not-authenticated key.
        m_AuthenticationLabel.text = Singleton<AccountMgr>.Instance ().AuthenType == AccountMgr.Authen_Type.adult || Singleton<AccountMgr>.Instance ().AuthenType == AccountMgr.Authen_Type.kid ? "TEXT_PLAYERMSG_ISAUTHEN" : "TEXT_PLAYERMSG_NOTAUTHEN";
        //Init level
        InitLevel();
        InitVIP ();
        InitAchieve ();

        ReIniFaceTime ();
    }

    /// <summary>
    /// Inits the VIP.
    /// </summary>
    private void InitVIP(){
        // The VIP node is only ever switched on here. At level 0 it keeps whatever active state it
        // already had.
        int _level = m_Player.VIP;
        if (_level > 0) {
            m_vip.gameObject.SetActive(true);
            m_vip.Find ("VipLevel/level").GetComponent<UILabel> ().text = _level.ToString ();
        }
    }

    /// <summary>
    /// Inits the level.
    /// </summary>
    private void InitLevel(){
        int _curLevel = m_Player.Level;
        ulong _expeien =  m_Player.Exp;
        // Used only when a level template exists. Without one, both labels are still set but the
        // slider keeps its previous value.
        long _levelExp = 1;

        LevelTemplate _lt =  TemplateMgr<LevelTemplateMgr, LevelTemplate>.Dic [_curLevel];
        
        UILabel _curLevelLabel = m_level.Find("CurLevel/level").GetComponent<UILabel>();
        UILabel _nextLevelLabel = m_level.Find("NextLevel/level").GetComponent<UILabel>();
        UISlider _slider = m_level.Find("Press").GetComponent<UISlider>();
      
        _curLevelLabel.text = _curLevel.ToString ();
        _nextLevelLabel.text = (_curLevel + 1).ToString ();

			if (null != _lt) {
				_levelExp = _lt.Exp;
				// Experience is divided by the level's Exp in floating point; e.g. 250 of 1000
				// gives 0.25.
				float _per = (float )_expeien / _levelExp;
				_slider.value = _per;
			}
    }

    /// <summary>
    /// Inits the achieve.初始化佩戴的成就头像
    /// </summary>
    private void InitAchieve(){
        // Title is used as the achievement template id. A null template hides the frame sprite.
        AchieveTemplate _tem = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic [m_Player.Title];
        if (null != _tem) {
            Utils.SetActive<UISprite>(m_acheiveFaceId, true);
            m_acheiveFaceId.spriteName = _tem.FaceIcon;
        }
        else {
            Utils.SetActive<UISprite>(m_acheiveFaceId, false);
        }
    }

    /// <summary>
    /// Listener this instance.对界面的元素绑定事件
    /// </summary>
    private void Listener(){
        // Clicking the avatar opens the IconList panel under Pops.
        Utils.OnClick (m_icon.gameObject.transform, OnChageIcon,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_logout, (o) => { Singleton<GameMgr>.Instance().InstantiateLogOutGameUI(); },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_changeName, OnChangeName,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_safeCenter, (gop) => { MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISAFECENTER).GetComponent<UISafeCenterView>().Init(); },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick (m_buyVIP, OnBuy,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick (m_Authentication, OnAuthentication,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// Ons the authentication.防沉迷系统
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnAuthentication(GameObject go){
        // An adult or kid account gets an "already authenticated" popup; any other account opens
        // the authentication UI.
        if (Singleton<AccountMgr> .Instance ().AuthenType == AccountMgr.Authen_Type.adult || Singleton<AccountMgr> .Instance ().AuthenType == AccountMgr.Authen_Type.kid) {
            Singleton<UIPopsMgr> .Instance ().CreateNormalPop ("TEXT_PLAYERMSG_ALREADY_AUTHEN");
        } else {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAUTHENTICATION);
        }
    }
    /// <summary>
    /// 钱是否认证成功
    /// </summary>
    private void ChangeAuthenticationStatus(object o){
        if (false == gameObject.activeInHierarchy) {
            return;
        }
        if (null == o) {
            return;
        }

        // A non-null payload only acts as a gate; its content is unused, and the same check as a
        // button click is run again.
        OnAuthentication(null);
    }

    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="bt">Bt.</param>
    private void OnBuyMoney(GameObject bt){
        // Gold and diamond purchases share one message and differ only by BuyType. OnBuy serves
        // both the diamond button and the VIP button.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_RechargeView, BuyType.Gold);
    }

    /// <summary>
    /// Ons the buy diamod.充值
    /// </summary>
    /// <param name="bt">Bt.</param>
    private void OnBuy(GameObject bt){
		Singleton<GameMgr> .Instance ().Notify (UIGameMsgType.UINotify_Open_RechargeView, BuyType.Diamod);
    }

    /// <summary>
    /// 修改昵称
    /// </summary>
    /// <param name="bt">Bt.</param>
    private void OnChangeName(GameObject bt){
		// The name-change view is opened only inside the CheckPlayer callback, and the bool it
		// receives is passed on to UIChangeInfo.InitView.
		MonoSingleton<NetMgr>.Instance().CheckPlayer(m_Player.NickName, (bool o) => {
			m_changeinfoView.gameObject.SetActive (true);
			m_changeinfoView.GetComponent<UIChangeInfo> ().InitView (o);
		});
    }

    /// <summary>
    /// 选择头像 
    /// </summary>
    /// <param name="bt">Bt.</param>
    private void OnChageIcon(GameObject bt){
        m_iconList.gameObject.SetActive (true);
    }

    private void OnRefreshFaceTime(object obj){
        // Unity's overloaded equality makes this true once the component is destroyed, so clock
        // messages that arrive after that are dropped.
        if (null == this) {
            return;
        }
        if (false == gameObject.activeInHierarchy) {
            return;
        }
        if (null == obj) {
            return;
        }
        Clock _clock = (Clock)obj;
        // Clocks other than GOLDFACE share this message and are ignored.
        if (_clock.Key != EN_CLOCK_TYPE.GOLDFACE) {
            return;
        }
        if (null == Singleton<GameMgr>.Instance ().Self) {
            return;
        }
        // Visibility follows icon 21 only. The text shows the formatted remaining seconds, or is
        // cleared once leftSecond reaches zero.
        Utils.SetActive (m_face_cd_time, Singleton<GameMgr>.Instance().Self.Icon == 21);
        if(_clock.leftSecond > 0){
            m_face_cd_time.text = string.Format("剩余时间:{0}", Utils.FomatTimeType5(_clock.leftSecond));
        }else{
            m_face_cd_time.text = string.Empty;
        }
    }

    /// <summary>
    /// Fills the label from the current clock right away, so it doesn't wait for the next tick.
    /// </summary>
    private void ReIniFaceTime(){
        if (null == Singleton<GameMgr>.Instance ().Self) {
            return;
        }
        if (Clock.CheckClock(EN_CLOCK_TYPE.GOLDFACE) && Singleton<GameMgr>.Instance ().Self.FaceRemainingTime > 0 && Singleton<GameMgr>.Instance ().Self.Icon == 21) {
            Utils.SetActive(m_face_cd_time, true);
            OnRefreshFaceTime(Clock.GetClock(EN_CLOCK_TYPE.GOLDFACE));
        }else{
            Utils.SetActive(m_face_cd_time, false);
        }
    }

}
