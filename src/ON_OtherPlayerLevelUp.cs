/*
 * Reads another chair's level-up: chair ID, new experience and level, logging the payload and an
 * error if any read fails.
 */
using System;

public class ON_OtherPlayerLevelUp
{
	public int chairId;

	public ulong exp;

	public int level;

	public ON_OtherPlayerLevelUp(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_OtherPlayerLevelUp:<color=purple>" + js.ToString() + "</color>");
		try
		{
			chairId = Convert.ToInt32(js["chairID"]);
			// A negative exp makes Convert.ToUInt64 throw into the catch.
			exp = Convert.ToUInt64(js["exp"]);
			level = Convert.ToInt32(js["level"]);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_OtherPlayerLevelUp Error");
		}
	}
}
