/*
 * Title and description labels for tutorial and reset dialogs, filled by DialogManager.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public class SimpleDialogController : MonoBehaviour
	{
		public UILabel title;
		public UILabel descripton;
	}
}
