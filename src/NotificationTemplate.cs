/*
 * Reads one local notification row using explicit key checks rather than Utils helpers. An absent
 * hour or minute becomes 0, and an absent msg becomes empty.
 */
using System;
using SimpleJson;

public class NotificationTemplate : FrameWork.ITemplate
{

    public NotificationTemplate()
    {

    }

    #region ITemplate implementation
    public void Analysic(int templateId, JsonObject templateJson)
    {
        TemplateId = templateId;

        Hour = templateJson.ContainsKey("hour") ? Convert.ToInt32(templateJson["hour"]) : 0;
        Minute = templateJson.ContainsKey("minute") ? Convert.ToInt32(templateJson["minute"]) : 0;

        Msg = templateJson.ContainsKey("msg") ? templateJson["msg"].ToString() : string.Empty;

        // Unlike the other fields, an absent "isLoop" means true, so a row {"hour":21,"minute":30}
        // gives Hour 21, Minute 30, empty Msg and IsLoop true.
        IsLoop = templateJson.ContainsKey("isLoop") ? Convert.ToBoolean(templateJson["isLoop"]) : true;
    }
    #endregion

    public int TemplateId
    {
        get;
        private set;
    }
    public int Hour
    {
        get;
        private set;
    }
    public int Minute
    {
        get;
        private set;
    }
    public string Msg
    {
        get;
        private set;
    }
    public bool IsLoop
    {
        get;
        private set;
    }
}
