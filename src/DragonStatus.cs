public enum DragonStatus
{

    Status1 = 1, //投注阶段

    Status2 = 2, //广播阶段

    Status3 = 3, //当前阶段已结算

    Status4 = 4, //已领取全部结算

}
