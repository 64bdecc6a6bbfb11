/*
 * Declares an animator, configurable joints, target transforms, separate PhotonView arrays for the
 * joints and the transforms, and a quaternion array, each exposed get-only and assigned through a
 * Set method.
 */
using UnityEngine;
using Photon.Pun;

public interface IRegReplicate
{
    Animator AnimatronicAnim { get; }

    ConfigurableJoint[] ConfJoints { get; }

    Transform[] TargetTransforms { get; }

    PhotonView[] CjointsPhotonViews { get; }

    PhotonView[] TransformsPhotonViews { get; }

    Quaternion[] RegQuaternions { get; }

    void SetRegQuaternions(Quaternion[] qs);

    void SetcJointsPhotonViews(PhotonView[] phViews);
 
    void SetTransformsPhotonViews(PhotonView[] phViews);

    void SetTargetTransforms(Transform[] targetTr);

    void SetCjoints(ConfigurableJoint[] cjoints);

    void SetAnimatronicAnimator(Animator anim);
}
