/*
 * On click, asks UIManager to show settings, then logs the settings visit through
 * FlurryAnalyticsLogger.
 */
using Com.Cyvotix.FlipTheBoard.Integration;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonToSettings : MonoBehaviour {
        void OnClick() {
            MonoSingleton<UIManager>.Instance.ShowSettings();
            FlurryAnalyticsLogger.LogSettingsEntered();
        }
    }
}
