/// <summary>
/// NONE is 0, and PRECIOUS and PLAY_ACTION_1001 share 1001, so they compare equal.
/// </summary>
public enum EN_FISH_DEAD_ACTION
{
    NONE = 0,

    PRECIOUS = 1001, //珍珠鱼
    PLAY_ACTION_1001 = 1001,
}
