/*
 * Every physics step, passes the inspector camera, player, speed and offset to
 * CameraFollow.OnCameraFollow.
 */
using UnityEngine;

public class NetPlCamera : CameraFollow
{
    [SerializeField] protected Camera CamPlayer;
    [SerializeField] protected Transform Player;
    [SerializeField] protected float CamFollowSpeed;
    [SerializeField] protected Vector3 OffSet;
    private void FixedUpdate()
    {
        OnCameraFollow(CamPlayer, Player, CamFollowSpeed, OffSet);
    }
}
