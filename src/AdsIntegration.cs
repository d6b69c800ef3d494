/*
 * Wraps Unity Ads: Start initializes the service with the stored game ID, and both show methods
 * log an analytics event before checking readiness through IsReady. Only the rewarded path
 * registers a result callback. That callback turns each outcome into an analytics event, a debug
 * message and a call on the optional AdResultCallback.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Base handler whose virtual methods only log. A subclass assigned to
/// AdsIntegration.resultCallback can override them to react to rewarded outcomes.
/// </summary>
public class AdResultCallback : MonoBehaviour
{
    public virtual void OnAdSuccess()
    {
        Debug.Log(" ad success");
    }
    public virtual void OnAdSkipped()
    {
        Debug.Log(" ad skipped");
    }
    public virtual void OnAdFailed()
    {
        Debug.Log(" ad failed");
    }
}

public class AdsIntegration : MonoBehaviour
{
    string unityGameID = "YOUR_UNITY_GAME_ID";  // Store platform game ID
    string unityAdID = "rewardedVideoZone"; // Store platform rewarded video ID
    public Text debugText;          // Text UI Component for debug message
    public AdResultCallback resultCallback;

    void Start()
    {
        Advertisement.Initialize(unityGameID, false);
        // IsReady may already have switched unityAdID to null here, in which case the message
        // shows an empty ad ID.
        if (IsReady())
            DebugMessage("gameID : " + unityGameID + "  adID : " + unityAdID);
        else
            DebugMessage("gameID : " + unityGameID + "  adID : " + unityAdID + " failed.");
    }

    public bool IsReady()
    {
        // If current ad zone failed, trying the default zone
        if (!Advertisement.isReady(unityAdID))
        {
            // On the first miss the zone ID is replaced by null, the default placement, and it
            // stays null, so every later check and rewarded show uses the default.
            Advertisement.Initialize(unityGameID, false);
            unityAdID = null; // Default adId
            return Advertisement.isReady(unityAdID);
        }
        return true;
    }

    // 1. Show Ad
    public void ShowPopupAd()
    {
        AnalyticsIntegration.AdShow();
        // The popup passes null for both placement and options, so its outcome never reaches the
        // result callback.
        if (IsReady())
            Advertisement.Show(null, null);
        else
            DebugMessage("Ad not ready!");
    }

    // 2. Show Ad with Rewards
    public void ShowRewardAd()
    {
        AnalyticsIntegration.AdShow();
        if (IsReady())
        {
            var options = new ShowOptions();
            options.resultCallback = HandleShowResultWithReward;
            options.pause = true;
            Advertisement.Show(unityAdID, options);
        }
        else
            DebugMessage("Ad not ready!");
    }

    // a) Prepare Ad Result
    void HandleShowResultWithReward(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                AnalyticsIntegration.AdSuccess();
                DebugMessage("Ad success");
                if (resultCallback)
                    resultCallback.OnAdSuccess();
                break;

            case ShowResult.Skipped:
                AnalyticsIntegration.AdSkipped();
                DebugMessage("Ad skipped");
                if (resultCallback)
                    resultCallback.OnAdSkipped();
                break;

            case ShowResult.Failed:
                AnalyticsIntegration.AdFailed();
                DebugMessage("Ad failed");
                if (resultCallback)
                    resultCallback.OnAdFailed();
                break;

            default: break;
        }
    }

    // b) Debug Message
    void DebugMessage(string resultString)
    {
        // Empty strings are neither logged nor shown, and the UI text is written only when a Text
        // is assigned and enabled.
        if (resultString.Length > 0)
        {
            Debug.Log(resultString);
            if (debugText && debugText.enabled)
                debugText.text = resultString;
        }
    }
}
