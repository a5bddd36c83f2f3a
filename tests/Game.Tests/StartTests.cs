using Xunit;

// The start: boot -> Loading -> Login, the tourist login through the game-server stand-in, then the hall.
public class StartTests
{
    [Fact]
    public void TouristLoginReachesTheHallWithThePlayersGoldAndDiamonds()
    {
        Play.StartToHall();
        // Gold appears abbreviated with the 万 unit, while diamonds appear as a plain number.
        Assert.Equal("10.0万", Play.Label("UI Root/MainViewV1(Clone)/Money/Label"));
        Assert.Equal("500", Play.Label("UI Root/MainViewV1(Clone)/Diamond/Label"));
    }
}
