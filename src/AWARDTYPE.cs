public enum AWARDTYPE
{

    NONE,
    EQUIPMENTLEVEL, //装备
    FORGELEVEL, //器械

}
