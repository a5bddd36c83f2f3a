/*
 * Reads a room ID and its registration count from regNum, logging an error if reading or
 * conversion throws.
 */
using System;

public class ON_ChangePrizeRoomPeople
{
	public int RoomID;

	public int RestrationNum;

	public ON_ChangePrizeRoomPeople(SimpleJson.JsonObject js)
	{
		try
		{
			RoomID = Convert.ToInt32(js["roomID"]);
			RestrationNum = Convert.ToInt32(js["regNum"]);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_ChangePrizeRoomPeople Error");
		}
	}
}
