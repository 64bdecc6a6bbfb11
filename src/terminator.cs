/*
 * Each frame, passes the serialized Rigidbody and MeshRenderer to Ball.OnBallpush, which scrolls
 * the texture and pushes the body when Space is pressed.
 */
using UnityEngine;

public class terminator : Ball
{
    [SerializeField] protected Rigidbody cat;
    [SerializeField] protected Camera _cam;
    [SerializeField] protected MeshRenderer MeshR;

    private void Update()
    {
        OnBallpush(cat,MeshR);
    }

    private void OnTriggerEnter(Collider other)
    {
        
    }
}
