public enum EN_FLASH_TYPE
{

    NONE = 0,
    LEFT = 1, //褶皱在左
    MID = 2, //褶皱在中
    RIGHT = 3, //褶皱在右
}
