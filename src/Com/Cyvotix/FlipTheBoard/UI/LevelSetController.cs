/*
 * Per-page data: index, tile table and title, read by the paginator.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public class LevelSetController : MonoBehaviour
	{
		public int levelSetIndex;
		public UITable levelsTable;
		public UILabel label;
	}
}
