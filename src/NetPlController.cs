/*
 * Every physics step, forwards the player Rigidbody and its move and turn strengths to the network
 * rigidbody controller.
 */
using UnityEngine;

public class NetPlController : NetWorkController
{
    [SerializeField] [Range(1, 100)]protected float MoveForce;
    [SerializeField] [Range(1, 100)]protected float RotateForce;
    [SerializeField] protected Rigidbody PlayerRb;

    private void FixedUpdate() 
    {   
        OnRigidBodyController(PlayerRb, MoveForce, RotateForce);
    }
}
