using Xunit;
using static Play;

public class GameManagerTests
{
    [Fact]
    public void BusLevelStartsInTheBusWithItsCameraAndTheMinimapOnIt()
    {
        Level(3);
        Assert.True(Shown("bus"));
        Assert.True(Shown("busCam"));
        Assert.False(Shown("robot"));
        Assert.Same(Obj("bus"), Get<bl_MiniMap>("bl_MiniMaphandler").m_Target);
    }
}
