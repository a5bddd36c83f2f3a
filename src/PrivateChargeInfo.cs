/// <summary>
/// When result is 0, reads data.switch into isOpen, and reads data.cost, whose keys are item IDs,
/// into itemId and num. The last enumerated key wins, and failures call DoWhenAnalysisError.
/// </summary>
public class PrivateChargeInfo : NetMessage
{
	public int isOpen;

	public int itemId;

	public int num;

	public int result;

	public PrivateChargeInfo(SimpleJson.JsonObject js)
		: base("PrivateMessageChargeItem", js, "{0}:<color=darkblue>{1}</color>")
	{
		try
		{
			if (Utils.GetInt(js, "result", -1).Equals(0))
			{
				SimpleJson.JsonObject json = Utils.GetJson(js, "data");
				isOpen = Utils.GetInt(json, "switch", -1);
				SimpleJson.JsonObject json2 = Utils.GetJson(json, "cost");
				foreach (string key in json2.Keys)
				{
					itemId = int.Parse(key);
					num = Utils.GetInt(json2, key, -1);
				}
			}
		}
		catch
		{
			DoWhenAnalysisError();
		}
	}
}
