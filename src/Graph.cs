using System.Collections.Generic;

//В множестве N отметить исходную вершину цифрой 0. Это первая текущая вершина. 
//Шаг 1. Рассмотреть все ещё не отмеченные вершины j, в которые ведут дуги из текущей вершины. Найти длины этих дуг. 
//Отметить каждую вершину расстоянием до неё. В дальнейшем это расстояние может быть изменено на другую величину.  Из расстояний до всех неотмеченных вершин выбрать вершину с минимальным расстоянием. 
//Шаг 2. Сделать эту вершину текущей и отметить её, выведя её в множество отмеченных вершин, а расстояние до неё переместив из метки вершины в величину этой вершины. 

//Повторить шаги 1-2, пока текущей вершиной не станет z. Алгоритм завершён.
//Кратчайший путь будет построен следующим методом. Идти в обратном направлении, на каждом шаге выбирая ту вершину

//i (i<>z), из которой дуга ведёт в вершину j и для которой равенство D(j)=D(i)+l(i,j) выполняется. Это позволит выделить вершины, составляющие кратчайший путь. 

public class Graph
{
    private Dictionary<int, Dictionary<int, int>> _vertices = new Dictionary<int, Dictionary<int, int>>();

    public void AddVertex(int id, Dictionary<int, int> edges)
    {
        _vertices[id] = edges;
    }


    public List<int> ShortestPath(int start, int finish)
    {
        var previous = new Dictionary<int, int>();
        var distances = new Dictionary<int, int>();
        var nodes = new List<int>();
        
        List<int> path = new List<int>();
        foreach (var vertex in _vertices)
        {
            if(vertex.Key == start)
            {
                distances[vertex.Key] = 0;
            }
            else
            {
                distances[vertex.Key] = int.MaxValue;
            }
            nodes.Add(vertex.Key);
        }

        while (nodes.Count != 0)
        {
            nodes.Sort((x, y)=> distances[x] - distances[y]);

            int smallest = nodes[0];
            nodes.Remove(smallest);
            
            if(smallest == finish)
            {
                path = new List<int>();
                while(previous.ContainsKey(smallest))
                {
                    path.Add(smallest);
                    smallest = previous[smallest];
                }
                
                break;
            }
            
            if(distances[smallest] == int.MaxValue)
            {
                break;
            }

            foreach (var neighbor in _vertices[smallest])
            {
                var alt = distances[smallest] + neighbor.Value;
                if (alt < distances[neighbor.Key])
                {
                    distances[neighbor.Key] = alt;
                    previous[neighbor.Key] = smallest;
                }
            }
        }

        return path;
    }
}
