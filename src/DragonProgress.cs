public enum DragonProgress
{

    DestroyArmor = 1, //龙甲被摧毁

    LastAttack = 2 //最后一击
}
