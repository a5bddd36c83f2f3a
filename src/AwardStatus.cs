public enum AwardStatus
{

    Charge, //未达成
    Gain, //已达成未领取
    HasGet, //已领取
}
