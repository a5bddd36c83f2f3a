/*
 * Declares global-namespace enums, delegates and two data structs covering popups, SDK results,
 * prize rooms and nuclear cannons. UnityEngine is imported for Vector3 in PercentToVec3, and
 * System.ComponentModel for the Description attributes on Toggle. Nothing here runs logic, so only
 * member values and field layout matter.
 */
using System;
using System.ComponentModel;
using UnityEngine;

public enum NuclearPaoStatus {
	Locked = 1,
	UnLock = 2,
}

public enum NuclearTablePaoTpe {
	OneThousand = 0,
	FiveThousand = 1,
	TenThousand = 2,
}

internal enum ONLINE_TYPE {
	GETTED = 0,
	CANGET = 1,
	CANNOTGET = 2,
}

public delegate void OnBulletToDo(bool isadd);

/// <summary>
/// Members are declared out of numeric order; Gain, at 0, is the only non-negative value.
/// </summary>
public enum PacketStatus {
	Gained = -1,
	Gain = 0,
	TakeUp = -3,
	NotOpen = -2,
}

public enum PageType {
	exchange = 0,
	active = 1,
	normalurl = 2,
	pay = 3,
}

public enum PayPlatformTypes {
	APPSTORE = 0,
	WECHAT = 1,
	ALIPAY = 2,
	NONE = 3,
}

public delegate float PercentToValue(float start, float end, float percent);

public delegate Vector3 PercentToVec3(Vector3 start, Vector3 end, float percent);

/// <summary>
/// Because this is a struct, assignment copies its fields, but args is an array, so copies share
/// the same elements.
/// </summary>
public struct PopObj {
	public FrameWork.PopType Type;
	public string TitleKey;
	public string TextKey;
	public NotifyCallBack CallBack;
	public NotifyCallBack CallBackOnCancel;
	public string[] args;
	public string okKey;
	public string cancelKey;
}

public enum PrizeMatchType {
	WHOLE_DAY_OPEN = 1,
	DEPEND_TIME_OPEN = 2,
	DEPEND_PEOPLE_OPEN = 3,
}

/// <summary>
/// The nested classes reuse names with different numbers (NONE_PROTECTED is 1, 2 or 3), so a status
/// int must be read with the right nested class. INVALID (-1) and CLOSED (-2) appear in none of
/// them.
/// </summary>
public static class PrizeRoomStatus {
	public const int INVALID = -1;
	public const int CLOSED = -2;

	public static class AllDaysStatus {
		public const int NONE_PROTECTED = 1;
		public const int PROTECTED = 2;
		public const int CONCLUDE = 3;
		public const int UN_KNOWN = -100;
	}

	public static class DependPeopleStatus {
		public const int REGISTRATION = 1;
		public const int NONE_PROTECTED = 2;
		public const int PROTECTED = 3;
		public const int UN_KNOWN = -100;
		public const int PREPARE_CLOSE = -200;
	}

	public static class DependTimeStatus {
		public const int REGISTRATION = 1;
		public const int AFTER_REGISTRATION = 2;
		public const int NONE_PROTECTED = 3;
		public const int PROTECTED = 4;
		public const int UN_KNOWN = -100;
	}
}

public struct PrizeWinnerData {
	public string name;
	public string uid;
	public int itemID;
	public int itemNum;
}

public enum Rank1037Type {
	SHIELD = 0,
	SPEAR = 1,
}

public enum SDKInitStatus {
	None = 0,
	HaveInHand = 1,
	Success = 2,
	Failure = 3,
}

public enum SDKReportType {
	DEFAULT = 0,
	CREATE = 1,
	LOGIN = 2,
	EXIT = 3,
	LEVELUP = 4,
	ENTERSCENE = 5,
	NAMECHANGE = 6,
}

public enum SDKResult {
	SUCCESS = 0,
	FAILED = 1,
	CANCEL = 2,
	OTHER = 9,
}

public enum SDK_GETVERIFIEDINFO_RESULT {
	SUCCESS = 0,
	FAILTURE_AND_RESUME = 1,
	FAILTURE_AND_STOP = 2,
	OTHER = 9,
}

public enum SDK_PAY_TYPE {
	normal = 0,
	clientCheck = 1,
	serverCheck = 2,
}

public enum SDK_PLATFORM {
	NORMAL = 0,
	TENCENT = 1,
}

public enum SDK_QUICKLOGIN_TYPE {
	quick = 0,
	sdk = 1,
	quickAndSdk = 2,
}

public enum TabType {
	None = 0,
	HotBuy = 1,
	Limitime = 2,
	HuoBao = 3,
}

public enum TencentLoginType {
	None = -1,
	Auto = 0,
	QQ = 1,
	WeChat = 2,
	Guest = 3,
	PayCheck = 9,
}

/// <summary>
/// ToString returns member names such as pmd; the Description text can be reached only through
/// reflection on the field.
/// </summary>
public enum Toggle {
	[Description("音乐")]
	Music = 0,
	[Description("音效")]
	Sound = 1,
	[Description("弹幕")]
	pmd = 2,
	[Description("打印")]
	debug = 3,
}

public enum UIOpenParamsType {
	NONE = 0,
	INT = 1,
	FLOAT = 2,
	BOOL = 3,
}

public delegate void UIRequestDeleg(params object[] args);

public enum VerState {
	None = 0,
	Sent = 1,
	OverTime = 2,
}

/// <summary>
/// The flags occupy bits 24, 25 and 26 and leave bits 0 to 23 unused; they combine with OR, so
/// FlipX|Rot90 is 83886080.
/// </summary>
[Flags]
public enum tk2dTileFlags {
	None = 0,
	FlipX = 16777216,
	FlipY = 33554432,
	Rot90 = 67108864,
}
