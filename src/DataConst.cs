/*
 * Declares shared data types and no behaviour: callback delegates, small value structs, and enums
 * that name game states, UI screens, ranking lists, skills, prefabs and result codes. Most enums
 * leave some members to the compiler's implicit numbering, so those members take their value from
 * their position. Reordering or inserting members in such an enum changes the integers behind
 * every member that follows. Types with explicit values keep their integers whatever the order.
 */
using UnityEngine;
using System;

/// <summary>
/// Takes a single untyped object, so each receiver has to cast the payload to the type it expects.
/// </summary>
public delegate void NotifyCallBack (object obj);

/// <summary>
/// Pairs a Unity object with the callback to run for it; as a struct it is copied on assignment,
/// and a default instance holds null in both fields.
/// </summary>
public struct NotifyObject
{
    /// <summary>
    /// Fully qualified because both UnityEngine and System are imported here, and a bare Object
    /// would be ambiguous between UnityEngine.Object and System.Object.
    /// </summary>
    public UnityEngine.Object Instance;
    public NotifyCallBack CallBack;
}


/// <summary>
/// Returns true or false for a single file name, so any filtering rule can be passed in as a
/// method.
/// </summary>
public delegate bool HotFixFileNameCheck(string fileName);

/// <summary>
/// Internal, so only code in the same assembly can use it; it holds a path, a hash string and a
/// size.
/// </summary>
internal struct FileNode
{
    public string filePath;
    public string hash;
    /// <summary>
    /// Stored as an int, so the largest length it can hold is 2,147,483,647.
    /// </summary>
    public int length;
}

/// <summary>
/// Four independent inset amounts; a default instance has all four at zero.
/// </summary>
public struct Insert
{
    public int bottomInset;
    public int topInset;
    public int leftInset;
    public int rightInset;
}

/// <summary>
/// Records whether a line won, along with an award type read from each end of the line.
/// </summary>
public struct LineAward
{
    public bool isWin;
    public EN_AWARD_TYPE fromLeft;
    public EN_AWARD_TYPE fromRight;
}

/// <summary>
/// Explicit values 0 to 5 choose which property a tween animates: position or rotation in world or
/// local space, scale, or a plain value.
/// </summary>
public enum FlyTweenType
{
    WORLDPOSITON = 0,
    LOCALPOSITON = 1,
    WORLDROTATION = 2,
    LOCALROTATION = 3,
    SCALE = 4,
    VALUE = 5,
}

/// <summary>
/// Only 1 and 3 are named. Casting 2 or any other int to GoodType still succeeds but matches no
/// member.
/// </summary>
public enum GoodType
{
    Diamond = 1,
    Gold = 3,
}

/// <summary>
/// UNKNOW is 0, so default(Gender) and any newly created field of this type read as unknown.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}

/// <summary>
/// Explicit values 0 to 3, so the integers stay the same if members are reordered.
/// </summary>
public enum LoginMode
{
    QuickLogin = 0,
    NormalLogin = 1,
    SDKLogin = 2,
    SDKTestLogin = 3,//只为支付校验登录SDK
}

/// <summary>
/// Implicitly numbered from 0 in declaration order, for example GameStatus_AccountUnLogin is 0,
/// GameStatus_GateConnecting is 3 and GameStatus_ReconnectFailed is 14; any insertion shifts every
/// later value.
/// </summary>
public enum GameStatus
{
    GameStatus_AccountUnLogin,
    GameStatus_AccountLogining,
    GameStatus_AccountLogined,
    GameStatus_GateConnecting,
    GameStatus_GateConnected,
    GameStatus_ConnectorConnecting,
    GameStatus_ConnectorConnected,
    GameStatus_ConnectFailed,
    GameStatus_NetworkException,
    GameStatus_Discount,
    GameStatus_TimeOut,
    GameStatus_Kicked,
    GameStatus_Reconnecting,
    GameStatus_Reconnected,
    GameStatus_ReconnectFailed,
}

/// <summary>
/// Only the first member is explicit (1), and every later member adds one to the previous value, so
/// UISELECTGAMES is 2 and SINGLEMISSION is 3. Inserting or removing a member renumbers everything
/// after it. default(EN_UI_TYPE) is 0, which has no name here.
/// </summary>
public enum EN_UI_TYPE
{
    ONLINEDOUBLEAWARD = 1,
    UISELECTGAMES,
    SINGLEMISSION,
    NEWANNOUNCEMENT,
    MAINVIEWV1ZENRATIX,
    PAGE_1027_TIP2,
    UININETWINVITED,
    UIRECRUITMENTSTORE,
    PANELHEBAOSLE,
    FIXSCREENCD,
    EXCHANGERECORDVIEW,
    NBACHIEVECOME,
    XING,
    UIBIGMESSAGEBOX,
    FORGEVIEW,
    STAR,
    NEWACHIEVETIP,
    UIRESTOREUIDPANEL,
    UIAGREEMENTMSGPOP,
    UIPEARLLUCKDRAWAGAIN,
    UIINVITEROOMCREATE,
    RANKINGLIST,
    UIINPUTROOMNO,
    UINUCLEARRACEAWARD,
    PAGE_1021,
    ACTIVEITEM,
    UIFIFHUACOME,
    RECONNECTINGTIP,
    UININETWINFO,
    SCREENTSHARE,
    DAILYSIGNTASK,
    UIPOPGAMESELECT,
    POPGOALS,
    POPITEMICON,
    POPCHALLENGESUCCEED,
    UIITEMPOP,
    UIEMAILTEXTVIEW,
    UIITEMICON,
    UISHOWPLAYERPOSITION,
    PAOMADENG,
    TWOBUTTONPOPVIEW,
    UILEVELAWARD,
    UIPAOUPDATESUCC,
    GLORYANIM_VIP012,
    UIAUTHENTICATION,
    UIFISHINGWIKI,
    UISPECIALFISHDES3,
    FISHITEM,
    UISPECIALFISHDES,
    UISPECIALFISHDES2,
    UISKILLPOP,
    UILOGIN,
    UIPEARLINCREASECHIPSNOSTAKE,
    UIPUZZLE,
    UININETWPOP,
    SBDACHIEVECOME,
    EQUIPMENTITEM,
    UIFISHKINGROOMINFO,
    GETITEMANIFOR1026,
    UISKILLRANGE,
    UIGUILDSETTING,
    GLORYANIM_VIP9,
    UINOVICEAWARD,
    SHARE_BUTTON,
    SKYFAILBOON,
    UIPEARLLUCKDRAW,
    UININETOWERRANK,
    UIACTIVE1026AWARD,
    ACHIEVEVIEW,
    SINGLEACHIEVE,
    TIMELIMIT,
    NEWACHIEVEANIMATION,
    UIACTIVEPOPVIEW,
    UIWAITING,
    UIDRAGONNESTLIST,
    PAGE_1027_TIP1,
    UIPOPBACKGROUND,
    UIEXCHANGESTONE,
    PAGE_1026,
    ROOKIEPACKAGE,
    RANKING,
    GETITEMANI,
    BOXPREVIEWITEM,
    UILUCKDRAWBEFORE,
    UISCANDBTN,
    UIINVITEROOMRULE,
    PAGE_1019,
    UIGUIDEPOP,
    UIGUIDEARROW,
    REGULARROOMLIST,
    UIMAINTAINTIME,
    UIMONTHCARD,
    ICON_FUDAI,
    ICON_05,
    ICON_04,
    UIWITHDRAWDESC,
    UIVOUCHERPOP,
    SYNCHRONINGFISHS,
    UIMAJOR,
    SINGLEMAIL,
    UIFISHSPEAK,
    UIACTIVERANK,
    UIPOPFULLBOMBCOMMING,
    ITEM_1_FULLSCREENBOMB,
    SMALLFISHPATH,
    UIPOPFISHKINGKILLED,
    UIRAGEPAOTAISELECT,
    UIFISHPOKERACTION,
    NUCLEARFUDAI,
    HALLBUTTONS,
    MAILENTER,
    UIMAINHALLTAB,
    GLORYANIM_VIP011,
    VIPCOMEPOP,
    MATCHITEM,
    RESTARTGAME,
    IMGWORD,
    PATH,
    UIGUILDPROMOTION,
    POPCHALLENGEFAILED,
    POPGAMELINE,
    UIUSERAGREEMENT,
    GETPHONEBILL,
    NUCLEARSELECTROOM,
    RECHARGEVIEW,
    UIPOPDRAGONSYN,
    PAGE_1022,
    UIGUIDEONLYARROW,
    UIAUTOGMMESSAGE,
    FIVEYUANBILL,
    UILOGINANDREGISTERPHONE,
    NUCLEARWARROOM,
    UIRAFFLETICKET,
    UIRULEDESCRIBE,
    UINUCLEARWARRULE,
    UIDRAGONRULE,
    GLORYANIM_VIP5_7,
    UIROOMUNLOCKPOP,
    ITEMEFFECT,
    ICON_07,
    UINUCLEARBATTERYUPDATE,
    UINUCLEARRACESETTLE,
    UINOTICEUPDATA,
    UIDRAGONNESTOVER,
    UITITLE09,
    UIFIFTEENCOST,
    UIGUILDHALL,
    UIREDPACKETFORNEWBEE,
    REDPACKET,
    UINUCLEARCOMPOSE,
    ITEM_4_DOUBLEEXP,
    UIMARY,
    UITOMORROWGIFTACTION, //每日首冲
    UIGUILDENTRY,
    UIINTERACTIVEANIMATION,
    UIWORLDCHAT,
    NEWPLAYACCRECHARGE,
    UIPEARLINCREASECHIPS,
    INVITEFRIENDS,//邀请好友
    BOXITEM,//守护水晶
    PAGE_1031,
    ICON_06,
    LILIANCHANGMAXGOLD,
    PAGE_1030,
    UIPEARLLUCKDRAWAGAINNOSTAKE,
    REALTIMEMISSION,
    UITITLE08,
    UILIMITEDENERGY,
    POPRANKITEM,  //大奖赛小界面
    UIRECHARGEGUIDE, //充值引导界面
    RECEIVEAWARDPOP,  // 收会费
    POPPASEVIEW,
    BOSSSELECTROOM,//boss房间分配界面
    UIDRAGONNESTCREATE,
    GETJDKA,//锦鲤卡
    UIGREATRANK, // 大奖赛新界面
    TF_ITEM_AWARDITEM, //天赋
    UINUCLEARRACEENTRY,
    UIPOPGAMEBONUESTIME, //游戏红利期
    LOADINGWAIT,
    UIPOWERNUM,//无极
    UIRAGEGUID,// 捕鱼达人
    PAGE_1027_TIP3,  // 皮肤tips
    LUCKYPACKET, // 红包雨

    PACKET,  // 红包雨红包
    PAGE_1035, // 运营活动1035  转赠红包
    UIRAGESKILL, // 捕鱼技能升级界面

    PEARLFISHPATH,  //新鱼类海螺鱼运动路径
    UIITEMANIMATION,  // 幸运宝箱动画

    PAGE_1016,  //运营活动1016  登陆奖励
    SHARECARD,//分享达成卡牌

    ITEMSHARE,  //分享赚钱
    PANELCASHCOW,

    MATCHSTARTTIP,  //比赛开始提示
    ACHIEVEBROADCAST,
    UIPUZZLEEXCHANGE, //谜题兑换
    PAGE_1006,  //运营活动1006

    UINUCLEARENERGYCONVERT,  // 核能转化
    UIPOPFISHKINGATTACKEND,
    GLORYANIM_VIP010,
    UISINGLEPOP,//签到弹出奖励
    UISUBFISHESDES,//子弹图鉴

    PAGE_1037, // 运营活动1037
    UIACTIVEPAGE,//PAGE_1037活动
    ROLLBGCHANGESCENE,//背景变换

    JINBIDUIJI_EFFECT_01,//金币堆积
    FORGEPOP,// 锻造
    EQUIPMENTVIEW,  //装备界面

    CASHCOWROOM, //摇钱树房间
    ICON_01,//每日签到icon

    ITEMPLAYERINFO, //玩家信息界面
    UIGRANDGAMEOVER,

    SHOOTERS, //炮台
    UINEWPLAYGUIDE, //新手引导
    PAGE_1023,

    ICON_02,

    UIACTIVERULE, // 活动规则
    AWARDCARD,//奖励卡

    UIFISHKINGRANKING, // 捕鱼王排行榜
    FISHNETPOOLMNGR, //渔网池管理

    ITEM_5_LOCKFISH,//锁定鱼
    CHARGESUCESS,//充值成功界面

    UIINVITE,// 邀请界面
    UITITLE10,

    PAGE_1004,//运营活动1004

    PAGE_1027, // 运营活动1027
    UIDRAGONNESTENTRY, // 龙之巢入口
    ROOKIEPACKAGESUSPEND,

    UICHANNELINPUT,  //房间房号界面
    UIAUTHEN,

    MONEYTREERSELECTTAB,//摇钱树房间选择界面
    UIDOWNLOAD,
    SETTING,

    UISKIP,
    UIPOPPLAYBOSS,
    UIPOPCOLORCHANGE,
    UIGM,
    UIMATRIXAWARD,

    UIBROADPOP,
    UIGUILDMODIFYNAME, //公会编辑界面
    ICON_09,

    ITEM_2_ENERGYSTATE,

    UITITLE07,  // 公会红包打开界面
    UIGUILDREDPACKET, // 公会红包

    UININETOWERENTRY, // 九铁塔入口
    REGULARROOMLISTHP1,

    UIGUILDAGREELIST,  // 公会同意列表
    ICON_08,

    UIOTHERPLAYERDASHBOARD,
    INTERACTIVEITEM,
    MISSION,// 任务
    MAINVIEW,

    ITEM_1_BOMBSELECT, // 冰冻10S道具
    UIPRIVATEMESSAGE,

    UPVIPLEVELANI,
    UIUSERFEEDBACK,
    UICALLQQ,

    UITURNTABLE,
    SBDACHIEVEBROADCAST,//神秘宝藏广播

    AWARDSELECTROOM,
    UIITEMICONLIST,

    ROOMDESLIST2ITEM,
    BOSSROOM,
    BROADCASTRECORD,

    UITITLE11,
    PAGE_1029,
    MAINVIEWV3,

    //以下是专门为数组添加的节点
    GAMEUTILS,
    FISHPOOL,
    UIGUILDMISSION,
    UIBOSSROOMENDVIEW,

    ROOKIEMISSION,// 新手任务
    DRAGONNESTCOUNT,// 龙穴排行奖励
    UIDRAGONNESTRANKITEM,

    UILUCKDRAWCOUNTDOWN,
    UIPOPSCOREWIN,// 技能学会
    CASHPAOKOU,

    UINUCLEARRACERULE,
    UIPEARLINCREASEDRAW,
    UIGUILDBADGE,
    UIEMAILVIEW,

    LOADSCENE,
    UIWORSHIPRECORD,
    UIPEARLLUCKDRAWRESULT,
    UIBANKRUPTPOP,
    GMWEBVIEW,

    UICHAT,//聊天界面
    MAINVIEWV1, // 主界面 

    UIPOPSCORE,
    FISHFORMATIONCOME,//鱼阵来袭
    GOLDAWARD,

    MUSICMNGR,
    UICONNECTFIX,
    UIGUILDUPGRADE,

    UINUCLEARRACERANK,
    UIPOPGAMEMGR,
    UILOGINQPCJ,

    GRANDPRIX,//大奖赛
    PAGE_1036,

    CHAREGESELECEVIEW,
    ICON_BOMB,

    UIDRAGONNESTRANK,
    UICASHPOP,

    WATER,
    ONEBUTTONPOP,//单按钮弹窗
    FINISHMISSION,

    UISBDINSTRUCT, //神秘宝藏描述
    UILOGINANDREGISTER,

    UPGRADEBOX, //升级宝箱界面

    UIWITHDRAWPHONENUMBER, //提现绑定
    SHAREVIEW,
    GLORYANIM_VIP8,

    PAGE_1013,
    ITEM_3_FIXSCREENBOMB,

    UIDAYSUPERGIFT, //每日超值礼包
    UIANTIINDULGENCEPOP,//防沉迷弹窗
    PAYSELECTPANEL,

    WEBVIEW,
    POPCHALLENGEBUYSTEPS,
    DRAGONNESTROOM, //龙巢房间
    NUCLEARWARSELECTTAB,

    UIAWARDEXCHANGE,// 礼物兑换
    UIPRECIOUS,

    ANNOUNCEMENT,
    UIPOPPASSDRAGONNEST,
    UIPOPJOINDRAGON,// 确定报名
    UILOTTERY, // 抽奖界面

    UIHFRECHARGEINFO, // 话费专享活动界面
    UIGUIDELAYER,
    TWOBUTTONMAJORPOP,//二按钮弹窗不可点页面

    UIGUILDMEMBERS,// 公会成员信息界面
    ONLINEAWARD,// 在线奖励

    UIHUAFEIFALL,//话费不够提示

    BAOJIANI,
    UIFRIENDRECRUITMENT,

    UIDRAGONNESTBG,
    UITITLE01,

    UIMARYMOVIE,// 玛丽生日电影  
    ICON_03,

    UIPOPTIPMAIL,//邮件界面
    UIACTIONPOP,

    BENEFITVALUEPOPS,
    DONATEVIEW,

    UIINVITEROOMRANKING,
    UIRECHARGEWAITING,//充值确认界面

    UITOMORROW,//月卡tips
    UIBULLETINBOARD,

    UIVIPSHOWVIEW,//充值vip显示页面
    UINUCLEARFUDAI,//核弹成就

    TWOBUTTONPOPVIEWINPOP,//实时任务取消页面特殊处理
    UISMALLGIFT, //infiniteGift

    PAGE_1020,
    UINOTICEVERSIONBOARD,
    PLAYERMSG, //玩家聊天
    ICON,

    UIACTIVITYSHOW, // 活动显示消息弹出界面
    REGULARROOM,
    BOSSFISHPATH,

    UIPOPFISHKINGYIELD, // 渔王收益
    UIPEARLLUCKDRAWAWARD, // 神话奖励

    UIACTIVECAIJIN, // 财运亨通活动界面
    NORMALPOP,

    UISAFECENTER,//保险箱
    SETFIREPANEL,
    SUPPLYGIFTBAG,

    UININETWINVITE, //九铁塔
}

/// <summary>
/// NONE is implicitly 0 and the others are explicit, so declaration order does not matter;
/// RANKBUTTON6 (1006) sits before RANKBUTTON3 (1003) without changing either value.
/// </summary>
public enum EN_RANKLSITTYPE
{
    NONE,//无
    RANKBUTTON1 = 1001,//财富排行
    RANKBUTTON2 = 1002,//技能排行
    RANKBUTTON6 = 1006,//捕鱼王
    RANKBUTTON3 = 1003,//开炮排行
    RANKBUTTON4 = 1004,//推广排行
    FISHKING_GOLD = 1009,//捕鱼王淘金排行
    FISHKING_DIAMOND = 1010,//捕鱼王钻石排行
    FISHKING_BOMB = 1011,//捕鱼王炸弹累计排行
    FISHKING_NUCLEAR = 1012,//捕鱼王核弹累计排行
    /// <summary>
    /// The two values from 50000 upward are set well apart from the 1001 to 1012 ranking codes.
    /// </summary>
    SERVICE = 50000,//号码
    WEEKRANK = 50001,//每周排行
}

/// <summary>
/// NONE and ORIGIN share 0, so they compare equal and either name may appear when a value of 0 is
/// turned into a string.
/// </summary>
public enum EN_SKILL_STATUS
{
    NONE = 0,
    ORIGIN = 0,
    ACTIVE = 1,
    CLICK = 2,
    FIRE = 3,
    END = 4,
}

/// <summary>
/// None is -1 and the first three values are explicit. From PaoTaiPos_3 onward each value adds one,
/// so the number in each name matches its value through Paoma_32 (32) only while the order stays as
/// it is.
/// </summary>
public enum GuidePage
{
    None = -1,
    HuaFei_0 = 0,       // 充话费
    HuaFei_1 = 1,       // 话费福利
    HuaFei_2 = 2,       // 合成红包
    PaoTaiPos_3,    // 炮台位置调整
    FireGuide_4,     // 开炮引导图
    BaoJi_5,          // 暴击
    FishGuide_6,      // 捕鱼5秒
    FishPropGuide_7,      // 捕鱼10秒
    FishPropGuide_8,     // 捕鱼12秒
    FishCard_9,       // 捕鱼15秒-(获得1张卡)
    FishCard_10,      // 捕鱼15秒-(获得2张卡)
    NuclearRace_11,      //  核弹争霸-首次进入
    NuclearRace_12,      //  核弹争霸-首次充值
    NuclearRace_13,     //  核弹争霸-断电领取话费 
    Guild_14,          // 公会-1-首次进入
    Guild_15,         //  公会-2-创建公会
    Guild_16,        //   公会-3-公会列表
    Dragon_17,        //  龙穴-首次进入
    Dragon_18,        //  龙穴-进入龙穴
    Dragon_19,        //  龙穴-首次击杀
    Dragon_20,        //  龙穴-击杀后
    Dragon_21,        //  龙穴-龙穴列表
    NuclearWar_22,         //  核弹战场-初次
    NuclearWar_23,        //  核弹战场-首次进入
    NuclearWar_24,        //  核弹战场-首次获得核弹
    NuclearWar_25,        //  核弹战场-破茧者
    FriendRecu_26,        //  好友招募-邀请好友
    FriendRecu_27,         // 好友招募-领取话费
    FriendRecu_28,         // 好友招募-领取积分奖励
    FishBomb_29,         // 捕鱼界面收集2个炸弹提示2次
    FishAngry_30,         // 捕鱼界面暴走提示2次
    FishJuqing_31,         // 捕鱼界面剧情提示2区域
    Paoma_32,         // 跑马灯
    /// <summary>
    /// Explicitly 50, so it is unaffected by the implicit run above and leaves 33 to 49 unnamed.
    /// </summary>
    GetHuafei_50 = 50,         // 对局结算弹话费礼包
}

/// <summary>
/// Implicit values in declaration order: Member is 0, President is 1 and Admin is 2.
/// </summary>
public enum GuildPost
{
    Member,//会员
    President,//会长
    Admin,//管理员
}

/// <summary>
/// Both is 3, which equals HFQuan (1) OR Card (2) bitwise, although the enum is not marked as a
/// flags type.
/// </summary>
public enum ExchangeType
{
    HFQuan = 1,
    Card = 2,
    Both = 3,
}

/// <summary>
/// Implicit values: None is 0, HAS_GET is 1 and so on up to HAS_MAX at 4; None is also the default.
/// </summary>
public enum GrowBtnSatues
{
    None,//类型不匹配
    HAS_GET,
    CAN_GET,
    NOT_ATTAIN,
    HAS_MAX,
};

/// <summary>
/// NONE is 2 rather than 0, so the default value of this type is CanNotGet.
/// </summary>
public enum LotteryState
{
    CanNotGet = 0,
    CanGet = 1,
    NONE = 2,//还没有抽奖进度(没有打到奖金鱼)
}

/// <summary>
/// Each start event is even and its matching end is the next odd value: 0 and 1 for CELEBRATE, 2
/// and 3 for BROUND.
/// </summary>
public enum MAJORANIMEVENT
{
    CELEBRATE_START = 0,
    CELEBRATE_END = 1,
    BROUND_START = 2,
    BROUND_END = 3,
}

/// <summary>
/// Negative values are error codes, 0 is success, and positive values give the reason a gain did
/// not happen.
/// </summary>
public enum MissionGainResult
{
    Mission_Device_Limit = -2,
    Mission_Error = -1,
    Mission_Gain_Success = 0,
    Mission_Gain_Failed = 1,
    Mission_Gain_Repeat = 2,
    Mission_Gain_UnFinished = 3,
    Mission_Gain_Unactivated = 4,
}

/// <summary>
/// Runs from -1 to 3. The positive statuses go up as a mission moves from valid to finished to
/// gained.
/// </summary>
public enum MissionStatus
{
    FREEGOLDLIMIT = -1,//领取钱不到5才可以领
    INVALID = 0,//无效
    VALID = 1,//有效
    FINISHED = 2,//已完成
    GAINED = 3,//已领取
}

/// <summary>
/// No member has 0, so a default value of this type matches neither name.
/// </summary>
public enum MatchAwardStatus
{
    Finish = 1,//完成任务，但是未领取
    Gained = 2,//已领取
}

/// <summary>
/// Uses the same 0 to 2 values as FifteenMissionStatus, but the two are separate types, and
/// converting between them needs an explicit cast.
/// </summary>
public enum NineAwardStatus
{
    UnFinish = 0,//未完成
    Finish = 1,//完成
    Gained = 2,//已领取
}

public enum FifteenMissionStatus
{
    Unfinish = 0,//未完成
    Finished = 1,//已完成
    Gained = 2,//已领取
}

/// <summary>
/// Explicit values 1 to 6; 0 is unnamed.
/// </summary>
public enum MissionType
{
    SHARE_MISSION = 1,//分享任务
    DAILY_MISSION = 2,//每日任务
    ACHIEVE_MISSION = 3,//成就任务
    REAL_TIME_MISSION = 4,//实时任务
    TITLE_MISSION = 5,//称號任務
    ROOKIE_MISSION = 6,//新手任務
}

/// <summary>
/// Daily is explicitly 1, and Weekly takes 2 implicitly.
/// </summary>
public enum MatchAwardType
{
    Daily = 1,
    Weekly,
}

/// <summary>
/// Implicit values 0 to 2 in declaration order.
/// </summary>
public enum NinePopType
{
    Layer,
    Success,
    MoreSuccess
}

/// <summary>
/// Explicit values 1 to 3; there is no 0 member.
/// </summary>
public enum MatchChallengeStatus
{
    Free = 1,//免费挑战
    Diamond = 2,//消耗钻石挑战
    OnRacing = 3,//比赛中
}

/// <summary>
/// Explicit values 1 to 3; there is no 0 member, so a default value of this type matches no name.
/// </summary>
public enum MatchRoomStatus
{
    OPEN = 1, // 开放中
    Maintain = 2,// 维护
    Close = 3, // 关闭
}

/// <summary>
/// Implicit values 0 to 3, so active is the default.
/// </summary>
public enum FIX_TYPE
{
    active, // 活动配置文件
    config,
    texture, // 贴图
    screenshot,// 截图
}

/// <summary>
/// Explicit values 1 and 2; 0 is unnamed.
/// </summary>
public enum JingliFeeType
{
    AliPay = 1,
    WeChat = 2,
}

/// <summary>
/// Implicit values 0 to 2. It is a different type from EquipmentStates below, whose name differs
/// only by the final letter and whose values run from 1 to 4.
/// </summary>
public enum EquipmentState
{
    NotHave, //未拥有
    AlreadyHava,//已拥有
    Equipped,  //已装备
}

public enum EquipmentStates
{
    NOT_LEVELUPANDFORGE = 1,//没有可强化，可锻造
    CAN_EQUIPMENTLEVELUP = 2,//可强化
    CAN_SKILLLEVELUP = 3,//可升级技能
    BOTH_CAN = 4,//都可
};

/// <summary>
/// 炮台技能类型，炮台技能类型特殊：为炮台ID*1000 例 103001：103代表101炮台的ID
/// </summary>
public enum EN_RAGESKILL_TYPE
{
    /// <summary>
    /// Each value is a turret id multiplied by 1000; for example 201000 divided by 1000 gives 201.
    /// </summary>
    KUANG_NU_FEI_DAN = 201000, //狂怒飞弹

    XI_SU_LIE_YAN = 202000, //吸素烈焰


    DIAN_GUANG_TU_XI = 203000,     //电光突袭
    BING_DAN_TU_XI = 204000, //冰弹突袭


    LIN_HUN_SUO_LIAN = 205000, // 灵魂锁链

    SHUANG_BEI_JIN_XI = 206000,   //双倍金袭
    /// <summary>
    /// Declared last but explicitly 0, so default(EN_RAGESKILL_TYPE) is NONE.
    /// </summary>
    NONE = 0,              //空
};

/// <summary>
/// NONE is implicitly 0 and each member after it adds one: COIN_JIANGLI is 1 and VFX_REWARDTIME is
/// 2. Numbers inside names do not match values; BULLET1 is not 1. Inserting a member renumbers all
/// later prefabs.
/// </summary>
public enum EN_PREFAB_TYPE
{
    NONE,  //空
    COIN_JIANGLI,
    VFX_REWARDTIME,
    BULLET54,
    VFX_KUANGNUFEIDAN,
    VFX_SHOOT,
    BULLDEADTHUNDER,
    COINGOLD,
    VFX_SHOUJI,
    MRY_PARTFLY,
    MARYGAME,
    ELECTRIC,
    STARPOP_1,
    LILIANCHANG_SUODINGLABEL,
    BULLETENERGY,
    STARPOP_4,
    CASH_YUWANG_01,
    LILIANCHANG_PROPSFULLSCREENBOMB,
    SCORE,
    VFX_BUTTONDOWN,
    BULLETCANGYINGZHIMOU,
    ROUNDONPLAYER2,
    BULLETHANBINMAICHONG,
    PAOTAI_17,
    BULLET11,
    HUANZHUO,
    LILIANCHANG_PROPSHEDAN,
    BULLET9,
    UIMATRIXAWARD,
    NETPARTICLE_HANBINMAICHONG,
    BULLET50,
    PAOTAI_10,
    ROUNDFIRE,
    CASH_YUWANGCJ_01,
    BOSSDEADEXPLOSION,
    BULLETZIJINHUANGYIN,
    ROUNDONPLAYER,
    BULLSKILLGROUNDFIRE,
    NET_BAIYIJINFENG,
    CASHCOINPILLAR,
    CASH_YUWANG_02,
    BULLET60,
    COIN5GOLD,
    PAOTAI_18,
    COINSILVER,
    CASHSCORE,
    ROUNDONPLAYERCASH,
    VFX_X2,
    LILIANCHANG_EXPLOSION,
    NETPARTICLE_ZIJINGHUANYIN,
    STARPOP_3,
    BULLPARTEFFECTFLY,
    MEIRENYU_AIXIN,
    BULLET7,
    PAOTAI_12,
    BULLET1,
    YUEKASAOGUANG_001,
    BULLET2,
    NET_MOLONGLIEYAN,
    MEIRENYU_EFFECT,
    BULLET58,
    CLICKBUBBLE,
    BULLETMOLONGLIEYAN,
    BULLET3,
    VFX_DIANGUANG,
    VFX_JJBY_MISS,
    DRAGONBOMB,
    NETPARTICLE_12,
    VFX_JJBY_LINE_4,
    PAOTAI_9,
    NETPARTICLE_LIEYANFENGBAO,
    ROUNDONPLAYER5,
    VFX_GETOBJECT,
    VFX_GUANGBAO,
    BULLET61,
    ROUNDONPLAYER4,
    STARPOP_2,
    VFX_JJBY_BAOZHA_3,
    NETPARTICLE_10,
    VFX_YANHUA_WIN,
    ICE,
    SNOW,
    TULONGDAO_EFFECT_01,
    LILIANCHANG_PROPSFULLSCREENBOMB_3,
    BULLET51,
    BULLETJULONGZHINU,
    BULLET6,
    BOSSFISH_DIE_S,
    SHADOW,
    LINERAGESKILL,
    VFX_BUTTONDOWN_ZHADAN,
    BULLETBAIYIJINFENG,
    PAOTAI_1,
    PAOTAI_15,
    BULLETLIEYANFENGBAO,
    CASH_YUWANGCJ_02,
    VFX_JJBY_LINE_3,
    BULLET4,
    BULLETSHUANGZHIAISHANG,
    BOSSFISH_DIE_B,
    VFX_QIANGHUASHI_FANKUI,
    VFX_JINBI,
    ROUNDONPLAYER3,
    LILIANCHANG_SUODINGONLINEEND_NORMAL,
    PARTICLE_ELECTRIC,
    BULLETLEITINGTUJI,
    VFX_NUCLEARGUN,
    NETPARTICLE_14,
    VFX_JISULIEYAN,
    LILIANCHANG_SUODINGONLINEEND_ENERGY,
    BULLET59,
    XUANZHUO,
    CHANGEPAOTAI,
    BULLETJIANONGHUOPAO,
    LLC_LOCALBOMB,
    MRY_SKILL_ONPLAYER,
    VFX_TUOWEI,
    NETPARTICLE_ENERGY,
    BULLET52,
    TOUYUN,
    LILIANCHANG_SUODINGONPLAYER,
    VFX_AREABOOM,
    POPJIANGLI,
    VFX_SHUANGBEI,
    NETPARTICLE_11,
    VFX_JJBY_HAIZAO,
    PAOTAIAPPEAR,
    LILIANCHANG_PROPSFULLSCREENBOMB_2,
    VFX_LINE,
    VFX_JJBY_ZIMU2,
    UILABEL,
    BULLET57,
    VFX_STAR_03,
    DESTROYARMOR,
    EFFECTMNGR,
    VFX_BOMB,
    BULLETYUJIATUPAO,
    VFX_JJBY_ZIMU3,
    BULLET10,
    LINE,
    LILIANCHANG_FIXSCREENLABEL,
    EFFECTLUCKPEARL,
    VFX_HUOYAN,
    VFX_LINGHUN,
    VFX_BINGDONG,
    NETPARTICLE_LEITINGTUJI,
    NET_ZIJINGHUANYIN,
    LOCKLINE,
    LILIANCHANG_PROPSFULLSCREENBOMB_1,
    BULLET5,
    COINEFFECT,
    BULLET62,
    VFX_JJBY_BAOZHA_4,
    BULLET56,
    BULLET53,
    VFX_BINGDAN,
    BULLET55,
    BULLET8,
    VFX_CHUDIAN,
    LILIANCHANG_SUODINGONFISH,
    VFX_BUTTONDAIJI,
    VFX_BUTTONDOWN_DAOJU,
    MAJORGAME,
    PAOTAI_2,
    PAOTAI_5,
    PAOTAI_3,
    PAOTAI_6,
    PAOTAI_11,
    PAOTAI_4,
    PAOTAI_7,
    PAOTAI_8,
    PAOTAI_13,
    PAOTAI_14,
    TONGLEIZHADAN_EFFECT_01,  //同类炸弹特效
    CASHCOIN_GOLD,
    CASHCOIN_SILVER,
}

/// <summary>
/// 通用结果码
/// </summary>
public enum EN_USEMULTIPROPS_RESULT
{
    /// <summary>
    /// Every failure code is negative and SUCCESS alone is 0, so among the named results a value
    /// below zero means the operation failed.
    /// </summary>
    PRAMETERERROR = -200,	//参数错误
    ROOMNOTEXIT = -100,		//房间不存在
    DONTALLOWOPERATION = -50,	//不允许操作  当前位置不允许使用道具
    TABLENOTEXIST = -40,	//座位上没人
    PLAYERNOTEXIST = -30,	//Player为nil
    SERVERNOTEXIST = -20,	//跨服务端调用 服务端不存在
    PROPSNOTENOUGH = -10,	//道具不足    
    SUCCESS = 0, //成功
}
