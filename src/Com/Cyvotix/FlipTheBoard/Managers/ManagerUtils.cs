/*
 * Static helpers that answer rule questions about moves for the move and game managers. A move is
 * complete when it reaches its paired hydrant directly or ends in a hole that the paired hydrant's
 * move also contains. Other helpers count complete colour pairs, decide whether the level is
 * solved, and build the path to a level file. Most of them move between a hydrant's pairedHydrant
 * link and the MoveSequence that an element's MoveElementBelongsTo returns.
 */
using System.Collections.Generic;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.FlipTheBoard.Utilities;

namespace Com.Cyvotix.FlipTheBoard.Managers {
    public static class ManagerUtils {
        /// <summary>
        /// The first element's pairedHydrant is read, so the move is expected to start at a
        /// hydrant; the two moves meet when this move's last hole also lies in the paired move.
        /// </summary>
        public static bool ContainsCommonHole(MoveSequence move) {
            BoardElementApplied firstElement = move.GetFirstAppliedElement();
            BoardElementApplied lastElement = move.GetLastAppliedElement();

            if (!lastElement.IsHole()) {
                return false;
            }
            MoveSequence pairedMove = firstElement.pairedHydrant.MoveElementBelongsTo;
            bool result = pairedMove.IsElementPartOfMove(lastElement);
            UnityEngine.Debug.Log("ContainsCommonConnector() : " + result);
            return result;
        }

        public static bool IsHydrantInSomeMove(BoardElementApplied hydrant) {
            return !hydrant.MoveElementBelongsTo.IsEmpty();
        }

        public static MoveSequence GetPairedMove(BoardElementApplied hydrant) {
            return hydrant.pairedHydrant.MoveElementBelongsTo;
        }

        public static void ResetPairedMoveToLastHole(BoardElementApplied hydrant) {
            var pairedMove = hydrant.pairedHydrant.MoveElementBelongsTo;
            if (!pairedMove.IsEmpty()) {
                pairedMove.ResetMoveToLastConnector();
            }
        }

        /// <summary>
        /// The selected element must sit exactly two places before the end: with last index 5,
        /// index 3 passes and index 4 does not.
        /// </summary>
        public static bool IsValidToResetMoveWhenLastElementIsHole(MoveSequence currentMove, BoardElementApplied next) {
            int lastIndex = currentMove.Size() - 1;
            int indexOfSelectedElement = currentMove.IndexOfAppliedElement(next);
            return (lastIndex - indexOfSelectedElement) == 2;
        }

        public static int GetNumberOfMaxPairs() {
            // Two hydrants form a pair, so 6 hydrants give 3 pairs; integer division drops any odd
            // hydrant.
            return GameManager.Instance.CurrentGameLevel.HydrantCount / 2;
        }

        public static int GetNumberOfCompletePairs() {
            int count = 0;
            List<BoardElementApplied> appliedHydrants = FindUtils.FindAllHydrantsApplied();
            // Each colour is counted at most once, so both hydrants of one pair reporting complete
            // still add one.
            List<BubbleColors> completePairColors = new List<BubbleColors>();
            foreach (BoardElementApplied hydrant in appliedHydrants) {
                if (IsMoveComplete(hydrant) && !completePairColors.Contains(hydrant.color)) {
                    count++;
                    completePairColors.Add(hydrant.color);
                }
            }
            return count;
        }

        public static bool IsMoveComplete(BoardElementApplied hydrant) {
            bool result = false;
            MoveSequence move = hydrant.MoveElementBelongsTo;
            // An empty move is incomplete, and the check also keeps ContainsCommonHole from
            // reading elements of an empty move.
            if (!move.IsEmpty()) {
                result = (ContainsCommonHole(move) || IsMoveFromHydrantToHydrant(hydrant));
            }
            return result;
        }

        private static bool IsMoveFromHydrantToHydrant(BoardElementApplied hydrant) {
            BoardElementApplied lastElement = hydrant.MoveElementBelongsTo.GetLastAppliedElement();
            return lastElement == hydrant.pairedHydrant;
        }

        public static bool IsLevelComplete() {
            bool areAllHydrantsConnected = AchievementManager.Instance.AreAllHydrantsConnected();
            bool areAllElementsOccupied = AreAllElementsOccupied();
            return areAllHydrantsConnected && areAllElementsOccupied;
        }

        /// <summary>
        /// A solved level also needs every hole and free tile coloured; an element that reports
        /// colourless fails it, and empty arrays pass.
        /// </summary>
        private static bool AreAllElementsOccupied() {
            UnityEngine.GameObject[] holes = FindUtils.FindAllHoles();
            UnityEngine.GameObject[] tiles = FindUtils.FindAllFreeTiles();
            return (AreAllElementsOccupied(holes) && AreAllElementsOccupied(tiles));
        }

        private static bool AreAllElementsOccupied(UnityEngine.GameObject[] elements) {
            foreach(UnityEngine.GameObject element in elements) {
                BoardElementApplied appliedElement = element.GetComponent<BoardElementApplied>();
                if (appliedElement.IsColorless()) {
                    return false;
                }
            }
            return true;
        }
        
        public static string ConstructPathToCurrentLevelPackLevel(int index) {
            return ConstructPathToLevel(index, UIManager.Instance.CurrentLevelPackName);
        }
        
        private static string ConstructPathToLevel(int index, string levelPackName) {       
            // Index 7 gives the pack name followed by "/level_7".
            return levelPackName + "/level_" + index;
        }
    }
}
