/*
 * Holds one row keyed by fish type. Analysic stores the row id in FishType and copies the room
 * names, the rank text and the appearTime int.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class FishKingTemplate : ITemplate
{
	
	public FishKingTemplate()
	{
	}

	public void Analysic(int id, JsonObject js)
	{
		FishType = id;
		RoomsName = Utils.GetString(js, "roomsName");
		RankDes = Utils.GetString(js, "rankDes");
		AppearTime = Utils.GetInt(js, "appearTime");


	}
/// <summary>
/// 鱼ID
/// </summary>
	public int FishType { get; private set; }
 
	public string RoomsName { get;private set; }

	public string RankDes { get;private set; }

	public int AppearTime { get;private set; }
}
