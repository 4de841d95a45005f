/*
 * Finds the board by its tag, the elements built on it by kind, and the tubes laid on it by tag.
 */
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Utilities
{
    public static class FindUtils
    {
        public static Transform FindBoard()
        {
            // FindGameObjectWithTag finds only active objects and gives null when none carries the
            // Board tag, so then this line throws NullReferenceException.
            return GameObject.FindGameObjectWithTag("Board").transform;
        }

        /// <summary>
        /// Hydrants are the board's ColorfulBubble elements, holes its Connector elements and free
        /// tiles its EmptyBubble elements.
        /// </summary>
        public static List<BoardElementApplied> FindAllHydrantsApplied()
        {
            return FindBoardElements(ElementTypes.ColorfulBubble);
        }

        public static List<BoardElementApplied> FindAllHolesApplied()
        {
            return FindBoardElements(ElementTypes.Connector);
        }

        public static GameObject[] FindAllHoles()
        {
            return ToGameObjects(FindAllHolesApplied());
        }

        public static GameObject[] FindAllFreeTiles()
        {
            return ToGameObjects(FindBoardElements(ElementTypes.EmptyBubble));
        }

        public static GameObject[] FindAllStraightTubes()
        {
            // Unlike the element lookups, tubes are found by tag across the whole scene, not under
            // the board; an empty array comes back when none is active.
            return GameObject.FindGameObjectsWithTag("StraightTube");
        }

        public static GameObject[] FindAllTurnTubes()
        {
            return GameObject.FindGameObjectsWithTag("TurnTube");
        }

        private static List<BoardElementApplied> FindBoardElements(ElementTypes type)
        {
            var elements = new List<BoardElementApplied>();
            // Enumerating a Transform visits only its direct children, in sibling order, so
            // elements nested deeper are skipped and children without the component are ignored.
            foreach (Transform child in FindBoard())
            {
                BoardElementApplied element = child.GetComponent<BoardElementApplied>();
                if (element != null && element.type == type)
                {
                    elements.Add(element);
                }
            }
            return elements;
        }

        private static GameObject[] ToGameObjects(List<BoardElementApplied> elements)
        {
            return elements.ConvertAll(element => element.gameObject).ToArray();
        }
    }
}
