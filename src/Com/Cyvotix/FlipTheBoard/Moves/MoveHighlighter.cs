/*
 * Plays a sound and recolors the tiles of a finished move, and of the move of its paired hydrant,
 * with the hydrant's color; ResetPairHighlighting repaints the same tiles with NoColor.
 */
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Utilities;
using Com.Cyvotix.Framework;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
    public class MoveHighlighter : MonoBehaviour
    {
        public AudioClip highlightSound;
        
        public void HighlightMoveIfComplete(BoardElementApplied hydrant)
        {
            if (ManagerUtils.IsMoveComplete(hydrant))
            {
                MonoSingleton<SoundManager>.Instance.Play(highlightSound);
                HighlightMovePair(hydrant, hydrant.color);
            }
        }


        /// <summary>
        /// Both hydrant and its pairedHydrant must be set, and each element in both
        /// MoveElementBelongsTo collections gets its tile material replaced.
        /// </summary>
        private void HighlightMovePair(BoardElementApplied hydrant, BubbleColors highlightColor)
        {
            foreach (BoardElementApplied element in hydrant.MoveElementBelongsTo)
            {
                GeneralUtils.UpdateTileMaterial(element.gameObject, highlightColor);
            }
            foreach (BoardElementApplied element in hydrant.pairedHydrant.MoveElementBelongsTo)
            {
                GeneralUtils.UpdateTileMaterial(element.gameObject, highlightColor);
            }
        }

        public void ResetPairHighlighting(BoardElementApplied hydrant)
        {
            HighlightMovePair(hydrant, BubbleColors.NoColor);
        }
    }
}
