/*
 * Makes a networked ragdoll go limp on damage and stand back up later. Awake snapshots every
 * joint's slerp spring and damper. Each frame it reapplies the collision-ignore setting, zeroes
 * the drives when the damaged flag is set, and restores the snapshot once the rise flag is set.
 * The rise flag comes from RiseTimer, which Update starts whenever Rising has raised the timer
 * flag.
 */
using System.Collections;
using UnityEngine;
using RegDollSystem;
using Photon.Pun;

public class HeadDamage : MonoBehaviour, IregDamage, IMuscleParametres
{
    IregDamage _iregDamage;
    IMuscleParametres _imuscle;
    PhotonView _phView;
    [SerializeField] protected ConfigurableJoint[] ConfJoints;
    [SerializeField] protected Collider[] Colls1;
    [SerializeField] protected Collider Colls2;
    [SerializeField] protected bool IsCollis;


    public bool IsDamaged { get; protected set; }
    public ConfigurableJoint[] ConfigJ { get; protected set; }
    public float[] AllSpringParametres { get; protected set; }
    public float[] AllDamperParametres { get; protected set; }
    public bool IstimerOn { get; protected set; }
    public bool IsRising { get; protected set; }

    public void SetConfigJ(ConfigurableJoint[] cJoints)
    {
        ConfigJ = cJoints;
    }

    public void SetDamaged(bool isDam)
    {
        IsDamaged = isDam;
    }

    public void SetAllSpringParamtresValues(float[] Springparametres)
    {
        AllSpringParametres = Springparametres;
    }

    public void SetAllDamperParamtresValues(float[] Damperparametres)
    {
        AllDamperParametres = Damperparametres;
    }

    public void SetTimer(bool isTimerOn)
    {
        IstimerOn = isTimerOn;
    }

    public void SetRising(bool isRising)
    {
        IsRising = isRising;
    }


    private void Awake()
    {
        _phView = GetComponent<PhotonView>();      
        _iregDamage = GetComponent<IregDamage>();
        _iregDamage.SetDamaged(false);
        _imuscle = GetComponent<IMuscleParametres>();
        RegDollAnimatronics.RegCollsIgnorCollision(Colls1, Colls2, IsCollis, _phView);
        // The snapshot is taken here, before any damage, so these are the drive values Rising
        // later puts back.
        RegDollAnimatronics.GetRegDollParametres(_imuscle, ConfJoints);
    }

    private void Start() 
    {
        RegDollAnimatronics.RegCollsIgnorCollision(Colls1, Colls2, IsCollis, _phView);
    }

    // Update is called once per frame
    void Update()
    {
        RegDollAnimatronics.RegCollsIgnorCollision(Colls1, Colls2, IsCollis, _phView);
        RegDollAnimatronics.RegTakeDamage(_iregDamage, ConfJoints, _phView);
        RegDollAnimatronics.Rising(_imuscle);

        // The flag is cleared right after the coroutine starts, so each raised flag starts one
        // 5-second wait before IsRising is set.
        if(IstimerOn)
        {
            StartCoroutine(RiseTimer());
            IstimerOn = false;
        }
    }
    public IEnumerator RiseTimer()
    {
        yield return new WaitForSeconds(5);
        IsRising = true;
    }
}
