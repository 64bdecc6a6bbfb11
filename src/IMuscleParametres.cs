/*
 * Declares muscle state for an array of configurable joints: timer and rising flags plus spring
 * and damper value arrays, each assigned through a Set method.
 */
using UnityEngine;

public interface IMuscleParametres
{
    bool IstimerOn { get; }
    bool IsRising { get; }
    float[] AllSpringParametres { get; }
    float[] AllDamperParametres { get; }
    ConfigurableJoint[] ConfigJ { get; }
    void SetConfigJ(ConfigurableJoint[] cJoints);
    void SetAllSpringParamtresValues(float[] Springparametres);
    void SetAllDamperParamtresValues(float[] Damperparametres);
    void SetTimer(bool isTimerOn);
    void SetRising(bool isRising);
}
