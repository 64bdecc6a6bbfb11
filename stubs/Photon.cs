// Stand-in for the Photon PUN network service, which no package registry serves: one local client
// in-process, with the members that the scripts in src/ call, plus what a host needs to drive it
// (prefabs registered by name, a view marked remote, another client's room). Callbacks are queued
// and delivered once a frame by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Realtime
{
    public class RoomInfo
    {
        public string Name { get; internal set; }
        public int PlayerCount { get; internal set; }
        public int MaxPlayers { get; internal set; }
        public bool RemovedFromList { get; internal set; }
    }

    public class Room : RoomInfo
    {
    }
}

namespace Photon.Pun
{
    public class PhotonView : MonoBehaviour
    {
        /// <summary>
        /// True for what the local client owns; the host sets it false for another client's view.
        /// </summary>
        public bool IsMine { get; set; } = true;
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster()
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnLeftRoom()
        {
        }

        public virtual void OnRoomListUpdate(List<RoomInfo> roomList)
        {
        }
    }

    public static class PhotonNetwork
    {
        static readonly List<Room> _rooms = new List<Room>();
        static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        static readonly List<Action<MonoBehaviourPunCallbacks>> _callbacks = new List<Action<MonoBehaviourPunCallbacks>>();
        static bool _connecting;

        public static bool IsConnected { get; private set; }
        public static bool InLobby { get; private set; }
        public static Room CurrentRoom { get; private set; }
        public static int SerializationRate { get; set; } = 10;

        /// <summary>
        /// Connects at the next frame, then calls OnConnectedToMaster; does nothing once connected.
        /// </summary>
        public static bool ConnectUsingSettings()
        {
            if (IsConnected || _connecting)
                return false;
            _connecting = true;
            return true;
        }

        /// <summary>
        /// The first room list update carries every room; later ones only the rooms that changed.
        /// </summary>
        public static bool JoinLobby()
        {
            if (!IsConnected || InLobby)
                return false;
            InLobby = true;
            List<RoomInfo> all = new List<RoomInfo>(_rooms);
            _callbacks.Add(cb => cb.OnRoomListUpdate(all));
            return true;
        }

        public static bool CreateRoom(string roomName)
        {
            if (!IsConnected || CurrentRoom != null || _rooms.Any(r => r.Name == roomName))
                return false;
            Room room = new Room { Name = roomName };
            _rooms.Add(room);
            return Enter(room);
        }

        public static bool JoinRoom(string roomName)
        {
            Room room = _rooms.FirstOrDefault(r => r.Name == roomName);
            if (!IsConnected || CurrentRoom != null || room == null || (room.MaxPlayers > 0 && room.PlayerCount >= room.MaxPlayers))
                return false;
            return Enter(room);
        }

        static bool Enter(Room room)
        {
            room.PlayerCount++;
            CurrentRoom = room;
            InLobby = false;
            _callbacks.Add(cb => cb.OnJoinedRoom());
            return true;
        }

        /// <summary>
        /// Calls OnLeftRoom, then OnConnectedToMaster; a room left empty goes.
        /// </summary>
        public static bool LeaveRoom(bool becomeInactive = true)
        {
            if (CurrentRoom == null)
                return false;
            if (--CurrentRoom.PlayerCount == 0)
                _rooms.Remove(CurrentRoom);
            CurrentRoom = null;
            _callbacks.Add(cb => cb.OnLeftRoom());
            _callbacks.Add(cb => cb.OnConnectedToMaster());
            return true;
        }

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation)
        {
            GameObject copy = UnityEngine.Object.Instantiate(_prefabs[prefabName]);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(GameObject targetGo)
        {
            UnityEngine.Object.Destroy(targetGo);
        }

        public static void LoadLevel(string levelName)
        {
            SceneManager.LoadScene(levelName);
        }

        /// <summary>
        /// Makes the GameObject an asset that Instantiate copies by its name.
        /// </summary>
        public static void RegisterPrefab(GameObject prefab)
        {
            Engine.MakeAsset(prefab);
            _prefabs[prefab.name] = prefab;
        }

        /// <summary>
        /// Adds or changes another client's room; a count of 0 closes it. A client in the lobby
        /// hears of it.
        /// </summary>
        public static void AddRemoteRoom(string roomName, int playerCount, int maxPlayers)
        {
            Room room = _rooms.FirstOrDefault(r => r.Name == roomName);
            if (room == null)
                _rooms.Add(room = new Room { Name = roomName });
            room.PlayerCount = playerCount;
            room.MaxPlayers = maxPlayers;
            room.RemovedFromList = playerCount == 0;
            if (room.RemovedFromList)
                _rooms.Remove(room);
            if (InLobby)
                _callbacks.Add(cb => cb.OnRoomListUpdate(new List<RoomInfo> { room }));
        }

        internal static void Dispatch()
        {
            if (_connecting)
            {
                _connecting = false;
                IsConnected = true;
                _callbacks.Add(cb => cb.OnConnectedToMaster());
            }
            List<Action<MonoBehaviourPunCallbacks>> due = _callbacks.ToList();
            _callbacks.Clear();
            foreach (Action<MonoBehaviourPunCallbacks> callback in due)
            {
                foreach (MonoBehaviourPunCallbacks target in UnityEngine.Object.FindObjectsOfType<MonoBehaviourPunCallbacks>())
                {
                    if (!target.IsDestroyed)
                        callback(target);
                }
            }
        }

        internal static void Reset()
        {
            _rooms.Clear();
            _prefabs.Clear();
            _callbacks.Clear();
            _connecting = false;
            IsConnected = false;
            InLobby = false;
            CurrentRoom = null;
        }
    }
}
