/*
 * A tap-to-close dialog: it plays a sound each time it is enabled, destroys itself on the first
 * press, and shows either a happy or a sad head chosen by the caller after creation.
 */
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public class DismissDialogController : MonoBehaviour
	{
		public AudioClip loseSound;

		public UILabel title;
		public UILabel description;
		public UISprite bobHeadSad;
		public UISprite bobHeadHappy;

		private void OnEnable()
		{
			SoundManager.Instance.Play(loseSound);
		}

		private void OnPress(bool isDown)
		{
			if (isDown)
			{
				Destroy(gameObject);
			}
		}

		/********************** BOB FACE *********************/
		public void ShowHappyBob()
		{
			bobHeadHappy.gameObject.Enable();
			bobHeadSad.gameObject.Disable();
		}
		public void ShowSadBob()
		{
			bobHeadHappy.gameObject.Disable();
			bobHeadSad.gameObject.Enable();
		}
	}
}
