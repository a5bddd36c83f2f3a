/// <summary>
/// Reads an interactive animation message into sender chair, receiver chair and animation template
/// IDs, passing -1 as each default, and calls DoWhenAnalysisError if reading throws.
/// </summary>
public class InteractiveAnimationInfo : NetMessage
{
	public int senderChairID;

	public int receiverChairID;

	public int templateID;

	public InteractiveAnimationInfo(SimpleJson.JsonObject js)
		: base("InteractiveAnimationInfo", js, "{0}:<color=darkblue>{1}</color>")
	{
		try
		{
			senderChairID = Utils.GetInt(js, "senderChairId", -1);
			receiverChairID = Utils.GetInt(js, "receiverChairId", -1);
			templateID = Utils.GetInt(js, "animationID", -1);
		}
		catch
		{
			DoWhenAnalysisError();
		}
	}
}
