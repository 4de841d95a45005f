/*
 * The kinds of tube laid along a move, one pool each, and the pool container's type.
 */
namespace Com.Cyvotix.FlipTheBoard.Storage
{
    /// <summary>
    /// Members take the default values 0 to 43 in order of declaration, so inserting or reordering
    /// one renumbers every member after it and changes anything stored or compared by number.
    /// </summary>
    public enum TubeTypes
    {
        StraightBigToRight,
        StraightBigToLeft,
        StraightBigDown,
        StraightBigUp,
        StraightMediumToRight,
        StraightMediumToLeft,
        StraightMediumDown,
        StraightMediumUp,
        /// <summary>
        /// Turns list both orders of each vertical and horizontal pair, so UpRight and RightUp are
        /// separate members, each with its own pool.
        /// </summary>
        TurnSmallUpRight,
        TurnSmallUpLeft,
        TurnSmallDownRight,
        TurnSmallDownLeft,
        TurnSmallRightUp,
        TurnSmallRightDown,
        TurnSmallLeftUp,
        TurnSmallLeftDown,
        TurnMediumUpRight,
        TurnMediumUpLeft,
        TurnMediumDownRight,
        TurnMediumDownLeft,
        TurnMediumRightUp,
        TurnMediumRightDown,
        TurnMediumLeftUp,
        TurnMediumLeftDown,
        StraightSmallIntoHoleRight,
        StraightSmallIntoHoleLeft,
        StraightSmallIntoHoleDown,
        StraightSmallIntoHoleUp,
        StraightMediumIntoHoleRight,
        StraightMediumIntoHoleLeft,
        StraightMediumIntoHoleDown,
        StraightMediumIntoHoleUp,
        StraightFromHoleRight,
        StraightFromHoleLeft,
        StraightFromHoleDown,
        StraightFromHoleUp,
        TurnFromHoleUpRight,
        TurnFromHoleUpLeft,
        TurnFromHoleDownRight,
        TurnFromHoleDownLeft,
        TurnFromHoleRightUp,
        TurnFromHoleRightDown,
        TurnFromHoleLeftUp,
        TurnFromHoleLeftDown
    }

    /// <summary>
    /// It declares no members, so an ITubesPool gives access to nothing until cast to a concrete
    /// type.
    /// </summary>
    public interface ITubesPool
    {
    }
}
