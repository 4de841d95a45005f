/*
 * Returns to the current level pack grid through UIManager; unlike
 * ButtonBackToCurrentLevelPackGrid, it does not finish the tutorial first.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonToGridFromWinningScreen : MonoBehaviour
    {
        void OnClick()
        {
            MonoSingleton<UIManager>.Instance.BackToCurrentLevelPackWhileInGame();
        }
    }

}
