/*
 * Reads a room ID and open flag, logging an error if either read throws.
 */
using System;

public class ON_ChangeBossRoomState
{
	public int RoomID;

	public bool IsOpen;

	public ON_ChangeBossRoomState(SimpleJson.JsonObject js)
	{
		try
		{
			RoomID = Convert.ToInt32(js["roomID"]);
			// Only exactly 1 counts as open; 0 or 2 give false.
			IsOpen = ((Convert.ToInt32(js["isOpen"]) == 1) ? true : false);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_ChangeBossRoomState Error");
		}
	}
}
