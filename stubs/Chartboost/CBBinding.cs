// Stand-in for the Chartboost ad plug-in: an interstitial is logged and stays open until the
// back button closes it.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		private static bool _started;

		// For the host: the location of the open interstitial, or null.
		public static string OpenInterstitial { get; private set; }

		static CBBinding()
		{
			Player.Resetting += delegate { _started = false; OpenInterstitial = null; };
		}

		public static void init()
		{
			if (_started) return;
			_started = true;
			Debug.Log("[Chartboost] session started");
		}

		public static void showInterstitial(string location)
		{
			OpenInterstitial = location;
			Debug.Log("[Chartboost] interstitial shown at " + location);
		}

		public static bool onBackPressed()
		{
			if (OpenInterstitial == null) return false;
			Debug.Log("[Chartboost] interstitial at " + OpenInterstitial + " closed");
			OpenInterstitial = null;
			return true;
		}
	}
}
