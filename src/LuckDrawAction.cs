/// <summary>
/// Integer codes for the four lucky-draw actions, from staking to fetching lucky players.
/// </summary>
public class LuckDrawAction
{
    public static readonly int Stake = 1;
    public static readonly int Gambling = 2;
    public static readonly int GetAward = 3;
    public static readonly int GetLuckPlayers = 4;
}
