/*
 * Turns one JSON record into an ExchangeRecord object, reading contact details from a nested info
 * object.
 */
using FrameWork;
using SimpleJson;

public class ExchangeRecord
{
    public int id;
    public string phone;
    public string time;
    public string address;
    public string name;
    public int status;
    public string content;
    /// <summary>
    /// Missing numeric fields become -1, and missing strings become empty.
    /// </summary>
    public ExchangeRecord(JsonObject js)
    {
        id = Utils.GetInt(js, SimpleKey.id, -1);
        time = Utils.GetString(js, SimpleKey.time, string.Empty);
        status = Utils.GetInt(js, SimpleKey.status, -1);
        content = Utils.GetString(js, SimpleKey.content, string.Empty);

        // phone, name and address come from this nested object, not from the top level.
        JsonObject info = Utils.GetJson(js, SimpleKey.info);

        phone = Utils.GetString(info, SimpleKey.phone, string.Empty);
        name = Utils.GetString(info, SimpleKey.name, string.Empty);
        address = Utils.GetString(info, SimpleKey.address, string.Empty);
    }
}
