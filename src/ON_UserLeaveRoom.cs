/*
 * Reads the chair ID of a user leaving the room, logging the payload and an error if reading
 * fails.
 */
using System;

public class ON_UserLeaveRoom
{
	public int chairId;

	public ON_UserLeaveRoom(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_UserLeaveRoom:<color=purple>" + js.ToString() + "</color>");
		try
		{
			chairId = Convert.ToInt32(js["chairID"]);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_UserLeaveRoom Error");
		}
	}
}
