public enum BuyResult
{

    NOT_BATTERY = -100, //不是炮台
        CANNOT_BUY = -200, //已经拥有可升级
        LACK_OF_ITEM = -1, //钱不够
        SUCCESS = 0 //购买成功
}
