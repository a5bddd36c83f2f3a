/*
 * Reads a table expiry countdown, turning rtime into whole seconds by dividing by 1000.
 */
using System;

public class ON_TableExpire : NetMessage
{
	public int leftSecond;

	public ON_TableExpire(SimpleJson.JsonObject js)
		: base("OnTableExpire", js, "{0}:<color=purple>{1}</color>")
	{
		try
		{
			// E.g. 90500 gives 90; a missing rtime uses the 0 default and gives 0.
			leftSecond = (int)(Utils.GetLong(js, "rtime", 0L) / 1000);
		}
		catch (Exception)
		{
			DoWhenAnalysisError();
		}
	}
}
