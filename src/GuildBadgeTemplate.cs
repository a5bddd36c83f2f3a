/*
 * Maps a badge id to the sprite name read from "spritename", which is empty when the key is
 * absent.
 */
using FrameWork;
using SimpleJson;

public class GuildBadgeTemplate : ITemplate
{
    public int ID { get; private set; }

    public string SpriteName { get; private set; }

    public GuildBadgeTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.ID = id;
        this.SpriteName = Utils.GetString(js, "spritename", string.Empty);
    }
}
