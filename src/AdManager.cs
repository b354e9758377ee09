/*
 * Wraps three ad services. The AdMob interstitial is made and loaded in Awake, shown only once
 * loaded, and reloaded after each call. Chartboost shows a cached interstitial, or else caches one
 * for the next call. A finished Unity rewarded video sets Shieldenabled only while RewaredStatus
 * holds AddRewardShield.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the AdMob, Chartboost and Unity rewarded ads; lives on the object named "AdManager".
/// </summary>
public class AdManager : MonoBehaviour
{
    public string interstitialAdUnitId;

    InterstitialAd interstitial;

    void Awake()
    {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd();
    }

    public void ShowAdMobInterstitial()
    {
        if (interstitial.IsLoaded())
            interstitial.Show();
        // Reloads whether or not an ad was shown.
        interstitial.LoadAd();
    }

    public void showChartboostAds()
    {
        // With nothing cached, this call shows no ad and only caches one.
        if (Chartboost.hasInterstitial(CBLocation.Default))
            Chartboost.showInterstitial(CBLocation.Default);
        else
            Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void ShowRewardedAds()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result)
    {
        // MissionManager.Update turns Shieldenabled into the shield button.
        if (result == ShowResult.Finished &&
            PlayerPrefs.GetString(SharedPreferences.RewaredStatus) == SharedPreferences.AddRewardShield)
        {
            PlayerPrefs.SetString(SharedPreferences.Shieldenabled, "true");
        }
    }
}
