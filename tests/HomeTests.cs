/*
 * Drives the menu scene end to end through TestGame's helpers. The tests cover start-up reporting,
 * the play button, the promo icon, the hero carousel, upgrades, gold, gifts, languages, settings
 * purchases, the magic buff and the exit prompt. Each test starts the game, acts through Run steps
 * or direct writes to Save, and checks scene objects, labels, the save, log lines and analytics
 * events. Restart reloads the menu over the same save, which lets tests check what persists
 * between launches. Purchases are declined unless StandInStore.ApproveNextPurchase is called
 * first.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static TestGame;

/// <summary>The home screen's jobs, one test each.</summary>
public class HomeTests
{
    [Fact]
    public void StartReportsNewUserOnceAndInitializesTheAdSdk()
    {
        Start();
        Assert.Single(Events("dnu"));
        Assert.Single(Events("dau"));
        Assert.Equal(0, Events("coins_count")[0].Properties["coins_count"]);
        Assert.Equal(1, BrivoTraCallBackEvent.instance.ConfigSuccess);
        Assert.True(Logged("[GA] screen Screen_Logo"));

        Restart();
        // The new-user event stays at one across a restart, while the daily-active event is sent
        // on every launch.
        Assert.Single(Events("dnu"));
        Assert.Equal(2, Events("dau").Count);
        NoExceptions();
    }

    [Fact]
    public void PlayShowsTheHidePanelPreparesAdsAndLoadsTheBattleHalfASecondLater()
    {
        Start();
        Run("click PlayButton");
        Assert.True(Find("LoadingPanel").activeSelf);
        Assert.Single(Events("playbtn_click"));
        Assert.True(Logged("hidePlayIconAd"));
        Assert.True(Get<SenSDKManager>().DidRewardedPrepare);
        // The battle loads half a second after the click: it is still the menu at 0.4 s and the
        // battle by 0.6 s.
        Run("wait 0.4");
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Run("wait 0.2");
        Assert.Equal("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        NoExceptions();
    }

    [Fact]
    public void PromoIconIsShownOnceReadyAndHiddenWhileAPanelIsOpen()
    {
        Start();
        Assert.True(Logged("showPlayIconAd YOUR_PLAYICON_PID "));
        Assert.True(Find("SpinPortalRed").GetComponentInChildren<ParticleSystem>().isPaused);
        Run("click SettingsButton");
        // Opening settings hides the promo icon and leaving shows it again, each logged with its
        // hide flag.
        Assert.True(Logged("playIconViewShowOrHide YOUR_PLAYICON_PID hide=True"));
        Run("click SettingsBackButton");
        Assert.True(Logged("playIconViewShowOrHide YOUR_PLAYICON_PID hide=False"));
    }

    [Fact]
    public void HeroCarouselSelectsBuysAndWrapsAround()
    {
        Start();
        Run("click NextHeroButton");
        // The next hero costs 500 gold. With none in the save, buying only shows a toast.
        Assert.Equal("500", Text("BuyHeroButton/Label"));
        Run("click BuyHeroButton");
        Assert.True(Logged("Toast: Not enough gold"));
        Assert.False(Save.IsHeroBought(HeroId.FireMage));

        Save.Gold = 600;
        Run("click BuyHeroButton");
        // 600 gold minus the 500 price leaves 100. The bought hero becomes selected and its buy
        // button goes away.
        Assert.Equal(100, Save.Gold);
        Assert.Equal(HeroId.FireMage, Save.SelectedHero);
        Assert.Null(Find("BuyHeroButton"));

        Run("click NextHeroButton", "click BuyHeroForMoneyButton", "wait 0.1");
        // Without an approved purchase the paid hero is declined and stays unbought.
        Assert.True(Logged("PaymentDeclined"));
        Assert.False(Save.IsHeroBought(HeroId.PaidHero));

        Run("click NextHeroButton");
        Assert.Equal("Reach stage 50 to unlock", Find("LockedText").GetComponent<TextMesh>().text);
        Run("click NextHeroButton");
        // Stepping past the locked last hero wraps around to the Apprentice, and stepping back
        // shows the locked hero again.
        Assert.Equal(HeroId.Apprentice, Save.SelectedHero);
        Run("click PrevHeroButton");
        Assert.NotNull(Find("LockedHero"));
        NoExceptions();
    }

    [Fact]
    public void UpgradesAreBoughtWithGoldUpToMaxAndBuffTheHeroInBattle()
    {
        Start();
        Save.Gold = 1000;
        Save.XP = 1.5f;
        Restart();
        Assert.Equal("LEVEL 2", Text("LevelText"));
        // An XP of 1.5 shows level 2 with the bar half full, its fraction taken from .5.
        Assert.Equal(0.5f, Find("XPFill").GetComponent<Image>().fillAmount);
        Run("click UpgradesButton");
        var rows = Find("UpgradesList").GetComponentsInChildren<UpgradeView>();
        Assert.Equal(4, rows.Length);
        Assert.Equal("1000", Text("UpgradesGold"));

        Run("click UpgradeRow(Clone) 2");
        Assert.Equal(850, Save.Gold);
        Assert.Equal("850", Text("UpgradesGold"));
        // The first buy of row 2 costs 150 (1000 → 850) and brings its CurrentLevel from below
        // zero to 0, shown as one filled circle.
        Assert.Equal(0, Assets.UpgradesSave.Upgrades[1].CurrentLevel);
        Run("wait 0.1");
        Assert.Single(rows[1].GetComponentsInChildren<Image>(), i => i.name.StartsWith("UpgradeCircle"));

        Run("click UpgradeRow(Clone) 2");
        // The second buy costs 300 (850 → 550) and reaches the top level, so the row reads MAX and
        // stops taking clicks.
        Assert.Equal(550, Save.Gold);
        Assert.Equal("MAX", rows[1].transform.Find("LockedPanel/Locked").GetComponent<Text>().text);
        Assert.False(rows[1].GetComponent<Button>().IsInteractable());

        Run("click UpgradeRow(Clone) 3");
        Assert.False(rows[2].GetComponent<Button>().IsInteractable());
        // Row 3 stays locked, so the click does nothing.
        Assert.Equal("LOCKED", rows[2].transform.Find("LockedPanel/Locked").GetComponent<Text>().text);

        Run("click UpgradesBackButton");
        EnterBattle();
        // The bought upgrade carries into battle as a hero life of 7.
        Assert.Equal(7, Player.GetComponent<StatsManager>().GetStat(StatType.Life));
        NoExceptions();
    }

    [Fact]
    public void GoldLabelsFollowTheSaveAndAddedGoldCountsUp()
    {
        Start();
        Save.Gold = 50;
        Run("wait 0.1");
        // The top label leaves a rise to the gold bar's count-up.
        Assert.Equal("0", Text("GoldLabel"));
        Get<GoldBar>().AddGold(150);
        Assert.Equal(200, Save.Gold);
        Run("wait 0.4");
        Assert.Equal("0", Text("GoldLabel"));
        Run("wait 0.6");
        int shown = int.Parse(Text("GoldLabel"));
        // From AddGold the save holds 200 at once. The label waits about half a second, counts up
        // to somewhere strictly between 50 and 200, and ends at 200.
        Assert.InRange(shown, 51, 199);
        Run("wait 1");
        Assert.Equal("200", Text("GoldLabel"));
        Save.Gold = 120;
        // A direct write to the save updates the label at once, without counting.
        Assert.Equal("120", Text("GoldLabel"));
        NoExceptions();
    }

    [Fact]
    public void FreeGiftPaysRandomGoldTimesTheGiftUpgradesOnlyAfterAFinishedAd()
    {
        Start();
        Run("click FreeGiftButton", "wait 0.1");
        Assert.InRange(Save.Gold, 150, 299);
        // One free gift pays between 150 and 299 gold and starts the bonus timer.
        Assert.NotEqual("", Save.BonusTimer);

        int before = Save.Gold;
        Advertisement.NextResult = ShowResult.Skipped;
        Run("click FreeGiftButton", "wait 0.1");
        // A skipped ad pays nothing.
        Assert.Equal(before, Save.Gold);

        Assets.UpgradesSave.Upgrades[2].CurrentLevel = 1;
        Run("click FreeGiftButton", "wait 0.1");
        // With the gift upgrade at level 1 the range becomes 210 to 418, which is 150 × 1.4 and
        // 299 × 1.4 rounded down.
        Assert.InRange(Save.Gold - before, 210, 418);
        NoExceptions();
    }

    [Fact]
    public void GoldForAnAdGivesItsGoldAndHides()
    {
        Start();
        Run("click UpgradesButton", "click GoldForAdButton", "wait 0.1");
        Assert.Equal(100, Save.Gold);
        Assert.Equal("100", Text("UpgradesGold"));
        // The gold-for-ad button pays 100, counts a watched ad and then hides.
        Assert.Equal(1, Save.RewardedAdsWatchedCount);
        Assert.Null(Find("GoldForAdButton"));
        NoExceptions();
    }

    [Fact]
    public void AdWallGiftAddsItsCoinsOrShowsTheNoAdsMessage()
    {
        Start();
        Assert.NotNull(Find("Present"));
        Run("click Present", "wait 3");
        Assert.Equal(100, Save.Gold);
        Assert.Single(Events("coins_appwall_enga"));
        // The gift box pays 100 after its wait, reports its engagement event and updates the top
        // gold label.
        Assert.Equal("100", Text("GoldLabel"));

        // The SDK loses its wall and says so; the button is still up.
        com.unity3d.player.UnityPlayer.currentActivity.Reset();
        Run("native {\"functionName\":\"onAdWallAvailabilityChanged\",\"data\":\"{\\\"isAvailable\\\":false}\"}");
        Run("click Present");
        Assert.NotNull(Find("NoAdsMessage"));
        // Once the wall is reported unavailable, pressing the box shows the no-ads message and
        // reports it once.
        Assert.Single(Events("giftbox_noads"));

        Run("click RetryButton", "wait 3");
        Assert.Equal(200, Save.Gold);
        // Retrying pays a second 100, closes the waiting panel and starts the bonus timer.
        Assert.Null(Find("WaitGiftPanel"));
        Assert.NotEqual("", Save.BonusTimer);

        // Every 120 s a wall that is gone is asked for again.
        com.unity3d.player.UnityPlayer.currentActivity.Reset();
        int prepared = Events("videosource_preload").Count;
        Run("wait 121");
        Assert.True(Events("videosource_preload").Count > prepared);

        // Leaving the menu lets go of its gift box.
        EnterBattle();
        // Entering battle clears the rewarded callback the menu's gift box set.
        Assert.Null(BrivoTraCallBackEvent.onSenRewarded);
        NoExceptions();
    }
    [Fact]
    public void PickingALanguageChangesTheTextsHighlightsItAndIsKept()
    {
        Start();
        Run("click SettingsButton", "toggle LanguageToggle");
        Assert.NotNull(Find("LanguageList"));
        Run("click 3");
        Assert.Null(Find("LanguageList"));
        // Picking entry 3 closes the list, stores the language in LocationID, localizes the labels
        // and colors the chosen entry.
        Assert.Equal(3, Save.LocationID);
        Assert.Equal("УБРАТЬ РЕКЛАМУ", Text("RemoveAdsButton/Label"));
        Assert.Equal("ЛУЧШИЙ СЧЁТ: 0", Text("BestScore"));
        Assert.Equal("<color=#4df351>русский</color>", Find("Language").GetComponent<LocalizationMenuList>().transform.Find("LanguageList/3").GetComponent<Text>().text);

        Restart();
        // The language survives a restart because it is read back from the save.
        Assert.Equal("ЛУЧШИЙ ЭТАП 0", Text("BestStage"));
        NoExceptions();
    }

    [Fact]
    public void SettingsSellAdRemovalOpenTheirPagesAndClose()
    {
        Start();
        Run("click SettingsButton", "click RemoveAdsButton", "wait 0.1");
        Assert.False(Save.IsAdsOff);
        Assert.True(Find("RemoveAdsButton").GetComponent<Button>().IsInteractable());
        // Declined without approval: ads stay on, the button stays usable and the click is
        // reported.
        Assert.Single(Events("removeadd_click"));

        StandInStore.ApproveNextPurchase();
        Run("click RemoveAdsButton", "wait 0.1");
        Assert.True(Save.IsAdsOff);
        Assert.False(Find("RemoveAdsButton").GetComponent<Button>().IsInteractable());
        Assert.Equal("PURCHASED", Text("RemoveAdsButton/Label"));
        // After an approved purchase ads are off, the button reads PURCHASED and is disabled, and
        // no video ad is due.
        Assert.False(Get<AdManager>().IsItTimeToShowVideoAd());

        Run("click RestoreButton");
        // Restoring purchases fails on this platform and says so in the log.
        Assert.True(Logged("RestorePurchases FAIL. Not supported on this platform"));
        Save.LocationID = 2;
        // Each button opens its own page through OpenURL.
        Run("click TermsButton", "click PrivacyButton", "click RateButton");
        Assert.True(Logged("OpenURL: http://content.example/smagic/itemstw.html"));
        Assert.True(Logged("OpenURL: http://content.example/smagic/privacy.html"));
        Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details?id="));

        Run("click SettingsBackButton");
        Assert.Null(Find("SettingsPanel"));
        Run("click SettingsButton", "key Escape");
        // Both the back button and Escape close the settings panel.
        Assert.Null(Find("SettingsPanel"));
        NoExceptions();
    }

    [Fact]
    public void MagicBuffIsOfferedFromStageTenAndABoughtOneBuffsTheHero()
    {
        Start();
        Assert.Null(Find("MagicalBuffButton"));
        Save.BestStage = 10;
        // The magic buff button appears only when the best stage is at least 10 and the menu is
        // reloaded.
        Restart();
        Run("click MagicalBuffButton");
        Assert.Single(Events("buybuff_click"));
        Run("click BuyBuffButton", "wait 0.1");
        Assert.True(Logged("PaymentDeclined"));
        Assert.True(Find("BuyBuffButton").GetComponent<Button>().IsInteractable());
        // A declined purchase leaves the buff unbought and the button usable.
        Assert.False(Save.IsMagicBuffBought);

        StandInStore.ApproveNextPurchase();
        Run("click BuyBuffButton", "wait 0.1");
        Assert.True(Save.IsMagicBuffBought);
        Assert.False(Find("BuyBuffButton").GetComponent<Button>().IsInteractable());
        Assert.Equal("PURCHASED", Text("BuyBuffButton/Label"));

        Run("click MagicBuffCloseButton");
        EnterBattle();
        // The bought buff raises the hero's damage to 6 in battle.
        Assert.Equal(6, Player.GetComponent<StatsManager>().GetStat(StatType.Damage), 3);
        NoExceptions();
    }

    [Fact]
    public void EscapeAsksToQuitUnlessAPanelIsOpen()
    {
        Start();
        var exit = Find("ExitPanel").GetComponent<CanvasGroup>();
        Run("click UpgradesButton", "key Escape");
        // Escape while the upgrades panel is open does not raise the exit prompt, whose visibility
        // is read from its alpha.
        Assert.Equal(0, exit.alpha);
        Run("click UpgradesBackButton", "key Escape");
        Assert.Equal(1, exit.alpha);
        Run("click ExitNoButton");
        Assert.Equal(0, exit.alpha);
        Run("click ExitYesButton");
        // The Yes button does nothing while the prompt is hidden. Only after Escape shows it does
        // Yes request a quit.
        Assert.False(Host.QuitRequested);
        Run("key Escape", "click ExitYesButton");
        Assert.True(Host.QuitRequested);
        NoExceptions();
    }
}
