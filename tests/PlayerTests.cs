/*
 * Checks that only the owning player's input moves its rigidbody and transform and that only the
 * owner drives the follow camera. After MakeRemote clears the PhotonView's IsMine, every value
 * stays where the owner left it.
 */
using Photon.Pun;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static void MakeRemote() => Host.Player.GetComponent<PhotonView>().IsMine = false;

    [Fact]
    public void OwnersBodyIsPushedForwardAndTurnedARemoteOneIsNot()
    {
        Host host = Play.InGame("axis Vertical 1", "axis Horizontal 1");
        Rigidbody rb = Host.Player.GetComponent<Rigidbody>();
        // Both axes held at 1 give 0.04 forward velocity and 0.01 yaw rate; the remote frame must
        // not change either value.
        Assert.Equal(0.04f, rb.velocity.z, 4);
        Assert.Equal(0.01f, rb.angularVelocity.y, 4);
        MakeRemote();
        host.Run("wait 0.1");
        Assert.Equal(0.04f, rb.velocity.z, 4);
        Assert.Equal(0.01f, rb.angularVelocity.y, 4);
    }

    [Fact]
    public void OwnersTransformMovesAndYawsARemoteOneDoesNot()
    {
        Play.InGame("axis Vertical 1", "axis Horizontal 1");
        Transform player = Host.Player.transform;
        NetPlController controller = Host.Player.GetComponent<NetPlController>();
        controller.OnNetPlayrInputController(player, 50, 90);
        // A z of 1 matches 50 times the 0.02 s frame that BallTests reads from the road offset;
        // the remote call must not move it further.
        Assert.Equal(1f, player.position.z, 4);
        Assert.Equal(90f, player.rotation.eulerAngles.y, 2);
        MakeRemote();
        controller.OnNetPlayrInputController(player, 50, 90);
        Assert.Equal(1f, player.position.z, 4);
        Assert.Equal(90f, player.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void CameraFollowsTheOwnersPlayerOnly()
    {
        Host host = Play.InGame("wait 2");
        Transform cam = Play.Bone("Camera");
        // After two seconds the camera sits 3 up and 6 behind; once the remote player jumps to z
        // 10, the camera stays at -6.
        Assert.Equal(3f, cam.position.y, 2);
        Assert.Equal(-6f, cam.position.z, 2);
        MakeRemote();
        Host.Player.transform.position = new Vector3(0, 0, 10);
        host.Run("wait 1");
        Assert.Equal(-6f, cam.position.z, 2);
    }
}
