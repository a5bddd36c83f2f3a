/*
 * Reads a chair ID and a robot chair list, logging the raw payload and logging an error if reading
 * throws.
 */
using System;
using System.Collections.Generic;

public class ON_AdminRobot
{
	public int chairId;

	public List<object> robotlist;

	public ON_AdminRobot(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_AdminRobot:<color=purple>" + js.ToString() + "</color>");
		try
		{
			// -1 when chairID is absent.
			chairId = ((!js.ContainsKey("chairID")) ? (-1) : Convert.ToInt32(js["chairID"]));
			// The as cast leaves robotlist null when the value is not a list.
			robotlist = js["robotChairIDs"] as List<object>;
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_AdminRobot Error");
		}
	}
}
