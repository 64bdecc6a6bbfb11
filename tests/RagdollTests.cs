/*
 * Checks how the ragdoll's ConfigurableJoints follow the animated bones, and how input and
 * animation events set the animator, the pivot and the leg physics. An owner's joint target
 * becomes the inverse of the bone rotation at once, while a remote one only steps toward it. Each
 * leg summary reads as physic material name, mass, constant force y and relative torque x.
 */
using Photon.Pun;
using UnityEngine;
using Xunit;

public class RagdollTests
{
    static float TargetX(string joint) => Play.Get<ConfigurableJoint>(joint).targetRotation.eulerAngles.x;
    static float Yaw(string bone) => Play.Bone(bone).rotation.eulerAngles.y;

    static string Legs()
    {
        string Leg(string name) => $"{Play.Get<Collider>(name).material.name} {Play.Get<Rigidbody>(name).mass} {Play.Get<ConstantForce>(name).force.y} {Play.Get<ConstantForce>(name).relativeTorque.x}";
        return Leg("LeftLeg") + ", " + Leg("RightLeg");
    }

    [Fact]
    public void JointTargetTurnsOppositeTheAnimatedBone()
    {
        Play.InGame("pose BodyBone 30 0 0", "pose LeftLegBone 0 0 20");
        // A 30 degree bone gives the Body a target of -30, read back as 330; LeftLeg's 20 on z
        // becomes 340, and the unposed RightLeg stays at 0.
        Assert.Equal(330f, TargetX("Body"), 2);
        Assert.Equal(340f, Play.Get<ConfigurableJoint>("LeftLeg").targetRotation.eulerAngles.z, 2);
        Assert.Equal(0f, TargetX("RightLeg"), 2);
    }

    [Fact]
    public void RemoteJointTargetStepsTowardTheBone()
    {
        Host host = Play.InGame();
        Host.Player.GetComponent<PhotonView>().IsMine = false;
        host.Run("pose BodyBone 40 0 0");
        // In one frame the remote target covers 4 of the bone's 40 degrees, a tenth of the way:
        // 360 - 4 = 356.
        Assert.Equal(356f, TargetX("Body"), 1);
    }

    [Fact]
    public void InputDrivesTheAnimatorAndThePivot()
    {
        Host host = Play.InGame("axis Vertical 1", "click");
        Animator animator = Host.Player.GetComponent<Animator>();
        Assert.Equal(1f, animator.GetFloat("Speed"));
        Assert.True(animator.GetBool("Attack"));
        host.Run("axis Horizontal 1");
        host.Run("show");
        Assert.Equal(20f, Yaw("Pivot"), 2);
        Assert.Equal(10f, Yaw("RotateElement"), 2);
    }

    [Fact]
    public void AnimationEventsSetTheLegsFriction()
    {
        Host host = Play.InGame("event OnLeftLegFrict");
        Assert.Equal("MaxFriction 100 0 5000, ZeroFriction 20 0 5000", Legs());
        host.Run("event OnRighttLegFrict");
        Assert.Equal("ZeroFriction 20 0 5000, MaxFriction 100 0 5000", Legs());
        host.Run("event OnStanding");
        Assert.Equal("MaxFriction 20 0 0, MaxFriction 20 0 0", Legs());
        host.Run("event OffStanding");
        host.Run("event OnMMAKick");
        // During the kick both legs carry 2200 up and -5000 torque; OnStanding then lowers only
        // the right leg's mass to 20, and OffMMAKick puts both legs back to the standing values.
        Assert.Equal("ZeroFriction 20 2200 -5000, MaxFriction 100 2200 -5000", Legs());
        host.Run("event OnStanding");
        Assert.Equal("ZeroFriction 20 2200 -5000, MaxFriction 20 2200 -5000", Legs());
        host.Run("event OffMMAKick");
        Assert.Equal("MaxFriction 20 0 0, MaxFriction 20 0 0", Legs());
    }
}
