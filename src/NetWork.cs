/*
 * Runs the lobby and room flow on Photon. Awake caches the interfaces this component implements,
 * and OnInitSceneValues stores the scene references through them. The connect, create, join and
 * leave calls go to NetWorkSys. Photon callbacks then carry the flow on: reaching the master
 * server joins the lobby, lobby room lists rebuild the UI rows, joining a room loads the game
 * scene, and leaving destroys the player and loads the main menu.
 */
using UnityEngine;
using Photon.Pun;
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine.UI;
using NetWorkSystem;

public abstract class NetWork : MonoBehaviourPunCallbacks, INetPlayer, INetValues
{
    PhotonView _photonView;
    INetPlayer _inetPlayer;
    INetValues _inetValues;

    public GameObject PlayerGameObject { get; protected set; }
    public ListItem ItemPrefab { get; protected set; }
    public Transform Content { get; protected set; }
    public InputField RoomName { get; protected set; }
    public string LoadSceneName { get; protected set; }
    public string MainMenuSceneName { get; protected set; }

    public void Awake()
    {
        _photonView = GetComponent<PhotonView>();
        _inetPlayer = GetComponent<INetPlayer>();
        _inetValues = GetComponent<INetValues>();
    }

    public void SetPlayerGo(GameObject go)
    {
        PlayerGameObject = go;
    }

    public void SetListPrefab(ListItem pref)
    {
        ItemPrefab = pref;
    }

    public void SetContent(Transform content)
    {
        Content = content;
    }

    public void SetRoomName(InputField roomName)
    {
        RoomName = roomName;
    }

    public void SetLoadSceneName(string loadSceneName)
    {
        LoadSceneName = loadSceneName;
    }

    public void SetMaiMenuSceneName(string mainMenuSceneName)
    {
        MainMenuSceneName = mainMenuSceneName;
    }

    public void OnInitSceneValues(Transform content, ListItem prefList, string loadSceneName, string mainMenuSceneName,
     GameObject playerGameObj, InputField roomName)
     {
        NetWorkSys.InitValues(_inetValues, content, prefList, loadSceneName, mainMenuSceneName, playerGameObj, roomName);
     }

    /// <summary>
    /// Reads PlayerGameObject and LoadSceneName, so it only works after OnInitSceneValues has
    /// stored them.
    /// </summary>
    public void ConnectServer()
    {
        NetWorkSys.ConnectServer(PlayerGameObject, LoadSceneName, _inetPlayer);
    }

    public void OnCreateRoom()
    {
        NetWorkSys.CreateRoom(RoomName);
    }

    public void OnJoinRoom()
    {
        NetWorkSys.JoinRoom(RoomName);
    }

    public override void OnConnectedToMaster()
    {
        NetWorkSys.ConnectToMaster();
    }

    public override void OnJoinedRoom()
    {
        PhotonNetwork.LoadLevel(LoadSceneName);
    }

    public override void OnRoomListUpdate(List<RoomInfo> roomList)
    {
        // Photon sends room list updates only while the client is in a lobby, which
        // OnConnectedToMaster requests.
        NetWorkSys.RoomListUpdate(roomList, ItemPrefab, Content);
    }

    public void OnLeaveRoom()
    {
        NetWorkSys.LeaveRoom();
    }

    public override void OnLeftRoom()
    {
        // If ConnectServer ran in the game scene, PlayerGameObject is the spawned network instance
        // here; otherwise it is still the prefab reference.
        NetWorkSys.DisconnectRoom(PlayerGameObject, MainMenuSceneName);
    }

    public void OnExitGame()
    {
        Application.Quit();
    }
}
