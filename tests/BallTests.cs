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
        Assert.Equal(before + 1f, road.mainTextureOffset.y, 3);
        host.Run("key Space");
        Assert.Equal(10f, Play.Get<Rigidbody>("Cat").velocity.z, 4);
    }
}
