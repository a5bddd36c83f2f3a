/// <summary>
/// Four sides plus NONE, numbered 0 to 4 starting from TOP.
/// </summary>
public enum EN_POS
{
    TOP = 0,
    BOTTOM,
    LEFT,
    RIGHT,
    NONE
}
