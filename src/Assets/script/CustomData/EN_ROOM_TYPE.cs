public enum EN_ROOM_TYPE
{
    ROOM_BOMB1050 = 1050 //邀请房的房间ID
}
