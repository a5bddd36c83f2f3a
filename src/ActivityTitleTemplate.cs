/*
 * Holds one row, storing its id and the name and icon strings as read, without localization.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class ActivityTitleTemplate:ITemplate
{
	
	public ActivityTitleTemplate()
	{
	}

	public void Analysic(int id, JsonObject js)
	{
		ID = id;
		Name = Utils.GetString(js, "name");
		Icon = Utils.GetString(js, "icon");

	}
	/// <summary>
	/// ID
	/// </summary>
	public int ID { get; private set; }

	public string Name { get; private set; }

	public string Icon { get; private set; }

}
