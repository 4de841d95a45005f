/*
 * Builds two adjacency graphs, one per board side, from dictionaries mapping element ids to placed
 * elements. It answers shortest-path queries on them as lists of elements. CreateGraphs must run
 * before FindShortestPath, because the graphs are null until then; each call rebuilds them from
 * scratch. Edges point only at free tiles, so every step of a path lands on a free tile.
 */
using System.Collections.Generic;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;

public class PathFinder : MonoSingleton<PathFinder>
{
    private Dictionary<int, BoardElementApplied> _currentFrontElements;
    private Dictionary<int, BoardElementApplied> _currentRearElements;
    private GraphWrapper _frontGraph;
    private GraphWrapper _rearGraph;
    private int _boardSize;

    public override void Init()
    {
        Logger.D("Pathfinder inited.");
    }

    public void CreateGraphs(Dictionary<int, BoardElementApplied> frontElements, Dictionary<int, BoardElementApplied> rearElements)
    {
        // Board size comes from the game manager's current level, so that level must already be
        // set and must match the dictionaries' id range.
        _boardSize = GameManager.Instance.CurrentGameLevel.BoardSize;
        // The dictionaries are kept by reference. ListFromIdsToElements later reads them, but
        // edges change only when CreateGraphs runs again.
        _currentFrontElements = frontElements;
        _currentRearElements = rearElements;
        CreateFrontGraph();
        CreateRearGraph();
    }

    private void CreateFrontGraph()
    {
        _frontGraph = new GraphWrapper();
        PopulateGraph(_currentFrontElements, _frontGraph);
    }

    private void CreateRearGraph()
    {
        _rearGraph = new GraphWrapper();
        PopulateGraph(_currentRearElements, _rearGraph);
    }

    private void PopulateGraph(Dictionary<int, BoardElementApplied> elements, GraphWrapper graph)
    {
        foreach (var element in elements)
        {
            // Each id gets edges to the free tiles directly above, below and on either side within
            // its row.
            var adjacentIds = PathUtils.CreateListOfAdjacentIdsRear(element.Key, _boardSize, elements);
            graph.AddVertex(element.Key, adjacentIds);
        }
    }

    public List<BoardElementApplied> FindShortestPath(int start, int finish, BoardSides side)
    {
        if (side == BoardSides.Front)
            return FindShortestPathFront(start, finish);
        else
            return FindShortestPathRear(start, finish);
    }

    private List<BoardElementApplied> FindShortestPathFront(int start, int finish)
    {
        return FindShortestPath(start, finish, _frontGraph, _currentFrontElements);
    }

    private List<BoardElementApplied> FindShortestPathRear(int start, int finish)
    {
        return FindShortestPath(start, finish, _rearGraph, _currentRearElements);
    }

    private List<BoardElementApplied> FindShortestPath(int start, int finish, GraphWrapper graph, Dictionary<int, BoardElementApplied> elements)
    {
        var elementsInPath = new List<BoardElementApplied>();

        var ids = graph.ShortestPath(start, finish);
        // An empty id list means no path, and the method then returns an empty element list rather
        // than null.
        if (PathUtils.IsPathAvailable(ids))
        {
            elementsInPath = ListFromIdsToElements(ids, elements);
        }

        return elementsInPath;
    }

    private List<BoardElementApplied> ListFromIdsToElements(List<int> ids, Dictionary<int, BoardElementApplied> elements)
    {
        var pathElements = new List<BoardElementApplied>();
        // Walks the ids backwards, so ids [7, 3, 2] yield the elements for 2, 3 and 7. An id
        // missing from the dictionary throws KeyNotFoundException.
        for (var i = ids.Count-1; i >= 0; i--)
        {
            var id = ids[i];
            var element = elements[id];
            pathElements.Add(element);
        }
        return pathElements;
    }
}
