using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example host in the lobby and plays commands, each followed by one frame.
/// </summary>
static class Play
{
    public static Host Run(params string[] commands)
    {
        Host host = new Host();
        foreach (string command in commands)
            host.Run(command);
        return host;
    }

    /// <summary>
    /// The Game scene with the player spawned in room Test.
    /// </summary>
    public static Host InGame(params string[] commands)
    {
        Host host = Run("type Test", "press CreateRoom");
        foreach (string command in commands)
            host.Run(command);
        return host;
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static Transform Bone(string name) => Host.Player.transform.Find(name);
    public static JointDrive Drive(string joint) => Get<ConfigurableJoint>(joint).slerpDrive;
}
