/*
 * Reads a room ID and integer status code, logging an error if either key fails to read or
 * convert.
 */
using System;

public class ON_ChangePrizeRoomStatus
{
	public int RoomID;

	public int Status;

	public ON_ChangePrizeRoomStatus(SimpleJson.JsonObject js)
	{
		try
		{
			RoomID = Convert.ToInt32(js["roomID"]);
			Status = Convert.ToInt32(js["status"]);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_ChangePrizeRoomStatus Error");
		}
	}
}
