/*
 * Implements IButtonOnClick by asking the UIManager singleton to show the level pack list from the
 * grid.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonToLevelPacksListFromGrid : MonoBehaviour, IButtonOnClick
    {
        public void OnClick()
        {
            MonoSingleton<UIManager>.Instance.ShowLevelPacksListFromGrid();
        }
    }
}
