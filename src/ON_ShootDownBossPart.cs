/*
 * Reads which chair shot down which boss part, logging the payload and an error if a required key
 * fails.
 */
using System;

public class ON_ShootDownBossPart
{
	public int chairId;

	public int award;

	public int partId;

	public ON_ShootDownBossPart(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_ShootDownBossPart:<color=purple>" + js.ToString() + "</color>");
		try
		{
			partId = Convert.ToInt32(js["bossPartID"]);
			chairId = Convert.ToInt32(js["chairID"]);
			// -1 when award is absent.
			award = ((!js.ContainsKey("award")) ? (-1) : Convert.ToInt32(js["award"]));
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_ShootDownBossPart Error");
		}
	}
}
