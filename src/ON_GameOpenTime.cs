/*
 * Reads a room ID and its opening time as a string, logging the payload and logging an error if
 * reading throws.
 */
using System;

public class ON_GameOpenTime
{
	public int RoomID;

	public string OpenTime;

	public ON_GameOpenTime(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_GameOpenTime:<color=purple>" + js.ToString() + "</color>");
		try
		{
			RoomID = Convert.ToInt32(js["roomID"]);
			OpenTime = Convert.ToString(js["openTime"]);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_GameOpenTime Error");
		}
	}
}
