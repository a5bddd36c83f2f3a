/*
 * Reads the remaining match time and remaining challenge count, parsing each value's text as an
 * int; failures are logged.
 */
using System;

public class ON_SysMatchTime
{
	public int time;

	public int challengeTime;

	public ON_SysMatchTime(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_SysMatchTime:<color=purple>" + js.ToString() + "</color>");
		try
		{
			time = int.Parse(js["remainTime"].ToString());
			challengeTime = int.Parse(js["remainChallengeTimes"].ToString());
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_SysMatchTime Error");
		}
	}
}
