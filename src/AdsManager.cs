/*
 * Shows Chartboost interstitials in three places: on enable when ShowAddsOnStart is set, on the
 * level picker once saved flags allow it, and on the win screen once a stopwatch has run past
 * fifteen minutes. The stopwatch starts only through StartTrackingTimeForAds. Each win-screen ad
 * or ResetAdsTimer call stops the stopwatch and sets it to zero, so timing resumes only after the
 * next start call.
 */
using Com.Cyvotix.FlipTheBoard.Integration;
using UnityEngine;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using System.Diagnostics;

public class AdsManager : MonoSingleton<AdsManager>
{
    private const int NumberOfCompletedLevelsToStartShowingAds = 16;

    //from start - if true will show ad automatically.
    public bool ShowAddsOnStart = true;

    // Stopwatch - track how much time has passed to decide if to show ads.
    private Stopwatch _stopwatch;
    private readonly int TimeWithoutAdsInSeconds = 900; // 15:00

    public override void Init()
    {
        _stopwatch = new Stopwatch();
    }
    /// <summary>
    /// Escape, which Unity also reports for the Android back button, is passed to Chartboost first.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Chartboost.CBBinding.onBackPressed())
                return;
        }
    }
    void OnEnable()
    {
        Chartboost.CBBinding.init();
        if (ShowAddsOnStart) Chartboost.CBBinding.showInterstitial("default");
    }
    //------------------- FROM WIN SCREEN -------------------
    public void ShowAdOnWinScreenIfRequired()
    {
        print("ShowAdOnWinScreenIfRequired()");
        // Do nothing if not enough time has passed since last time we showed an ad.
        if (!IsEnoughTimeElapsedToShowAd()) return;

        // Reset also stops the stopwatch, so no further win-screen ad shows until
        // StartTrackingTimeForAds runs again and another fifteen minutes pass.
        _stopwatch.Reset();

        ShowChartboostAd();
    }
    //------------------- FROM START SCREEN -------------------
    public void StartTrackingTimeForAds()
    {
        print("StartTrackingTimeForAds()");
        //Do nothing if we are already tracking time.
        if (_stopwatch.IsRunning) return;

        _stopwatch.Start();
    }

    private bool IsEnoughTimeElapsedToShowAd()
    {
        // Needs strictly more than 900 seconds; a stopwatch that was never started reads zero, so
        // this stays false.
        return _stopwatch.Elapsed.TotalSeconds > TimeWithoutAdsInSeconds;
    }

    public void ResetAdsTimer()
    {
        print("ResetAdsTimer()");
        _stopwatch.Reset();
    }
    //------------------- FROM LEVEL PICKER SCREEN -------------------
    public void ShowAdsOnLevelPickerScreen()
    {
        print("ShowAds()");
        // The marker is set before the check, so the same visit that completes the first City set
        // can already qualify for an ad.
        UpdateAdsMarkerIfRequired();

        // Do nothing until city level 17 is complete.
        if (!IsValidToShowAd()) return;

        ShowChartboostAd();
    }

    private void UpdateAdsMarkerIfRequired()
    {
        //no need to update if we've already stared to show ads.
        if (PlayerPrefsStorage.IsMarkedValidToShowAds()) return;

        //mark as valid only if the first set in city is complete.
        if (!IsFirstSetInCityComplete()) return;

        PlayerPrefsStorage.MarkShowingAdsAsValid();
        FlurryAnalyticsLogger.LogStartedShowingAds();
    }

    private bool IsFirstSetInCityComplete()
    {
        int completedLevelsCount = new ProgressStorageManager().LoadProgress("City").CompletedLevelsCount;
        print("city completed count: " + completedLevelsCount);
        // Needs more than 16 completed City levels, so the 17th completion is the first that
        // qualifies.
        return completedLevelsCount > NumberOfCompletedLevelsToStartShowingAds;
    }

    private bool IsValidToShowAd()
    {
        //check if we've completed the first set in city.
        bool isCityMarkedValid = PlayerPrefsStorage.IsMarkedValidToShowAds();
        //check if enoght time has passed since last showed add.
        bool isCounterValid = PlayerPrefsStorage.IsCounterValidToShowAds();
        // Both saved flags must hold: the City marker and the counter check in PlayerPrefsStorage.
        return isCityMarkedValid && isCounterValid;
    }

    private void ShowChartboostAd()
    {
        print("=================================SHOWN ADS");
        Chartboost.CBBinding.showInterstitial("default");
    }

}
