/*
 * Covers the scenery toggles, the fading overlay, both rewarded-ad paths, the Android ad bridge,
 * the two network notices and a type-check extension. Ad outcomes come from
 * ShowAdPlacementContent.result, which RoomTest sets to Finished for each test. The bridge's calls
 * are read back as strings from the current activity's calls list. Time-based behaviour is pinned
 * between two Engine.Run steps on either side of each delay.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Monetization;
using Xunit;

public class SceneTests : RoomTest
{
    [Fact]
    public void SceneryTogglesOrSwapsOnce()
    {
        GameObject shut = Go("shut"), shown = Go("shown", false);
        SimpleScenry toggle = Make<SimpleScenry>("toggle", s =>
        {
            s.Close = new[] { shut };
            s.Open = new[] { shown };
        });
        // SimpleScenry flips Close and Open on each press, so two presses restore the start.
        Click(toggle);
        Assert.False(shut.activeSelf);
        Assert.True(shown.activeSelf);
        Click(toggle);
        Assert.True(shut.activeSelf);
        Assert.False(shown.activeSelf);

        // Once isOnce is set, only the next press acts, so two presses leave the shut object
        // hidden.
        toggle.isOnce = true;
        Click(toggle);
        Click(toggle);
        Assert.False(shut.activeSelf);

        GameObject shut2 = Go("shut"), shown2 = Go("shown", false);
        // SimpleScenrySingle swaps once and ignores every later press.
        SimpleScenrySingle single = Make<SimpleScenrySingle>("single", s =>
        {
            s.Close = new[] { shut2 };
            s.Open = new[] { shown2 };
        });
        Click(single);
        Click(single);
        Assert.False(shut2.activeSelf);
        Assert.True(shown2.activeSelf);
    }

    [Fact]
    public void OverlayFadesOutOnceAndStaysHiddenAfter()
    {
        BaseBlackShadow overlay = Make<BaseBlackShadow>("overlay", b =>
        {
            b.showLengthTime = 1;
            b.blackShadowSaveID = 3;
        });
        // With showLengthTime 1, the overlay is still up at 1 s. It is hidden by 1.5 s, with its
        // CanvasGroup alpha at or below 0.
        Engine.Run(1);
        Assert.True(overlay.gameObject.activeSelf);
        Engine.Run(0.5f);
        Assert.False(overlay.gameObject.activeSelf);
        Assert.True(overlay.GetComponent<CanvasGroup>().alpha <= 0);

        // A second overlay with the same save ID hides itself within one frame, because the first
        // fade was saved.
        BaseBlackShadow again = Make<BaseBlackShadow>("again", b =>
        {
            b.showLengthTime = 1;
            b.blackShadowSaveID = 3;
        });
        Engine.Run(1 / 60f);
        Assert.False(again.gameObject.activeSelf);
    }

    [Fact]
    public void RewardedAdGrantsHintsOnlyWhenFinished()
    {
        GameObject wait = Go("wait", false), text = Go("text", false);
        Ads ads = Make<Ads>("ads", a =>
        {
            a.waitPanel = wait;
            a.textPanel = text;
        });
        Engine.Run(1 / 60f);
        ads.ShowWaitPanel();
        // With the Finished result set by RoomTest, the reward raises tipsCount to 2 and closes
        // the wait panel.
        ads.ShowRewardedAd();
        Assert.Equal(2, GameManager.Instance.tipsCount);
        Assert.False(wait.activeSelf);

        // Skipped and Failed results each show the text panel and leave tipsCount unchanged.
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            ShowAdPlacementContent.result = result;
            ads.ShowRewardedAd();
            Assert.True(text.activeSelf);
            Assert.Equal(2, GameManager.Instance.tipsCount);
        }
        // The text panel hides itself between 2.9 s and 3.1 s after it was last shown.
        Engine.Run(2.9f);
        Assert.True(text.activeSelf);
        Engine.Run(0.2f);
        Assert.False(text.activeSelf);

        ads.ShowWaitPanel();
        // The wait panel hides itself between 4.9 s and 5.1 s after it is shown.
        Engine.Run(4.9f);
        Assert.True(wait.activeSelf);
        Engine.Run(0.2f);
        Assert.False(wait.activeSelf);
    }

    [Fact]
    public void GdtBridgeSendsSettingsLoadsOnTimeAndRewards()
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // Clearing the list first means the only call recorded is the settings call made when
        // Instance is first fetched.
        activity.calls.Clear();
        GDTAdsMgr ads = GDTAdsMgr.Instance;
        ads.a = Go("a");
        Assert.Equal(new[] { "SetGDTAdsArg(YOUR_GDT_APP_ID, , YOUR_GDT_CUBE_AD_ID, YOUR_GDT_INTERSTITIAL_AD_ID, 320, YOUR_GDT_REWARD_AD_ID, 120000)" }, activity.calls);
        Engine.Run(0.5f);
        // The interstitial load is requested about 0.5 s later.
        Assert.Equal("loadInterteristalAd()", activity.calls.Last());
        // While paused no loads are sent, so after 3 s there are still only two calls.
        ads.gameObject.SendMessage("PauseGame");
        Engine.Run(3);
        Assert.Equal(2, activity.calls.Count);
        // After ResumeGame the cube ad loads 1 s later and the reward video 1 s after that.
        ads.gameObject.SendMessage("ResumeGame");
        Engine.Run(1);
        Assert.Equal("loadCubeAd()", activity.calls.Last());
        Engine.Run(1);
        Assert.Equal("loadRewardvideo()", activity.calls.Last());

        activity.calls.Clear();
        ads.ShowBannerAd();
        ads.HideBannerAd();
        ads.ShowIntertertalAd();
        ads.ShowCubeAd();
        ads.HideCubeAd();
        ads.ShowReward();
        Assert.Equal(new[] { "showBannerAd()", "hideBannerAd()", "showInterteristalAd()", "showCubeAd()", "hideCubeAd()", "showRewardvideoAd()" }, activity.calls);

        // The "Reward" message raises tipsCount to 2 and hides the object in a.
        ads.gameObject.SendMessage("Reward");
        Assert.Equal(2, GameManager.Instance.tipsCount);
        Assert.False(ads.a.activeSelf);
    }

    [Fact]
    public void NetworkNoticeFollowsReachabilityAtEachCheck()
    {
        Transform start = Go("start").transform, end = Go("end").transform;
        GameObject notNet = Go("notNet", false);
        Make<Inter>("inter", i =>
        {
            i.notNet = notNet;
            i.startPos = start;
            i.endPos = end;
        });
        // Reachability is only checked every 10 s. The notice appears between 9.9 s and 10.1 s and
        // moves under end.
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.Run(9.9f);
        Assert.False(notNet.activeSelf);
        Engine.Run(0.2f);
        Assert.True(notNet.activeSelf);
        Assert.Same(end, notNet.transform.parent);

        // At the next check, 10 s later, a reachable network hides the notice and puts it back
        // under start.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.Run(10);
        Assert.False(notNet.activeSelf);
        Assert.Same(start, notNet.transform.parent);
    }

    [Fact]
    public void PingCheckHidesOnRepliesAndShowsWithout()
    {
        Transform start = Go("start").transform, end = Go("end").transform;
        try
        {
            foreach (string host in new[] { "127.0.0.1", "0.0.0.0" })
            {
                Environment.SetEnvironmentVariable("PING_HOST", host);
                NetConnect net = Make<NetConnect>("net", n =>
                {
                    n.startPos = start;
                    n.endPos = end;
                });
                Engine.Run(1.1f);
                bool replied = host == "127.0.0.1";
                if (!replied)
                {
                    // Unanswered pings get three more seconds before the not-connected view.
                    Assert.Null(net.transform.parent);
                    Engine.Run(3);
                }
                Assert.Same(replied ? start : end, net.transform.parent);
                Assert.Equal(!replied, net.gameObject.activeSelf);
            }
        }
        finally
        {
            // The variable is cleared even if an assert fails, so later tests ping the default
            // host.
            Environment.SetEnvironmentVariable("PING_HOST", null);
        }
    }

    [Fact]
    public void IsSameOrSubclassOfTakesSubclassesAndInterfaces()
    {
        Component scenery = Go("scenery").AddComponent<SimpleScenry>();
        // The extension accepts a base class and an interface the component implements, and
        // returns false for a null component.
        Assert.True(scenery.IsSameOrSubclassOf<BaseClick>());
        Assert.True(scenery.IsSameOrSubclassOf<IPointerClickHandler>());
        Assert.False(((Component)null).IsSameOrSubclassOf<BaseClick>());
    }
}
