using UnityEngine;
using Photon.Pun;

namespace NetWorkSystem.NetController
{
    /// <summary>
    /// Player input and camera helpers; each acts only for the owning client.
    /// </summary>
    public class NetControll
    {
        public static void PlayerRigidBodyControll(PhotonView phView, Rigidbody rb, float moveForce, float rotateForce)
        {
            if (phView.IsMine)
            {
                rb.AddForce(rb.transform.forward * (Input.GetAxis("Vertical") * moveForce));
                rb.AddTorque(Vector3.up * (Input.GetAxis("Horizontal") * rotateForce));
            }
        }

        public static void OnPlayerConrtroller(Transform playerTransform, PhotonView phView, float moveForce, float rotateForce)
        {
            if (phView.IsMine)
            {
                playerTransform.position += playerTransform.forward * (Input.GetAxis("Vertical") * moveForce * Time.deltaTime);
                playerTransform.Rotate(0, Input.GetAxis("Horizontal") * rotateForce, 0);
            }
        }

        public static void PlayerCameraFollow(PhotonView phView, Camera cam, Transform player, float camFollowSpeed, Vector3 offset)
        {
            if (phView.IsMine)
            {
                cam.transform.position = Vector3.Lerp(cam.transform.position, player.position + offset, camFollowSpeed * Time.deltaTime);
            }
        }
    }
}
