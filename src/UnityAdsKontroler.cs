/*
 * Plays a Unity Ads video from one zone and acts on how it ended, through one of two result
 * callbacks: ShowAdAndEarn pays 100 premium currency for a finished ad, and ShowAdAndContinue
 * restarts the level through GameKontroler only when the ad finishes. The GameKontroler reference
 * is looked up in Start, so the callbacks need Start to have run before an ad is shown.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GameAnalyticsSDK;


public class UnityAdsKontroler : MonoBehaviour
{
    private GameKontroler gameKontroler;

    private string zoneID = "defaultZone";

    void Start() {
        gameKontroler = FindObjectOfType<GameKontroler>();
    }

    public void ShowAdAndEarn() {
        // When the zone is not ready, nothing is shown and no callback runs, so the caller gets no
        // popup or result.
        if (Advertisement.IsReady(zoneID)) {
            var options = new ShowOptions {
                resultCallback = HandleShowResultToEarnPremiumMoney
            };
            Advertisement.Show(zoneID, options);
        }
           
    }

    public void HandleShowResultToEarnPremiumMoney(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                // The reward, popup and analytics source event happen only on Finished; a skipped
                // or failed ad gives nothing and only shows an info popup.
                GameKontroler.DodajWalutePremium(100);
                gameKontroler.PokazStarPopup("100", "Bonus for ad!");
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Stars", 100, "Reklama", "Obejrzan");
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                gameKontroler.PokazInfoPopup("Oh Now! The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                GameAnalytics.NewErrorEvent(GAErrorSeverity.Info, "Unity Ad Faild to shown.");
                gameKontroler.PokazInfoPopup("The ad failed to be shown.");
                break;
        }
    }

    public void ShowAdAndContinue() {
        if (Advertisement.IsReady(zoneID)) {
            var options = new ShowOptions
            {
                resultCallback = HandleShowResultToContinue
            };
            Advertisement.Show(zoneID, options);
        } 
    }

    public void HandleShowResultToContinue(ShowResult result) {
        Debug.Log("Reklama Result: " + result.ToString());
        switch (result) {
            case ShowResult.Finished:
                // Only a finished ad restarts the level; Skipped and Failed are just logged.
                gameKontroler.PoziomOdNowa();
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
