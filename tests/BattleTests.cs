/*
 * Drives the battle scene end to end through TestGame's static helpers. Start and EnterBattle
 * bring up the menu and then the battle. Run plays scripted steps such as waits, clicks and key
 * presses, while PlaySign, Swipe, FinishStage and Kill act for the player. Assertions read the
 * live scene through Find, Get, Text, Boss and Player, along with the save, logged lines and
 * reported analytics events. Every test ends with NoExceptions, and later steps in a test depend
 * on the state earlier steps left behind.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

/// <summary>The battle's jobs, one test each.</summary>
public class BattleTests
{
    [Fact]
    public void StagesFollowEachOtherWithNewBossesPointsAndLocations()
    {
        Start();
        EnterBattle();
        Assert.Equal(1, Stage);
        Assert.StartsWith("Golem", Boss.name);
        Assert.Equal("STAGE 1", Text("CurrentStage"));
        Assert.Equal("Forest 1-1", Text("StageName"));
        GameObject firstBoss = Boss;
        Run("wait 1");
        // After one second the first boss has walked in to x = 3, checked to one decimal place.
        Assert.Equal(3, Boss.transform.position.x, 1);

        FinishStage();
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // checks that finishing a stage destroys the old boss.
        Assert.True(firstBoss == null);
        Assert.Equal(2, Stage);
        Assert.Equal("STAGE 2", Text("CurrentStage"));
        Assert.Equal("Forest 1-2", Text("StageName"));
        Assert.True(Level.Instance.Score > 0);
        Point[] old = Get<ActionPanel>().PointCreator.Points;
        // Stage 2 lays out four points. Stage 3 below lays out five, so the point count grows as
        // stages advance.
        Assert.Equal(4, old.Length);
        // The place and layer position are captured now so the next stage's transition can be
        // shown to move them.
        Vector2 oldPlace = old[0].GetComponent<RectTransform>().anchoredPosition;
        float layerX = Find("FarLayer").transform.position.x;

        // The world moves on to the next stage while the old points slide to the new layout.
        FinishStage(false);
        Run("wait 0.5");
        Assert.NotEqual(layerX, Find("FarLayer").transform.position.x);
        Assert.NotEqual(oldPlace, old[0].GetComponent<RectTransform>().anchoredPosition);
        // While the transition runs, the new layout's points stay inactive and only the old ones
        // are seen sliding.
        Assert.All(Get<ActionPanel>().PointCreator.Points, p => Assert.False(p.gameObject.activeSelf));
        // Polls for up to 50 × 0.1 s = 5 s until the old points are destroyed, rather than
        // hard-coding the transition's length.
        for (int i = 0; i < 50 && old[0] != null; i++)
        {
            Run("wait 0.1");
        }
        Assert.All(old, p => Assert.True(p == null));
        Point[] points = Get<ActionPanel>().PointCreator.Points;
        Assert.Equal(5, points.Length);
        Assert.All(points, p => Assert.True(p.gameObject.activeSelf));
        // The point added by the larger layout shows its ConnectEffect.
        Assert.True(points.Last().transform.Find("ConnectEffect").gameObject.activeSelf);
        Assert.Equal(5, Get<ShapePanel>().Points.Length);
        // The stage counter reaches 3 only after the transition, so this polls for it for up to 5
        // s before more stages are finished.
        for (int i = 0; i < 50 && Stage < 3; i++)
        {
            Run("wait 0.1");
        }
        FinishStage();
        FinishStage();
        FinishStage();
        // Three more stages from 3 land on 6, which is Desert 1-1, so the forest location spans
        // stages 1 to 5.
        Assert.Equal(6, Stage);
        Assert.Equal("Desert 1-1", Text("StageName"));
        Assert.Null(Find("Forest"));
        Assert.NotNull(Find("Desert"));
        // A new location waits for the first sign before minions come.
        Assert.False(Boss.GetComponent<MinionsSpawner>().IsSpawning);
        PlaySign();
        Assert.True(Boss.GetComponent<MinionsSpawner>().IsSpawning);
        NoExceptions();
    }

    [Fact]
    public void FinishedSignCastsASpellThatHurtsTheBossAndShowsANewSign()
    {
        Start();
        EnterBattle();
        var life = Boss.GetComponent<ILife>();
        var shape = Get<ShapePanel>();
        var before = shape.Points.Select(p => p.ConnectedPoints.Count).ToArray();
        float charge = Get<ActionCharge>().ChargeValue;

        PlaySign();
        // Each finished sign adds 0.2 to ChargeValue, checked to three decimals.
        Assert.Equal(charge + 0.2f, Get<ActionCharge>().ChargeValue, 3);
        // The fake HP bar drops by the 4 damage at once, while the real life catches up after the
        // bullet lands, as checked after a one-second wait.
        Assert.Equal(life.Life - 4, Boss.GetComponent<BossFakeHP>().CurrentFakeLife, 3);
        Run("wait 1");
        Assert.Equal(life.Life - 4, life.CurrentLife, 3);
        Assert.Contains(Object.FindObjectsOfType<Image>(), i => i.name == "LifeFill" && i.fillAmount < 1);
        // One hit greys out exactly one of the shots-to-kill markers.
        Assert.Equal(1, Find("ShotsToKill").GetComponentsInChildren<Image>().Count(i => i.color == Color.gray));
        // The shape panel's connections change, which shows a different sign was drawn.
        Assert.NotEqual(before, shape.Points.Select(p => p.ConnectedPoints.Count).ToArray());

        // A boss that takes more hits than there are markers shows all ten, none done after one hit.
        Player.GetComponent<StatsManager>().LocalStats.AddStat(Build.StatOf(StatType.Damage, -0.9f, StatModType.Percent));
        Boss.GetComponent<IDamageable>().MakeDamage(100);
        FinishStage();
        PlaySign();
        Run("wait 0.1");
        // The markers cap at ten, and all stay red after a single weak hit.
        Assert.Equal(10, Find("ShotsToKill").GetComponentsInChildren<Image>().Count(i => i.color == Color.red));
        NoExceptions();
    }

    [Fact]
    public void TouchingAPointOffTheSignBreaksTheSwipeAndShakesTheWorld()
    {
        Start();
        EnterBattle();
        Vector2[] sign = SignPath();
        // Points are matched by position to find the one where the sign begins. The shape panel's
        // points are indexed by the same IDs.
        Point first = Get<ActionPanel>().PointCreator.Points.First(p => p.Position == sign[0]);
        Point shapeFirst = Get<ShapePanel>().Points[first.ID];
        // Picks a point that is neither the start nor linked to it in the shape, so a swipe onto
        // it must break.
        Point wrong = Get<ActionPanel>().PointCreator.Points.First(p => p.ID != first.ID && !shapeFirst.ConnectedPoints.Any(c => c.ID == p.ID));
        float life = Boss.GetComponent<ILife>().CurrentLife;

        Swipe(sign[0], wrong.Position);
        // After the break the line keeps only a single position and no point stays connected.
        Assert.Equal(1, Get<ActionPanel>().GetComponent<LineRenderer>().positionCount);
        Assert.All(Get<ActionPanel>().PointCreator.Points, p => Assert.False(p.IsConnected));
        Assert.NotEqual(Vector3.zero, Find("WorldRoot").transform.localPosition);
        // The shake dies out within a second and the world root returns to its origin.
        Run("wait 1");
        Assert.Equal(Vector3.zero, Find("WorldRoot").transform.localPosition);
        // A broken swipe casts nothing, so the boss's life is unchanged.
        Assert.Equal(life, Boss.GetComponent<ILife>().CurrentLife);

        // A swipe that starts on a point outside the sign breaks at once.
        Point outside = Get<ActionPanel>().PointCreator.Points.First(p => !Get<ShapePanel>().Points[p.ID].IsConnected);
        Swipe(outside.Position);
        Assert.NotEqual(Vector3.zero, Find("WorldRoot").transform.localPosition);
        // No sign has been finished in this test, so PureCharge must still read 1.
        Assert.Equal(1, Get<ActionCharge>().PureCharge);

        // Away from the origin, the shake stays around the place it started from.
        var moved = new GameObject("Moved");
        moved.transform.localPosition = new Vector3(3, 2, 0);
        moved.AddComponent<ShakeWorld>().Shake();
        Run("wait 0.1");
        // The shake is measured from the object's own starting place, (3, 2), and stays within 0.3
        // of it.
        Assert.True(((Vector2)moved.transform.localPosition - new Vector2(3, 2)).magnitude <= 0.3f);
        NoExceptions();
    }

    [Fact]
    public void FullChargeCastsTheChargeSpellAndTheFirstTimeLocksThePanelUntilUsed()
    {
        Start();
        EnterBattle();
        // The battle opens at a fill of 0.2, so four more signs at 0.2 each bring it to 1.
        Assert.Equal(0.2f, Find("ChargeFill").GetComponent<Image>().fillAmount, 3);
        for (int i = 0; i < 4; i++)
        {
            PlaySign();
            Run("wait 0.1");
        }
        Assert.True(Get<ActionCharge>().CanCast);
        Assert.NotNull(Find("ChargeTutorialTips"));
        // The first full charge shows the tutorial tips and locks the action panel, so only the
        // charge button can be used.
        Assert.True(Get<ActionPanel>().IsLocked);
        Assert.Equal(1, Find("ChargeFill").GetComponent<Image>().fillAmount);

        Run("press ChargeButton", "release ChargeButton");
        Assert.NotNull(Find("ChargeBullet(Clone)"));
        // Casting empties the charge, records the tutorial as finished, unlocks the panel and
        // reports one click event.
        Assert.Equal(0, Get<ActionCharge>().PureCharge);
        Assert.True(Save.IsChargeTutorialFinished);
        Assert.False(Get<ActionPanel>().IsLocked);
        Assert.Null(Find("ChargeTutorialTips"));
        Assert.Single(Events("combobtn_click"));
        NoExceptions();
    }

    [Fact]
    public void SwipingBetweenTheMarkedPointsDestroysTheShot()
    {
        Start();
        EnterBattle();
        // Shots to block are first checked from stage 4. PlayToStage only finishes stages and
        // fails if one does not advance.
        PlayToStage(4);
        var block = Get<ActionBlock>();
        Run("wait 2.5");
        Assert.True(block.IsBlocking);
        Assert.NotNull(Find("EnemyBullet(Clone)"));
        // While a shot can be blocked, time runs at under a tenth of normal speed and a help line
        // marks the two points.
        Assert.True(Time.timeScale < 0.1f);
        Assert.NotNull(Find("BlockHelpLine"));
        float life = Player.GetComponent<ILife>().CurrentLife;
        float charge = Get<ActionCharge>().PureCharge;

        // The block ends the shot at once: a second swipe on it counts for nothing.
        Swipe(block.FirstPoint.Position, block.SecondPoint.Position);
        Run("wait 0.5");
        Assert.Null(Find("EnemyBullet(Clone)"));
        Assert.NotNull(Find("HitEffect(Clone)"));
        Assert.False(block.IsBlocking);
        Assert.Null(Find("Shield"));
        Assert.Null(Find("HelpDashedLine(Clone)"));
        // Repeats the swipe after the shot is gone. The charge check below shows only the first
        // swipe added its 0.5.
        Swipe(block.FirstPoint.Position, block.SecondPoint.Position);
        Assert.Equal(charge + 0.5f, Get<ActionCharge>().PureCharge, 3);
        Run("wait 3");
        Assert.Equal(life, Player.GetComponent<ILife>().CurrentLife);
        // After three seconds the player has lost no life and time is back at normal speed.
        Assert.Equal(1, Time.timeScale);

        // The danger line follows the oldest shot in flight, also when a later one dies first.
        var attacks = Get<EnemyRangeAttackManager>();
        Bullet older = attacks.CreateAttack();
        Run("wait 0.2");
        // Kills the younger shot, so the danger fill can only be following the older one.
        attacks.CreateAttack().GetComponent<IDying>().Die();
        Run("wait 0.2");
        float fill = Find("RangeDanger").GetComponent<Image>().fillAmount;
        Run("wait 0.2");
        Assert.NotNull(older);
        // The older shot is still alive, and the danger fill keeps shrinking as it travels.
        Assert.True(Find("RangeDanger").GetComponent<Image>().fillAmount < fill);
        NoExceptions();
    }

    [Fact]
    public void BossSpawnsWalkingMinionsThatBulletsKill()
    {
        Start();
        EnterBattle();
        // No minions exist before the first sign, because spawning starts on it.
        Assert.Empty(Minions());
        PlaySign();
        Run("wait 3");
        GameObject minion = Minions().First();
        float x = minion.transform.position.x;
        Run("wait 1");
        // Minions walk leftward, toward negative x.
        Assert.True(minion.transform.position.x < x);
        Assert.True(Find("MinionsDanger").GetComponent<Image>().fillAmount < 1);

        int score = Level.Instance.Score;
        // Keeps casting until the minion dies, but stops if it gets past x = −2, so the loop
        // cannot run forever.
        while (minion.activeSelf && minion.transform.position.x > -2)
        {
            PlaySign();
            Run("wait 0.5");
        }
        Assert.False(minion.activeSelf);
        // Killing a minion adds to the score.
        Assert.True(Level.Instance.Score > score);
        NoExceptions();
    }

    [Fact]
    public void BuffsChangeTheStatsTheBattleReads()
    {
        Start();
        EnterBattle();
        var stageStats = Level.Instance.StageManager.StageStats;
        var bossStats = Boss.GetComponent<StatsManager>();
        // At the stage's stats the boss has 10.5 life and spawns 0.18 minions per second. Raising
        // the stage level to 20 raises the spawn rate to 0.45.
        Assert.Equal(10.5f, bossStats.GetStat(StatType.Life, stageStats), 3);
        Assert.Equal(0.18f, bossStats.GetStat(StatType.MinionsPerSecond, stageStats), 3);
        stageStats.Level = 20;
        Assert.Equal(0.45f, bossStats.GetStat(StatType.MinionsPerSecond, stageStats), 3);

        // A shaman's aura hastens the enemies around it, a tenth of a second at a time.
        var minionPrefabs = Field<System.Collections.Generic.List<StageRequirement>>(
            Resources.Load<GameObject>("Bosses/Golem").GetComponent<WalkMinionsSpawner>(), "_minions");
        GameObject shamanPrefab = minionPrefabs.First(m => m.name == "Shaman").gameObject;
        GameObject shaman = PoolManager.Instance.GetPool(shamanPrefab).InstantiateFromPool(new Vector2(4, 4), Quaternion.identity);
        Run("wait 0.3");
        // After 0.3 s the shaman's own aura has added a Haste buff, bringing its move speed to
        // 1.5.
        Assert.Equal(1.5f, shaman.GetComponent<StatsManager>().GetStat(StatType.MoveSpeed), 3);
        Assert.Contains(shaman.GetComponent<BuffManager>().Buffs, b => b.name.StartsWith("Haste("));
        NoExceptions();
    }

    [Fact]
    public void FirstStageHintsTheSignAfterIdleTime()
    {
        Start();
        EnterBattle();
        Assert.False(Boss.GetComponent<MinionsSpawner>().IsSpawning);
        Assert.Null(Find("TutorialPointer"));
        // An idle 2.5 s on the first stage brings up the pointer, the tip and a traced line of at
        // least two positions.
        Run("wait 2.5");
        Assert.NotNull(Find("TutorialPointer"));
        Assert.NotNull(Find("TutorialTip"));
        Assert.True(Find("Tutorial").GetComponent<LineRenderer>().positionCount >= 2);

        PlaySign();
        // Playing the sign removes the pointer and starts the minions.
        Assert.Null(Find("TutorialPointer"));
        Assert.True(Boss.GetComponent<MinionsSpawner>().IsSpawning);
        FinishStage();
        // The tutorial does not outlive the first stage.
        Assert.Null(Find("Tutorial"));
        NoExceptions();
    }

    [Fact]
    public void DeathOffersARevivalThroughAnAdThenShowsTheResults()
    {
        Start();
        EnterBattle();
        Kill();
        Assert.NotNull(Find("TryAgainScreen"));
        Assert.Null(Find("HUD"));
        // The first death hides the HUD, offers a revival and reports the popup once.
        Assert.Single(Events("revivalpopup_show"));
        Run("wait 0.8");
        // After 0.8 s the countdown reads 4.
        Assert.Equal("4", Text("CountdownText"));
        Run("click ContinueAdButton", "wait 0.6");
        Assert.Null(Find("TryAgainScreen"));
        Assert.NotNull(Find("HUD"));
        // A watched ad revives the player with 5 life and counts one rewarded ad in the save.
        Assert.Equal(5, Player.GetComponent<ILife>().CurrentLife);
        Assert.Equal(1, Save.RewardedAdsWatchedCount);

        Level.Instance.Score = 9;
        Kill();
        // A second death skips the revival offer and goes straight to the results screen, which
        // writes the best stage and score.
        Assert.NotNull(Find("RestartScreen"));
        Assert.Equal(1, Save.BestStage);
        Assert.Equal(2, Save.BestScore);
        Run("wait 0.1");
        Assert.Equal("2", Text("CurrentScore"));
        Assert.Equal("BEST STAGE 1", Text("BestStageText"));
        // The results event carries the same score as the one the screen shows.
        Assert.Equal(2, Events("resultpage_show")[0].Properties["current_score"]);
        NoExceptions();
    }

    [Fact]
    public void ResultsRestartTheBattleOrReturnToTheMenuAndPauseStopsTime()
    {
        Start();
        EnterBattle();
        Run("click PauseButton");
        // Pausing, by button or by Escape, stops time, and continuing restores it.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PausePanel"));
        Run("click ContinueButton");
        Assert.Equal(1, Time.timeScale);
        Run("key Escape");
        Assert.Equal(0, Time.timeScale);
        Run("click PauseMenuButton");
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Leaving for the menu also puts time back to 1, so the menu does not inherit a paused
        // clock.
        Assert.Equal(1, Time.timeScale);

        EnterBattle();
        Kill();
        // After 0.8 s the revival offer is declined, and the results screen then shares through an
        // Android SEND intent of plain text.
        Run("wait 0.8", "click CancelButton", "wait 0.1", "click ShareButton");
        Assert.True(Logged("startActivity: action=android.intent.action.SEND type=text/plain"));
        Assert.True(Logged("I reached stage 1 in #"));
        Run("click RestartButton", "wait 0.1");
        // Restart reloads the battle scene from stage 1 with its HUD.
        Assert.Equal("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(1, Stage);
        Assert.NotNull(Find("HUD"));
        NoExceptions();
    }

    [Fact]
    public void EffectsFollowWhatHappens()
    {
        Start();
        var portal = Find("SpinPortalRed").transform;
        Run("wait 1");
        Assert.NotEqual(0, portal.eulerAngles.z, 1);
        // The background's uv rect scrolls at 0.6 per second of game time.
        Assert.Equal(Time.time * 0.6f, Find("Background").GetComponent<RawImage>().uvRect.x, 3);
        Assert.Equal(Vector2.one, Find("SafeArea").GetComponent<RectTransform>().anchorMax);
        Assert.Equal(-2, Find("XPMarker").GetComponent<RectTransform>().anchoredPosition.y, 3);
        Run("click SettingsButton", "toggle LanguageToggle");
        Assert.True(Find("LanguageToggle").GetComponent<Animator>().GetBool("Toggle"));

        EnterBattle();
        Assert.Equal(2, Boss.GetComponentInChildren<Animator>().GetFloat("Velocity"), 3);
        // The hero's shadow sits at y = 4 in world space.
        Assert.Equal(4, Find("HeroView/Shadow").transform.position.y, 3);
        PlaySign();
        Assert.True(Find("HeroAnimation").GetComponent<Animator>().IsTriggerSet("Attack"));
        Player.GetComponent<IDamageable>().MakeDamage(1);
        Assert.Equal("DamagedEffectBlink", Find("DamagedEffect").GetComponent<Animator>().GetCurrentStateName());
        FinishStage();
        Run("wait 2");
        var effects = Field<System.Collections.Generic.List<GameObject>>(PoolManager.Instance.GetPool(LevelPrefabs.HitEffect), "_objects");
        // Counts the hit-effect pool's objects through its private _objects list, before the
        // charge spell makes many hits.
        int made = effects.Count;
        PlaySign();
        Assert.True(Get<ActionCharge>().CanCast);
        Run("press ChargeButton", "release ChargeButton", "wait 0.7");
        // The charge spell slows time to 0.3 for its hits.
        Assert.Equal(0.3f, Time.timeScale, 3);
        // Each hit's effect turns itself off, and the next hit takes it again.
        Run("wait 3");
        // The pool has grown no further, because finished effects went back and were reused.
        Assert.Equal(made, effects.Count);
        NoExceptions();
    }

    private static GameObject[] Minions() =>
        GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.layer == LevelPrefabs.EnemyLayer).ToArray();

    private static void PlayToStage(int stage)
    {
        while (Stage < stage)
        {
            int before = Stage;
            FinishStage();
            // If a finished stage failed to advance, this assert stops the loop from spinning
            // forever.
            Assert.True(Stage > before);
        }
    }
}
