/*
 * Only logs the raw payload; the message carries no fields and the try block reads nothing.
 */
using System;

public class ON_RefreshClientStatus
{
	public ON_RefreshClientStatus(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_RefreshClientStatus:<color=purple>" + js.ToString() + "</color>");
		try
		{
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_RefreshClientStatus Error");
		}
	}
}
