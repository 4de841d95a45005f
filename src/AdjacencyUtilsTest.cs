/*
 * Checks GeneralUtils.AreElementsAdjacent on a 3-wide board whose element ids run row by row from
 * the top left. Two ids count as adjacent only when they sit side by side in one row or one above
 * the other in one column. Diagonal pairs must come out false, and so must pairs that are
 * consecutive numbers but fall in different rows. Each expected pair is asserted through
 * SharpUnit's Assert.Equal, and most pairs are checked in both argument orders.
 */
using Com.Cyvotix.FlipTheBoard.Utilities;
using SharpUnit;


/// <summary>
/// A SharpUnit TestCase, so the runner picks up every method marked UnitTest when the instance is
/// added to a suite.
/// </summary>
public class AdjacencyUtilsTest : TestCase
{

    /// <summary>
    /// Board widths passed as the third argument. With width 3 an id's row is id / 3 and its column
    /// is id % 3; for example, id 5 is row 1, column 2.
    /// </summary>
    private const int BoardSize3 = 3;
    private const int BoardSize4 = 4;
    private const int BoardSize5 = 5;
    private const int BoardSize6 = 6;


    public AdjacencyUtilsTest() { }

    /// <summary>
    /// Positive cases come first: horizontal neighbours, the same pairs reversed, then vertical
    /// neighbours three ids apart. Negative cases follow, grouped by the first id.
    /// </summary>
    [UnitTest]
    public void Test3x3Board()
    {
        //ID are:
        //0 1 2 
        //3 4 5 
        //6 7 8
        Assert.Equal(GeneralUtils.AreElementsAdjacent(0, 1, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(1, 2, BoardSize3), true);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(3, 4, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(4, 5, BoardSize3), true);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(6, 7, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(7, 8, BoardSize3), true);


        // The same horizontal pairs with the arguments swapped, so the result must not depend on
        // which id comes first.
        Assert.Equal(GeneralUtils.AreElementsAdjacent(1, 0, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(2, 1, BoardSize3), true);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(4, 3, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(5, 4, BoardSize3), true);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(7, 6, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(8, 7, BoardSize3), true);


        // Vertical neighbours differ by exactly the width. 0 and 3 share column 0 % 3 = 3 % 3 = 0
        // and sit in rows 0 and 1.
        Assert.Equal(GeneralUtils.AreElementsAdjacent(0, 3, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(3, 0, BoardSize3), true);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(1, 4, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(4, 1, BoardSize3), true);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(2, 5, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(5, 2, BoardSize3), true);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(3, 6, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(6, 3, BoardSize3), true);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(4, 7, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(7, 4, BoardSize3), true);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(5, 8, BoardSize3), true);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(8, 5, BoardSize3), true);


        // Non-adjacent pairs: same-row ids two apart, far rows and diagonals. 0 and 8 differ by 8,
        // which matches neither the 1 of a row step nor the 3 of a column step.
        Assert.Equal(GeneralUtils.AreElementsAdjacent(0, 2, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(0, 5, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(0, 6, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(0, 7, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(0, 8, BoardSize3), false);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(1, 6, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(1, 7, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(1, 8, BoardSize3), false);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(2, 0, BoardSize3), false);
        // 2 and 3 differ by only 1 but wrap across a row end: 2 / 3 = 0 while 3 / 3 = 1. The check
        // must therefore compare rows, not just the difference of the ids.
        Assert.Equal(GeneralUtils.AreElementsAdjacent(2, 3, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(2, 6, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(2, 7, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(2, 8, BoardSize3), false);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(3, 2, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(3, 5, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(3, 8, BoardSize3), false);

        // 0, 2, 6 and 8 are the diagonal corners of 4, each one row and one column away, and none
        // of them may count as adjacent.
        Assert.Equal(GeneralUtils.AreElementsAdjacent(4, 0, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(4, 2, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(4, 6, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(4, 8, BoardSize3), false);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(5, 0, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(5, 3, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(5, 6, BoardSize3), false);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(6, 0, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(6, 1, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(6, 2, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(6, 5, BoardSize3), false);
        // 6 and 8 share row 2 but sit two columns apart, so they are not neighbours.
        Assert.Equal(GeneralUtils.AreElementsAdjacent(6, 8, BoardSize3), false);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(7, 0, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(7, 1, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(7, 2, BoardSize3), false);

        Assert.Equal(GeneralUtils.AreElementsAdjacent(8, 2, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(8, 1, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(8, 0, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(8, 3, BoardSize3), false);
        Assert.Equal(GeneralUtils.AreElementsAdjacent(8, 6, BoardSize3), false);
    }
}
