/*
 * Fills a fish-spawn struct from a JSON message: the fishIDs array, fish type, path, run time,
 * live time and two timestamps, logging the raw payload first.
 */
using System.Collections.Generic;

public struct ON_ADDFISH
{
	public List<object> fishIdList;

	public int count;

	public FrameWork.FishType FishType;

	public int PthType;

	public int FishTime;

	public int LiveTime;

	public long SendTime;

	public long CreateTime;

	public ON_ADDFISH(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_ADDFISH:<color=purple>" + js.ToString() + "</color>");
		fishIdList = new List<object>();
		List<object> array = Utils.GetArray(js, "fishIDs");
		foreach (object item in array)
		{
            // Null entries in fishIDs are dropped, so count reflects only kept IDs: [5, null, 7]
            // gives count 2.
            if (item != null)
		    {
		        fishIdList.Add(item);
		    }
		}
		FishType = (FrameWork.FishType)Utils.GetInt(js, "fishType", -1);
		count = fishIdList.Count;
		PthType = Utils.GetInt(js, "fishPath", -1);
		FishTime = Utils.GetInt(js, "runTime", -1);
		LiveTime = Utils.GetInt(js, "liveTime", -1);
        SendTime = Utils.GetLong(js, "timeStamp", 0L);
        CreateTime = Utils.GetLong(js, "createTime", 0L);
	}
}
