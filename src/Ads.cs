/*
 * Wraps Unity Ads rewarded-video playback together with two timed UI panels. Start initializes the
 * Monetization service and ShowRewardedAd looks up the placement and shows it. HandleShowResult
 * receives the outcome: a finished view grants two tips through GameManager, while a skip or
 * failure shows the text panel.
 */
using UnityEngine.Monetization;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
public class Ads : Singleton<Ads>
{
    public static Ads Instance;
    public GameObject waitPanel;
    public GameObject textPanel;

    public string placementId = "rewardedVideo";
    string gameId = "YOUR_UNITY_ADS_GAME_ID"; 

    /// <summary>
    /// CancelInvoke runs first, so a repeated call restarts the 5-second auto-hide instead of
    /// letting an earlier timer close the panel early.
    /// </summary>
    public void ShowWaitPanel()
    {
        CancelInvoke("HideWaitPanel");
        waitPanel.SetActive(true);
        Invoke("HideWaitPanel", 5);
    }
    void HideWaitPanel()
    {
        waitPanel.SetActive(false);
    }

    /// <summary>
    /// Same restart rule as ShowWaitPanel, with a 3-second timeout.
    /// </summary>
    public void ShowTextPanel()
    {
        CancelInvoke("HideTextPanel");
        textPanel.SetActive(true);
        Invoke("HideTextPanel", 3);
    }
    void HideTextPanel()
    {
        textPanel.SetActive(false);
    }

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        if (Monetization.isSupported)
        {
            Monetization.Initialize(gameId, false);
        }
    }

    public void ShowRewardedAd()
    {
        ShowAdCallbacks options = new ShowAdCallbacks();
        options.finishCallback = HandleShowResult;

        // The cast yields null when the placement content is not a show-ad type; then nothing is
        // shown and HandleShowResult never runs.
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show(options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            ////完成奖励
            GameManager.Instance.GetTipsCount(2);

            HideWaitPanel();
        }
        else if (result == ShowResult.Skipped)
        {
            HideWaitPanel();
            ShowTextPanel();
            Debug.LogWarning("The player skipped the video - DO NOT REWARD!");
        }
        else if (result == ShowResult.Failed)
        {
            HideWaitPanel();
            ShowTextPanel();
            Debug.LogError("Video failed to show");
        }
    }
}
