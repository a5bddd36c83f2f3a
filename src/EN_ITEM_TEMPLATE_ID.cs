public enum EN_ITEM_TEMPLATE_ID
{
    //以下四种道具的模板ID在客户端代码和配置里都没有出现
    Item_P_Frenzy, //狂暴
    Item_P_SuperFrenzy, //超级狂暴
    Item_P_SuperLottery, //超级彩券
    Item_P_ProMatrix, //专属矩阵弹头

    /// <summary>
    /// The four entries above take the implicit values 0 to 3; explicit values start here.
    /// </summary>
    Item_Coin = 1001, //金币 (SpecialItemId.Gold)
    Item_P_Hfquan = 8201 //话费券 (SpecialItemId.PhoneCard)
}
