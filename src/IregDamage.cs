using UnityEngine;

/// <summary>
/// Damage flag: IsDamaged reports the value last passed to SetDamaged.
/// </summary>
public interface IregDamage
{
    bool IsDamaged { get; }

    void SetDamaged(bool isDam);
}
