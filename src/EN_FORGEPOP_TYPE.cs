public enum EN_FORGEPOP_TYPE
{

    NONE = 0,
    EQUIPMENTLEVELUP = 1, //装备
    SKILLLEVELUP = 2, //技能
}
