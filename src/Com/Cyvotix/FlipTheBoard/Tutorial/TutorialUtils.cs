/*
 * Shared tutorial helpers: hydrant id constants, predicates that identify tutorial board elements
 * by id and side, and a conversion from a world object's position to NGUI UI coordinates centered
 * on the screen.
 */
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Tutorial {
    public static class TutorialUtils
    {
        /// <summary>
        /// Both red ids are 6, so the red predicates below tell the two hydrants apart only by
        /// board side, Front versus Rear.
        /// </summary>
        public const int
            GreenHydrantId1 = 0,
            GreenHydrantId2 = 2,
            RedHydrantId1 = 6,
            RedHydrantId2 = 6;

        public static Vector2 WorldToUiCameraPoint(GameObject go, UIRoot uiRoot)
        {
            var screenPos = Camera.main.WorldToScreenPoint(go.transform.position);

            // Example: on a 1920x1080 screen with manualHeight 720, screen point (1440, 270) gives
            // coefY -0.25 and so uiY -180, while coefX 0.25 with aspect 16/9 gives uiX 320.
            var uiY = uiRoot.manualHeight * CalcCoefY(screenPos.y);
            var uiX = uiRoot.manualHeight * Camera.main.aspect * CalcCoefX(screenPos.x);

            // The implicit Vector3-to-Vector2 conversion keeps only x and y, so the -1 z is
            // dropped.
            return new Vector3(uiX, uiY, -1);
        }

        /// <summary>
        /// Maps a screen x to the range -0.5 to 0.5, with zero at the screen center.
        /// </summary>
        private static float CalcCoefX(float screenX)
        {
            return screenX / Screen.width - 0.5f;
        }

        private static float CalcCoefY(float screenY)
        {
            return screenY / Screen.height - 0.5f;
        }

        public static bool IsFirstGreenHydrant(BoardElementApplied hydrant)
        {
            return hydrant.id == TutorialUtils.GreenHydrantId1 &&
                   hydrant.side == BoardSides.Front;
        }

        public static bool IsSecondGreenHydrant(BoardElementApplied hydrant)
        {
            return hydrant.id == TutorialUtils.GreenHydrantId2 &&
                   hydrant.side == BoardSides.Front;

        }

        public static bool IsFirstRedHydrant(BoardElementApplied hydrant)
        {
            return hydrant.id == TutorialUtils.RedHydrantId1 &&
                   hydrant.side == BoardSides.Front;
        }

        public static bool IsSecondRedHydrant(BoardElementApplied hydrant)
        {
            return hydrant.id == TutorialUtils.RedHydrantId2 &&
                   hydrant.side == BoardSides.Rear;
        }

        public static bool IsFrontHole(BoardElementApplied hole)
        {
            return hole.side == BoardSides.Front;
        }
    }
}
