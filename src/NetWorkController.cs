/*
 * Caches the PhotonView in Awake and passes it to NetControll with either a Transform or a
 * Rigidbody and the move and turn strengths, so one component serves both movement styles.
 */
using NetWorkSystem.NetController;
using Photon.Pun;
using UnityEngine;

public class NetWorkController : MonoBehaviour
{
    PhotonView _phView;

    private void Awake()
    {
        _phView = GetComponent<PhotonView>();
    }

    public void OnNetPlayrInputController(Transform playerTransform, float moveForce, float rotateForce)
    {
        NetControll.OnPlayerConrtroller(playerTransform, _phView, moveForce, rotateForce);
    }

    public void OnRigidBodyController(Rigidbody rb, float moveForce, float rotateForce)
    {
        NetControll.PlayerRigidBodyControll(_phView, rb, moveForce, rotateForce);
    }
}
