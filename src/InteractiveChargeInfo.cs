/// <summary>
/// When result is 0, reads data.cost, whose keys are item IDs, into itemId and num. With several
/// keys the last one enumerated wins, and any failure calls DoWhenAnalysisError.
/// </summary>
public class InteractiveChargeInfo : NetMessage
{
	public int itemId;

	public int num;

	public InteractiveChargeInfo(SimpleJson.JsonObject js)
		: base("InteractiveResumeItemInfo", js, "{0}:<color=darkblue>{1}</color>")
	{
		try
		{
			if (Utils.GetInt(js, "result", -1).Equals(0))
			{
				SimpleJson.JsonObject json = Utils.GetJson(Utils.GetJson(js, "data"), "cost");
				foreach (string key in json.Keys)
				{
					itemId = int.Parse(key);
					num = Utils.GetInt(json, key, -1);
				}
			}
		}
		catch
		{
			DoWhenAnalysisError();
		}
	}
}
