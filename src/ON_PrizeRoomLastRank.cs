/*
 * Reads the player's previous prize room rank, score, room and award object, logging an error if
 * any step throws.
 */
using System;

public class ON_PrizeRoomLastRank
{
	public int selfrank;

	public int selfscore;

	public int roomId;

	public SimpleJson.JsonObject award;

	public ON_PrizeRoomLastRank(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_PrizeRoomLastRank:<color=purple>" + js.ToString() + "</color>");
		try
		{
			// int.Parse on the text form rejects values such as 3.5, which land in the catch.
			selfrank = int.Parse(js["selfRank"].ToString());
			selfscore = int.Parse(js["selfScore"].ToString());
			roomId = int.Parse(js["roomID"].ToString());
			award = (SimpleJson.JsonObject)js["award"];
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_PrizeRoomLastRank Error");
		}
	}
}
