/*
 * On click, asks DialogManager to show the reset-progress confirmation; nothing is reset here.
 */
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonResetProgress : MonoBehaviour {
        void OnClick() {
            MonoSingleton<DialogManager>.Instance.ShowResetProgressConfirmation();
        }
    }
}
