/*
 * Holds the game-wide configuration: compile-time constants, mutable static settings, and
 * properties computed on read. Some properties read DefineConfig through DefineReader once and
 * cache the result, while others ask SDKManager on every read. ReadDefineConfigAndSetting copies
 * config values into the statics and applies Unity runtime settings; because it also triggers
 * VERSION_TYPE, it needs DefineConfig and SDKManager to be ready. TimeDebug is a small timer that
 * logs the seconds elapsed between calls when OpenTimeDebug is on.
 */
using FrameWork;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace FrameWork
{
    public class TimeDebug
    {
        public static float openTime;
        /// <summary>
        /// str receives the elapsed time as {0}. For example, with openTime 2.0 and Time.time 3.5
        /// it receives 1.5. The timer is then restarted. When logging is disabled, openTime is not
        /// advanced, so the first enabled call measures from the last enabled one.
        /// </summary>
        public static void Log(string str)
        {
            if (!Define.OpenTimeDebug)
            {
                return;
            }
            NGUIDebug.ForceLog(string.Format(str, Time.time - openTime));
            openTime = Time.time;
        }
    }
    public class Define
    {
        /// <summary>
        /// 这个开关默认是关  如果测试阿里云防水墙，就把这个值设为true
        /// </summary>
        public static bool ReadLocalCDN = false;
        public const bool moniqunbao = true;
        public const int BULLET_MAX = 12;
        public const int TRAIL_MAX = 2;
        public const int MAX_RECONNECT_TIME = 2;
        public const int RECONNECT_TIME = 60;
        public const int UISTARTDEPTH = 30;
        public const int PLAYERNUM_PERROOM = 4;
        public const float SHAWDONDISTANCE = 0.8f;
        public const int GoldHeadIcon = 21;
        public const string FISHTAG = "fish";
        /// <summary>
        /// 修改个人信息的返回
        /// </summary>
        public const string ChangeInfoTip = "ChangeInfoTip";
        /// <summary>
        /// 掉线重登入标记
        /// </summary>
        public const string EnterRoomResult = "EnterRoomResult";
        /// <summary>
        /// 提交bug后的返回
        /// </summary>
        public const string CommitBugTip = "CommitBugTip";
        /// <summary>
        /// Always true.
        /// </summary>
        public static bool IsMovePlateform { get { return true; } }
        public static int HpName = 0;
        public static float SCREEN_WIDTH = 1280;
        public static float SCREEN_HEIGHT = 720;
        public const string CDN_NOTICE_URL_POS = "/ConfigurationFiles/notice/notice.txt";
        public const string CDN_PMD_URL_POS = "/ConfigurationFiles/message/message.txt";
        public const string CDN_VERSION_URL_POS = "/ConfigurationFiles/version/version.txt";
        public static float UIRootScale = 0;//画布比例设置
        public const int BASE_ATTACK_SPEED = 550;
        public const string SENSITVE = "SensitiveWord";
        public const string CHANNELCONFIG = "channelConfig";
        public const string ENFILE = "TYDBYEN";
        public const string USERAGREEMENT = "UserAgreement";
        public const string USER_PPIVACY = "UserPrivacy";
        public const string CHILD_PIVACY = "ChildPrivacy";
        private static string _HOTFIX_WEB;
        /// <summary>
        /// Re-evaluated on every read from the SDK channel, and true only for channel 1.
        /// </summary>
        public static bool CloseHotFix
        {
            get
            {
                return MonoSingleton<SDKManager>.Instance().ChannelID == 1;
            }
        }
        /// <summary>
        /// Test builds always get a fixed address, whatever was set. The setter only takes effect
        /// when IsTest is false.
        /// </summary>
        public static string HOTFIX_WEB
        {
            get
            {
                if (MonoSingleton<SDKManager>.Instance().IsTest)
                {
                    return string.Format("http://192.168.12.211:10080/source");
                }
                return _HOTFIX_WEB;
            }
            set
            {
                _HOTFIX_WEB = value;
            }
        }
        public static string CDN_URL;
        /// <summary>
        /// Priority order: a non-empty CDN_URL, which ReadDefineConfigAndSetting loads from config,
        /// then channel 1, channel 2, QA, and finally the default. Every result is a prefix that
        /// callers extend.
        /// </summary>
        public static string CDN_URL_PRE
        {
            get
            {
                if (!string.IsNullOrEmpty(CDN_URL))
                {
                    return CDN_URL;
                }
                if (MonoSingleton<SDKManager>.Instance().ChannelID == 1)
                {
                    return string.Format("http://192.168.1.102:10080/source/update/cdn/FishProjectResources_");
                }
                if (MonoSingleton<SDKManager>.Instance().ChannelID == 2)
                {
                    return string.Format("http://192.168.12.210:10080/source/update/cdn/FishProjectResources_");
                }
                if (MonoSingleton<SDKManager>.Instance().IsQA)
                {
                    return string.Format("http://qa-hotfix.example:8003/game/qatyd/FishProjectResources_");
                }
                return "http://cdn.example/game/FishProjectResources_";
            }
        }
        /// <summary>
        /// Decided once per run. SystemInfo.systemMemorySize is in megabytes, so less than 1024 MB
        /// counts as a low-end device.
        /// </summary>
        public static bool IS_LOW_MECHINE
        {
            get
            {
                if (!_IS_LOW_MECHINE.HasValue)
                {
                    _IS_LOW_MECHINE = SystemInfo.systemMemorySize < 1024;
                }
                return _IS_LOW_MECHINE.Value;
            }
        }
        private static bool? _IS_LOW_MECHINE;
        /// <summary>
        /// Strips spaces, so "1.2 beta" becomes "1.2beta".
        /// </summary>
        public static string VERSIONURL
        {
            get
            {
                return VERSION.Replace(" ", string.Empty);
            }
        }

        private static string _VERSION;
        /// <summary>
        /// The value is loaded from the config section "Define" with key "Version" while it is
        /// empty. Setting null or an empty string makes the next read reload it.
        /// </summary>
        public static string VERSION
        {
            get
            {
                if (string.IsNullOrEmpty(_VERSION))
                {
                    _VERSION = Singleton<DefineReader>.Instance()["Define", "Version"].ToString();
                }
                return _VERSION;
            }
            set
            {
                _VERSION = value;
            }
        }
        private static VersionType _VERSION_TYPE = VersionType.None;
        /// <summary>
        /// Uses the SDK_VERSION_TYPE metadata, with the config VersionType value as the fallback,
        /// parsed case-insensitively. An unmatched name makes Enum.Parse throw. The result is
        /// cached unless it parses to None, in which case it is recomputed on each read.
        /// </summary>
        public static VersionType VERSION_TYPE
        {
            get
            {
                if (_VERSION_TYPE == VersionType.None)
                {
                    //玩吧分SDKType
                    _VERSION_TYPE = (VersionType)Enum.Parse(
                        typeof(VersionType),
                        MonoSingleton<SDKManager>.Instance().GetMetaData("SDK_VERSION_TYPE", Singleton<DefineReader>.Instance()["Define",
                            "VersionType"].ToString()),
                        true
                    );
                }
                return _VERSION_TYPE;
            }
        }
        public static string DOWNLOAD_URL;
        public static string REPORT_URL;
        public static string WEB_SERVER_URL;
        /// <summary>
        /// Only prepends the scheme, so WEB_SERVER_URL is expected to be a bare host and path.
        /// </summary>
        public static string LOGIN_URL
        {
            get
            {
                return "http://" + WEB_SERVER_URL;
            }
        }
        public static string RECHARGEREGISTER_WEB;
        public static string CODE;
        public static string NewGoldIcon = "newJinBi";
        public static string NewDiamonIcon = "newZuanShi";
        /// <summary>
        /// Reloads the SkinConfig resource on every call, with no caching. It returns 0 when the
        /// resource is missing; otherwise it returns whatever Utils.TryParseInt makes of its text.
        /// </summary>
        public static int GetSkinType()
        {
            string filePath = "SkinConfig";
            TextAsset text = Resources.Load<TextAsset>(filePath);
            if (text == null)
            {
                Debug.LogError(string.Format("{0}不存在", filePath));
                return 0;
            }
            return Utils.TryParseInt(text.text);
        }



        private static bool? _NGUIDEBUG = null;
        /// <summary>
        /// The base flag is cached from VERSION_TYPE unless assigned. The SetMgr debug toggle is
        /// ORed in on every read, so assigning false does not turn the value off while the toggle
        /// is on.
        /// </summary>
        public static bool NGUIDEBUG
        {
            get
            {
                if (!_NGUIDEBUG.HasValue)
                {
                    _NGUIDEBUG = (VERSION_TYPE == VersionType.Debug);
                }
                return _NGUIDEBUG.Value || Singleton<SetMgr>.Instance().Get(Toggle.debug);
            }
            set
            {
                _NGUIDEBUG = value;
            }
        }
        /// <summary>
        /// Unity and Debuger logging are enabled only for Debug version types. The first reader
        /// access here parses DefineConfig. Convert.ToBoolean accepts "true" or "false" in any case
        /// and throws FormatException on other text. NeverSleep keeps the screen from dimming.
        /// </summary>
        public static void ReadDefineConfigAndSetting()
        {
            Debug.unityLogger.logEnabled = Debuger.EnableLog = VERSION_TYPE == VersionType.Debug;

            DefineReader reader = Singleton<DefineReader>.Instance();
            LAUGUAGEFILE = reader["Define", "Language"].ToString();
            OpenTimeDebug = Convert.ToBoolean(reader["Define", "OpenTimeDebug"]);
            ReadLocalCDN = Convert.ToBoolean(reader["CheckDefine", "get"]);
            CDN_URL = reader["Define", "CDN"].ToString();
            CODE = reader["Define", "Code"].ToString();
            Application.runInBackground = Convert.ToBoolean(reader["Define", "RunInBackGround"]);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        /// <summary>
        /// Every read stores ETC2_RGBA8 into TextureFormart, so the ARGB32 initializer is only
        /// visible before the first read.
        /// </summary>
        public static TextureFormat GetTextureFormat
        {
            get
            {
                TextureFormart = TextureFormat.ETC2_RGBA8;
                return TextureFormart;
            }
        }
        //房间列表中显示的房间
        public static List<int> RoomListView = new List<int>() { 1001, 1010, 1020, 1030, 1040, 1070 };
        //快速开局显示的房间
        public static List<int> QuickEnterRoomList = new List<int>() { 1001, 1010, 1020, 1030, 1040, 1070, 1060, 1050 };
        /// <summary>
        /// Gates TimeDebug.Log, and ReadDefineConfigAndSetting overwrites it from config.
        /// </summary>
        public static bool OpenTimeDebug = false;
        //健壮测试    是否是正式服，music等
        public static bool IsTest = true;


        /// <summary>话费券兑换彩金券比率 必须的100的倍数 兑换时要先除以十</summary>
        public static int HuaFeiQuanToLotteryTicketRate = 100;

        public static string PublishInfo = string.Empty;

        /// <summary>开火值 每帧多少</summary>
        public static float SHOOTRATE = 0.2f;
        /// <summary>兑换券兑换捕鱼代金券的比率 接口返回可能为0.1</summary>
        public static float VOUCHEREXCHRATE = 0.1f;


        /// <summary>子弹碰撞速度 每帧走的距离  子弹射速公式： 一像素 = 1M = 100厘米 + 服务器给的速度</summary>
        public static float BULLETSPEED = 9.5f;


        /// <summary>范围伤害 检测碰撞长度</summary>;
        public static float FISHNET_REDIUS = 0.8f;

        /// <summary>虚拟世界的宽度</summary>
        public static float WORLD_WIDTH = 6.40f;
        /// <summary>虚拟世界的高度</summary>
        public static float WORLD_HEIGHT = 3.60f;

        #region 颜色
        /// <summary>
        /// Gray is given directly in 0 to 1 floats. The Color32 values below use 0 to 255 bytes and
        /// are converted to Color on assignment.
        /// </summary>
        public static UnityEngine.Color Gray = new Color(0.1f, 0.2f, 0.3f, 1.0f);
        /// <summary>金色</summary>
        public static UnityEngine.Color Au = new Color32(242, 192, 86, 255);
        /// <summary>银色</summary>
        public static UnityEngine.Color Ag = new Color32(233, 233, 216, 255);
        /// <summary>铜色</summary>
        public static UnityEngine.Color Cu = new Color32(186, 110, 64, 255);
        /// <summary>棕色</summary>
        public static UnityEngine.Color Brown = new Color32(171, 87, 0, 255);
        /// <summary>绿色</summary>
        public static UnityEngine.Color Green = new Color32(42, 92, 1, 255);
        /// <summary>蓝色</summary>
        public static UnityEngine.Color Blue = new Color32(9, 41, 154, 255);
        /// <summary>深灰</summary>
        public static UnityEngine.Color Dark = new Color32(50, 50, 50, 255);

        /// <summary>
        /// NGUIMath.HexToColor reads a packed 0xRRGGBBAA value.
        /// </summary>
        public static UnityEngine.Color BtnBrown = NGUIMath.HexToColor(0xA54C0BFF);
        public static UnityEngine.Color BtnBlue = NGUIMath.HexToColor(0x005393FF);
        public static UnityEngine.Color BtnGreen = NGUIMath.HexToColor(0x076243FF);
        #endregion
        /// <summary>
        /// 纹理格式
        /// </summary>
        public static TextureFormat TextureFormart = TextureFormat.ARGB32;
        /// <summary>
        /// 语言包
        /// </summary>
        public static string LAUGUAGEFILE = "Language_zh";

        /// <summary>
        /// 白名单语言
        /// </summary>
        public static string WHTIEFILE = "hfwhitelist_zh";
        /// <summary>
        /// 兑换页web
        /// </summary>
        public static string EXCHANGE_WEB = "https://prizecenter.example/";
        /// <summary>
        ///聊天页面web
        /// </summary>
        public static string CHAT_WEB = "https://prizecenter.example/";
        /// <summary>定位服id, 1：正式服，2：韩国服，3：菲律宾，4，测试服</summary>
        public static int SEVERID = 1;
        /// <summary> viporder扩展字段</summary>
        public static string EXTENDINFO = string.Empty;


        public static string VIPWEB_PAY = "https://paysdk.example/webpay/webPayPageTmp";
    }
    class GameParameter
    {
        public const int TIME_DEVITAION = 28800000;
        /// <summary>
        /// Starts at -1.
        /// </summary>
        public static int G_RegeisterId = -1;
        public static int G_nAllFishNum = 57;
    }
}
