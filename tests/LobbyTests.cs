/*
 * Walks the lobby flow from connecting to quitting: creating a room, joining one by name or by
 * list row, and leaving. After each step it checks Photon's room state and the active scene.
 * "remote" feeds in room listings, and "rows" returns the list as "index name players/max" lines.
 * Creating or joining is ignored before the connection is up or while already in a room. Leaving
 * destroys the spawned player and goes back to the Menu scene.
 */
using System;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void StartConnectsAndJoinsTheLobby()
    {
        new Host();
        Assert.True(PhotonNetwork.IsConnected);
        Assert.True(PhotonNetwork.InLobby);
    }

    [Fact]
    public void CreateRoomLoadsTheGameScene()
    {
        Play.InGame();
        Assert.Equal("Test", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CreateRoomBeforeTheConnectionIsIgnored()
    {
        // Built with 1, the host is not yet connected, so CreateRoom is pressed before any
        // connection exists.
        Host host = new Host(1);
        Assert.False(PhotonNetwork.IsConnected);
        host.Run("press CreateRoom");
        host.Run("show");
        Assert.Null(PhotonNetwork.CurrentRoom);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void JoinRoomEntersTheNamedRoom()
    {
        // Arena is listed as 3/4, and after joining, PlayerCount reads 4.
        Play.Run("remote Arena 3 4", "type Arena", "press JoinRoom");
        Assert.Equal("Arena", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(4, PhotonNetwork.CurrentRoom.PlayerCount);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void JoinRoomWhileInARoomIsIgnored()
    {
        Play.InGame("remote Arena 3 4", "type Arena", "press JoinRoom");
        Assert.Equal("Test", PhotonNetwork.CurrentRoom.Name);
    }

    [Fact]
    public void EachListUpdateKeepsOneRowPerListedRoom()
    {
        Host host = new Host(0);
        host.Run("remote Arena 3 4");
        host.Run("remote Cove 1 2");
        host.Run("show");
        // Rows are numbered from 0 in listing order; "show" runs a frame before they are read.
        Assert.Equal($"0 Arena 3/4{Environment.NewLine}1 Cove 1/2", host.Run("rows"));
        host.Run("remote Dune 2 5");
        Assert.EndsWith("2 Dune 2/5", host.Run("rows"));
        // Updating Arena to 4/4 keeps it listed, while Cove at 0 players drops out and Dune moves
        // up from row 2 to row 1.
        host.Run("remote Arena 4 4");
        host.Run("remote Cove 0 2");
        Assert.Equal($"0 Arena 4/4{Environment.NewLine}1 Dune 2/5", host.Run("rows"));
    }

    [Fact]
    public void PickingARowJoinsItsRoom()
    {
        Play.Run("remote Arena 3 4", "pick 0");
        Assert.Equal("Arena", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(4, PhotonNetwork.CurrentRoom.PlayerCount);
    }

    [Fact]
    public void TheGameSceneSpawnsAndKeepsTheNetworkedPlayer()
    {
        Play.InGame();
        Assert.NotNull(Host.Player);
        // The spawned player and the NetManager's PlayerGameObject must be the same instance.
        Assert.Same(Host.Player, Play.Get<NetManager>("NetManager").PlayerGameObject);
    }

    [Fact]
    public void LeaveRoomDestroysThePlayerAndLoadsTheMenu()
    {
        Host host = Play.InGame();
        GameObject player = Host.Player;
        host.Run("press LeaveRoom");
        Assert.True(player.IsDestroyed);
        Assert.Null(PhotonNetwork.CurrentRoom);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ExitGameQuits()
    {
        Play.Run("press ExitGame");
        Assert.True(Application.HasQuit);
    }
}
