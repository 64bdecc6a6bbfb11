/*
 * Holds the lobby scene's inspector references and exposes the room actions as public methods that
 * forward to NetWork.
 */
using UnityEngine;
using UnityEngine.UI;
using NetWorkSystem;

public class NetManager : NetWork
{
    [SerializeField] protected InputField RoomNameField;
    [SerializeField] protected GameObject PlayerGameObj;

    [SerializeField] protected string LoadScenename;
    [SerializeField] protected string MainMenuScenename;

    [SerializeField] protected ListItem ItemPrefabList = null;
    [SerializeField] protected Transform ContentItem = null;

    private void Start() 
    {
        // The values must be stored first, because ConnectServer reads the player prefab and the
        // game scene name from them.
        OnInitSceneValues(ContentItem, ItemPrefabList, LoadScenename, MainMenuScenename, PlayerGameObj, RoomNameField);
        ConnectServer();
    }

    public void CreateRoom()
    {
        OnCreateRoom();
    }

    public void JoinRoom()
    {
        OnJoinRoom();
    }

    public void LeaveRoom()
    {
        OnLeaveRoom();
    }

    public void ExitGame()
    {
        OnExitGame();
    }
}
