/*
 * Builds Graph vertices from neighbour id lists with every edge weighted 1, so ShortestPath counts
 * steps; it returns the path from finish back toward start, excluding start, or empty when
 * unreachable.
 */
using System.Collections.Generic;

public class GraphWrapper
{
    const int _distBetweenAdjacentTiles = 1;
    Graph _graph;
    public GraphWrapper()
    {
        _graph = new Graph();
    }

    public void AddVertex(int id, List<int> edges)
    {
        _graph.AddVertex(id, ToDictionary(edges));
    }

    public List<int> ShortestPath(int start, int finish)
    {
        return _graph.ShortestPath(start, finish);
    }
	
    Dictionary<int, int> ToDictionary(List<int> edges)
    {
        var dict = new Dictionary<int, int>();
        foreach (var edge in edges)
        {
            dict[edge] = _distBetweenAdjacentTiles;
        }
        return dict;
    }
}
