/// <summary>
/// Timer kinds take implicit ordinals counting up from GRANDPRXIX at 0, so ACTIVITY_1019 is 23 and
/// GOLDFACE is 30. Inserting or reordering members shifts the number of every later one, and the
/// last line declares three members together.
/// </summary>
public enum EN_CLOCK_TYPE
{

    GRANDPRXIX = 0, //发炮延时

        BOSSROOM, //boss房延时

        ROOKIE,

        ONLINE,

        PAUSECLOCK, //停火延时

        BULLETSKILL, //子弹技能倒计时

        BULLETIN,

        GETPHONECODE01,

        GETPHONECODE02,

        GETPHONECODE03,

        GETPHONECODE04,

        MISSION,

        AUTHEN,

        MaintainTime,

        TOMORROWAWARD,

        INVITEROOM,

        FISHKINGNEXT,

        FISHKINGCURRENT,

        DRAGONNEST,

        REDPACKETFORNEW,

        SUPPLYCDTIME, //补给箱cd

        NEWPLAYACCRECHANGECDTIME, //新账号充币倒计时

        FIVEYUANCDTIME, //5元充值大礼包倒计时（客户端统一处理）

        ACTIVITY_1019, //五日登录

        ACTIVITY_1020, //累计登录

        ACTIVITY_1035, //领福利

        ACTIVITY_1030, // 限时豪礼

        ACTIVITY_1022, // 暗藏商城

        OTHERINVITEROOM, GMMESSAGEBTN, GOLDFACE//缓冲定时器
}
