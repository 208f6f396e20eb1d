using System.Collections.Generic;
using CALRIRO;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The battle ("Level" scene). The world is above, at y = 4: the hero on the left, the boss
    /// walking in from the right. The action panel's points are below, around (0, -5); the shape to
    /// copy is shown small around (0, 0.5).
    /// </summary>
    public static class LevelScene
    {
        public static readonly Vector2 HeroPosition = new Vector2(-3.5f, 4);
        public static readonly Vector2 ActionPanelCenter = new Vector2(0, -5);

        public static void Build()
        {
            LevelPrefabs.Make();
            PlayerSave save = Assets.PlayerSave;
            MenuScene.KeptObjects(save);

            Camera camera = Obj("Main Camera", null, typeof(Camera)).GetComponent<Camera>();
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            camera.orthographicSize = 9.6f;
            Obj("HeroStayPosition", null, HeroPosition).tag = "HeroStayPosition";
            Obj("BossStayPosition", null, new Vector2(3, 4)).tag = "BossStayPosition";
            Obj("EnemySpawnPosition", null, new Vector2(5.4f, 4)).tag = "EnemySpawnPosition";
            Obj("TimeScaleManager", null, typeof(TimeScaleManager));
            Obj("PoolManager", null, typeof(PoolManager));
            Obj("SpawnHelper", null, typeof(SpawnHelper));
            var adManager = Obj("AdManager", null, typeof(AdManager)).GetComponent<AdManager>();

            // Level starts first: the scripts that start after it find the first stage's boss.
            StageStats(Obj("Level", null, typeof(Level), typeof(StageManager), typeof(LevelStatsWithLimit)));
            Transform canvas = Ui("Canvas", null, 0, 0, 10.8f, 19.2f, typeof(Canvas)).transform;
            Obj("LifebarManager", canvas, typeof(LifebarManager)).GetComponent<LifebarManager>().Set("_lifebarPrefab", LevelPrefabs.Lifebar);
            Environments(canvas);

            GameObject world = Obj("WorldRoot", null, typeof(ShakeWorld));
            world.tag = "WorldRoot";
            Hero(world.transform, save);
            Obj("AddMagicalBuff", null, typeof(AddMagicalBuffToHero)).GetComponent<AddMagicalBuffToHero>()
                .Set("_playerSave", save).Set("_magicalBuff", LevelPrefabs.MagicalBuff);

            GameObject rangeAttacks = Obj("EnemyRangeAttackManager", null, typeof(EnemyRangeAttackManager));
            Unit(rangeAttacks, StatOf(StatType.MinRangeAttackPerSecond, 0.25f), StatOf(StatType.MaxRangeAttackPerSecond, 0.5f));
            rangeAttacks.SetActive(false);

            GameObject hud = Ui("HUD", canvas, 0, 0, 10.8f, 19.2f);
            GameObject rangeLine = Labels(hud.transform, rangeAttacks.GetComponent<EnemyRangeAttackManager>());
            Panels(hud.transform, save);
            Tutorials(canvas, rangeAttacks.GetComponent<EnemyRangeAttackManager>(), rangeLine);
            Ui("DamagedEffect", canvas, 0, 0, 10.8f, 19.2f, typeof(Image), typeof(Animator), typeof(DamagedEffect));
            EndScreens(canvas, hud, save, adManager);
            Pause(canvas, hud.transform);
        }

        private static void Environments(Transform canvas)
        {
            GameObject sky = Ui("Sky", canvas, 0, 4, 10.8f, 10, typeof(Image), typeof(GradientBackground));
            var environments = new List<GameObject>();
            var gradients = new List<Gradient>();
            foreach (string name in new[] { "Forest", "Desert" })
            {
                GameObject environment = Obj(name, null, typeof(ParallaxManager));
                for (int layer = 0; layer < 2; layer++)
                {
                    GameObject parallax = Obj(layer == 0 ? "FarLayer" : "NearLayer", environment.transform, new Vector2(0, 3 + layer),
                        typeof(Parallax));
                    parallax.GetComponent<Parallax>().Set("_speed", -1f - layer);
                    for (int i = 0; i < 3; i++)
                    {
                        SpriteObj(name + "Tile" + i, parallax.transform, new Vector2(-6 + i * 6, 0), new Vector2(6, 2));
                    }
                }
                environment.SetActive(environments.Count == 0);
                environments.Add(environment);
                var gradient = new Gradient();
                gradient.SetKeys(new[] { new GradientColorKey(name == "Forest" ? Color.green : Color.yellow, 0), new GradientColorKey(Color.white, 1) },
                    new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
                gradients.Add(gradient);
            }
            GameObject fade = Ui("Fade", canvas, 0, 0, 10.8f, 19.2f, typeof(Image), typeof(CanvasGroup));
            fade.GetComponent<CanvasGroup>().alpha = 0;
            fade.GetComponent<CanvasGroup>().blocksRaycasts = false;
            Obj("BackgroundChange", null, typeof(BackgroundChange)).GetComponent<BackgroundChange>()
                .Set("_gradientBackground", sky.GetComponent<GradientBackground>()).Set("_environments", environments)
                .Set("_gradients", gradients).Set("_canvasGroup", fade.GetComponent<CanvasGroup>());
        }

        /// <summary>The stage's stats: enemies gain life and minions come faster stage after stage, up to a limit.</summary>
        private static void StageStats(GameObject level)
        {
            level.GetComponent<Level>().Set("_stagesConfiguration", Assets.StagesConfiguration);
            level.GetComponent<StageManager>().Set("_bossPrefabsFolderPath", LevelPrefabs.BossesFolder);
            level.GetComponent<LevelStatsWithLimit>()
                .Set("_levelStats", new List<Stat> { StatOf(StatType.Life, 0.5f), StatOf(StatType.MinionsPerSecond, 0.03f) })
                .Set("_maxStatsValues", new List<Stat> { StatOf(StatType.MinionsPerSecond, 0.3f) });
        }

        private static void Hero(Transform world, PlayerSave save)
        {
            GameObject player = Obj("Player", world, HeroPosition, typeof(BoxCollider2D), typeof(HeroMarker));
            player.tag = "Player";
            player.GetComponent<BoxCollider2D>().size = new Vector2(1, 1.6f);
            Unit(player, StatOf(StatType.Life, 5), StatOf(StatType.Damage, 4), StatOf(StatType.CastCountForMaxCharge, 5),
                StatOf(StatType.BlockValAsCast, 0.5f), StatOf(StatType.ChanceForResurrect, 0));
            player.AddComponent<AddPowerupsBuff>().Set("_upgradesSave", Assets.UpgradesSave);
            player.AddComponent<Life>();
            player.AddComponent<Dying>();
            player.AddComponent<BasicDamageable>();
            player.AddComponent<LifebarUser>();
            player.AddComponent<RestartGameWhenHeroDies>();

            // The animator moves the view below it; the end screen copies the view alone.
            GameObject animation = Obj("HeroAnimation", player.transform, typeof(Animator), typeof(HeroAnimator));
            animation.GetComponent<HeroAnimator>().Set("_resurrectEffectPrefab", LevelPrefabs.ResurrectEffect);
            GameObject view = Assets.HeroView("HeroView", animation.transform);
            view.transform.localPosition = Vector3.zero;
            player.GetComponent<HeroMarker>().Set("_heroId", HeroId.Apprentice).Set("_heroViewObj", view);

            GameObject regular = Obj("RegularSpell", player.transform, new Vector2(0.8f, 0.3f), typeof(Stats), typeof(Spell));
            regular.GetComponent<Spell>().Set("_bulletPrefab", LevelPrefabs.SpellBullet);
            GameObject charge = Obj("ChargeSpell", player.transform, new Vector2(0.8f, 0.3f), typeof(Stats), typeof(Spell), typeof(ChargeBehaviour));
            charge.GetComponent<Stats>().AddStat(StatOf(StatType.Damage, 10));
            charge.GetComponent<Spell>().Set("_bulletPrefab", LevelPrefabs.ChargeBullet);
            GameObject shield = Obj("Shield", player.transform, typeof(CircleCollider2D), typeof(EnemyBulletDestroyer));
            shield.GetComponent<CircleCollider2D>().isTrigger = true;
            // The shield covers the whole way from the enemies, so a finished block ends the shots in flight.
            shield.GetComponent<CircleCollider2D>().radius = 10;
            shield.GetComponent<EnemyBulletDestroyer>().Set("_contactEffect", LevelPrefabs.HitEffect);
            shield.SetActive(false);
            player.AddComponent<Hero>().Set("_regularSpell", regular.GetComponent<Spell>()).Set("_chargeSpell", charge.GetComponent<Spell>())
                .Set("_shield", shield);
        }

        private static GameObject Labels(Transform hud, EnemyRangeAttackManager rangeAttacks)
        {
            Ui("CurrentStage", hud, -3, 9, 3, 0.6f, typeof(Text), typeof(CurrentStageNumber));
            Ui("StageName", hud, 0, 9, 3, 0.6f, typeof(Text), typeof(StageLabel));
            Ui("Score", hud, 3, 9, 3, 0.6f, typeof(Text), typeof(CurrentScoreLabel));
            Ui("StageBar", hud, 0, 8.3f, 5, 0.4f, typeof(StageBar)).GetComponent<StageBar>()
                .Set("_stageImagePrefab", LevelPrefabs.Marker).Set("_finishedStageColor", Color.green)
                .Set("_currentStageColor", Color.yellow).Set("_futureStageColor", Color.gray);
            Ui("ShotsToKill", hud, 0, 7.6f, 5, 0.4f, typeof(ShotsToKillBar)).GetComponent<ShotsToKillBar>()
                .Set("_attackImagePrefab", LevelPrefabs.Marker).Set("_finishedAttackColor", Color.gray).Set("_futureAttackColor", Color.red);
            Ui("MinionsDangerLine", hud, 0, 2.5f, 9, 0.2f, typeof(MinionsDangerLine)).GetComponent<MinionsDangerLine>()
                .Set("_fillImage", ImageObj("MinionsDanger", hud, 0, 2.5f, 9, 0.2f));
            GameObject rangeLine = Ui("RangeAttackDangerLine", hud, 0, 2.2f, 9, 0.2f, typeof(RangeAttackDangerLine));
            rangeLine.GetComponent<RangeAttackDangerLine>().Set("_fillImage", ImageObj("RangeDanger", rangeLine.transform, 0, 0, 9, 0.2f))
                .Set("_enemyRangeAttackManager", rangeAttacks);
            rangeLine.SetActive(false);
            return rangeLine;
        }

        /// <summary>The shape to copy, then the action panel the player swipes on, with its charge button.</summary>
        private static void Panels(Transform hud, PlayerSave save)
        {
            GameObject circle = Ui("ShapeCircle", hud, 0, 0.5f, 3, 3, typeof(Animator));
            GameObject shape = Ui("ShapePanel", circle.transform, 0, 0, 2.4f, 2.4f, typeof(PointCreator), typeof(StaticPointConnector),
                typeof(LineRenderer), typeof(StaticLineDrawingViaLR), typeof(AnimationTrigger), typeof(AnimationFlag), typeof(ShapePanel),
                typeof(ShapeConnectValidator));
            shape.GetComponent<PointCreator>().Set("pointPrefab", LevelPrefabs.ShapePoint);
            shape.GetComponent<AnimationTrigger>().Set("_animator", circle.GetComponent<Animator>()).Set("_triggerName", "Show");
            shape.GetComponent<AnimationFlag>().Set("_animator", circle.GetComponent<Animator>()).Set("_flagName", "IsLocked");
            shape.GetComponent<ShapePanel>().Set("_animationTrigger", shape.GetComponent<AnimationTrigger>())
                .Set("_animationFlag", shape.GetComponent<AnimationFlag>());

            GameObject panel = Ui("ActionPanel", hud, ActionPanelCenter.x, ActionPanelCenter.y, 6, 6, typeof(AnimatedPointCreator),
                typeof(DynamicPointConnector), typeof(LineRenderer), typeof(DynamicLineDrawingViaLR), typeof(ActionBlock),
                typeof(BlockConnectValidator), typeof(ActionPanel));
            panel.GetComponent<PointCreator>().Set("pointPrefab", LevelPrefabs.ActionPoint);
            panel.GetComponent<ActionBlock>().Set("_helpLinePrefab", LevelPrefabs.HelpLine);
            panel.GetComponent<ActionPanel>().Set("effectOnSighFinished", Obj("SignEffect", panel.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>());

            // The visualizer starts first, so it is subscribed when ActionCharge raises its first value.
            GameObject button = Ui("ChargeButton", panel.transform, 4, -3.5f, 1.5f, 1.5f, typeof(Image), typeof(Canvas),
                typeof(ActionChargeVisualizer), typeof(ActionCharge), typeof(ForcePlayerToUseChargeOnce));
            GameObject ready = ImageObj("ReadyIcon", button.transform).gameObject;
            ready.SetActive(false);
            GameObject tip = TextLabel("ChargeTip", button.transform, "Press to cast!", 0, 1).gameObject;
            tip.SetActive(false);
            button.GetComponent<ActionChargeVisualizer>().Set("_fillImage", ImageObj("ChargeFill", button.transform, 0, 0, 1.5f, 1.5f))
                .Set("_readyToUseIcon", ready).Set("_tipText", tip);
            GameObject tips = Ui("ChargeTutorialTips", button.transform, -4, 2, 6, 1);
            TextLabel("ChargeTutorialText", tips.transform, "Your charge is full: press the charge button");
            tips.SetActive(false);
            GameObject glow = Obj("Glow", button.transform, typeof(ParticleSystem), typeof(SpriteRenderer));
            button.GetComponent<ForcePlayerToUseChargeOnce>().Set("_playerSave", save).Set("_panelWithTips", tips)
                .Set("_glowEffect", glow.GetComponent<ParticleSystem>());
        }

        private static void Tutorials(Transform canvas, EnemyRangeAttackManager rangeAttacks, GameObject rangeLine)
        {
            GameObject blockTutorial = Obj("BlockTutorial", canvas, typeof(BlockTutorial), typeof(BlockTutorialLine));
            RectTransform blockPointer = Ui("BlockPointer", blockTutorial.transform, 0, 0, 0.5f, 0.5f).GetComponent<RectTransform>();
            blockPointer.gameObject.SetActive(false);
            GameObject helpLine = Obj("BlockHelpLine", blockTutorial.transform, typeof(LineRenderer), typeof(BlockTutorialHelpLine));
            GameObject helpPointer = Obj("BlockHelpPointer", helpLine.transform);
            helpPointer.SetActive(false);
            helpLine.GetComponent<BlockTutorialHelpLine>().Set("_pointer", helpPointer);
            helpLine.SetActive(false);
            blockTutorial.GetComponent<BlockTutorialLine>().Set("_pointer", blockPointer);
            blockTutorial.GetComponent<BlockTutorial>().Set("_rangeAttackManager", rangeAttacks)
                .Set("_dangerLine", rangeLine)
                .Set("_blockTutorialHelpLine", helpLine.GetComponent<BlockTutorialHelpLine>());
            blockTutorial.SetActive(false);
            Obj("StartBlockTutorial", canvas, typeof(StartBlockTutorial)).GetComponent<StartBlockTutorial>()
                .Set("_blockTutorial", blockTutorial.GetComponent<BlockTutorial>()).Set("_stageToStartRangeAttacks", 4);

            GameObject tutorial = Obj("Tutorial", canvas, typeof(LineRenderer), typeof(TutorialLine), typeof(Tutorial));
            RectTransform pointer = Ui("TutorialPointer", tutorial.transform, 0, 0, 0.5f, 0.5f).GetComponent<RectTransform>();
            pointer.gameObject.SetActive(false);
            GameObject tip = TextLabel("TutorialTip", tutorial.transform, "Swipe through the points to copy the sign", 0, -1).gameObject;
            tip.SetActive(false);
            tutorial.GetComponent<TutorialLine>().Set("_pointer", pointer).Set("_tipText", tip);
            tutorial.GetComponent<LineRenderer>().positionCount = 0;
        }

        /// <summary>The revive offer, the results screen and the magic buff pop-up, shown when the hero dies.</summary>
        private static void EndScreens(Transform canvas, GameObject hud, PlayerSave save, AdManager adManager)
        {
            GameObject tryAgain = Panel("TryAgainScreen", canvas);
            var canvasGroup = tryAgain.AddComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            GameObject content = Obj("TryAgainContent", tryAgain.transform);
            TextLabel("ReviveText", content.transform, "Continue?", 0, 3);
            Image countdown = ImageObj("Countdown", content.transform, 0, 1, 2, 2);
            tryAgain.AddComponent<TryAgainScreen>().Set("_playerSave", save).Set("_adManager", adManager).Set("_canvasGroup", canvasGroup)
                .Set("_progressImage", countdown).Set("_progressText", TextLabel("CountdownText", countdown.transform, ""))
                .Set("_continueAdButton", ButtonObj("ContinueAdButton", content.transform, "WATCH AD TO CONTINUE", 0, -1))
                .Set("_cancelButton", ButtonObj("CancelButton", content.transform, "NO, THANKS", 0, -2.5f))
                .Set("_UIToEnable", hud).Set("_content", content);

            GameObject results = Panel("RestartScreen", canvas);
            GameObject heroPlace = Obj("HeroPlace", results.transform, typeof(CreateViewHeroForEndScreen));
            ButtonObj("RestartButton", heroPlace.transform, "RESTART", 0, -3, typeof(RestartOnClick));
            heroPlace.GetComponent<CreateViewHeroForEndScreen>().Set("_heroPosition", new Vector2(0, 3)).Set("_sortingLayerName", "UI")
                .Set("_playerSave", save);
            Ui("CurrentScore", results.transform, 0, 0, 4, 0.6f, typeof(Text), typeof(ShowCurrentScore));
            Ui("CurrentStageText", results.transform, 0, -0.7f, 4, 0.6f, typeof(Text), typeof(ShowCurrentStage));
            Ui("BestScoreText", results.transform, 0, -1.4f, 4, 0.6f, typeof(Text), typeof(ShowBestScore)).GetComponent<ShowBestScore>()
                .Set("_playerSave", save);
            Ui("BestStageText", results.transform, 0, -2.1f, 4, 0.6f, typeof(Text), typeof(ShowBestStage)).GetComponent<ShowBestStage>()
                .Set("_playerSave", save);
            Ui("GoldText", results.transform, 0, -4, 4, 0.6f, typeof(Text), typeof(ShowGold)).GetComponent<ShowGold>().Set("_playerSave", save);
            ButtonObj("ShareButton", results.transform, "SHARE", -2, -6, typeof(ShareScoreToSocial)).GetComponent<ShareScoreToSocial>()
                .Set("_playerSave", save);
            ButtonObj("MenuButton", results.transform, "MENU", 2, -6, typeof(ExitToMenuOnClick));
            results.AddComponent<RestartScreen>().Set("_playerSave", save);

            GameObject popUp = MenuScene.MagicBuffPanel(canvas, save, 2);
            GameObject popUpOnce = Obj("MagicalBuffPopUp", canvas, typeof(ShowMagicalBuffPopUpOnce));
            popUpOnce.GetComponent<ShowMagicalBuffPopUpOnce>().Set("_playerSave", save).Set("_magicalBuffPopUp", popUp);

            Obj("EndGameScreenManager", canvas, typeof(EndGameScreenManager)).GetComponent<EndGameScreenManager>()
                .Set("_tryAgainScreen", tryAgain.GetComponent<TryAgainScreen>()).Set("_restartScreen", results.GetComponent<RestartScreen>())
                .Set("_showMagicalBuffPopUpOnce", popUpOnce.GetComponent<ShowMagicalBuffPopUpOnce>()).Set("_UIToDisable", hud)
                .Set("_adManager", adManager).Set("_playerSave", save);
        }

        private static void Pause(Transform canvas, Transform hud)
        {
            GameObject pausePanel = Panel("PausePanel", canvas);
            TextLabel("PauseText", pausePanel.transform, "PAUSE", 0, 2);
            ButtonObj("ContinueButton", pausePanel.transform, "CONTINUE", 0, 0, typeof(ContinueOnClick)).GetComponent<ContinueOnClick>()
                .Set("_pausePanel", pausePanel);
            ButtonObj("PauseMenuButton", pausePanel.transform, "MENU", 0, -1, typeof(ExitToMenuOnClick));
            ButtonObj("PauseButton", hud, "II", 4.5f, 8, typeof(PauseOnClick)).GetComponent<PauseOnClick>().Set("_pausePanel", pausePanel);
        }
    }
}
