/*
 * Static logic for a networked ragdoll whose ConfigurableJoints follow an animated rig. Init fills
 * the shared arrays and zeroes rotations. The replicator turns each target's local rotation into a
 * joint target, the controller feeds input to the animator and turns a pivot, and the leg system
 * shifts friction, mass and constant forces by stance. Damage is handed off in two steps:
 * OnDamaged sets a flag on the struck object, RegTakeDamage zeroes its joint drives, and Rising
 * later restores the drive values GetRegDollParametres saved.
 */
using UnityEngine;
using Photon.Pun;

namespace RegDollSystem
{
    public class RegDollAnimatronics
    {
        public static void RegCollsIgnorCollision(Collider[] colls1, Collider colls2, bool isCollis, PhotonView phView)
        {
            // Only the owning client changes these pairs; true ignores collisions between each
            // collider in colls1 and colls2, and false restores them.
            if(phView.IsMine)
            {
                for (int i = 0; i < colls1.Length; i++)
                {
                    Physics.IgnoreCollision(colls1[i], colls2, isCollis);
                }
            }
        }

        public static void GetRegDollParametres(IMuscleParametres iMuscle, ConfigurableJoint[] _cJoints)
        {
            // New arrays sized to the joint list replace any earlier ones, so a second call takes
            // a new snapshot of the drives as they are at that moment.
            iMuscle.SetConfigJ(new ConfigurableJoint[_cJoints.Length]);
            iMuscle.SetAllSpringParamtresValues(new float[_cJoints.Length]);
            iMuscle.SetAllDamperParamtresValues(new float[_cJoints.Length]);

            for (int i = 0; i < _cJoints.Length; i++)
            {
                iMuscle.ConfigJ[i] = _cJoints[i];
                iMuscle.AllSpringParametres[i] = iMuscle.ConfigJ[i].slerpDrive.positionSpring;
                iMuscle.AllDamperParametres[i] = iMuscle.ConfigJ[i].slerpDrive.positionDamper;
            }
        }

        public static void Rising(IMuscleParametres iMuscle)
        {
            // Only the first joint is checked, so ConfigJ must not be empty, and a zero spring on
            // joint 0 is read as the limp state. While it stays zero, the timer flag is raised
            // again on every call.
            if (iMuscle.ConfigJ[0].slerpDrive.positionSpring == 0f)
            {
                iMuscle.SetTimer(true);
            }

            if (iMuscle.IsRising)
            {
                for (int i = 0; i < iMuscle.ConfigJ.Length; i++)
                {
                    JointDrive jd = iMuscle.ConfigJ[i].slerpDrive;
                    jd.positionSpring = iMuscle.AllSpringParametres[i];
                    jd.positionDamper = iMuscle.AllDamperParametres[i];
                    iMuscle.ConfigJ[i].slerpDrive = jd;
                }
                iMuscle.SetRising(false);
            }
        }

        /// <summary>
        /// All arrays are sized by targetTransforms, but the first loop runs over cJoints and the
        /// second indexes cJoints by target index, so both arrays must have the same length and
        /// matching order.
        /// </summary>
        public static void RegDollQuaternionAwakeInit(IRegReplicate iregRepli ,ILegSinghron ilegSin ,Transform[] targetTransforms, ConfigurableJoint[] cJoints, PhotonView phView, Animator anim, PhysicMaterial zerofrict, PhysicMaterial maxFrict)
        {
            ilegSin.SetPhysMat(zerofrict, maxFrict);
            iregRepli.SetRegQuaternions(new Quaternion[targetTransforms.Length]);
            iregRepli.SetTransformsPhotonViews(new PhotonView[targetTransforms.Length]);
            iregRepli.SetcJointsPhotonViews(new PhotonView[targetTransforms.Length]);
            iregRepli.SetTargetTransforms(new Transform[targetTransforms.Length]);
            iregRepli.SetCjoints(new ConfigurableJoint[targetTransforms.Length]);
            iregRepli.SetAnimatronicAnimator(anim);
            for (int i = 0; i < cJoints.Length; i++)
            {
                iregRepli.CjointsPhotonViews[i] = cJoints[i].GetComponent<PhotonView>();
                iregRepli.TransformsPhotonViews[i] = targetTransforms[i].GetComponent<PhotonView>();
                iregRepli.ConfJoints[i] = cJoints[i].GetComponent<ConfigurableJoint>();
                iregRepli.TargetTransforms[i] = targetTransforms[i];
            }

            for (int j = 0; j < targetTransforms.Length; j++)
            {
                // Each target is set to world identity and its joint copies that rotation, so
                // every RegQuaternions entry ends up as identity.
                iregRepli.TargetTransforms[j].rotation = Quaternion.identity;
                cJoints[j].transform.rotation = iregRepli.TargetTransforms[j].rotation;
                iregRepli.RegQuaternions[j] = iregRepli.TargetTransforms[j].rotation;
            }
        }

        public static void RegDollReplicateTransforms(ConfigurableJoint[] Cjoints, Transform[] targetTransforms, IRegReplicate iregRepli, PhotonView phView)
        {
            if (phView.IsMine)
            {
                // The owner sets each joint's goal at once; with RegQuaternions at identity, the
                // goal is just the inverse of the target's local rotation.
                for (int i = 0; i < Cjoints.Length; i++)
                {
                    Cjoints[i].targetRotation = Quaternion.Inverse(targetTransforms[i].localRotation).normalized * iregRepli.RegQuaternions[i];
                }
            }

            for (int i = 0; i < Cjoints.Length; i++)
            {
                if (!phView.IsMine)
                {
                    // Other clients move toward the same goal in steps. The step cap is the angle
                    // between the joint's current target and the target's local rotation, divided
                    // by PhotonNetwork.SerializationRate; for example, 30 degrees at a rate of 10
                    // allows 3 degrees per call.
                    float Angle = Quaternion.Angle(Cjoints[i].targetRotation, targetTransforms[i].localRotation);
                    Quaternion Goal = Quaternion.Inverse(targetTransforms[i].localRotation).normalized * iregRepli.RegQuaternions[i];
                    Cjoints[i].targetRotation = Quaternion.RotateTowards(Cjoints[i].targetRotation, Goal, Angle * (1.0f / PhotonNetwork.SerializationRate));
                }
            }
        }

        public static void RegDollAnimatronicController(IRegReplicate iregRipli, string movementName, string attackName, PhotonView phView, Transform rotateElement, Transform pivot, float rotateForce)
        {
            if (phView.IsMine)
            {
                iregRipli.AnimatronicAnim.SetFloat(movementName, Input.GetAxis("Vertical"));
                // rotateElement takes the pivot's rotation before the pivot turns, so it trails
                // the pivot by one call; for example, Horizontal 1 with rotateForce 5 turns the
                // pivot 5 degrees about Y per call.
                rotateElement.rotation = pivot.rotation;
                pivot.Rotate(0, Input.GetAxis("Horizontal") * rotateForce, 0);
                
                if (Input.GetMouseButtonDown(0))
                {
                    iregRipli.AnimatronicAnim.SetTrigger(attackName);
                }
            }
        }

        public static void LegFrictSystem(ILegSinghron ilegSin, Collider leftLegCollider, Collider rightLegCollider, ConstantForce[] cForce)
        {
            // Branches on IsMMAKick and then on IsStand; the side flag matters only when the
            // ragdoll is neither kicking nor standing.
            if (ilegSin.IsMMAKick)
            {
                if (!ilegSin.IsStand)
                {
                    // Kick while not standing: each call gives the right leg an upward impulse of
                    // 5, every constant force gets torque -5000 on local X and force 2200 up, and
                    // the right leg's mass goes to 100.
                    rightLegCollider.attachedRigidbody.AddForce(Vector3.up * 5, ForceMode.Impulse);
                    for (int i = 0; i < cForce.Length; i++)
                    {
                        cForce[i].relativeTorque = new Vector3(-5000, 0, 0);
                        cForce[i].force = new Vector3(0f, 2200f, 0f);
                        rightLegCollider.attachedRigidbody.mass = 100;
                    }
                }
                else
                {
                    for (int i = 0; i < cForce.Length; i++)
                    {
                        // The mass reset sits inside the loop, so it only happens when cForce has
                        // at least one element.
                        rightLegCollider.attachedRigidbody.mass = 20;
                    }
                }
            }
            else
            {
                if (!ilegSin.IsStand)
                {
                    if (!ilegSin.IsMMAKick)
                    {
                        for (int i = 0; i < cForce.Length; i++)
                        {
                            cForce[i].force = Vector3.zero;
                            cForce[i].relativeTorque = new Vector3(5000, 0, 0);
                        }
                        // The planted side gets MaxFrict, mass 100 and a downward impulse of 5 on
                        // each call, while the other side gets zero friction and mass 20; the
                        // constant forces lose their lift and switch torque to +5000 on X.
                        if (ilegSin.IsOnLeft)
                        {
                            leftLegCollider.material = ilegSin.MaxFrict;
                            rightLegCollider.material = ilegSin.ZeroFrictMat;
                            if (leftLegCollider.attachedRigidbody != null)
                            {
                                leftLegCollider.attachedRigidbody.mass = 100; 
                                leftLegCollider.attachedRigidbody.AddForce(-Vector3.up * 5, ForceMode.Impulse);
                               
                            }
                            if (rightLegCollider.attachedRigidbody != null)
                            {
                                rightLegCollider.attachedRigidbody.mass = 20;
                            } 
                        }
                        else
                        {
                            rightLegCollider.material = ilegSin.MaxFrict;
                            leftLegCollider.material = ilegSin.ZeroFrictMat;
                            if (rightLegCollider.attachedRigidbody != null)
                            {
                                rightLegCollider.attachedRigidbody.mass = 100;
                                rightLegCollider.attachedRigidbody.AddForce(-Vector3.up * 5, ForceMode.Impulse); 
                                
                            }
                            if (leftLegCollider.attachedRigidbody != null)
                            {
                                leftLegCollider.attachedRigidbody.mass = 20;
                            }
                        }
                    }
                }
                else
                {
                    // Standing on both legs: both get full friction, all constant forces are
                    // cleared, and both masses return to 20.
                    leftLegCollider.material = ilegSin.MaxFrict;
                    rightLegCollider.material = ilegSin.MaxFrict;

                    for (int i = 0; i < cForce.Length; i++)
                    {
                        cForce[i].force = Vector3.zero;
                        cForce[i].relativeTorque = Vector3.zero;
                    }
                    if (rightLegCollider.attachedRigidbody != null)
                    {
                        rightLegCollider.attachedRigidbody.mass = 20;
                    }
                    if (leftLegCollider.attachedRigidbody != null)
                    {
                        leftLegCollider.attachedRigidbody.mass = 20;
                    }
                }
            }
        }

        public static void OnDamaged(Collision collis, string colTagName, float maxImpulseMagnitude)
        {
            // The other collider must carry colTagName and the impulse must be strictly larger
            // than the threshold: with maxImpulseMagnitude 50, an impulse of 60 counts and exactly
            // 50 does not.
            if (collis.collider.tag == colTagName)
            {
                if (collis.impulse.magnitude > maxImpulseMagnitude)
                {   
                    IregDamage iregDam;
                    collis.collider.TryGetComponent(out iregDam);
                    if(iregDam != null)
                    {
                        // Only the flag is set here; RegTakeDamage zeroes the drives later on the
                        // client that owns that ragdoll. The struck body is also pushed by an
                        // impulse of 10 against its own forward direction.
                        iregDam.SetDamaged(true);
                        collis.rigidbody.AddForce(-collis.rigidbody.transform.forward * 10, ForceMode.Impulse);
                    }
                }
            }
        }

        public static void RegTakeDamage(IregDamage iregDam, ConfigurableJoint[] cJoints ,PhotonView phView)
        {
            // Only the owner zeroes the drives, which leaves every joint limp, and clears the flag
            // so one hit zeroes them once.
            if(phView.IsMine)
            {
                if(iregDam.IsDamaged)
                {
                    foreach(ConfigurableJoint c in cJoints)
                    {
                        JointDrive jd = c.slerpDrive;
                        jd.positionSpring = 0;
                        jd.positionDamper = 0;
                        c.slerpDrive = jd;
                    }
                    iregDam.SetDamaged(false);
                }
            }
        }

        public static void BallPush(Rigidbody cat, MeshRenderer meshMat)
        {
            Material m = meshMat.material;
            // Scrolls the texture along V by the frame time, so the offset grows by 1 per second,
            // and U is held at 0.
            m.mainTextureOffset = new Vector2(0, m.mainTextureOffset.y + Time.deltaTime);

            if (Input.GetKeyDown(KeyCode.Space))
            {
                cat.AddForce(Vector3.forward * 100, ForceMode.Impulse);
            }
        }
    }
}
