/*
 * On each collision, marks the struck object as damaged when its tag equals HitTargetTagName and
 * the impact impulse is above DamgeHitForce.
 */
using UnityEngine;
using RegDollSystem;

public class AlienRegDamage : MonoBehaviour
{
    [SerializeField] protected string HitTargetTagName;
    [SerializeField] protected float DamgeHitForce;

    private void OnCollisionEnter(Collision collis)
    {
        RegDollAnimatronics.OnDamaged(collis, HitTargetTagName, DamgeHitForce);
    }
}
