/// <summary>
/// Plain data for one charge offer: item count, price, type and description text.
/// </summary>
public struct ChargePop
{
    public int itemNums;
    public int itemPrice;
    public int itemType;
    public string itemDes;
}
