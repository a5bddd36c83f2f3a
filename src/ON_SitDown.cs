/*
 * Reads the join-table reply: table, chair, scene and room IDs, tower info, skill purchase state,
 * checkpoint levels, player list and timestamps. It then rebuilds every fish already on screen:
 * each allFishInfo entry goes through ON_ADDFISH, then Fish, and is stored under its first fish ID
 * in SyschroFish.
 */
using System;
using System.Collections.Generic;

public class ON_SitDown
{
    public int tableId;
    public int chairID;
    public int senceID;
    public int roomID;

	public int popGameLevelId;

	public int popGameRewardLevelId;

	public int skillID;

	public bool isBuy;

	public List<object> playerlist_msg;

	public ulong totalFishScore;

    public int ownerUid;

	public Dictionary<int, Fish> SyschroFish;

	public long fromStateTime;

	public long sendTime;

	public SimpleJson.JsonObject NineTwInfo;

	public ON_SitDown(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_SitDown:<color=purple>" + js.ToString() + "</color>");
		try
		{
			tableId = Convert.ToInt32(js["tableID"]);
			chairID = Convert.ToInt32(js["chairID"]);
			senceID = Convert.ToInt32(js["sceneID"]);
			roomID = Utils.GetInt(js, "roomID", -1);
			NineTwInfo = Utils.GetJson(js, "towerInfo");
			skillID = Utils.GetInt(js, "skillID", -1);
			// isBuy is forced false when skillID is 0 or less, whatever the message says.
			isBuy = ((skillID <= 0) ? false : Utils.GetBool(js, "isBuy", false));
			// Both checkpoint IDs default to 1, not -1.
			popGameLevelId = Utils.GetInt(js, "upperCheckpointID", 1);
			popGameRewardLevelId = Utils.GetInt(js, "checkpointRewardID", 1);
			playerlist_msg = ((!js.ContainsKey("list")) ? null : (js["list"] as List<object>));
			totalFishScore = Utils.GetULong(js, "totalFishScore", 0uL);
            ownerUid = Utils.GetInt(js, "ownerUid", -1);
			SimpleJson.JsonArray array = Utils.GetArray(js, "allFishInfo");
			fromStateTime = Utils.GetLong(js, "afterLastStageSwitch", 0L);
			sendTime = Utils.GetLong(js, "now", 0L);
			if (SyschroFish == null)
			{
				SyschroFish = new Dictionary<int, Fish>();
			}
			array.ForEach(delegate(object js1)
			{
				// The entry is turned back into text and parsed again to obtain a JsonObject for
				// ON_ADDFISH.
				SimpleJson.JsonObject json = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(js1.ToString());
				ON_ADDFISH addFish = new ON_ADDFISH(json);
				Fish fish = new Fish(addFish);
				// An entry with no fish IDs, or a repeated first ID, throws here. The catch logs
				// it, and the remaining entries are skipped.
				SyschroFish.Add(Utils.TryParseInt(addFish.fishIdList[0]), fish);
			});
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_SitDown Error");
		}
	}
}
