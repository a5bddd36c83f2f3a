/*
 * Mutable state for the pearl oyster mode. Every property reads or writes its backing field
 * without checks. StakeIdList returns the list instance itself, so callers change it in place.
 */
using System.Collections.Generic;


public class PearlOysterData
{
    int drawTimes;
    int gold;
    int stakeCount;
    int stakeItemId;
    int gunValue;

    List<int> stakeIdList;

    #region 属性

    public int DrawTimes
    {
        get => drawTimes;
        set => drawTimes = value;
    }

    public int Gold
    {
        get => gold;
        set => gold = value;
    }

    public int StakeItemId
    {
        get => stakeItemId;
        set => stakeItemId = value;
    }

    public int StakeCount
    {
        get => stakeCount;
        set => stakeCount = value;
    }

    public int GunValue
    {
        get => gunValue;
        set => gunValue = value;
    }

    public List<int> StakeIdList => stakeIdList;

    #endregion


    #region 方法

    /// <summary>
    /// Starts with zero draws, stakes and gun value, gold at 100, staked item id 4014, and an empty
    /// stake id list.
    /// </summary>
    public PearlOysterData()
    {
        drawTimes = 0;
        gold = 100;//得给服务器的gold字典,默认赋值
        stakeCount = 0;
        stakeItemId = 4014;
        gunValue = 0;

        stakeIdList = new List<int>();
    }

    #endregion
}
