/*
 * The board's faces, the kinds of board elements and the hydrant colours, stored as numbers in the
 * level assets; and a test whether a hit transform is a board element.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Model
{
    public enum BoardSides
    {
        Front,
        Rear,
        Normal = Front
    }

    public enum ElementTypes
    {
        EmptyBubble,
        ColorfulBubble,
        Connector,
        Obstacle
    }

    public enum BubbleColors
    {
        NoColor,
        Red,
        Green,
        Blue,
        Cyan,
        Magenta,
        Yellow
    }

    public static class BoardElementExtensions
    {
        public static bool IsBoardElement(this Transform transform)
        {
            return transform.GetComponent<BoardElementApplied>() != null;
        }
    }
}
