// The example host: it plays the engine's part. It builds the Menu and Game scenes and the Player
// and row prefabs in code, as the engine's loader builds them from scene files (the scripts'
// serialized fields set by reflection), runs the frame loop and reads one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Host host = new Host();
string line;
while (!Application.HasQuit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(host.Run(line));
}

public class Host
{
    const float FrameTime = 0.02f;
    static readonly string[] Buttons = { "CreateRoom", "JoinRoom", "LeaveRoom", "ExitGame" };
    readonly PhysicMaterial _zeroFriction = new PhysicMaterial { name = "ZeroFriction" };
    readonly PhysicMaterial _maxFriction = new PhysicMaterial { name = "MaxFriction" };
    readonly GameObject _rowPrefab;
    readonly GameObject _playerPrefab;

    /// <summary>
    /// Loads the Menu scene and runs its first frames: by the third the client is in the lobby.
    /// </summary>
    public Host(int startFrames = 3)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        _rowPrefab = BuildRow();
        Engine.MakeAsset(_rowPrefab);
        _playerPrefab = BuildPlayer();
        PhotonNetwork.RegisterPrefab(_playerPrefab);
        Engine.AddScene("Menu", BuildNetManager);
        Engine.AddScene("Game", () =>
        {
            BuildNetManager();
            BuildDummy();
            BuildTerminator();
        });
        SceneManager.LoadScene("Menu");
        for (int i = 0; i < startFrames; i++)
            Engine.Tick(FrameTime);
    }

    public static GameObject Player => GameObject.Find("Player(Clone)");

    /// <summary>
    /// Does one command, then runs one frame; returns what it did.
    /// </summary>
    public string Run(string command)
    {
        string said;
        try
        {
            said = Do(command.Split(' ', StringSplitOptions.RemoveEmptyEntries), command);
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            said = $"cannot '{command}': {e.Message}";
        }
        Engine.Tick(FrameTime);
        return said;
    }

    string Do(string[] w, string command)
    {
        switch (w.Length == 0 ? "" : w[0])
        {
            case "type":
                Need("RoomName").GetComponent<InputField>().text = command.Trim().Substring(4).Trim();
                return "typed " + Need("RoomName").GetComponent<InputField>().text;
            case "press":
                if (!Buttons.Contains(w[1]))
                    return "no button " + w[1];
                typeof(NetManager).GetMethod(w[1]).Invoke(Need("NetManager").GetComponent<NetManager>(), null);
                return "pressed " + w[1];
            case "rows":
                Transform content = Need("Content").transform;
                IEnumerable<string> rows = Enumerable.Range(0, content.childCount).Select(i => $"{i} {RowText(content.GetChild(i), "Name")} {RowText(content.GetChild(i), "Count")}");
                return content.childCount == 0 ? "no rows" : string.Join(Environment.NewLine, rows);
            case "pick":
                Transform row = Need("Content").transform.GetChild(int.Parse(w[1]));
                row.GetComponent<ListItem>().JoinToListRoom();
                return "picked " + RowText(row, "Name");
            case "remote":
                PhotonNetwork.AddRemoteRoom(w[1], int.Parse(w[2]), int.Parse(w[3]));
                return int.Parse(w[2]) == 0 ? "remote room closed " + w[1] : $"remote room {w[1]} {w[2]}/{w[3]}";
            case "axis":
                Input.SetAxis(w[1], float.Parse(w[2]));
                return $"axis {w[1]} {w[2]}";
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(w[1]));
                return "key " + w[1];
            case "click":
                Input.PressMouseButton(0);
                return "clicked";
            case "pose":
                Bone(w[1]).localRotation = Quaternion.Euler(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
                return $"posed {w[1]}";
            case "event":
                NeedPlayer().SendMessage(w[1]);
                return "event " + w[1];
            case "hit":
                Collider target = Need(w[1]).GetComponent<Collider>() ?? throw new ArgumentException("no collider on " + w[1]);
                Bone("Fist").gameObject.SendMessage("OnCollisionEnter", new Collision(target, Vector3.forward * float.Parse(w[2])));
                return $"hit {w[1]} {w[2]}";
            case "wait":
                for (int i = 0; i < Math.Round(float.Parse(w[1]) / FrameTime); i++)
                    Engine.Tick(FrameTime);
                return "waited " + w[1];
            case "show":
                return Show();
            default:
                return "unknown command: " + command;
        }
    }

    static GameObject Need(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
    }

    static GameObject NeedPlayer()
    {
        return Player ?? throw new ArgumentException("no player");
    }

    static Transform Bone(string name)
    {
        return NeedPlayer().transform.Find(name) ?? throw new ArgumentException("no bone " + name);
    }

    static string RowText(Transform row, string name)
    {
        return row.Find(name).GetComponent<Text>().text;
    }

    static string Show()
    {
        Room room = PhotonNetwork.CurrentRoom;
        List<string> lines = new List<string>
        {
            $"scene {SceneManager.GetActiveScene().name}, connected {PhotonNetwork.IsConnected}, room {(room == null ? "none" : $"{room.Name} {room.PlayerCount}/{room.MaxPlayers}")}"
        };
        GameObject player = Player;
        if (player != null)
        {
            Rigidbody rb = player.GetComponent<Rigidbody>();
            Animator anim = player.GetComponent<Animator>();
            lines.Add($"player position {player.transform.position} velocity {rb.velocity} angular {rb.angularVelocity} camera {Bone("Camera").position}");
            lines.Add($"animator Speed {anim.GetFloat("Speed"):F2} Attack {anim.GetBool("Attack")}, pivot yaw {Bone("Pivot").rotation.eulerAngles.y:F1}, RotateElement yaw {Bone("RotateElement").rotation.eulerAngles.y:F1}");
            foreach (string leg in new[] { "LeftLeg", "RightLeg" })
            {
                ConstantForce cf = Bone(leg).GetComponent<ConstantForce>();
                lines.Add($"leg {leg} material {Bone(leg).GetComponent<Collider>().material?.name} mass {Bone(leg).GetComponent<Rigidbody>().mass} force {cf.force} torque {cf.relativeTorque}");
            }
        }
        foreach (ConfigurableJoint j in UnityEngine.Object.FindObjectsOfType<ConfigurableJoint>())
            lines.Add($"joint {j.gameObject.name} target {j.targetRotation.eulerAngles} spring {j.slerpDrive.positionSpring} damper {j.slerpDrive.positionDamper}");
        Collider[] colls = UnityEngine.Object.FindObjectsOfType<Collider>();
        for (int i = 0; i < colls.Length; i++)
        {
            for (int k = i + 1; k < colls.Length; k++)
            {
                if (Physics.GetIgnoreCollision(colls[i], colls[k]))
                    lines.Add($"ignored {colls[i].gameObject.name}/{colls[k].gameObject.name}");
            }
        }
        GameObject dummy = GameObject.Find("Dummy");
        if (dummy != null)
            lines.Add($"dummy velocity {dummy.GetComponent<Rigidbody>().velocity}");
        GameObject road = GameObject.Find("Road");
        if (road != null)
            lines.Add($"road offset {road.GetComponent<MeshRenderer>().material.mainTextureOffset.y:F2}, cat velocity {Need("Cat").GetComponent<Rigidbody>().velocity}");
        return string.Join(Environment.NewLine, lines);
    }

    static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Adds a component and sets its serialized fields, given as name and value pairs.
    /// </summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        return c;
    }

    static ConfigurableJoint Joint(string name, Transform parent, float spring, float damper)
    {
        GameObject go = Make(name, parent);
        Add<Rigidbody>(go).mass = 20;
        ConfigurableJoint joint = Add<ConfigurableJoint>(go);
        joint.slerpDrive = new JointDrive { positionSpring = spring, positionDamper = damper };
        return joint;
    }

    static GameObject BuildRow()
    {
        GameObject row = Make("Row");
        Add<ListItem>(row, "TextName", Add<Text>(Make("Name", row.transform)), "TextPlayerCount", Add<Text>(Make("Count", row.transform)));
        return row;
    }

    /// <summary>
    /// The ragdoll's joints and the animated bones they follow are paired by index.
    /// </summary>
    GameObject BuildPlayer()
    {
        GameObject player = Make("Player");
        Transform root = player.transform;
        Add<PhotonView>(player);
        Rigidbody rb = Add<Rigidbody>(player);
        rb.mass = 10;
        Animator anim = Add<Animator>(player);
        Camera cam = Add<Camera>(Make("Camera", root));
        cam.transform.position = new Vector3(0, 6, -12);
        ConfigurableJoint[] joints = { Joint("Body", root, 1000, 50), Joint("LeftLeg", root, 1000, 50), Joint("RightLeg", root, 1000, 50) };
        Transform[] bones = { Make("BodyBone", root).transform, Make("LeftLegBone", root).transform, Make("RightLegBone", root).transform };
        Collider[] legs = joints.Skip(1).Select(j => Add<Collider>(j.gameObject)).ToArray();
        ConstantForce[] forces = joints.Skip(1).Select(j => Add<ConstantForce>(j.gameObject)).ToArray();
        GameObject fist = Make("Fist", root);
        Add<Collider>(fist);
        Add<AlienRegDamage>(fist, "HitTargetTagName", "Head", "DamgeHitForce", 50f);
        Add<NetPlController>(player, "MoveForce", 10f, "RotateForce", 5f, "PlayerRb", rb);
        Add<NetPlCamera>(player, "CamPlayer", cam, "Player", root, "CamFollowSpeed", 5f, "OffSet", new Vector3(0, 3, -6));
        Add<AlienPlRegController>(player, "TargetsTransforms", bones, "RegDollMuscles", joints, "AnimatronicAnimator", anim,
            "MovementName", "Speed", "AttackName", "Attack", "LeftLeg", legs[0], "RightLeg", legs[1],
            "ZeroFrictionMat", _zeroFriction, "MaxFrictionMat", _maxFriction, "RotateElement", Make("RotateElement", root).transform,
            "Pivot", Make("Pivot", root).transform, "ConstForce", forces, "RotateForce", 10f);
        return player;
    }

    void BuildNetManager()
    {
        GameObject manager = Make("NetManager");
        Add<PhotonView>(manager);
        Add<NetManager>(manager, "RoomNameField", Add<InputField>(Make("RoomName")), "PlayerGameObj", _playerPrefab,
            "LoadScenename", "Game", "MainMenuScenename", "Menu", "ItemPrefabList", _rowPrefab.GetComponent<ListItem>(),
            "ContentItem", Make("Content").transform);
    }

    /// <summary>
    /// Another player's head for the fist to strike, limp for a while after a hard hit.
    /// </summary>
    static void BuildDummy()
    {
        GameObject dummy = Make("Dummy");
        dummy.tag = "Head";
        Add<Rigidbody>(dummy).mass = 5;
        Add<PhotonView>(dummy);
        Collider head = Add<Collider>(dummy);
        ConfigurableJoint[] joints = { Joint("Neck", dummy.transform, 800, 40), Joint("Arm", dummy.transform, 800, 40) };
        Add<HeadDamage>(dummy, "ConfJoints", joints, "Colls1", joints.Select(j => Add<Collider>(j.gameObject)).ToArray(),
            "Colls2", head, "IsCollis", true);
    }

    static void BuildTerminator()
    {
        GameObject terminatorGo = Make("Terminator");
        Rigidbody cat = Add<Rigidbody>(Make("Cat", terminatorGo.transform));
        cat.mass = 10;
        MeshRenderer road = Add<MeshRenderer>(Make("Road", terminatorGo.transform));
        road.sharedMaterial = new Material { name = "Road" };
        Add<terminator>(terminatorGo, "cat", cat, "_cam", Add<Camera>(Make("Camera", terminatorGo.transform)), "MeshR", road);
    }
}
