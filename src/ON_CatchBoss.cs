/*
 * Reads a boss-catch result for one chair: gold, score, award, experience and an optional item
 * object. On any exception it logs an error, and later fields stay at their defaults.
 */
using System;

public class ON_CatchBoss
{
	public int ChairId;

	public ulong money;

	public ulong score;

	public int award;

	public ulong exp;

	public SimpleJson.JsonObject item;

	public ON_CatchBoss(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_CatchBoss:<color=purple>" + js.ToString() + "</color>");
		try
		{
			ChairId = Convert.ToInt32(js["chairID"]);
			// Convert.ToUInt64 throws on negative values, which lands in the catch.
			money = Convert.ToUInt64(js["gold"]);
			score = Convert.ToUInt64(js["score"]);
			award = Convert.ToInt32(js["award"]);
			exp = Convert.ToUInt64(js["exp"]);
			// Null when the item key is absent.
			item = ((!js.ContainsKey("item")) ? null : ((SimpleJson.JsonObject)js["item"]));
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_CatchBoss Error");
		}
	}
}
