/// <summary>
/// Two flip modes, ONCE and ALL, with implicit values 0 and 1.
/// </summary>
public enum Active1026FlipType
{

    ONCE,
        ALL,

}
