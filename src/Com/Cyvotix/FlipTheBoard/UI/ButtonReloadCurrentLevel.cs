/*
 * Finishes the tutorial through the inspector-assigned tutorialManager rather than the singleton,
 * then asks UIManager to reload the current level. An unassigned reference throws before the
 * reload happens.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Tutorial;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonReloadCurrentLevel : MonoBehaviour, IButtonOnClick
    {
        public TutorialManager tutorialManager;

        public void OnClick()
        {
            tutorialManager.FinishTutorial();
            MonoSingleton<UIManager>.Instance.ReloadCurrentLevel();
        }

    }
}
