/*
 * Maps a room id, the row id, to a localized "desc" label, which is empty when absent.
 */
using SimpleJson;

public class RoomSkipLabTemplate : FrameWork.ITemplate
{
    public RoomSkipLabTemplate() { }

    #region ITemplate implementation

    public void Analysic(int templateId, JsonObject templateJson)
    {
        RoomId = templateId;
        Desc = Localization.Get(Utils.GetString(templateJson, "desc", string.Empty));
    }

    #endregion

    public int RoomId
    {
        get;
        private set;
    }
    public string Desc
    {
        get;
        private set;
    }
}
