/// <summary>
/// Chat channel codes use single-bit values: GM 2, Guild 4, World 8.
/// </summary>
public enum ChatChanel
{
    GM = 2,
    Guild = 4,
    World = 8
}
