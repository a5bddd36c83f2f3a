/// <summary>
/// UISingleShopGoodsCard 预制体上 UIPart 的节点下标
/// </summary>
public enum UISingleShopGoodsCardPart
{
    /// <summary>
    /// Each member's value is its position, from 0 for ItemIcon to 15 for SkillBagCostNum, so
    /// reordering shifts later indices.
    /// </summary>
    ItemIcon,
    Promotion,
    PromotionNum,
    Firsttime,
    promotionBg,
    HotTag,
    CostPrice,
    CostIcon,
    SkillBagCostIcon,
    BuyButton,
    ItemName,
    donateInfo,
    exchangeLimit,
    UserLimit,
    ServerLimit,
    SkillBagCostNum,
}
