/*
 * Reads a prize room leaderboard snapshot: the champion's account and score plus the player's own
 * rank, score and room ID.
 */
using System;

public class ON_PrizeRoomRankPlayers
{
	public string championName;

	public int championScore;

	public int selfrank;

	public int selfscore;

	public int roomId;

	public ON_PrizeRoomRankPlayers(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_PrizeRoomRankPlayers:<color=purple>" + js.ToString() + "</color>");
		try
		{
			// ToString on a null value throws, which is logged in the catch.
			championName = js["account"].ToString();
			championScore = Convert.ToInt32(js["score"]);
			selfrank = Convert.ToInt32(js["selfRank"]);
			selfscore = Convert.ToInt32(js["selfScore"]);
			roomId = Convert.ToInt32(js["roomID"]);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_PrizeRoomRankPlayers Error");
		}
	}
}
