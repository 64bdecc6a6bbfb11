/*
 * Declares leg state flags and two physic materials as get-only properties, each changed through
 * its own Set method.
 */
using UnityEngine;

public interface ILegSinghron
{
    bool IsMMAKick { get; }
    bool IsStand { get; }
    bool IsOnLeft { get; }
    PhysicMaterial ZeroFrictMat { get; }
    PhysicMaterial MaxFrict { get; }
    void SetPhysMat(PhysicMaterial zeroF, PhysicMaterial maxF);
    void SetLegsSide(bool isLeft);
    void SetStand(bool isStand);
    void SetMMAkick(bool isMMaKick);

}
