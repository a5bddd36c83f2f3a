/*
 * Reads a ranking reply: on result 0, the player's own rank, score and optional award item, plus
 * the full rank list.
 */
using System;

public class getDragonNestRank : NetMessage
{
	public ulong score;

	public int rank = -1;

	public int awardId;

	public int awardNum;

	public Item award;

	public int result = -1;

	public SimpleJson.JsonArray list;

	public getDragonNestRank(SimpleJson.JsonObject js)
		: base("getDragonNestRank", js, "{0}:<color=darkblue>{1}</color>")
	{
		try
		{
			result = Utils.GetInt(js, "result", -1);
			// For any other result the fields keep their defaults. AnalysisDone is set true only
			// on this success path, or false on exception.
			if (result == 0)
			{
				SimpleJson.JsonObject json = Utils.GetJson(js, "personalRecord");
				rank = Utils.TryParseInt(json["rank"]);
				score = Utils.TryParseUlong(json["score"]);
				if (json.ContainsKey("award"))
				{
					award = Item.CreateItemFromJson(Utils.GetJson(json, "award"), false);
				}
				// Null if rank is not a JsonArray.
				list = js["rank"] as SimpleJson.JsonArray;
				base.AnalysisDone = true;
			}
		}
		catch (Exception)
		{
			base.AnalysisDone = false;
		}
	}
}
