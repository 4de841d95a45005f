/*
 * Board helpers shared by moves and managers: adjacency of element ids, colouring elements and
 * their tiles, the hole's twin on the other face, and fitting the board into the camera's view.
 */
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Utilities
{
    public static class GeneralUtils
    {
        /// <summary>
        /// Room left around the board for its border, in elements.
        /// </summary>
        private const float BoardMargin = 1f;

        /// <summary>
        /// Ids run row by row; neighbours share a row or a column and are one step apart, never diagonal.
        /// </summary>
        public static bool AreElementsAdjacent(int firstId, int secondId, int boardSize)
        {
            int rowDistance = Mathf.Abs(firstId / boardSize - secondId / boardSize);
            int columnDistance = Mathf.Abs(firstId % boardSize - secondId % boardSize);
            return rowDistance + columnDistance == 1;
        }

        public static void UpdateElementMaterial(BoardElementApplied element, BubbleColors color)
        {
            element.color = color;
            UpdateTileMaterial(element.gameObject, color);
        }

        public static void UpdateTileMaterial(GameObject element, BubbleColors color)
        {
            MaterialStorage materialStorage = MonoSingleton<MaterialStorage>.Instance;
            element.renderer.material = element.GetComponent<BoardElementApplied>().IsHole()
                ? materialStorage.GetHoleTileMaterial(color)
                : materialStorage.GetSolidTileMaterial(color);
        }

        public static void ResetElementStateAndColor(BoardElementApplied element)
        {
            UpdateElementMaterial(element, BubbleColors.NoColor);
        }

        public static BoardElementApplied FindOppositeSideHole(BoardElementApplied hole)
        {
            foreach (BoardElementApplied other in FindUtils.FindAllHolesApplied())
            {
                if (other.id == hole.id && !other.IsOnSameSide(hole))
                {
                    return other;
                }
            }
            return null;
        }

        public static MoveKey CreateMoveKeyFromHydrant(this BoardElementApplied hydrant)
        {
            return new MoveKey(hydrant.id, hydrant.color, hydrant.side);
        }

        /// <summary>
        /// Moves the main camera, which stands on +z looking toward -z, until the board with its
        /// margin fits both the horizontal and the vertical field of view.
        /// </summary>
        public static void AdjustCamera(int boardSize)
        {
            Camera camera = Camera.main;
            float halfBoardSize = (boardSize + BoardMargin) / 2f;
            float horizontalDistance = halfBoardSize / Mathf.Tan(CameraUtils.GetHorizontalFovInRadians() / 2f);
            float verticalDistance = halfBoardSize / Mathf.Tan(camera.fieldOfView * Mathf.Deg2Rad / 2f);

            Vector3 position = camera.transform.position;
            camera.transform.position = new Vector3(position.x, position.y, Mathf.Max(horizontalDistance, verticalDistance));
        }
    }
}
