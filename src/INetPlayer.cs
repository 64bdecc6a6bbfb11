/*
 * Exposes a player GameObject as get-only, assigned through SetPlayerGo.
 */
using UnityEngine;

public interface INetPlayer
{
    GameObject PlayerGameObject { get; }

    void SetPlayerGo(GameObject go);
}
