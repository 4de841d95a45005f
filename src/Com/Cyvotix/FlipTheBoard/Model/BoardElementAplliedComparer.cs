/*
 * Treats two board elements as equal when their id, color and side all match, ignoring type and
 * every other field.
 */
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.Model
{
    /// <summary>
    /// Compares board elements by id, color and side.
    /// </summary>
    public class BoardElementAplliedComparer : IEqualityComparer<BoardElementApplied>
    {
        public bool Equals(BoardElementApplied first, BoardElementApplied second)
        {
            return (first.id == second.id) 
                && (first.color == second.color)
                && (first.side == second.side);

        }

        /// <summary>
        /// Combines the fields with multiplier 31 from seed 17: id 2, color 1, side 0 gives 508400.
        /// </summary>
        public int GetHashCode(BoardElementApplied element)
        {
            int hash = 17;
            hash = hash * 31 + element.id;
            hash = hash * 31 + (int) element.color;
            hash = hash * 31 + (int) element.side;
            return hash;

        }
    }
}
