/*
 * Holds one row: the id and the name string read from JSON without localization.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class EmojiTemplate:ITemplate
{
	
	public EmojiTemplate()
	{
		
	}
    public void Analysic(int id, JsonObject js)
    {
		ID=id;
		Name = Utils.GetString(js, "name");
    }
/// <summary>
/// ID
/// </summary>
	public int ID { get;private set; }
/// <summary>
/// 表情的名字
/// </summary>
    public string Name { get; private set; }
}
