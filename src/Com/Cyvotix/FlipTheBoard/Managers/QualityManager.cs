/*
 * Unity component holding one screen-height constant; its Awake method is empty.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Managers {
	public class QualityManager : MonoBehaviour {
		
		private const int IPhone4Height = 960; //480 points (with retina iPhone 4)
		
		void Awake () {
		}
	}
}
