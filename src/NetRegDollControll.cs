/*
 * Base component that stores the ragdoll state RegDollAnimatronics reads and writes, and wraps
 * those static calls with this object's cached interfaces and PhotonView. Awake caches these
 * references before running the subclass hook, so the wrappers work from YourAwake onward. The
 * init wrapper fills the arrays that the replicator and controller index. The leg wrappers only
 * change the standing, side and kick flags that the friction system reads each frame.
 */
using UnityEngine;
using RegDollSystem;
using Photon.Pun;

public abstract class NetRegDollControll : MonoBehaviour, IRegReplicate, ILegSinghron
{
    IRegReplicate _iregRepli;
    ILegSinghron _ilegSin;
    PhotonView _phView;
    /// <summary>
    /// RegDollQuaternionAwakeInit fills this with one entry per target transform. Each entry is
    /// identity after that init, and the replicator multiplies it into every joint's target
    /// rotation.
    /// </summary>
    public Quaternion[] RegQuaternions { get; protected set; }
    public Transform[] TargetTransforms { get; protected set; }
    public PhotonView[] CjointsPhotonViews { get; protected set; }
    public PhotonView[] TransformsPhotonViews { get; protected set; }
    public ConfigurableJoint[] ConfJoints { get; protected set; }
    public Animator AnimatronicAnim { get; protected set; }
    /// <summary>
    /// IsStand, IsOnLeft and IsMMAKick change only through the setters below, and they choose the
    /// branch LegFrictSystem takes.
    /// </summary>
    public bool IsStand { get; protected set; }
    public bool IsOnLeft { get; protected set; }
    public PhysicMaterial ZeroFrictMat { get; protected set; }
    public PhysicMaterial MaxFrict { get; protected set; }
    public bool IsMMAKick { get; protected set; }
    
    public void SetRegQuaternions(Quaternion[] qs)
    {
        RegQuaternions = qs;
    }

    public void SetcJointsPhotonViews(PhotonView[] phViews)
    {
        CjointsPhotonViews = phViews;
    }

    public void SetTransformsPhotonViews(PhotonView[] phViews)
    {
        TransformsPhotonViews = phViews;
    }

    public void SetTargetTransforms(Transform[] targetTr)
    {
        TargetTransforms = targetTr;
    }

    public void SetCjoints(ConfigurableJoint[] cjoints)
    {
        ConfJoints = cjoints;
    }

    public void SetAnimatronicAnimator(Animator anim)
    {
        AnimatronicAnim = anim;
    }

    public void SetPhysMat(PhysicMaterial zeroF, PhysicMaterial maxF)
    {
        ZeroFrictMat = zeroF;
        MaxFrict = maxF;
    }

    public void SetLegsSide(bool isLeft)
    {
        IsOnLeft = isLeft;
    }

    public void SetStand(bool isStand)
    {
        IsStand = isStand;
    }
    
    public void SetMMAkick(bool isMMaKick)
    {
        IsMMAKick = isMMaKick;
    }

    private void Awake() 
    {
        // GetComponent returns the first matching component on this GameObject; since this class
        // implements both interfaces, that is this component unless another implementer comes
        // earlier.
        _iregRepli = GetComponent<IRegReplicate>();
        _ilegSin = GetComponent<ILegSinghron>();
        _phView = GetComponent<PhotonView>();
        YourAwake();
    }

    protected abstract void YourAwake();

    public void OnAnimatronicQuaternionsInit(Transform[] targetTransforms,ConfigurableJoint[] cJoints, Animator anim, PhysicMaterial zeroFrict, PhysicMaterial maxFrict)
    {
        RegDollAnimatronics.RegDollQuaternionAwakeInit(_iregRepli, _ilegSin, targetTransforms, cJoints,_phView, anim, zeroFrict, maxFrict);
    }
    
    public void OnAnimatronicReplicator(ConfigurableJoint[] cJoints, Transform[] targetTransforms)
    {
        RegDollAnimatronics.RegDollReplicateTransforms(cJoints, targetTransforms, _iregRepli, _phView);
    }  

    public void OnAnimatronicController(string movementName, string attackName, Transform rotateElement, Transform pivot, float rotateForce)
    {
        RegDollAnimatronics.RegDollAnimatronicController(_iregRepli, movementName, attackName, _phView, rotateElement, pivot, rotateForce);
    }

    public void OnLegFrictSystem(Collider lefLegColl, Collider rightLegColl, ConstantForce[] cForce)
    {
        RegDollAnimatronics.LegFrictSystem(_ilegSin, lefLegColl, rightLegColl, cForce);
    }  

    /// <summary>
    /// Left leg planted: LegFrictSystem then gives the left leg full friction and extra mass, and
    /// the right leg none.
    /// </summary>
    public void OnLeftLegFrict()
    {
        SetStand(false);
        SetLegsSide(true);
    }
    
    public void OnRighttLegFrict()
    {
        SetStand(false);
        SetLegsSide(false);
    }

    public void OnStanding()
    {
        SetStand(true);
    }

    public void OffStanding()
    {
        SetStand(false);
    }

    public void OnMMAKick()
    {
        SetMMAkick(true);
    }

    public void OffMMAKick()
    {
        SetMMAkick(false);
    }
}
