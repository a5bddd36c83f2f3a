/// <summary>
/// Integer result codes for a lucky draw: 1 means win and 0 means lose.
/// </summary>
public class LuckDrawResult
{
    public static readonly int Win = 1;
    public static readonly int Lose = 0;
}
