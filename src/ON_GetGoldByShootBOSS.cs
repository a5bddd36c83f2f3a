/*
 * Reads the gold, score, experience and award earned by one chair from hitting a boss. All five
 * keys are read directly, and any failure is logged as an error.
 */
using System;

public class ON_GetGoldByShootBOSS
{
	public int chairId;

	public ulong money;

	public ulong score;

	public ulong exp;

	public int award;

	public ON_GetGoldByShootBOSS(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_GetGoldByShootBOSS:<color=purple>" + js.ToString() + "</color>");
		try
		{
			chairId = Convert.ToInt32(js["chairID"]);
			// Negative values make Convert.ToUInt64 throw, leaving this and later fields unset.
			money = Convert.ToUInt64(js["gold"]);
			score = Convert.ToUInt64(js["score"]);
			exp = Convert.ToUInt64(js["exp"]);
			award = Convert.ToInt32(js["award"]);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_GetGoldByShootBOSS Error");
		}
	}
}
