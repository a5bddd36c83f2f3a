/*
 * Reads the room ID and game name announcing a new game, logging the payload and an error if
 * reading throws.
 */
using System;

public class ON_NewGameStart
{
	public int RoomID;

	public string RoomName;

	public ON_NewGameStart(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_NewGameStart:<color=purple>" + js.ToString() + "</color>");
		try
		{
			RoomID = Convert.ToInt32(js["roomID"]);
			RoomName = Convert.ToString(js["gameName"]);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_NewGameStart Error");
		}
	}
}
