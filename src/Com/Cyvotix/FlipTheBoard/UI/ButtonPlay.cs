/*
 * Routes the play button: a first-time player goes straight to the first level, and anyone else
 * goes to the level pack list.
 */
using Com.Cyvotix.FlipTheBoard.Integration;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonPlay : MonoBehaviour
    {
        void OnClick()
        {
            if (PlayerPrefsStorage.IsUserPlayingFirstTime()) {
                Debug.Log("Playing First Time");
                MonoSingleton<GameManager>.Instance.LoadLevel(GameManager.FirstLevelIndex);
                // The first-play flag is marked after the load is requested, so every later press
                // takes the pack-list branch.
                PlayerPrefsStorage.MarkAlreadyPlayedGame();
            } else {
                Debug.Log("Already played");
                MonoSingleton<UIManager>.Instance.ShowLevelPacksList();
            }
        }
    }
}
