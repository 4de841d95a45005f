/*
 * On click, asks GameManager to load the next level, then logs the button press through
 * FlurryAnalyticsLogger.
 */
using Com.Cyvotix.FlipTheBoard.Integration;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonLoadNextLevel : MonoBehaviour
    {
        void OnClick()
        {
            MonoSingleton<GameManager>.Instance.LoadNextLevel();
            FlurryAnalyticsLogger.NextLevelButtonPressed();
        }

    }
}
