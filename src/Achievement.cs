public struct Achievement
{
    public int id; //协议编号
    public bool isTipped; //是否领取奖励
    public bool isEquipped; //是否装备过
}
