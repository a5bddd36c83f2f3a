/*
 * Holds the game's shared codes: enums for rooms, fish, items, charging, login and network
 * results, plus const string and int tables for scene names, pool names, room limits and item ids.
 * Nothing here runs logic. Each member's exact number or string is what gets compared or cast, so
 * renumbering changes meaning rather than just a name. Several types give one value two names, and
 * some numbers recur across different types.
 */
namespace FrameWork {

	using SimpleJson;

	/// <summary>
	/// Gold, Diamod and VIP carry the same numbers (1 to 3) as in CHARGE_TYPE, so a cast between
	/// the two keeps those meanings. CHARGE_TYPE values 4 to 7 have no BuyType name. Illegal is 0,
	/// the value of an unset field.
	/// </summary>
	public enum BuyType {
		Illegal = 0,
		Gold = 1,
		Diamod = 2,
		VIP = 3,
	}

	public enum CHARGEBTN_TYPE {
		None = 0,
		QuickCharge = 1,
		DoubleCharge = 2,
		OnlyBattery = 3,
		Crit = 4,
		Default = 5,
	}

	public enum CHARGE_TYPE {
		None = 0,
		Gold = 1,
		Diamod = 2,
		Vip = 3,
		Exchange = 4,
		Shop = 5,
		Equipment = 6,
		EntityConversion = 7,
	}

	/// <summary>
	/// Values 0 to 5 run without gaps, then ChangeBG_NuclearWar jumps to 20, so a loop up to POP
	/// never reaches it.
	/// </summary>
	public enum EN_SCENE_TYPE {
		LOADING = 0,
		LOGIN = 1,
		HALL = 2,
		FISHING = 3,
		MAJOR = 4,
		POP = 5,
		ChangeBG_NuclearWar = 20,
	}

	/// <summary>
	/// SUCCESS is 0 and every failure is negative, so a sign test separates them. UN_KOWN sits at
	/// -100, apart from the run -1 to -17. Same-named codes in REGISTER_RES carry other numbers
	/// (LEVEL_LIMIT is -3 here and -1 there), so a raw int must be read with the right enum.
	/// </summary>
	public enum EnterRoomResult {
		SUCCESS = 0,
		FULL_OF_PEOPLE = -1,
		GOLD_LIMIT = -2,
		LEVEL_LIMIT = -3,
		VIP_LEVEL_LIMIT = -4,
		DIAMOND_LIMIT = -5,
		TOKEN_LIMIT = -6,
		NOT_OPEN = -7,
		CLOSING = -8,
		HAS_DONE = -9,
		NOT_REGIST = -10,
		OUT_OF_CHALLENGE = -11,
		CHALLENGE_AGAIN = -12,
		GOLD_DOWN_LIMIT = -13,
		STATUS_LIMIT = -14,
		FATIGUE_LIMIT = -15,
		MASTER_SCORE_LIMIT = -16,
		LEVEL_UPPER_LIMIT = -17,
		UN_KOWN = -100,
	}

	/// <summary>
	/// Values run 0 to 13 without gaps, and ToString returns the member names exactly as declared.
	/// </summary>
	public enum EventsCausation {
		每日分享 = 0,
		BOSS房消息 = 1,
		大奖赛消息 = 2,
		历练场消息 = 3,
		玩家VIP等级 = 4,
		玩家注册消息 = 5,
		每日签到奖励 = 6,
		在线时常奖励 = 7,
		游戏相关按钮点击消息 = 8,
		定点红包消息 = 9,
		连连消进入 = 10,
		连连消强退 = 11,
		设置开关消息 = 12,
		更换炮台消息 = 13,
	}

	public enum FISH_COMING {
		bossFish = 0,
		fishFormation = 1,
	}

	/// <summary>
	/// Formation_Max is 16, one past the last formation (15). Because 0 to 15 has no gaps, it also
	/// equals the number of formations.
	/// </summary>
	public enum FISH_FORMATION {
		Formation_Normal = 0,
		Formation_Gun = 1,
		Formation_Sharks = 2,
		Formation_SixCircles = 3,
		Formation_Pool = 4,
		Formation_Ray1 = 5,
		Formation_RedCarpet = 6,
		Formation_TwoCircles = 7,
		Formation_BigFishes = 8,
		Formation_Noname1 = 9,
		Formation_NineCircle = 10,
		Formation_Roatete = 11,
		Formation_YaoQianShuL = 12,
		Formation_YaoQuanShuR = 13,
		Formation_YQS_RedCarpet = 14,
		Formation_YQS_BigFishes = 15,
		Formation_Max = 16,
	}

	/// <summary>
	/// Several names are aliases: Fish_TYPE_NONE, Common and Fish_Formation are all 0, Fish_Dolphin
	/// and fish_dolphin are both 61, and FishMax and Fish_Type_MAX are both 123. Two aliases cannot
	/// both be case labels in one switch, and ToString of a shared value may return either name.
	/// The values 59, 60 and 74 have no member.
	/// </summary>
	public enum FishType {
		Fish_TYPE_NONE = 0,
		Common = 0,
		Fish_Formation = 0,
		Fish_Shrimp = 1,
		Fish_Grass = 2,
		Fish_Zebra = 3,
		Fish_BigEars = 4,
		Fish_YellowSpot = 5,
		Fish_Ugly = 6,
		Fish_Hedgehog = 7,
		Fish_BlueAlgae = 8,
		Fish_Lamp = 9,
		Fish_Turtle = 10,
		Fish_Trailer = 11,
		Fish_Butterfly = 12,
		Fish_Beauty = 13,
		Fish_Arrow = 14,
		Fish_Bat = 15,
		Fish_HeadSilverShark = 16,
		Fish_HeadGoldenShark = 17,
		Fish_GoldShark = 18,
		Boss = 19,
		BossPart = 20,
		BlueBird_Fish = 21,
		Angry_Fish = 22,
		Sea_Wolf = 23,
		Sea_Dragon = 24,
		similarBomb_Shrimp = 25,
		similarBomb_Grass = 26,
		similarBomb_Zebra = 27,
		similarBomb_BigEars = 28,
		similarBomb_YellowSpot = 29,
		similarBomb_Ugly = 30,
		similarBomb_Hedgehog = 31,
		similarBomb_BlueAlgae = 32,
		similarBomb_Lamp = 33,
		similarBomb_Turtle = 34,
		combination_BigEars = 35,
		combination_YellowSpot = 36,
		combination_Ugly = 37,
		combination_Hedgehog = 38,
		combination_BlueAlgae = 39,
		combination_Turtle = 40,
		coralReef_Turtle = 41,
		coralReef_Trailer = 42,
		coralReef_Butterfly = 43,
		coralReef_Beauty = 44,
		coralReef_Arrow = 45,
		coralReef_Bat = 46,
		coralReef_SilverShark = 47,
		coralReef_GoldenShark = 48,
		local_Bomb = 49,
		fixScreen_Bomb = 50,
		fullScreen_Bomb = 51,
		oneY_Bill = 52,
		fiveY_Bill = 53,
		tenY_Bill = 54,
		twentyY_Bill = 55,
		fiftyY_Bill = 56,
		oneHundredY_Bill = 57,
		fish_swordfish = 58,
		Fish_Dolphin = 61,
		fish_dolphin = 61,
		Gold_Toad = 62,
		PangXie = 63,
		Puzzle_Fish_01 = 64,
		Puzzle_Fish_02 = 65,
		Puzzle_Fish_03 = 66,
		Fish_RedPacket = 67,
		FishKing_Gold = 68,
		FishKing_Diamond = 69,
		FishKing_Bomb = 70,
		FishKing_Nuclear = 71,
		Ancient_Tortoise = 72,
		Fish_Poker = 73,
		NWBoss_MadShark = 75,
		NWFish_Swordfish = 76,
		NWFish_MantaRay = 77,
		NWFish_SilverShark = 78,
		NWFish_GiantCrocodile = 79,
		NWFish_GoldenShark = 80,
		NWFish_GiantWhale = 81,
		Fish_Boss_Dragon = 82,
		Fish_Boss_Play = 83,
		Fish_Nuclear = 84,
		Fish_Huafei = 85,
		Fish_PearlOyster = 86,
		YQS_Fish_Shrimp = 87,
		YQS_Fish_Grass = 88,
		YQS_Fish_Zebra = 89,
		YQS_Fish_BigEars = 90,
		YQS_Fish_YellowSpot = 91,
		YQS_Fish_Ugly = 92,
		YQS_Fish_Hedgehog = 93,
		YQS_Fish_BlueAlgae = 94,
		YQS_Fish_Lamp = 95,
		YQS_Fish_Turtle = 96,
		YQS_Fish_Trailer = 97,
		YQS_Fish_Butterfly = 98,
		YQS_Fish_Beauty = 99,
		YQS_Fish_Arrow = 100,
		YQS_Fish_Bat = 101,
		YQS_Fish_SilverShark = 102,
		YQS_Fish_GoldShark = 103,
		YQS_Fish_GreenDragon = 104,
		YQS_Fish_SilverDragon = 105,
		YQS_Fish_GoldenDragon = 106,
		YQS_SimilarBomb_Shrimp = 107,
		YQS_SimilarBomb_Grass = 108,
		YQS_SimilarBomb_Zebra = 109,
		YQS_SimilarBomb_BigEars = 110,
		YQS_SimilarBomb_YellowSpot = 111,
		YQS_SimilarBomb_Ugly = 112,
		YQS_SimilarBomb_Hedgehog = 113,
		YQS_SimilarBomb_BlueAlgae = 114,
		YQS_SimilarBomb_Lamp = 115,
		YQS_SimilarBomb_Turtle = 116,
		YQS_Fish_LimitedBomb = 117,
		YQS_Fish_AllBomb = 118,
		YQS_Fish_CoralReefs = 119,
		YQS_Fish_DragonBeauty_Group = 120,
		YQS_Fish_GoldenArrow_Group = 121,
		YQS_Fish_Knife_Butterfly_Group = 122,
		/// <summary>
		/// This and Fish_Type_MAX are one more than the highest fish value, 122.
		/// </summary>
		FishMax = 123,
		Fish_Type_MAX = 123,
	}

	public enum GRADEUP_TYPE {
		level = 0,
		vipLevel = 1,
	}

	/// <summary>
	/// Const values are copied into every assembly that compiles against them, so changing one
	/// needs those assemblies rebuilt; the same holds for the other const tables here.
	/// </summary>
	public static class GameTag {
		public const string Fish = "fish";
		public const string BossPart = "bosspart";
	}

	/// <summary>
	/// Four values carry two names each: 1004, 1014, 1016 and 1070. Room_Max is 1019, yet
	/// Room_Bankrupt, Room_ForceQuit and the 1070 pair are larger, so it is not the highest value.
	/// NuclearWar's 1070 equals the int RoomType.NUCLEAR_WAR, and the two compare only after a
	/// cast.
	/// </summary>
	public enum GameType {
		None = 0,
		Boss_room = 1001,
		Prize_Room = 1002,
		Regular_Room = 1003,
		Free_Room = 1004,
		Prize_Room_Daily = 1004,
		Major_Room = 1006,
		Pop_Room = 1007,
		Inivite_Room = 1013,
		Match_Room = 1014,
		Match = 1014,
		Nuclear_War = 1015,
		DragonNest_Room = 1016,
		MIRROR_MERMAID = 1016,
		NineTw_Room = 1017,
		CashCow_Room = 1018,
		Room_Max = 1019,
		Room_Bankrupt = 1020,
		Room_ForceQuit = 1021,
		HAPPY_NUCLEAR = 1070,
		NuclearWar = 1070,
	}

	public enum GuideGetAwardType {
		NONE = 0,
		TURNTABLE = 1,
		DAILYSIGN = 2,
		LUCKYPACKET = 3,
		MISSION = 4,
	}

	public static class Hp {
		public const int QMQP = 0;
		public const int ZenraTix = 1;
		public const int SKIN3 = 2;
	}

	/// <summary>
	/// Takes a numeric id together with a JsonObject and returns nothing, so any result stays on
	/// the implementing object.
	/// </summary>
	public interface ITemplate {
		void Analysic(int id, JsonObject js);
	}

	/// <summary>
	/// This numbering does not match BuyType: casting BuyType.Gold (1) to ItemType gives Diamod.
	/// The values 7 and 8 are skipped, and Puzzle is 9.
	/// </summary>
	public enum ItemType {
		Gold = 0,
		Diamod = 1,
		Kind_Point = 2,
		Props = 3,
		Kind_Certificate = 4,
		Gun = 5,
		Ticket = 6,
		Puzzle = 9,
	}

	public static class Language {
		public const string China = "Language_zh";
		public const string XinJiang = "Language_xj";
	}

	/// <summary>
	/// There is no 0 member, so an unset field of this type has no name.
	/// </summary>
	public enum LiLianChangEffect {
		JuBu_ZhaDan = 1,
		QuanPing_ZhaDan = 2,
		DingPin_ZhaDan = 3,
		XueHua = 4,
		BossFishDie = 5,
		BossFishDieBig = 6,
	}

	public delegate string LoadData(int id);

	/// <summary>
	/// These are composite format strings taking two arguments. {0} stays plain and {1} is wrapped
	/// in a Unity rich-text color tag; for example, string.Format(RED, "Net", "lost") gives
	/// Net:&lt;color=red&gt;lost&lt;/color&gt;.
	/// </summary>
	public static class LogFormat {
		public const string BLUE = "{0}:<color=darkblue>{1}</color>";
		public const string PURPLE = "{0}:<color=purple>{1}</color>";
		public const string RED = "{0}:<color=red>{1}</color>";
	}

	/// <summary>
	/// Values are not grouped by meaning. SUCCESS is 0, DisConnected is 1, Repetition_login is -1,
	/// refusals run 11 to 17 and ServerMaintenance is 100, so neither the sign nor a range alone
	/// tells success from failure.
	/// </summary>
	public enum LoginResult {
		SUCCESS = 0,
		DisConnected = 1,
		Repetition_login = -1,
		Failure = 11,
		MisMatch = 12,
		NoAccount = 13,
		WhiteList = 14,
		BlackList = 15,
		AccountFrozen = 16,
		AccountDelete = 17,
		ServerMaintenance = 100,
	}

	/// <summary>
	/// Values start at 1 with no 0 member, so a default value of this type has no name.
	/// </summary>
	public enum MaintenanceType {
		紧急维护 = 1,
		更新维护 = 2,
		例行维护 = 3,
	}

	/// <summary>
	/// Values 0 to 18 have no gaps, so every number in that range names a state.
	/// </summary>
	public enum NetworkStates {
		Ready_To_Login = 0,
		Login_Successed = 1,
		Connectting_To_WebSerVer = 2,
		Connected_WebSerVer = 3,
		Connect_WebSerVer_Fialed = 4,
		Connectting_GateSerVer = 5,
		Connectt_GateSerVer_Successed = 6,
		Connectt_GateSerVer_Failed = 7,
		ConnectorConnecting = 8,
		ConnectorConnected = 9,
		ConnectorConnectFailed = 10,
		Connect_Success = 11,
		Connect_Failed = 12,
		Connect_Timeout = 13,
		Connect_Exception = 14,
		Disconect = 15,
		Network_Interrupts = 16,
		Kicked_Offline = 17,
		Reconnectting = 18,
	}

	/// <summary>
	/// The wx constant's value is not "wx", so code must compare against the constant rather than
	/// its name.
	/// </summary>
	public static class PayChannel {
		public const string alipay = "alipay";
		public const string wx = "wechat";
	}

	public enum PlayerState {
		None = 0,
		Dizzy = 1,
		Clear = 2,
		Fire = 3,
	}

	/// <summary>
	/// The constant names differ from their values (FISHPOOL holds "FishPool"), and only the string
	/// value takes part in a comparison.
	/// </summary>
	public static class PoolName {
		public const string FISHPOOL = "FishPool";
		public const string LILIANCHANGEFFECTPOOL = "LiLianChangEffect";
		public const string POPJIANGLIPOOL = "PopJiangLi";
		public const string CANNONEFFECTPOOL = "CannonEffect";
		public const string BOSSEFFECTPOOL = "BossEffectPools";
		public const string PARTICLEPOOL = "ParticlePool";
		public const string COINPOOL = "CoinPool";
		public const string NETPOOL = "NetPool";
		public const string SOUNDPOOL = "SoundPool";
		public const string NETPARTICLEPOOL = "NetParticlePool";
		public const string BULLETPOOL = "BulletPool";
		public const string POPPOOL = "PopPool";
		public const string CHATPOOL = "ChatPool";
		public const string PAOMADENGPOOL = "PaoMaDengPool";
		public const string TULONGDAO = "TuLongDao";
	}

	public enum PopJiangLiEnum {
		FaDaLe = 0,
		ZhuanQianLe = 1,
		ZhuanFanLe = 2,
		YiYeBaoFu = 3,
	}

	public enum PopType {
		Button2PopView = 0,
		Button2MajorPopView = 1,
		Button2PopGameView = 2,
		Button2PopViewButtonSpecial = 3,
		Button1PopView = 4,
		NormalPopView = 5,
		UIBigMessageBox = 6,
	}

	/// <summary>
	/// Values run 4011 to 4014, then 4020 to 4022, with nothing between. Several equal
	/// SpecialItemId numbers: Energy at 4012, Frezon_Screen_Bomb and FixScreen at 4013,
	/// Full_Screen_Bomb with FullScreen and Bomb at 4014, Nuclear_Bomb at 4021, and UnDefined and
	/// NuclearPiece at 4022.
	/// </summary>
	public enum PropType {
		Lock_Fish = 4011,
		Energy = 4012,
		Frezon_Screen_Bomb = 4013,
		Full_Screen_Bomb = 4014,
		Torpedo = 4020,
		Nuclear_Bomb = 4021,
		UnDefined = 4022,
	}

	public enum QuitRoomType {
		NONE = 0,
		FORCE_QUITGAME = 1,
		INVITEROOM_KICKBYROOMOWNER = 2,
		INVITEROOM_EXPIRE = 3,
		DRAGONNESTROOM_EXPIRE = 4,
		DRAGONNESTROOM_CHANLLENGED = 5,
	}

	/// <summary>
	/// Same-named limits use different numbers than EnterRoomResult; ROOM_NOT_EXIT sits at -100,
	/// away from -1 to -11.
	/// </summary>
	public enum REGISTER_RES {
		SUCCESS = 0,
		LEVEL_LIMIT = -1,
		GOLD_LIMIT = -2,
		DIAMOND_LIMIT = -3,
		ADMISSION_LIMIT = -4,
		TOKEN_LIMIT = -5,
		VIP_LEVEL_LIMIT = -6,
		TIMES_LIMIT = -7,
		STATUS_LIMIT = -8,
		PEOPLE_LIMIT = -9,
		FATIGUE_LIMIT = -10,
		MASTER_SCORE_LIMIT = -11,
		ROOM_NOT_EXIT = -100,
	}

	/// <summary>
	/// Declaration order is not numeric order. RENDER_DEAD_FISH (1200) is declared between 642 and
	/// 644 yet is the highest value, above RENDER_NUMBER (645), and 643 has no member.
	/// </summary>
	public enum RENDER_LAYER {
		RENDER_LAYER_BACKGROUND = -1,
		RENDER_LAYER_WAVE = 10,
		RENDER_SHADOW = 20,
		RENDER_LAYER_FISH = 640,
		RENDER_FISHNET = 641,
		RENDER_LAYER_ROLLBG = 642,
		RENDER_DEAD_FISH = 1200,
		RENDER_EFFECT = 644,
		RENDER_NUMBER = 645,
	}

	public enum RegisterResult {
		SUCCESS = 0,
		FAIL = 1,
		REPETITION = 2,
		DEVICELIMIT = 100,
	}

	/// <summary>
	/// The values are digit strings, not ints (Level_Min is "1001"), so comparing one with an int
	/// needs a conversion first. Fatigue and Fatigue2 are two different keys, and the text "1201"
	/// matches the number SpecialItemId.Fatigue.
	/// </summary>
	public static class RoomLimit {
		public const string Level_Min = "1001";
		public const string VipLevel_Min = "1002";
		public const string Golo_Max = "1003";
		public const string Gold_Min = "1004";
		public const string Diamod_Min = "1005";
		public const string Gold = "2001";
		public const string Diamond = "2002";
		public const string Tickets = "2003";
		public const string Fatigue = "fatigue";
		public const string Fatigue2 = "1201";
	}

	/// <summary>
	/// These are plain int constants rather than an enum, so any int is accepted where they are
	/// expected. After SUNSHINE_BEACH at 1001, the values step by 10 from 1010 to 1100.
	/// </summary>
	public static class RoomType {
		public const int NONE = 0;
		public const int SUNSHINE_BEACH = 1001;
		public const int DEEP_OCEAN_HISTORICAL_REMAINS = 1010;
		public const int LOST_MYSTERY_AREA = 1020;
		public const int HIDDEN_DRAGON_ABYSS = 1030;
		public const int VIP_Self = 1040;
		public const int VIP_INVITE = 1050;
		public const int NUCLEAR_MATCH = 1060;
		public const int NUCLEAR_WAR = 1070;
		public const int DRAGON_NEST = 1080;
		public const int NINETOWER = 1090;
		public const int CASHCOW = 1100;
	}

	public static class SceneName {
		public const string LOGIN = "Login";
		public const string LOADING = "Loading";
		public const string MAIN = "MainMenu";
		public const string FISH = "FishGame";
		public const string MAJOR = "MajorGame";
		public const string POP = "PopGame";
	}

	public enum SexType {
		MALE = 0,
		FEMALE = 1,
	}

	/// <summary>
	/// Bomb and FullScreen are both 4014, so they are one id under two names.
	/// </summary>
	public static class SpecialItemId {
		public const int Gold = 1001;
		public const int NuclearEnergy = 1002;
		public const int Tickets = 1101;
		public const int Fatigue = 1201;
		public const int Diamond = 2001;
		public const int ExchangePoint = 3001;
		public const int Energy = 4012;
		public const int FixScreen = 4013;
		public const int FullScreen = 4014;
		public const int RoomVoucher = 4601;
		public const int AutoFire = 6075;
		public const int PhoneCard = 8201;
		public const int InitialBattery = 6001;
		public const int RedPacketPiece = 4701;
		public const int Bomb = 4014;
		public const int NuclearBomb = 4021;
		public const int NuclearPiece = 4022;
		public const int StrongStone = 4206;
		public const int LotteryTicket = 4210;
	}

	/// <summary>
	/// FAIL is -1 and SUCCESS is 0; FINISH and TIMEOFF are positive, so a value above 0 is neither
	/// success nor failure.
	/// </summary>
	public enum TurnTableCode {
		FAIL = -1,
		SUCCESS = 0,
		FINISH = 1,
		TIMEOFF = 2,
	}
}
