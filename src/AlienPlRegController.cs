/*
 * Drives a physics ragdoll that follows an animated rig over the network. Start builds the shared
 * joint and target arrays once the base Awake has cached its interfaces. Each physics step first
 * copies the rig's pose onto the joints and then reads player input. Each frame then sets leg
 * friction, mass and constant forces from the stance flags.
 */
using UnityEngine;

public class AlienPlRegController : NetRegDollControll
{
    [SerializeField] protected Transform[] TargetsTransforms;
    [SerializeField] protected ConfigurableJoint[] RegDollMuscles;
    [SerializeField] protected Animator AnimatronicAnimator;
    [SerializeField] protected string MovementName;
    [SerializeField] protected string AttackName;
    [SerializeField] protected Collider LeftLeg;
    [SerializeField] protected Collider RightLeg;
    [SerializeField] protected PhysicMaterial ZeroFrictionMat;
    [SerializeField] protected PhysicMaterial MaxFrictionMat;
    [SerializeField] protected Transform RotateElement;
    [SerializeField] protected Transform Pivot;
    [SerializeField] protected ConstantForce[] ConstForce;
    [SerializeField][Range(1,100)] protected float RotateForce;
    
    protected override void YourAwake()
    {
        
    }

    void Start()
    {
        OnAnimatronicQuaternionsInit(TargetsTransforms, RegDollMuscles, AnimatronicAnimator ,ZeroFrictionMat, MaxFrictionMat);
    }

    private void FixedUpdate()
    {   
        OnAnimatronicReplicator(RegDollMuscles, TargetsTransforms);
        // The replicator runs before the controller, so joints follow the pose from before this
        // step's input. RotateForce (1 to 100) becomes degrees of yaw per physics step at full
        // Horizontal input.
        OnAnimatronicController(MovementName, AttackName, RotateElement, Pivot, RotateForce);
    }

   private void Update()
    {
        OnLegFrictSystem(LeftLeg, RightLeg, ConstForce);
    }
}
