/*
 * Reads a scene change with its scene and fish array IDs. Optionally builds a map from boss keys
 * to fish types out of the bossInfo object.
 */
using System;
using System.Collections.Generic;

public class ON_ClearFISH
{
	public int senceId;

	public int fishArry;

	public Dictionary<int, FrameWork.FishType> fishArryBoss;

	public ON_ClearFISH(SimpleJson.JsonObject js)
	{
		try
		{
			senceId = Convert.ToInt32(js["sceneID"]);
			fishArry = Convert.ToInt32(js["fishArrayID"]);
			// Without bossInfo, fishArryBoss stays null rather than empty.
			if (!js.ContainsKey("bossInfo"))
			{
				return;
			}
			if (fishArryBoss == null)
			{
				fishArryBoss = new Dictionary<int, FrameWork.FishType>();
			}
			using (IEnumerator<KeyValuePair<string, object>> enumerator = Utils.GetJson(js, "bossInfo").GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					// Each value is turned back into text and parsed again to get a JsonObject for
					// its fishType.
					SimpleJson.JsonObject jsonObject = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(enumerator.Current.Value.ToString());
					// If two keys parse to the same int, only the first is kept.
					if (!fishArryBoss.ContainsKey(Utils.TryParseInt(enumerator.Current.Key)))
					{
						fishArryBoss.Add(Utils.TryParseInt(enumerator.Current.Key), (FrameWork.FishType)Utils.GetInt(jsonObject, "fishType", -1));
					}
				}
			}
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_ClearFISH Error");
		}
	}
}
