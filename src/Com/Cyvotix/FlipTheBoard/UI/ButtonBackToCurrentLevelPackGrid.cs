/*
 * Leaves the level: first calls FinishTutorial on the TutorialManager singleton, then asks
 * UIManager to return to the current level pack grid.
 */
using Com.Cyvotix.FlipTheBoard.Tutorial;
using Com.Cyvotix.Framework;
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.Managers;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonBackToCurrentLevelPackGrid : MonoBehaviour, IButtonOnClick
    {
        public void OnClick()
        {
            MonoSingleton<TutorialManager>.Instance.FinishTutorial();
            MonoSingleton<UIManager>.Instance.BackToCurrentLevelPackWhileInGame();
        }

    }
}
