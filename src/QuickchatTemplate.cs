/*
 * Holds one quick-chat phrase. Unlike most tables here, "text" is stored raw, without passing
 * through Localization.
 */
using UnityEngine;
using SimpleJson;

public class QuickchatTemplate : FrameWork.ITemplate
{
	public QuickchatTemplate(){}

	#region ITemplate implementation

	public void Analysic (int id, JsonObject js)
	{
		ID = id;
		Text = Utils.GetString( js, "text", string.Empty );
	}

	#endregion

	public int ID {
		get;
		private set;
	}
	public string Text {
		get;
		private set;
	}
}
