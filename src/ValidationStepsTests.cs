/*
 * Checks the single-element move validators against board elements built in SetUp. Each validator
 * is expected to report the move as impossible for the kind of element it is paired with.
 */
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;
using SharpUnit;
using UnityEngine;


public class ValidationStepsTests : TestCase
{

    private IInitialStepValidator _adjacency;
    private IInitialStepValidator _sameElement;
    private IInitialStepValidator _nextElementSameColor;

    /// <summary>
    /// These validators are created once with the test object, whereas SetUp rebuilds the elements
    /// before each test.
    /// </summary>
    private IInitialStepValidator _freeHoleVal = new FreeHoleValidator();
    private IInitialStepValidator _freeTileVal = new FreeTileValidator();
    private IInitialStepValidator _obstacleVal = new InitialObstacleValidator();

    private BoardElementApplied _freeHoleEl;
    private BoardElementApplied _freeTileEl;
    private BoardElementApplied _obstacleEl;


    public ValidationStepsTests() { }

    public override void SetUp()
    {
        // Each element is a BoardElementApplied component on a fresh GameObject, so the validators
        // see real components. The free hole is a connector with no colour, and the free tile is
        // an empty bubble.
        _freeHoleEl = new GameObject().AddComponent<BoardElementApplied>();
        _freeHoleEl.type = ElementTypes.Connector;
        _freeHoleEl.color = BubbleColors.NoColor;

        _freeTileEl = new GameObject().AddComponent<BoardElementApplied>();
        _freeTileEl.type = ElementTypes.EmptyBubble;

        _obstacleEl = new GameObject().AddComponent<BoardElementApplied>();
        _obstacleEl.type = ElementTypes.Obstacle;
    }


    [UnitTest]
    public void TestOneElementValidations()
    {
        Assert.Equal(_freeHoleVal.IsMoveImpossible(_freeHoleEl), true);
        Assert.Equal(_freeTileVal.IsMoveImpossible(_freeTileEl), true);
        Assert.Equal(_obstacleVal.IsMoveImpossible(_obstacleEl), true);
    }
}
