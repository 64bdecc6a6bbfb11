using UnityEngine;
using Xunit;

public class BallTests
{
    [Fact]
    public void RoadScrollsAndSpacePushesTheCat()
    {
        Host host = Play.InGame();
        Material road = Play.Get<MeshRenderer>("Road").material;
        float before = road.mainTextureOffset.y;
        host.Run("wait 1");
        // One unit a second, over 1 s and the command's own frame.
        Assert.Equal(before + 1.02f, road.mainTextureOffset.y, 3);
        host.Run("key Space");
        Assert.Equal(10f, Play.Get<Rigidbody>("Cat").velocity.z, 4);
    }
}
