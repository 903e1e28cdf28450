/*
 * At start, picks the scene the multiplayer manager returns to as its lobby: CustomMap when the
 * current scene is the custom map, otherwise HomeScreen.
 */
using UnityEngine;

public class ChangedScene : MonoBehaviour {
  MultiplayerManager multiPlayerManager;

  void Start() {
    multiPlayerManager = FindObjectOfType<MultiplayerManager>();
    UpdateLobbyScene();
  }

  public void UpdateLobbyScene() {
    if (Infor.currentScene == CurrentScene.CustomMap) {
      multiPlayerManager.lobbyScene = "CustomMap";
    } else {
      multiPlayerManager.lobbyScene = "HomeScreen";
    }
  }

}
