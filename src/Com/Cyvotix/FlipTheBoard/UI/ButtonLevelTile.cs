/*
 * On click, asks the GameManager singleton to load the level index held in the public levelToLoad
 * field.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonLevelTile : MonoBehaviour
    {
        public int levelToLoad;

        void OnClick()
        {
            MonoSingleton<GameManager>.Instance.LoadLevel(levelToLoad);
        }

    }   
}
