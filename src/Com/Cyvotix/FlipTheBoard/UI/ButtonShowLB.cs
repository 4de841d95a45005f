/*
 * On click, asks the ExternalAchievementManager singleton to show leaderboards; no other state
 * changes here.
 */
using Com.Cyvotix.FlipTheBoard.Integration;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonShowLB : MonoBehaviour {
        void OnClick() {
            MonoSingleton<ExternalAchievementManager>.Instance.ShowLeaderBoards();
        }
    }
}
