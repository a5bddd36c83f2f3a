/*
 * Reads a row of the same "online" table as an online gift, using explicit key checks. Numeric
 * fields are converted through their string form, so a non-numeric text value makes
 * Convert.ToInt32 throw a FormatException. An absent key becomes 0 or empty.
 */
using System;
using SimpleJson;

public class OnlineGiftTemplate : FrameWork.ITemplate
{

    public OnlineGiftTemplate()
    {

    }

    #region ITemplate implementation
    public void Analysic(int templateId, JsonObject templateJson)
    {
        TemplateId = templateId;
        OnlineItemId = templateJson.ContainsKey("id") ? Convert.ToInt32(templateJson["id"].ToString()) : 0;

        Icon = templateJson.ContainsKey("icon") ? templateJson["icon"].ToString() : string.Empty;

        Nums = templateJson.ContainsKey("counts") ? Convert.ToInt32(templateJson["counts"].ToString()) : 0;
    }
    #endregion

    public int TemplateId
    {
        get;
        private set;
    }
    public string Icon
    {
        get;
        private set;
    }
    public int OnlineItemId
    {
        get;
        private set;
    }
    public int Nums
    {
        get;
        private set;
    }
}
