/*
 * Reads a boss reward: the Award object, score and rank, logging the payload and an error if
 * reading throws.
 */
using System;

public class ON_GetBOSSAward
{
	public SimpleJson.JsonObject list;

	public int score;

	public int rank;

	public ON_GetBOSSAward(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_GetBOSSAward:<color=purple>" + js.ToString() + "</color>");
		try
		{
			// Direct cast, so a non-object value throws into the catch.
			list = (SimpleJson.JsonObject)js["Award"];
			score = Convert.ToInt32(js["score"]);
			rank = Convert.ToInt32(js["rank"]);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_GetBOSSAward Error");
		}
	}
}
