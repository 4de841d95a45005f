/*
 * Pairs every hydrant with another hydrant of the same colour once the board is built. Hydrants
 * from the front face and then the rear face are gathered into one list, and each one gets its
 * partner stored in pairedHydrant.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 
using System.Linq; 
using Com.Cyvotix.FlipTheBoard.Model; 

namespace Com.Cyvotix.FlipTheBoard.BoardView {
    /// <summary>
    /// Wires same color hydrants.
    /// </summary>
    public static class HydrantLinker {
        public static void LinkHydrants(Dictionary<int, BoardElementApplied> frontElements, 
                    Dictionary<int, BoardElementApplied> rearElements) {

            List<BoardElementApplied> hydrants = new List<BoardElementApplied>(); 
            IEnumerable<BoardElementApplied> frontHydrants = from element in frontElements.Values
                                                              where element.IsHydrant() == true
                                                              select element;
            IEnumerable<BoardElementApplied> rearHydrants = from element in rearElements.Values
                                                            where element.IsHydrant() == true
                                                            select element;
            // The counts are only logged; each ToList runs the query again.
            Debug.Log("front: " + frontHydrants.ToList().Count + ", rear: " + rearHydrants.ToList().Count); 
            hydrants.AddRange(frontHydrants.ToList()); 
            hydrants.AddRange(rearHydrants.ToList()); 

            foreach (BoardElementApplied hydrant in hydrants) {
                hydrant.pairedHydrant = GetPairedHydrant(hydrants, hydrant); 
            }

            Debug.Log("Number of hydrants : " + hydrants.Count); 
        }

        /// <summary>
        /// Scans the whole list and keeps the last same-coloured element that the comparer says
        /// differs from the given one. With three hydrants of one colour, each pairs with the last
        /// other one in list order; with no match, the result is null.
        /// </summary>
        private static BoardElementApplied GetPairedHydrant(List<BoardElementApplied> elementsApplied, 
                                                                BoardElementApplied hydrant) {
            BoardElementApplied pairedHydrant = null;
            BoardElementAplliedComparer comparer = new BoardElementAplliedComparer();
            foreach (BoardElementApplied item in elementsApplied) {
                if (item.IsSameColor(hydrant) && !comparer.Equals(hydrant, item)) {
                    pairedHydrant = item; 
                }
            }
            return pairedHydrant; 
        }
    }
}
