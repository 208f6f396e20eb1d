/*
 * Checks the integration between the game and the Android side across both scenes. It sends native
 * callbacks as JSON messages through Run, checks analytics events and their properties, and buys
 * content through an approved store purchase.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static TestGame;

/// <summary>The jobs of both scenes: the Android side's callbacks, analytics and purchases.</summary>
public class PlatformTests
{
    private static void Native(string functionName, string data)
    {
        // Wraps the callback in an envelope whose data field is itself a JSON string, so its
        // quotes are escaped. For example, {"x":1} is sent as "{\"x\":1}".
        Run("native {\"functionName\":\"" + functionName + "\",\"data\":\"" + data.Replace("\"", "\\\"") + "\"}");
    }

    [Fact]
    public void NativeCallbacksAreKeptAndActedOn()
    {
        Start();
        var callbacks = BrivoTraCallBackEvent.instance;
        Native("RotatingScreen", "{\"rotateCode\":2}");
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Native("RotatingScreen", "{\"rotateCode\":7}");
        // Rotate code 2 gives landscape left, and an unknown code 7 leaves the orientation
        // unchanged.
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Native("onInitFailed", "{}");
        Assert.Equal(2, callbacks.ConfigSuccess);
        Native("onStillInProgressAfter15Secs", "{}");
        // Both a failed init and a slow init raise ConfigSuccess by one each, from 1 to 3.
        Assert.Equal(3, callbacks.ConfigSuccess);
        Native("onInitSuccess", "{}");
        Native("onRewardedAdOpened", "{}");
        Assert.Equal("default", Events("videoplay_start").Single().Properties["page_type"]);

        Native("onRewardedAdRewarded", "{\"placementId\":\"p\",\"amount\":\"40\",\"unit\":\"coin\"}");
        Native("onRewardedAdRewarded", "{\"placementId\":\"p\",\"amount\":\"7\",\"unit\":\"gem\"}");
        // Only the coin reward adds to the gold. The gem reward is still kept as the latest one.
        Assert.Equal(40, Save.Gold);
        Assert.Equal("7", callbacks.OnRewardedAdRewarded.amount);

        Native("onRewardedAdClosed", "{}");
        Native("onRewardedAdAvailabilityChanged", "{\"isAvailable\":false}");
        // Closing the ad and losing availability clear the stored reward.
        Assert.Null(callbacks.OnRewardedAdRewarded);
        Native("onNativeAdImagesPrecached", "{}");
        Assert.True(callbacks.HasGetApplovinCallback());
        // An unknown callback must be ignored without an exception.
        Native("noSuchCallback", "{}");
        NoExceptions();
    }

    [Fact]
    public void EachReportReachesTheAnalyticsSdkWithItsProperties()
    {
        Start();
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, ThinkingAnalytics.ThinkingAnalyticsAPI.DistinctId);
        var dnu = Events("dnu").Single().Properties;
        // The new-user event carries exactly these five properties, in this order.
        Assert.Equal(new[] { "best_level", "best_score", "coins_count", "role_id", "register_time" }, dnu.Keys);
        Save.BestStage = 3;
        Save.Gold = 70;
        Run("click NextHeroButton");
        Assert.Empty(Events("buyrolebtn_show").Single().Properties);
        Run("click PlayButton");
        var play = Events("playbtn_click").Single().Properties;
        Assert.Equal(3, play["best_level"]);
        Assert.Equal(70, play["coins_count"]);
        // The first ad source event names its ad network in add_type.
        Assert.Equal("applovin", Events("videosource_start").First().Properties["add_type"]);
        Assert.Empty(Events("homepage_show").Single().Properties);
        NoExceptions();
    }

    [Fact]
    public void AnApprovedPurchaseUnlocksItsContent()
    {
        Start();
        Assert.True(Logged("OnInitialized: PASS"));
        StandInStore.ApproveNextPurchase();
        Run("click NextHeroButton", "click NextHeroButton", "click BuyHeroForMoneyButton", "wait 0.1");
        // Two steps right is the paid hero. An approved purchase both buys and selects it.
        Assert.True(Save.IsHeroBought(HeroId.PaidHero));
        Assert.Equal(HeroId.PaidHero, Save.SelectedHero);
        NoExceptions();
    }
}
