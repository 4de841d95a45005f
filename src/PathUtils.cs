/*
 * Finds neighbor ids on a square board whose cells are numbered row by row from 0 to size*size-1.
 * It returns InvalidId when a neighbor would fall off the board. Up and down are the same for both
 * sides. Front and rear differ only in which of id+1 and id-1 is called right or left, so both
 * yield the same neighbor set. The CreateListOfAdjacentIds methods gather the neighbors that exist
 * and hold free tiles, in the order above, below, right, left.
 */
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Model;

public static class PathUtils
{
    public const int InvalidId = -1;

    public static List<int> CreateListOfAdjacentIdsFront(int id, int boardSize, Dictionary<int, BoardElementApplied> frontElements)
    {
        var adjacentIds = new List<int>();
        AddElementAbove(adjacentIds, id, boardSize, frontElements);
        AddElementBelow(adjacentIds, id, boardSize, frontElements);
        AddElementToRightFront(adjacentIds, id, boardSize, frontElements);
        AddElementToLeftFront(adjacentIds, id, boardSize, frontElements);
        return adjacentIds;
    }

    public static List<int> CreateListOfAdjacentIdsRear(int id, int boardSize, Dictionary<int, BoardElementApplied> rearElements)
    {
        var adjacentIds = new List<int>();
        AddElementAbove(adjacentIds, id, boardSize, rearElements);
        AddElementBelow(adjacentIds, id, boardSize, rearElements);
        AddElementToRightRear(adjacentIds, id, boardSize, rearElements);
        AddElementToLeftRear(adjacentIds, id, boardSize, rearElements);
        return adjacentIds;
    }

    private static void AddElementAbove(List<int> adjacentIds, int id, int boardSize, Dictionary<int, BoardElementApplied> elements)
    {
        var adjacentId = GetElementAboveId(id, boardSize);
        AddToAdjacentIfValid(adjacentId, adjacentIds, elements);
    }

    /// <summary>
    /// With size 4, id 2 gives 2-4 = -2, so the top row has no neighbor above, while id 6 gives 2.
    /// </summary>
    public static int GetElementAboveId(int id, int boardSize)
    {
        var returnId = InvalidId;
        if (id - boardSize >= 0)
        {
            returnId = id - boardSize;
        }
        return returnId;
    }

    private static void AddElementBelow(List<int> adjacentIds, int id, int boardSize, Dictionary<int, BoardElementApplied> elements)
    {
        var adjacentId = GetElementBelowId(id, boardSize);
        AddToAdjacentIfValid(adjacentId, adjacentIds, elements);
    }

    /// <summary>
    /// With size 4 the last id is 15. Id 13 gives 17, past it, so InvalidId, while id 9 gives 13.
    /// </summary>
    public static int GetElementBelowId(int id, int boardSize)
    {
        var returnId = InvalidId;
        var lastElementId = LastElementId(boardSize);
        if (id + boardSize <= lastElementId)
        {
            returnId = id + boardSize;
        }
        return returnId;
    }

    private static void AddElementToRightFront(List<int> adjacentIds, int id, int boardSize, Dictionary<int, BoardElementApplied> frontElements)
    {
        var adjacentId = GetElementToRightIdFront(id, boardSize);
        AddToAdjacentIfValid(adjacentId, adjacentIds, frontElements);
    }

    /// <summary>
    /// A neighbor id divisible by the size starts the next row. With size 4, id 3 gives 4, so
    /// InvalidId, while id 2 gives 3. A size of 0 throws DivideByZeroException here and in the
    /// other row checks.
    /// </summary>
    public static int GetElementToRightIdFront(int id, int boardSize)
    {
        var returnId = InvalidId;
        var adjacentId = id + 1;
        if (adjacentId % boardSize != 0)
        {
            returnId = adjacentId;
        }
        return returnId;
    }

    /// <summary>
    /// Rear right moves toward lower ids. With size 4, id 4 starts a row and gives InvalidId, while
    /// id 5 gives 4.
    /// </summary>
    public static int GetElementToRightIdRear(int id, int boardSize)
    {
        var returnId = InvalidId;
        if (id % boardSize != 0)
        {
            returnId = id - 1;
        }

        return returnId;
    }

    private static void AddElementToRightRear(List<int> adjacentIds, int id, int boardSize, Dictionary<int, BoardElementApplied> rearElements)
    {
        var adjacentId = GetElementToRightIdRear(id, boardSize);
        AddToAdjacentIfValid(adjacentId, adjacentIds, rearElements);
    }

    private static void AddElementToLeftFront(List<int> adjacentIds, int id, int boardSize, Dictionary<int, BoardElementApplied> frontElements)
    {
        var adjacentId = GetElementToLeftIdFront(id, boardSize);
        AddToAdjacentIfValid(adjacentId, adjacentIds, frontElements);
    }

    /// <summary>
    /// Same rule as rear right: with size 4, id 8 gives InvalidId and id 9 gives 8.
    /// </summary>
    public static int GetElementToLeftIdFront(int id, int boardSize)
    {
        var returnId = InvalidId;
        if (id % boardSize != 0)
        {
            returnId = id - 1;
        }

        return returnId;
    }

    private static void AddElementToLeftRear(List<int> adjacentIds, int id, int boardSize, Dictionary<int, BoardElementApplied> rearElements)
    {
        var adjacentId = GetElementToLeftIdRear(id, boardSize);
        AddToAdjacentIfValid(adjacentId, adjacentIds, rearElements);
    }

    /// <summary>
    /// Rear left moves toward higher ids. With size 4, id 7 ends a row because 8 % 4 is 0, so it
    /// gives InvalidId, while id 6 gives 7.
    /// </summary>
    public static int GetElementToLeftIdRear(int id, int boardSize)
    {
        var returnId = InvalidId;
        if ((id + 1) % boardSize != 0)
        {
            returnId = id + 1;
        }
        return returnId;
    }

    private static void AddToAdjacentIfValid(int adjacentId, List<int> adjacentIds, Dictionary<int, BoardElementApplied> elements)
    {
        // The validity test runs first, so -1 is never looked up. Any other id missing from the
        // dictionary makes the indexer throw KeyNotFoundException.
        if (IsIdValid(adjacentId) && elements[adjacentId].IsFreeTile())
        {
            adjacentIds.Add(adjacentId);
        }
    }

    /// <summary>
    /// An empty list marks no path, and a null list throws NullReferenceException.
    /// </summary>
    public static bool IsPathAvailable(List<int> path)
    {
        return path.Count != 0;
    }

    private static int LastElementId(int boardSize)
    {
        return boardSize * boardSize - 1;
    }

    static private bool IsIdValid(int id)
    {
        return id != InvalidId;
    }
}
