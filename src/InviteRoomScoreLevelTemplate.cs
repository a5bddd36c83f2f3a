/*
 * One invite room score level: a fish score threshold, a coin award and the owner award amount.
 */
using FrameWork;
using SimpleJson;

public class InviteRoomScoreLevelTemplate : ITemplate
{
    public int Id { get; private set; }

    public ulong FishScore { get; private set; }

    public ulong CoinAward { get; private set; }

    public int PropAwardAmount { get; private set; }

    public InviteRoomScoreLevelTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.Id = id;
        this.FishScore = Utils.GetULong(js, "fishScore", 0UL);
        // Only the "1001" entry inside "coinAward" is read, and any other entries are ignored.
        this.CoinAward = Utils.GetULong(Utils.GetJson(js, "coinAward"), "1001", 0UL);
        this.PropAwardAmount = Utils.GetInt(Utils.GetJson(js, "ownerAward"), "amount", -1);
    }
}
