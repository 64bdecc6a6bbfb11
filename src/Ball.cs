using RegDollSystem;
using UnityEngine;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Calls into RegDollAnimatronics.BallPush, which scrolls the texture and polls a key, so it
    /// needs a caller that runs every frame.
    /// </summary>
    public void OnBallpush(Rigidbody cat, MeshRenderer mesh)
    {
        RegDollAnimatronics.BallPush(cat, mesh);
    }
}
