/*
 * Demo buttons that create, show and hide an iAd banner, and log the banner's four load and finish
 * events. The preset sizes are fractions of the screen height, rounded up to whole pixels.
 */
using UnityEngine;

public class iAdExample : MonoBehaviour {
	
	void Awake() {
		iAdBannerController.instance.addEventListener("fail_to_receive_ad", OnFail);
		iAdBannerController.instance.addEventListener("ad_loaded", OnLoaded);
		iAdBannerController.instance.addEventListener("ad_view_loaded", OnViewLoaded);
		iAdBannerController.instance.addEventListener("ad_view_finished", OnFinished);
	}
	
	
	void OnGUI() {
		
		if(GUI.Button(new Rect(650, 10, 150, 50), "Show iAd Banner Top"))
		{
			// On a 1000-pixel-high screen this makes a full-width banner 100 pixels high at the
			// top.
			iAdBannerController.instance.initAndShowBanner(0, 0, Screen.width, Mathf.CeilToInt(Screen.height*0.1f)); // top
		}
		if(GUI.Button(new Rect(650, 70, 150, 50), "Show iAd Banner Bottom"))
		{
			// On a 1000-pixel-high screen, size is 62, so the banner starts at y = 938 and ends at
			// the bottom edge.
			int size = Mathf.CeilToInt(Screen.height*0.062f);
			iAdBannerController.instance.initAndShowBanner(0, Screen.height - size, Screen.width, size);
		}
		if(GUI.Button(new Rect(650, 130, 150, 50), "Show iAd Banner"))
		{
			iAdBannerController.instance.showBanner();
		}
		if(GUI.Button(new Rect(650, 190, 150, 50), "Hide iAd Banner"))
		{
			iAdBannerController.instance.hideBanner();
		}
	}
	
	void OnFail() {
		Debug.Log("Error loading");
	}
	
	void OnLoaded() {
		Debug.Log("Ad loaded");
	}
	
	void OnViewLoaded() {
		Debug.Log("Ad will load");
	}
	
	void OnFinished() {
		Debug.Log("Ad did finish");
	}
}
