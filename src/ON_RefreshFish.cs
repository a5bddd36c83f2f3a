/*
 * Reads a fish refresh for one chair with the same fields and defaults as a fish kill, minus
 * gunValue: the fish list, balances, skill data, death actions and score totals. Fields are set in
 * order inside one try, so an exception logs an error and leaves later fields at defaults.
 */
using System;
using System.Collections.Generic;

public class ON_RefreshFish
{
	public List<object> list;

	public int chairId;

	public int totleRate;

	public ulong money;

	public ulong score;

	public int chips;

	public ulong exp;

	public ulong nuclear;

	public int skillID;

	public int skillRate;

	public bool isSkill;

	public int skillGold;

	public List<EN_FISH_DEAD_ACTION> actionList = new List<EN_FISH_DEAD_ACTION>();

	public float rageSkillValue;

	public ulong totalFishScore;

	public int arrowValue;

	public ON_RefreshFish(SimpleJson.JsonObject js)
	{
		try
		{
			// Null when FishList is not a list.
			list = js["FishList"] as List<object>;
			chairId = Convert.ToInt32(js["chairID"]);
			money = (js.ContainsKey("gold") ? Convert.ToUInt64(js["gold"]) : 0uL);
			score = (js.ContainsKey("score") ? Convert.ToUInt64(js["score"]) : 0uL);
            chips = (js.ContainsKey("token") ? Convert.ToInt32(js["token"]) : 0);
			exp = (js.ContainsKey("exp") ? Convert.ToUInt64(js["exp"]) : 0uL);
			totleRate = (js.ContainsKey("totalBet") ? Convert.ToInt32(js["totalBet"]) : 0);
			skillID = Utils.GetInt(js, "skillID", -1);
			skillRate = Utils.GetInt(js, "skillValue", -1);
			// isSkill only tests whether skillGold exists; skillGold is -1 when it does not.
			isSkill = js.ContainsKey("skillGold");
			skillGold = Utils.GetInt(js, "skillGold", -1);
			// Each action is turned into an int and cast to EN_FISH_DEAD_ACTION, in message order.
			Utils.GetArray(js, "actions").ForEach(delegate(object k)
			{
				actionList.Add((EN_FISH_DEAD_ACTION)Utils.TryParseInt(k));
			});
			rageSkillValue = Utils.GetFloat(js, "rageSkillValue", 0f);
			totalFishScore = Utils.GetULong(js, "totalFishScore", 0uL);
			nuclear = Utils.GetULong(js, "nuclear", 0uL);
			arrowValue = Utils.GetInt(js, string.Empty, -1);
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_DELETEFISH Error");
		}
	}
}
