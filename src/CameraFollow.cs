/*
 * Caches this object's PhotonView in Awake and passes it, with the camera, target, speed and
 * offset, to NetControll.PlayerCameraFollow on each call.
 */
using NetWorkSystem.NetController;
using Photon.Pun;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    PhotonView _phView;

    private void Awake()
    {
        _phView = GetComponent<PhotonView>();
    }

    public void OnCameraFollow(Camera _cam, Transform player, float camFollowSpeed, Vector3 offset)
    {
        NetControll.PlayerCameraFollow(_phView, _cam, player, camFollowSpeed, offset);
    }
}
