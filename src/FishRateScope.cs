/// <summary>
/// Each member's numeric value is the bound itself, so High compares directly against a fish rate.
/// </summary>
public enum FishRateScope
{
    High = 200 //鱼的倍率上限 (EffectMngr.ShowCoinScore 的最高一档)
}
