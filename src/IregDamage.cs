using UnityEngine;

/// <summary>
/// Damage flag: IsDamaged reports the value last passed to GetDamage, which sets rather than reads
/// it.
/// </summary>
public interface IregDamage
{
    bool IsDamaged { get; }

    void GetDamage(bool isDam);
}
