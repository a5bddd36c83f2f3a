/*
 * Reads the same data as a boss catch, plus the ID of the boss part hit. Fields are set in order,
 * so an exception leaves the remaining ones at defaults after the logged error.
 */
using System;

public class ON_CatchBossPart
{
	public int FishId;

	public int ChairId;

	public ulong money;

	public ulong score;

	public int award;

	public ulong exp;

	public SimpleJson.JsonObject item;

	public ON_CatchBossPart(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_CatchBossPart:<color=purple>" + js.ToString() + "</color>");
		try
		{
			FishId = Convert.ToInt32(js["bossPartID"]);
			ChairId = Convert.ToInt32(js["chairID"]);
			money = Convert.ToUInt64(js["gold"]);
			score = Convert.ToUInt64(js["score"]);
			award = Convert.ToInt32(js["award"]);
			exp = Convert.ToUInt64(js["exp"]);
			// Null when the item key is absent; a non-object value throws into the catch.
			item = ((!js.ContainsKey("item")) ? null : ((SimpleJson.JsonObject)js["item"]));
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_CatchBossPart Error");
		}
	}
}
