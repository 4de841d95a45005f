/*
 * Holds the UILabel that ShowLevelCompleteController writes praise text into.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class PraiseLabelController : MonoBehaviour
    {
        public UILabel label;
    }
}
