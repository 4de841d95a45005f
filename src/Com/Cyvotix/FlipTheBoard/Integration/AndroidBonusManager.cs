/*
 * On Android, sends at most one successful bonus request per day to a partner service. The request
 * carries the device's ANDROID_ID and the package name. The day is recorded only after a request
 * succeeds, so a failed one is retried the next time Start runs.
 */
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
	public class AndroidBonusManager : MonoBehaviour
	{
		private const string Package = "com.cyvotix.plumberbob";
		private const string UrlPattern = "http://bonus-partner.example/google_play_ads/add_bonus?uid={0}&game_id={1}";

		private void Start()
		{
			if (Application.platform != RuntimePlatform.Android)
				return;

			print("<ANDROID_ID> : " + RetrieveAndroidId());
			PingTime2Play();
		}

		private void PingTime2Play()
		{
			if (PlayerPrefsStorage.AlreadyPingedToday()) {
				Debug.Log("ALREADY PINGED");
				return;
			}

			// The URL pattern's {0} takes the device id and {1} the package name.
			string requestUrl = string.Format(UrlPattern, RetrieveAndroidId(), Package);
			Debug.Log("<URL> : " + requestUrl);
			WWW www = new WWW(requestUrl);
			StartCoroutine(WaitForRequest(www));
		}

		private System.Collections.IEnumerator WaitForRequest(WWW www)
		{
			yield return www;
			// Only a null error counts as success; any error leaves the day unrecorded.
			if (www.error == null) {
				SavePingState();
				Debug.Log("WWW Ok!: " + www.text);
			}
			else {
				Debug.Log("WWW Error: " + www.error);
			}
		}

		private void SavePingState()
		{
			// The day is stored as a day count, so the same day of another month differs.
			int day = (int)System.DateTime.Today.ToOADate();
			Debug.Log("SavePingState() : " + day);
			PlayerPrefsStorage.SetLastDayPinged(day);
		}

		private string RetrieveAndroidId()
		{
			// Calls through JNI into the current activity's ContentResolver and reads
			// Settings.Secure's ANDROID_ID. Every call here needs the Android player.
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
			AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
			string androidIdSettingName = secure.GetStatic<string>("ANDROID_ID");
			return secure.CallStatic<string>("getString", contentResolver, androidIdSettingName);
		}
	}
}
