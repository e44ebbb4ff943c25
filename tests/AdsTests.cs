/*
 * Calls AdsManager's ad methods directly after the Play base has launched the game, then reads the
 * results from the player log and the ads' loaded state.
 */
using System;
using GoogleMobileAds.Api;
using Xunit;

public class AdsTests : Play
{
    [Fact]
    public void AdsManagerLoadsShowsAndReloadsEveryFormat()
    {
        AdsManager.loadAdmobBanner();
        AdsManager.showAdmobBanner();
        AdsManager.hideAdmobBanner();
        AdsManager.DestroyAdmobBanner();
        // Two loads are logged because the launch in the Play constructor had already loaded the
        // banner once.
        Assert.Equal(2, Logged("FenvoLio Banner HandleAdLoaded event received."));
        Assert.Equal(1, Logged("BannerView YOUR_ADMOB_BANNER_AD_UNIT_ID shown"));
        Assert.Equal(1, Logged("BannerView YOUR_ADMOB_BANNER_AD_UNIT_ID hidden"));
        Assert.Equal(1, Logged("BannerView YOUR_ADMOB_BANNER_AD_UNIT_ID destroyed"));

        AdsManager.showAdmobIntrestitial();
        AdsManager.showAdmobIntrestitialGP();
        Assert.Equal(1, Logged("FenvoLio HandleInterstitialOpened event received"));
        Assert.Equal(1, Logged("FenvoLio HandleInterstitialOpenedGP event received"));
        // After being shown, each interstitial is expected to be loaded again.
        Assert.True(AdsManager.isAdmobInterstitialLoaded());
        Assert.True(AdNetwork_Admob.interstitialGP.IsLoaded());

        AdsManager.loadAdmobRewardedVideo();
        AdsManager.showAdmobRewardedVideo();
        Assert.Contains("FenvoLio HandleRewardBasedVideoRewarded event received for 1 reward", PlayerLog());
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
    }

    [Fact]
    public void ShowingAnUnloadedInterstitialStartsALoadInstead()
    {
        AdsManager.loadNetworks();
        AdsManager.showAdmobIntrestitial();
        Assert.Equal(1, Logged("FenvoLio Interstitial is not ready yet."));
        Assert.Equal(0, Logged("FenvoLio HandleInterstitialOpened event received"));
        // After loadNetworks the interstitial is not ready, so the show only starts a load, and
        // this checks that load.
        Assert.True(AdsManager.isAdmobInterstitialLoaded());
    }

    [Fact]
    public void AFailedLoadIsRetriedThreeTimesAndAgainAfterALoadSucceeds()
    {
        foreach (Action load in new Action[] { AdsManager.loadAdmobIntrestitial, AdsManager.loadAdmobIntrestitialGP, AdsManager.loadAdmobRewardedVideo })
        {
            Ad.failingLoads = 5;
            load();
            // Five queued failures, minus the first attempt and three retries, leave one.
            Assert.Equal(1, Ad.failingLoads);
            Ad.failingLoads = 0;
            load();
            Ad.failingLoads = 5;
            // The successful load resets the retry count, so five failures again end at one.
            load();
            Assert.Equal(1, Ad.failingLoads);
        }
    }
}
