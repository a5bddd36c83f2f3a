/*
 * Holds one row. Analysic stores the two icon names and builds one Item from activeDemand. It
 * builds two Item lists from minAward and maxAward and reads the next value.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class ActivityTemplate : ITemplate
{
	/// <summary>
	/// ID
	/// </summary>
	public int ID { get; private set; }
	public string CloseIcon { get; private set; }
	public string OpenIcon { get; private set; }
	public Item ActiveCondition { get; private set; }
	public List<Item> MinAwardList { get; private set; }
	public List<Item> MaxAwardList { get; private set; }
	public int Next { get; private set; }
	public void Analysic(int id, JsonObject js)
	{
		ID = id;
		CloseIcon = Utils.GetString(js, "closeIcon");
		OpenIcon = Utils.GetString(js, "openIcon");
		// The condition is built with the single-Item factory, while the two award fields use the
		// list factory.
		ActiveCondition = Item.CreateItemFromJson(Utils.GetJson(js, "activeDemand"));
		MinAwardList = Item.CreateItemListFromJson(Utils.GetJson(js, "minAward"));
		MaxAwardList = Item.CreateItemListFromJson(Utils.GetJson(js, "maxAward"));
		Next = Utils.GetInt(js, "next");
	}
}
