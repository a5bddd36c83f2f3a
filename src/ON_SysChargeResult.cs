/*
 * Reads a charge outcome, goods ID and flag. Sets AnalysisDone true on success, or false with an
 * error log if anything throws.
 */
using System;

public class ON_SysChargeResult : NetMessage
{
	public bool result;

	public int flag;

	public int goodsId = -1;

	public ON_SysChargeResult(SimpleJson.JsonObject js)
		: base("ON_SysChargeResult", js, "{0}:<color=purple>{1}</color>")
	{
		try
		{
			// Convert.ToBoolean treats nonzero numbers as true and also accepts the strings true
			// and false.
			result = Convert.ToBoolean(js["result"]);
			goodsId = Utils.GetInt(js, "goodsID", -1);
			flag = Utils.GetInt(js, "flag", -1);
			base.AnalysisDone = true;
		}
		catch (Exception)
		{
			base.AnalysisDone = false;
			Debuger.LogError("@Error Get ON_SysChargeResult Error");
		}
	}
}
