/*
 * Reads one scrolling message row. The message key is localized, show defaults to true, and an
 * optional scene name is turned into an EN_SCENE_TYPE value.
 */
using System;
using SimpleJson;

public class PaoMaDengTemplate : FrameWork.ITemplate
{
	#region ITemplate implementation

    public bool show
    {
        get;
        private set;
    }

    public FrameWork.EN_SCENE_TYPE Scene
    {
        get;
        private set;
    }

	public void Analysic (int templateId, JsonObject templateJson)
	{
		TemplateID = templateId;
		Type = Utils.GetInt( templateJson, "type", -1 );
		Message = Localization.Get(Utils.GetString(templateJson, "message", string.Empty));
        show = Utils.GetBool(templateJson, "show", true);
        string scene = Utils.GetString(templateJson, "scene", string.Empty);
        // Enum.Parse ignores case here but throws ArgumentException for an unknown name. An empty
        // scene leaves Scene at the enum's default value.
        if (!string.IsNullOrEmpty(scene))
            Scene = (FrameWork.EN_SCENE_TYPE)Enum.Parse(typeof(FrameWork.EN_SCENE_TYPE), scene, true);
	}

	#endregion

	public int TemplateID {
		get;
		private set;
	}

	public int Type {
		get;
		private set;
	}

	public string Message {
		get;
		private set;
	}
}
