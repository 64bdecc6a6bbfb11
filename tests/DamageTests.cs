/*
 * Puts hits on the Dummy ragdoll and checks how its joint drives and rigidbody react. A hit of 60
 * zeroes the Neck spring and Arm damper and gives the body a backward velocity. Weak hits,
 * retagged targets and a remote-owned dummy leave everything as it was. The knockdown lasts about
 * five seconds, after which the drives return to 800 spring and 40 damper.
 */
using Photon.Pun;
using UnityEngine;
using Xunit;

public class DamageTests
{
    [Fact]
    public void HardHitKnocksTheDummyDownAndPushesItBack()
    {
        Play.InGame("hit Dummy 60");
        Assert.Equal(0f, Play.Drive("Neck").positionSpring);
        Assert.Equal(0f, Play.Drive("Arm").positionDamper);
        Assert.Equal(-2f, Play.Get<Rigidbody>("Dummy").velocity.z, 4);
    }

    [Fact]
    public void WeakWrongTagOrUndamageableHitsDoNothing()
    {
        // A hit of 50 changes nothing where 60 knocks the dummy down, so the threshold lies
        // between the two; after the two retags, hits of 60 do nothing either.
        Host host = Play.InGame("hit Dummy 50");
        Play.Find("Neck").tag = "Head";
        host.Run("hit Neck 60");
        Play.Find("Dummy").tag = "Body";
        host.Run("hit Dummy 60");
        Assert.Equal(800f, Play.Drive("Neck").positionSpring);
        Assert.Equal(Vector3.zero, Play.Get<Rigidbody>("Dummy").velocity);
        Assert.Equal(Vector3.zero, Play.Get<Rigidbody>("Neck").velocity);
    }

    [Fact]
    public void ARemoteDummyKeepsItsDrives()
    {
        Host host = Play.InGame();
        Play.Get<PhotonView>("Dummy").IsMine = false;
        host.Run("hit Dummy 60");
        Assert.Equal(800f, Play.Drive("Neck").positionSpring);
    }

    [Fact]
    public void KnockedDownDummyRisesAfterFiveSeconds()
    {
        // The hit's frame plus 4.9 s is still down; 0.2 s more passes five seconds and restores
        // the drives.
        Host host = Play.InGame("hit Dummy 60", "wait 4.9");
        Assert.Equal(0f, Play.Drive("Neck").positionSpring);
        host.Run("wait 0.2");
        Assert.Equal(800f, Play.Drive("Neck").positionSpring);
        Assert.Equal(40f, Play.Drive("Arm").positionDamper);
    }

    [Fact]
    public void OwnerKeepsTheBodyIgnoringTheHead()
    {
        Host host = Play.InGame();
        Collider head = Play.Get<Collider>("Dummy");
        Collider neck = Play.Get<Collider>("Neck");
        // Collision is turned back on before each frame, so the assertion shows whether that frame
        // ignored it again.
        Physics.IgnoreCollision(neck, head, false);
        host.Run("show");
        Assert.True(Physics.GetIgnoreCollision(neck, head));
        Play.Get<PhotonView>("Dummy").IsMine = false;
        Physics.IgnoreCollision(neck, head, false);
        host.Run("show");
        Assert.False(Physics.GetIgnoreCollision(neck, head));
    }
}
