/*
 * Holds a level in memory. BoardElementModel describes one cell, and GameLevelModel holds the two
 * sides as 2D arrays together with the level index and board size. The hydrant, free tile and
 * obstacle counts are recomputed by scanning both arrays on every property read, and
 * PerfectTimeToCompleteInSeconds is derived from them.
 */
using UnityEngine;
using System.Linq;

namespace Com.Cyvotix.FlipTheBoard.Model {
/// <summary>
/// Game level model using just model data.
/// Can be populated from the asset
/// </summary>
public class BoardElementModel
{
    private readonly int _id;
    private readonly ElementTypes _type;
    private readonly BoardSides _side;

    /// <summary>
    /// Elements built without a color default to NoColor.
    /// </summary>
    public BoardElementModel(int id, ElementTypes elementType, BoardSides side) : this(id, elementType, side, BubbleColors.NoColor) {}

    public BoardElementModel(int id, ElementTypes elementType, BoardSides side, BubbleColors elementColor)
    {
        _id = id;
        _type = elementType;
        _side = side;
        Color = elementColor;
    }

    public int Id
    {
        get { return _id; }
    }

    public ElementTypes Type
    {
        get { return _type; }
    }

    public BoardSides Side
    {
        get { return _side; }
    }

    public bool IsObstacle
    {
        get { return _type == ElementTypes.Obstacle; }
    }

    public bool IsColorfulBubble
    {
        get { return _type == ElementTypes.ColorfulBubble; }
    }

    /// <summary>
    /// The only mutable member; id, type and side are fixed at construction.
    /// </summary>
    public BubbleColors Color
    {
        get; set;
    }
}

    public class GameLevelModel
{
	private readonly int _levelIndex;
	private readonly int _boardSize;
    /// <summary>
    /// Every cell must hold an element, since the counting loops read each one without a null
    /// check.
    /// </summary>
    private readonly BoardElementModel[,] _frontElements;
    private readonly BoardElementModel[,] _rearElements;

    public GameLevelModel(int levelIndex, int boardSize, BoardElementModel[,] front,
        BoardElementModel[,] rear)
    {
        _levelIndex = levelIndex;
        _boardSize = boardSize;
        _frontElements = front;
        _rearElements = rear;
    }

    public int HydrantCount
    {
        get { return CountHydrants(); }
    }

    public int FreeTileCount
    {
        get { return CountFreeTiles(); }
    }

    public int LevelIndex
    {
        get { return _levelIndex; }
    }

    public int BoardSize
    {
        get { return _boardSize; }
    }

    /// <summary>
    /// Returns the stored array itself, so changes made through it alter the model.
    /// </summary>
    public BoardElementModel[,] FrontElements
    {
        get { return _frontElements; }
    }

    public BoardElementModel[,] RearElements
    {
        get { return _rearElements; }
    }

    public int PerfectTimeToCompleteInSeconds
    {
        // Counts all cells on both sides minus obstacles: a 3 by 3 board on each side with 2
        // obstacles gives 9 + 9 - 2 = 16.
        get { return _frontElements.Length + RearElements.Length - CountObstacles(); }
    }

    public void PrintFrontElements()
    {
        foreach (BoardElementModel element in _frontElements)
        {
            Debug.Log("[" + element.Type + "], ID: " + element.Id);
        }
    }

	/// <summary>
	/// Counts ColorfulBubble cells, the same type that BoardElementApplied treats as a hydrant.
	/// </summary>
	private int CountHydrants()
	{
		int result = 0;
		foreach (BoardElementModel element in _frontElements)
		{
			if (element.Type == ElementTypes.ColorfulBubble)
			{
				result++;
			}
		}

		foreach (BoardElementModel element in _rearElements)
		{
			if (element.Type == ElementTypes.ColorfulBubble)
			{
				result++;
			}
		}

        return result;
	}

	private int CountFreeTiles()
    {
        int result = 0;
		foreach (BoardElementModel element in _frontElements)
		{
			if (element.Type == ElementTypes.EmptyBubble)
			{
				result++;
			}
		}

		foreach (BoardElementModel element in _rearElements)
		{
			if (element.Type == ElementTypes.EmptyBubble)
			{
				result++;
			}
		}
		return result;
    }

	private int CountObstacles()
    {
        int result = 0;
		foreach (BoardElementModel element in _frontElements)
		{
			if (element.IsObstacle)
			{
				result++;
			}
		}

		foreach (BoardElementModel element in _rearElements)
		{
			if (element.IsObstacle)
			{
				result++;
			}
		}

		return result;
    }
}
}
