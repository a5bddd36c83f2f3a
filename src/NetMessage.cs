/*
 * Wraps a JSON object in a named message that logs itself through NGUIDebug.Log when it is built.
 * Each subclass hands its name and the JSON to the base constructor, which logs before the
 * subclass parses anything. The subclass then reads an integer "result" inside a try and fills
 * either the payload or the message text from it. A thrown exception calls DoWhenAnalysisError,
 * which clears AnalysisDone and logs the JSON in red.
 */
using UnityEngine;
using SimpleJson;

public class NetMessage {
	protected JsonObject m_jsonObject;
	protected string m_messageName = string.Empty;
	protected bool m_logNeeded = true;
	protected string m_logformat = "{0}:<color=darkblue>{1}</color>";
	public bool AnalysisDone = true;

	/// <summary>
	/// m_logNeeded still holds its initial true when it is checked here, so this overload always
	/// logs. In the format, {0} takes the name and {1} takes the JSON text.
	/// </summary>
	public NetMessage(string name, JsonObject js,string logformat="{0}:<color=darkblue>{1}</color>") {
		m_messageName = name;
		m_jsonObject = js;
		m_logformat = logformat;
		if (m_logNeeded) {
			NGUIDebug.Log(string.Format(m_logformat, m_messageName, m_jsonObject.ToString()));
		}
	}

	/// <summary>
	/// This overload keeps the default m_logformat and lets the caller turn logging off. With
	/// logNeeded false, neither this constructor nor DoWhenAnalysisError writes anything.
	/// </summary>
	public NetMessage(string name, JsonObject js,bool logNeeded) {
		m_messageName = name;
		m_jsonObject = js;
		m_logNeeded = logNeeded;
		if (m_logNeeded) {
			NGUIDebug.Log(string.Format(m_logformat, m_messageName, m_jsonObject.ToString()));
		}
	}

	protected void DoWhenAnalysisError() {
		AnalysisDone = false;
		if (m_logNeeded) {
			NGUIDebug.Log(string.Format("{0}:<color=red>{1}</color>", m_messageName + " analysis error:", m_jsonObject.ToString()));
		}
	}
	
}

//更改炮值
public class GetChangGunValue : NetMessage {
    public int result = -1;
    public string message = string.Empty;
    public int gunValue;
    public GetChangGunValue(JsonObject jo): base("GetChangGunValue", jo, "{0}:<color=darkblue>{1}</color>") {
        try
        {
            // A missing "result" key yields -1, the same as the field's initial value, so that
            // case falls to the else branch and sets the failure text.
            result = Utils.GetInt(jo, "result", -1);
            if (result == 0)
            {
                gunValue = Utils.GetInt(jo, "gunValue", -1);
            }
            else
            {
                message = "切换炮值失败";
            }
        }
        catch (System.Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

//获取活动信息
public class GetActiveInfoMes : NetMessage 
{
    public int result = -1;
    public string message = string.Empty;
    public JsonObject json;
    public GetActiveInfoMes(JsonObject jo) : base("GetActiveInfoMes", jo, "{0}:<color=darkblue>{1}</color>")
    {
        try
        {
            // A missing key also gives -1, which here selects the not-open text rather than the
            // generic failure. For example, result 2 reaches the final else branch.
            result = Utils.GetInt(jo, "result", -1);
            if (result == 0)
            {
                json = Utils.GetJson(jo, "data");
            }
            else if(result==-1)
            {
                message = "活动未开启";
            }
            else 
            {
                message = "获取活动信息失败";
            }
        }
        catch (System.Exception)
        {
            DoWhenAnalysisError();
        }
    }
}

//获取活动列表
public class GetActiveListMes : NetMessage
{
    public int result = -1;
    public string message = string.Empty;
    public JsonArray ja;
    public GetActiveListMes(JsonObject jo) : base("GetActiveListMes", jo, "{0}:<color=darkblue>{1}</color>")
    {
        try
        {
            result = Utils.GetInt(jo, "result", -1);
            if (result == 0)
            {
                ja = Utils.GetArray(jo, "data");
            }
            else if(result == -1)
            {

                message = "暂无活动开启";
            }
            else
            {

                message = "获取活动列表信息失败";
            }
        }
        catch (System.Exception)
        {
            DoWhenAnalysisError();
        }
    }
}
