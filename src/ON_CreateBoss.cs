/*
 * Reads a boss spawn: its ID, remaining time, part count and optional boss and part position
 * lists, logging an error on failure.
 */
using System;
using System.Collections.Generic;

public class ON_CreateBoss
{
	public int bossId;

	public int leftTime;

	public int partNum;

	public List<object> boss;

	public List<object> parts;

	public ON_CreateBoss(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_CreateBoss:<color=purple>" + js.ToString() + "</color>");
		try
		{
			bossId = Convert.ToInt32(js["bossID"]);
			// Integer division truncates: restTime 2500 gives leftTime 2.
			leftTime = Convert.ToInt32(js["restTime"]) / 1000;
			partNum = Convert.ToInt32(js["partNum"]);
			// Null when the key is absent or the value is not a list.
			boss = ((!js.ContainsKey("bossPosition")) ? null : (js["bossPosition"] as List<object>));
			parts = ((!js.ContainsKey("partsPosition")) ? null : (js["partsPosition"] as List<object>));
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_CreateBoss Error");
		}
	}
}
