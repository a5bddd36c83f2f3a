public enum EN_ROOM_TYPE
{
    ROOM_BOMB1050 = 1050, //邀请房的房间ID
    NUCLEARWEAPONS_DAYI = 1040, //选台按桌号显示的房间
    NUCLEARWEAPONS = 1070, //核战房
    /// <summary>
    /// EffectMngr tests RoomId against the literal 1100 rather than this name.
    /// </summary>
    NUCLEARWEAPONS3_DAYI = 1100, //摇钱树房(按桌名显示)
}
