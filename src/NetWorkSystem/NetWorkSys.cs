/*
 * Static Photon helpers behind the lobby and room components. Connecting spawns the player only
 * when the active scene is the game scene. Room create and join read the typed room name. Lobby
 * updates keep one UI row per listed room, keyed by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;

namespace NetWorkSystem
{
    public class NetWorkSys : MonoBehaviourPunCallbacks
    {  
        public static void ConnectServer(GameObject playerGo, string gameSceneName, INetPlayer inetPlayer)
        { 
            PhotonNetwork.ConnectUsingSettings();
            // The same call serves both scenes: in the menu it only connects, and in the game
            // scene it also spawns the player at the origin and stores the spawned object in place
            // of the prefab.
            if(SceneManager.GetActiveScene().name == gameSceneName)
            {
                // PhotonNetwork.Instantiate finds the prefab by name in a Resources folder, so the
                // prefab's name must match that asset.
                playerGo = PhotonNetwork.Instantiate(playerGo.name, Vector3.zero, Quaternion.identity);
                inetPlayer.SetPlayerGo(playerGo);
            }
        }

        public static void CreateRoom(InputField roomName)
        {
            if(!PhotonNetwork.IsConnected)
                return;

            PhotonNetwork.CreateRoom(roomName.text);
        }

        public static void JoinRoom(InputField roomName)
        {
            if(PhotonNetwork.CurrentRoom == null)
                PhotonNetwork.JoinRoom(roomName.text);
        }

        public static void LeaveRoom()
        {
            PhotonNetwork.LeaveRoom(true);
        }
        
        
        public static void DisconnectRoom(GameObject player, string MainMenuSceneName)
        {
            PhotonNetwork.Destroy(player);
            PhotonNetwork.LoadLevel(MainMenuSceneName);
        }

        public static void ConnectToMaster()
        {
            // Room list updates arrive only while in the lobby, so joining it here is what feeds
            // RoomListUpdate.
            if(!PhotonNetwork.InLobby)
                PhotonNetwork.JoinLobby();
        }

        public static void RoomListUpdate(List<RoomInfo> roomList, ListItem ItemPrefab, Transform Content)
        {
            // Each room in this update keeps one row under Content, named after the room; a room
            // removed from the list loses its row.
            foreach (RoomInfo info in roomList)
            {
                // Transform.Find matches child names, so this depends on each row being renamed to
                // its room name below.
                Transform row = Content.Find(info.Name);
                if(info.RemovedFromList)
                {
                    if(row != null)
                        Destroy(row.gameObject);
                    continue;
                }
                ListItem li = row != null ? row.GetComponent<ListItem>() : Instantiate(ItemPrefab, Content); 
                if(li != null)
                {
                    li.name = info.Name;
                    li.SetInfo(info);
                } 
            }
        }

        public static void SetInfo(RoomInfo info, Text textName, Text textPlayerCount)
        {
            textName.text = info.Name;
            // For example, 3 players in an 8-player room shows 3/8.
            textPlayerCount.text = info.PlayerCount.ToString() + "/" + info.MaxPlayers.ToString();
        }

        public static void InitValues(INetValues inetVal, Transform content, ListItem listPref, string loadSceneName, string mainMenuSceneName, 
            GameObject playerGameObj, InputField roomName)
        {
            inetVal.SetContent(content);
            inetVal.SetListPrefab(listPref);
            inetVal.SetLoadSceneName(loadSceneName);
            inetVal.SetPlayerGo(playerGameObj);
            inetVal.SetRoomName(roomName);
            inetVal.SetMaiMenuSceneName(mainMenuSceneName);
        }
    }
}
