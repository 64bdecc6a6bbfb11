/*
 * One row of the room list: it shows a room's name and player count, and it joins the room whose
 * name is in its label.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using NetWorkSystem;

public class ListItem : MonoBehaviour
{
    [SerializeField] protected Text TextName = null;
    [SerializeField] protected Text TextPlayerCount = null;

    public void SetInfo(RoomInfo info)
    {
        NetWorkSys.SetInfo(info, TextName, TextPlayerCount);       
    }

    public void JoinToListRoom()
    {
        // The label text is used as the room name, so it must stay exactly the name SetInfo wrote.
        PhotonNetwork.JoinRoom(TextName.text);
    }
}
