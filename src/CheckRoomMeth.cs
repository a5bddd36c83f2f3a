/// <summary>
/// Room check modes with explicit codes: JoinRoom is 1 and CheckSelf is 2.
/// </summary>
public enum CheckRoomMeth
{
    JoinRoom = 1,
    CheckSelf = 2
}
