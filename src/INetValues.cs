/*
 * Groups networking UI references and scene names: a list item prefab, a content transform, the
 * room name field, a player object and two scene names.
 */
using UnityEngine;
using UnityEngine.UI;

public interface INetValues
{
    ListItem ItemPrefab { get; }

	Transform Content { get; }

	InputField RoomName { get; }

	GameObject PlayerGameObject { get; }

	string LoadSceneName { get; }

    string MainMenuSceneName { get; }

	void SetListPrefab(ListItem pref);

    void SetContent(Transform content);

    void SetRoomName(InputField roomName);

    void SetPlayerGo(GameObject player);

	void SetLoadSceneName(string loadSceneName);

    void SetMaiMenuSceneName(string mainMenuSceneName);
}
