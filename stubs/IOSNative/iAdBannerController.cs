// Stand-in for the iOS plug-in's iAd banner: logs the banner being placed, shown and hidden, and
// dispatches the load events when one is placed ("fail_to_receive_ad" when there is none to show).
using UnityEngine;

public class iAdBannerController : EventDispatcherBase
{
	private static iAdBannerController _instance;
	private bool _placed;
	public bool IsShown { get; private set; }

	static iAdBannerController()
	{
		Player.Resetting += delegate { _instance = null; };
	}

	public static iAdBannerController instance
	{
		get { return _instance ?? (_instance = new iAdBannerController()); }
	}

	public void initAndShowBanner(int x, int y, int width, int height)
	{
		_placed = true;
		Debug.Log("[iAd] banner at " + x + "," + y + " size " + width + "x" + height);
		dispatch("ad_view_loaded");
		dispatch("ad_loaded");
		showBanner();
	}

	public void showBanner()
	{
		if (!_placed)
		{
			Debug.Log("[iAd] no banner to show");
			dispatch("fail_to_receive_ad");
			return;
		}
		IsShown = true;
		Debug.Log("[iAd] banner shown");
	}

	public void hideBanner()
	{
		IsShown = false;
		Debug.Log("[iAd] banner hidden");
	}
}
