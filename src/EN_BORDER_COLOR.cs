public enum EN_BORDER_COLOR
{

    green = 0, //普通
        blue, //高级
        cyan, //稀有
        yellow, //史诗
        purple, //传说
}
