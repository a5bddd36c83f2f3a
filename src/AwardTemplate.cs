/*
 * Holds one row: Analysic stores the id, the keyWords string, and the award list built by
 * Item.CreateItemListFromJson.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class AwardTemplate : ITemplate
{
	
	public AwardTemplate()
	{
	}

	public void Analysic(int id, JsonObject js)
	{
		ID = id;
		KeyWords = Utils.GetString(js, "keyWords");
		items = Item.CreateItemListFromJson(Utils.GetJson(js, "award"));
	}

	public string KeyWords { get; private set; }
	/// <summary>
	/// ID
	/// </summary>
	public int ID { get; private set; }

	public List<Item> items { get; private set; }
}
