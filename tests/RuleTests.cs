/*
 * Each test starts a fresh game with Start, enters a battle, then drives it through TestGame's
 * helpers (Run commands, swipes, kills, reflection reads) and checks stats, stage bosses, screens,
 * log lines and saved settings. Several tests call Start more than once, so one method can check
 * several branches in turn, each from a cleared save and reset statics. All tests share static
 * game state through TestGame, so they rely on its assembly attribute that turns off parallel test
 * runs.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static TestGame;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void StatsAddFlatsThenApplyPercentsAndAMissingStatThrows()
    {
        Start();
        EnterBattle();
        var hero = Player.GetComponent<StatsManager>();
        var spell = Get<Hero>().ChargeSpell.SpellStats;
        // The hero's base damage for the charge spell, before any buff.
        Assert.Equal(14, hero.GetStat(StatType.Damage, spell));
        var buff = UnityEngine.Object.Instantiate(LevelPrefabs.MagicalBuff);
        hero.BuffManager.AddBuff(buff);
        // The buff raises 14 to 21, half again. The third argument compares to three decimals,
        // since the percentage step yields a float.
        Assert.Equal(21, hero.GetStat(StatType.Damage, spell), 3);
        // Asking for a stat the hero has, with no spell stats given, throws rather than returning
        // zero.
        Assert.Throws<ArgumentException>(() => hero.GetStat(StatType.MinionsPerSecond));
    }

    [Fact]
    public void EachStageTakesABossWhoseRequirementsFitIt()
    {
        Start();
        EnterBattle();
        var names = new System.Collections.Generic.List<string>();
        // Five stages, 2 through 6. The first two collected bosses must be a Golem or Troll and
        // the last three a Warlock.
        for (int stage = 2; stage <= 6; stage++)
        {
            // The current stage is destroyed first, so each StartNextStage spawns a new boss whose
            // name is read.
            Level.Instance.StageManager.DestroyStage();
            Level.Instance.StageManager.StartNextStage();
            names.Add(Boss.name);
        }
        Assert.All(names.Take(2), n => Assert.True(n.StartsWith("Golem") || n.StartsWith("Troll")));
        Assert.All(names.Skip(2), n => Assert.StartsWith("Warlock", n));
    }

    [Fact]
    public void ASignCompletesInEitherDirectionButNotHalfDone()
    {
        Start();
        EnterBattle();
        Vector2[] sign = SignPath();
        // Every point but the last leaves the sign unfinished, so PureCharge stays 1.
        Swipe(sign.Take(sign.Length - 1).ToArray());
        Assert.Equal(1, Get<ActionCharge>().PureCharge);
        // The same points in reverse order still complete the sign, raising PureCharge to 2.
        Swipe(sign.Reverse().ToArray());
        Assert.Equal(2, Get<ActionCharge>().PureCharge);

        // Touching the last point again, or going back along a swiped line, neither connects nor fails.
        sign = SignPath();
        // The second point is touched twice, then the swipe goes back to the first.
        Swipe(sign[0], sign[1], sign[1], sign[0]);
        // WorldRoot still at the origin and the charge unchanged show the swipe had no effect.
        Assert.Equal(Vector3.zero, Find("WorldRoot").transform.localPosition);
        Assert.Equal(2, Get<ActionCharge>().PureCharge);
    }

    [Fact]
    public void ABlockWorksOnlyAfterItsDelayAndAnUnblockedShotHurtsTheHero()
    {
        Start();
        EnterBattle();
        var block = Get<ActionBlock>();
        // SetupBlocking picks the two points flagged as block points, which must be swiped
        // together.
        block.SetupBlocking();
        Point first = block.FirstPoint, second = block.SecondPoint;
        Assert.True(first.IsBlockPoint && second.IsBlockPoint);
        // Swiping them at once is too early, so no Shield appears.
        Swipe(first.Position, second.Position);
        Assert.Null(Find("Shield"));
        Run("wait 0.2");
        Swipe(first.Position, second.Position);
        Assert.NotNull(Find("Shield"));
        // A working block leaves PureCharge at 1.5.
        Assert.Equal(0.5f, Get<ActionCharge>().PureCharge - 1, 3);
        // Cancelling removes the Shield and clears the points' block flags.
        block.CancelBlocking();
        Assert.Null(Find("Shield"));
        Assert.False(first.IsBlockPoint);

        // The Warlock's shot, not blocked.
        Level.Instance.StageManager.DestroyStage();
        // Three start-and-destroy rounds plus the start below make the fourth StartNextStage since
        // the battle began, a stage the boss test found to hold a Warlock.
        for (int i = 0; i < 3; i++)
        {
            Level.Instance.StageManager.StartNextStage();
            Level.Instance.StageManager.DestroyStage();
        }
        Level.Instance.StageManager.StartNextStage();
        Run("wait 4");
        // The ranged attack turns on blocking for the hero, and the block is left unswiped.
        Boss.GetComponent<RangeAttack>().Attack();
        Assert.True(block.IsBlocking);
        Run("wait 3.5");
        // After 3.5 seconds the shot has landed. The hero has 4 life left, blocking has ended and
        // the damage blink is playing.
        Assert.Equal(4, Player.GetComponent<ILife>().CurrentLife);
        Assert.False(block.IsBlocking);
        Assert.Equal("DamagedEffectBlink", Find("DamagedEffect").GetComponent<Animator>().GetCurrentStateName());
    }

    [Fact]
    public void APooledMinionIsTakenAgainAfterDyingWithItsLifeBack()
    {
        Start();
        EnterBattle();
        // The boss's spawner keeps its minion prefabs in a private serialized list, so it is read
        // by reflection. The first entry's object keys the pool.
        GameObject prefab = Field<System.Collections.Generic.List<StageRequirement>>(Boss.GetComponent<WalkMinionsSpawner>(), "_minions")[0].gameObject;
        Pool pool = PoolManager.Instance.GetPool(prefab);
        GameObject minion = pool.InstantiateFromPool(new Vector2(4, 4), Quaternion.identity);
        // A short wait lets the pooled minion come active before it is hit.
        Run("wait 0.1");
        int score = Level.Instance.Score;
        int deaths = 0;
        minion.GetComponent<IDying>().Died += (s, e) => deaths++;
        minion.GetComponent<IDamageable>().MakeDamage(10);
        // The second hit lands on a minion already dead. Died still fires once, and the score
        // rises by one.
        minion.GetComponent<IDamageable>().MakeDamage(10);
        Assert.Equal(1, deaths);
        Assert.Equal(score + 1, Level.Instance.Score);
        Assert.False(minion.activeSelf);

        // After dying, the same object comes back from the pool with full life and moving again.
        Assert.Same(minion, pool.InstantiateFromPool(new Vector2(5, 4), Quaternion.identity));
        Assert.Equal(minion.GetComponent<ILife>().Life, minion.GetComponent<ILife>().CurrentLife);
        Assert.True(minion.GetComponent<IMoving>().IsMoving);
        // While that minion is active, the pool has to make another object.
        Assert.NotSame(minion, pool.InstantiateFromPool(new Vector2(5, 4), Quaternion.identity));
        NoExceptions();
    }

    [Fact]
    public void AResurrectChanceRevivesTheHeroOnceWithoutTheOffer()
    {
        Start();
        EnterBattle();
        var buff = UnityEngine.Object.Instantiate(LevelPrefabs.MagicalBuff);
        // A resurrect chance of 1 makes revival certain.
        buff.Stats.AddStat(Build.StatOf(StatType.ChanceForResurrect, 1));
        Player.GetComponent<BuffManager>().AddBuff(buff);
        int score = Level.Instance.Score;
        Kill();
        // The first death gives no score and no revival offer. After 0.6 seconds the hero has 5
        // life.
        Assert.Equal(score, Level.Instance.Score);
        Assert.Null(Find("TryAgainScreen"));
        Run("wait 0.6");
        Assert.Equal(5, Player.GetComponent<ILife>().CurrentLife);
        // The second death shows the offer, so the chance was used once.
        Kill();
        Assert.NotNull(Find("TryAgainScreen"));
    }

    [Fact]
    public void TheRevivalTriesUnityAdsThenAppLovinAndWithoutNetworkSaysSo()
    {
        Start();
        EnterBattle();
        com.unity3d.player.UnityPlayer.currentActivity.Reset();
        Kill();
        Run("wait 0.8", "click ContinueAdButton", "wait 0.1");
        Assert.True(Logged("[UnityAds] Ad shown ('rewardedVideo'): Finished"));
        Assert.Equal(5, Player.GetComponent<ILife>().CurrentLife);

        Start();
        EnterBattle();
        com.unity3d.player.UnityPlayer.currentActivity.Reset();
        // Resetting Advertisement after startup undoes the Unity Ads setup, so the revival falls
        // back to AppLovin, whose rewarded ad is prepared here.
        Advertisement.Reset();
        Get<ApplovinAdsManager>().PrepareRewardedAds();
        Kill();
        Run("wait 0.8", "click ContinueAdButton", "wait 0.6");
        Assert.True(Logged("AppLovin rewarded video shown to its end"));
        Assert.Equal(5, Player.GetComponent<ILife>().CurrentLife);

        Start();
        EnterBattle();
        // Offline, the ad button shows a toast and the offer screen stays.
        Run("offline");
        Kill();
        Run("wait 0.8", "click ContinueAdButton");
        Assert.True(Logged("Toast: No network connection, please try again later"));
        Assert.NotNull(Find("TryAgainScreen"));
        NoExceptions();
    }

    [Fact]
    public void ASkippedAdACancelOrTheCountdownEndsTheRunWithTheResults()
    {
        Start();
        EnterBattle();
        com.unity3d.player.UnityPlayer.currentActivity.Reset();
        // A skipped Unity ad does not revive; the run ends on the results screen.
        Advertisement.NextResult = ShowResult.Skipped;
        Kill();
        Run("wait 0.8", "click ContinueAdButton", "wait 0.1");
        Assert.NotNull(Find("RestartScreen"));
        Assert.True(Logged("Applovin----onNativeAdImagesPrecached"));

        Start();
        EnterBattle();
        Kill();
        // Without any click, 5.5 seconds is long enough for the offer's countdown to run out.
        Run("wait 5.5");
        Assert.Null(Find("TryAgainScreen"));
        Assert.NotNull(Find("RestartScreen"));
        NoExceptions();
    }

    [Fact]
    public void VideoAndInterstitialAdsAtTheResultsKeepTheirIntervals()
    {
        Start();
        EnterBattle();
        Kill();
        // At the first results screen neither the video nor the interstitial ad is shown.
        Run("wait 0.8", "click CancelButton", "wait 0.1");
        Assert.NotNull(Find("RestartScreen"));
        Assert.False(Logged("Ad shown ('video')"));
        Assert.False(Logged("AppLovin interstitial shown"));

        // The first cancel had the interstitial prepared; two minutes on, both kinds are due.
        Run("click RestartButton", "wait 120");
        Kill();
        Run("wait 0.8", "click CancelButton", "wait 0.1");
        Assert.True(Logged("Ad shown ('video')"));
        Assert.True(Logged("AppLovin interstitial shown"));
        NoExceptions();
    }

    [Fact]
    public void TheChargeTutorialRunsOnlyOnce()
    {
        Start();
        // The flag is set before the battle, so the tutorial tips never appear.
        Save.IsChargeTutorialFinished = true;
        EnterBattle();
        Assert.Null(Find("ChargeTutorialTips"));
        // Four signs, each given 0.1 seconds, are enough for a cast with the panel unlocked.
        for (int i = 0; i < 4; i++)
        {
            PlaySign();
            Run("wait 0.1");
        }
        Assert.True(Get<ActionCharge>().CanCast);
        Assert.False(Get<ActionPanel>().IsLocked);
    }

    [Fact]
    public void TextsComeFromThePickedLanguageElseTheSystemOneElseEnglish()
    {
        Host.SetSystemLanguage(SystemLanguage.Russian);
        Start();
        Assert.Equal("ЛУЧШИЙ СЧЁТ: 0", Text("BestScore"));
        // An unknown key comes back as the key itself.
        Assert.Equal("no_such_key", Localization.GetText("no_such_key"));
        // A picked language wins over the system one.
        Save.LocationID = 1;
        Restart();
        Assert.Equal("最高分：0", Text("BestScore"));
        Host.SetSystemLanguage(SystemLanguage.German);
        // With no language picked and German not served, the texts fall back to English.
        Save.LocationID = -1;
        Restart();
        Assert.Equal("BEST SCORE: 0", Text("BestScore"));
        Assert.Equal(LanguageOptions.EN, Localization.GetLanguageOptionID());
        Host.SetSystemLanguage(SystemLanguage.English);
    }
}
