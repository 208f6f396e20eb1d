/*
 * Builds the whole Menu scene hierarchy in code: camera, sound and ad managers, a full-screen
 * canvas with a safe-area root, then the bars, hero carousel, play button, panels and the buttons
 * that open them. Build first calls KeptObjects so the persistent SDK and purchasing objects exist
 * once, then creates the panels before the buttons that refer to them. Every component is wired
 * through chained Set calls that name a field and return the component, so one PlayerSave,
 * GoldBar, AdManager and present button are shared across many scripts. MagicBuffPanel is public
 * and takes its page type from the caller.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The home screen ("Menu" scene): heroes, play, upgrades, gifts, settings, the magic buff and
    /// the exit panel, and the objects that the first scene brings once and keeps.
    /// </summary>
    public static class MenuScene
    {
        public static void Build()
        {
            // One PlayerSave asset is fetched here and passed to nearly every component below, so
            // they all read and write the same save.
            PlayerSave save = Assets.PlayerSave;
            // Runs before anything else so the SDK and purchasing objects exist before the scene's
            // own components are created.
            KeptObjects(save);

            // The MainCamera tag must be set before the next line, because Camera.main looks
            // cameras up by that tag and would return null otherwise.
            Obj("Main Camera", null, new Vector2(0, 0), typeof(Camera)).tag = "MainCamera";
            Camera.main.transform.position = new Vector3(0, 0, -10);
            // Orthographic size is half the visible height, so 9.6 shows 19.2 units, the same
            // height as the 10.8 by 19.2 canvas below.
            Camera.main.orthographicSize = 9.6f;
            Obj("SoundManager", null, typeof(SoundManager));
            // Kept in a local because the gold-for-ad button and the free gift button both need
            // this same AdManager.
            var adManager = Obj("AdManager", null, typeof(AdManager)).GetComponent<AdManager>();

            Transform canvas = Ui("Canvas", null, 0, 0, 10.8f, 19.2f, typeof(Canvas)).transform;
            // Everything else hangs under SafeArea rather than the canvas, so it all sits inside
            // the area the SafeAreaAdapter manages.
            Transform safeArea = Ui("SafeArea", canvas, 0, 0, 10.8f, 19.2f, typeof(SafeAreaAdapter)).transform;
            Ui("Background", safeArea, 0, 0, 10.8f, 19.2f, typeof(RawImage), typeof(AnimatedRawImageOffset));

            // The returned GoldBar is reused by the present button, gift box, free gift button and
            // gift effect.
            GoldBar goldBar = GoldBar(safeArea, save);
            LevelBar(safeArea, save);
            TextLabel("BestScore", safeArea, "", -2.5f, 6.5f).gameObject.AddComponent<ShowBestScore>().Set("_playerSave", save);
            TextLabel("BestStage", safeArea, "", 2.5f, 6.5f).gameObject.AddComponent<ShowBestStage>().Set("_playerSave", save);
            HeroCarousel(safeArea, save);

            // Created before the play button, which receives it as the panel to hide when starting
            // the Level scene.
            GameObject loading = Panel("LoadingPanel", safeArea, "Untagged");
            TextLabel("LoadingText", loading.transform, "LOADING...");
            ButtonObj("PlayButton", safeArea, "PLAY", 0, -4, typeof(StartGame)).GetComponent<StartGame>()
                .Set("_sceneName", "Level").Set("_hidePanel", loading).Set("_playerSave", save);
            GameObject portal = Obj("SpinPortalRed", safeArea, new Vector2(0, -4), typeof(RotateOnStart));
            portal.GetComponent<RotateOnStart>().Set("_rotateSpeed", 90f);
            Obj("PortalParticles", portal.transform, typeof(ParticleSystem));

            // Panels, opened by the buttons below.
            GameObject upgradesPanel = UpgradesPanel(safeArea, save);
            // Parented inside the upgrades panel, so that panel must already exist; it shares the
            // scene's AdManager and save.
            ButtonObj("GoldForAdButton", upgradesPanel.transform, "+100 GOLD", 3, 7, typeof(GoldForAdShowButton)).GetComponent<GoldForAdShowButton>()
                .Set("_adManager", adManager).Set("_playerSave", save);
            GameObject settingsPanel = SettingsPanel(safeArea);
            // Page type 1 is passed through to the BuyMagicalBuff button inside the panel.
            GameObject magicBuffPanel = MagicBuffPanel(safeArea, save, 1);
            GameObject noAdsMessage = Panel("NoAdsMessage", safeArea);
            TextLabel("NoAdsText", noAdsMessage.transform, "No gifts right now, try later");
            Button retryButton = ButtonObj("RetryButton", noAdsMessage.transform, "TRY AGAIN", 0, -2);
            Button noAdsClose = ButtonObj("NoAdsCloseButton", noAdsMessage.transform, "OK", 0, -3);
            // The same UpgradesPanel component closes the upgrades, settings and magic buff panels
            // too; here it only gets the OK button as its back button.
            noAdsMessage.AddComponent<UpgradesPanel>().Set("_backButton", noAdsClose);

            // A 2 by 2 container at (4, 8) holding the gift and settings icons, which sit at y 0
            // and -1 relative to it.
            Transform icons = Ui("TopRightIcons", safeArea, 4, 8, 2, 2).transform;
            // Must be created after noAdsMessage, because its PresentButton receives that panel;
            // the wait panel and gift box below receive this button in turn.
            Button present = ButtonObj("Present", icons, "GIFT", 0, 0, typeof(Animator), typeof(ShowPanelButton), typeof(PresentButton));
            Text timer = TextLabel("TimerText", present.transform, "", 0, -0.6f);
            present.GetComponent<PresentButton>().Set("_playerSave", save).Set("_animator", present.GetComponent<Animator>())
                .Set("_timerText", timer).Set("_goldBar", goldBar).Set("_noAdsMessagePanel", noAdsMessage);
            ButtonObj("SettingsButton", icons, "SETTINGS", 0, -1, typeof(ShowPanelButton)).GetComponent<ShowPanelButton>()
                .Set("_panel", settingsPanel);
            Obj("GiftBox", safeArea, typeof(SenGiftBoxController)).GetComponent<SenGiftBoxController>()
                .Set("_PresentButton", present).Set("_playerSave", save).Set("_goldBar", goldBar);

            // Created after the present button and no-ads message because its manager is given
            // both; it starts inactive and is shown by the retry button.
            GameObject waitPanel = Ui("WaitGiftPanel", safeArea, 0, 0, 10, 16, typeof(Image), typeof(Button), typeof(WaitGiftPanenManager));
            waitPanel.tag = "PanelOver";
            GameObject waitIcon = ImageObj("WaitIcon", waitPanel.transform).gameObject;
            waitPanel.GetComponent<WaitGiftPanenManager>().Set("_noAdsMessagePanel", noAdsMessage).Set("_PresentButton", present)
                .Set("_waitIcon", waitIcon);
            waitPanel.SetActive(false);
            // These three listeners are added in order: hide the no-ads message, show the wait
            // panel, then call PreloadOrShowSenGifts on its manager.
            retryButton.onClick.AddPersistentListener(noAdsMessage, "SetActive", false);
            retryButton.onClick.AddPersistentListener(waitPanel, "SetActive", true);
            retryButton.onClick.AddPersistentListener(waitPanel.GetComponent<WaitGiftPanenManager>(), "PreloadOrShowSenGifts");

            GameObject magicButton = ButtonObj("MagicalBuffButton", safeArea, "MAGIC BUFF", -3.5f, 8, typeof(ShowPanelButton)).gameObject;
            magicButton.GetComponent<ShowPanelButton>().Set("_panel", magicBuffPanel);
            // Starts hidden; ShowMagicBuffButton receives both the save and this button.
            magicButton.SetActive(false);
            Obj("MagicBuffButtonShower", safeArea, typeof(ShowMagicBuffButton)).GetComponent<ShowMagicBuffButton>()
                .Set("_playerSave", save).Set("_magicButton", magicButton);

            ButtonObj("UpgradesButton", safeArea, "UPGRADES", -3, -7, typeof(Animator), typeof(ShowUpgradesPanelButton))
                .GetComponent<ShowUpgradesPanelButton>().Set("_panel", upgradesPanel).Set("_playerSave", save);
            // playOnAwake is turned off so the particles do not fire when the scene loads.
            GameObject giftEffect = Obj("GiftEffect", safeArea, new Vector2(0, -7), typeof(ParticleSystem), typeof(MoveGoldParticles));
            giftEffect.GetComponent<ParticleSystem>().playOnAwake = false;
            // Looks the icon up by the name GoldBar gives it; if it were renamed, Find would
            // return null and the particles would get no target.
            giftEffect.GetComponent<MoveGoldParticles>().Set("_target", goldBar.transform.Find("GoldIcon"));
            // Receives the PresentButton component, not the Button, plus the upgrades save asset
            // and the shared AdManager.
            ButtonObj("FreeGiftButton", safeArea, "FREE GIFT", 0, -7, typeof(BonusButtonWithAds)).GetComponent<BonusButtonWithAds>()
                .Set("_goldBar", goldBar).Set("_effect", giftEffect.GetComponent<ParticleSystem>())
                .Set("_presentButton", present.GetComponent<PresentButton>()).Set("_upgradesSave", Assets.UpgradesSave)
                .Set("_adManager", adManager);

            // An 8 by 4 panel whose yes and no buttons are built inline inside the Set calls, 1.5
            // units either side of centre.
            GameObject exitPanel = Ui("ExitPanel", safeArea, 0, 0, 8, 4, typeof(CanvasGroup), typeof(ExitPanel));
            TextLabel("ExitText", exitPanel.transform, "Quit the game?");
            exitPanel.GetComponent<ExitPanel>()
                .Set("_yesButton", ButtonObj("ExitYesButton", exitPanel.transform, "YES", -1.5f, -1))
                .Set("_noButton", ButtonObj("ExitNoButton", exitPanel.transform, "NO", 1.5f, -1));
        }

        /// <summary>SenSDKEventPrefab and PurchasingInGO, made by the first scene and kept by their scripts.</summary>
        public static void KeptObjects(PlayerSave save)
        {
            // GameObject.Find only sees active objects, so this check skips creation when a kept
            // copy is already active and stops a duplicate on every return to the menu.
            if (GameObject.Find("SenSDKEventPrefab") == null)
            {
                // One object carries five SDK and ad components; only StartApp and SenUpdateAds
                // are handed the save.
                GameObject sdk = Obj("SenSDKEventPrefab", null, typeof(StartApp), typeof(BrivoTraCallBackEvent),
                    typeof(SenSDKManager), typeof(SenUpdateAds), typeof(ApplovinAdsManager));
                sdk.GetComponent<StartApp>().Set("_playerSave", save);
                sdk.GetComponent<SenUpdateAds>().Set("_playerSave", save);
            }
            // Same guard as above, for the purchasing object.
            if (GameObject.Find("PurchasingInGO") == null)
            {
                GameObject purchasing = Ui("PurchasingInGO", null, 0, 0, 1, 1, typeof(Button), typeof(Purchaser));
                // The loading child starts inactive and its wait icon is made before the Purchaser
                // gets a reference to it.
                GameObject purchaseLoading = Obj("PurchaseLoading", purchasing.transform, typeof(PurchaseLoading));
                purchaseLoading.GetComponent<PurchaseLoading>().Set("_waitIcon", ImageObj("WaitIcon", purchaseLoading.transform).gameObject);
                purchaseLoading.SetActive(false);
                purchasing.GetComponent<Purchaser>().Set("_playerSave", save).Set("_purchaseLoading", purchaseLoading);
            }
        }

        private static GoldBar GoldBar(Transform parent, PlayerSave save)
        {
            // A 4 by 1 bar at y 8.5; its CanvasGroup and AudioSource are passed to the GoldBar
            // component below.
            GameObject bar = Ui("GoldBar", parent, 0, 8.5f, 4, 1, typeof(CanvasGroup), typeof(AudioSource), typeof(GoldBar));
            ImageObj("GoldIcon", bar.transform, -1.5f, 0, 0.8f, 0.8f);
            Text label = TextLabel("GoldLabel", bar.transform, "", 0.5f);
            // This label sets _onlyIfLower to true, while the gold label in the upgrades panel
            // leaves that field unset.
            label.gameObject.AddComponent<UpdateGoldWhenChange>().Set("_playerSave", save).Set("_onlyIfLower", true);
            // Returning the chained result works because Set returns the component it was called
            // on, here the GoldBar.
            return bar.GetComponent<GoldBar>().Set("_playerSave", save).Set("_goldLabel", label)
                .Set("_canvasGroup", bar.GetComponent<CanvasGroup>()).Set("_audioSource", bar.GetComponent<AudioSource>())
                .Set("_magicCoinSound", new AudioClip { name = "MagicCoin" }).Set("_shouldShowAndHide", false);
        }

        private static void LevelBar(Transform parent, PlayerSave save)
        {
            GameObject bar = Ui("LevelBar", parent, 0, 7.5f, 4, 0.5f, typeof(XPProgressBar));
            // The fill image is exactly the bar's 4 by 0.5 size, and the marker is a child of the
            // fill so StayOnTopOfFilledImage can follow it.
            Image fill = ImageObj("XPFill", bar.transform, 0, 0, 4, 0.5f);
            Ui("XPMarker", fill.transform, 0, 0, 0.3f, 0.3f, typeof(StayOnTopOfFilledImage)).GetComponent<StayOnTopOfFilledImage>()
                .Set("_filledImage", fill);
            bar.GetComponent<XPProgressBar>().Set("_playerSave", save).Set("_levelText", TextLabel("LevelText", bar.transform, "", -3))
                .Set("_progressImage", fill);
        }

        private static void HeroCarousel(Transform parent, PlayerSave save)
        {
            // The locked overlay and both buy buttons start inactive, and both buy buttons share
            // the position (0, -2.5).
            GameObject select = Ui("HeroSelect", parent, 0, 0, 10, 6, typeof(HeroSelectManager));
            GameObject locked = Obj("LockedHero", select.transform);
            var lockedText = Obj("LockedText", locked.transform, typeof(TextMesh)).GetComponent<TextMesh>();
            locked.SetActive(false);
            Button buy = ButtonObj("BuyHeroButton", select.transform, "", 0, -2.5f);
            buy.gameObject.SetActive(false);
            Button buyForMoney = ButtonObj("BuyHeroForMoneyButton", select.transform, "$1.99", 0, -2.5f);
            buyForMoney.gameObject.SetActive(false);
            select.GetComponent<HeroSelectManager>().Set("_playerSave", save).Set("_lockedObj", locked).Set("_lockedText", lockedText)
                .Set("_heroesManager", Assets.HeroesManager)
                .Set("_privHeroButton", ButtonObj("PrevHeroButton", select.transform, "<", -4, 0))
                .Set("_nextHeroButton", ButtonObj("NextHeroButton", select.transform, ">", 4, 0))
                .Set("_buyHeroButton", buy).Set("_buyHeroForRealMoneyButton", buyForMoney)
                .Set("_buyHeroButtonText", buy.transform.Find("Label").GetComponent<Text>());
        }

        private static GameObject UpgradesPanel(Transform parent, PlayerSave save)
        {
            GameObject panel = Panel("UpgradesPanel", parent);
            TextLabel("UpgradesGold", panel.transform, "", 0, 7).gameObject.AddComponent<UpdateGoldWhenChange>().Set("_playerSave", save);

            // The row is built with Host.CreatePrefab and handed to PowerUpsViewManager as the
            // UpgradeView prefab instead of being placed in the list.
            GameObject row = Host.CreatePrefab("UpgradeRow", typeof(RectTransform), typeof(Image), typeof(Button), typeof(UpgradeView));
            GameObject costPanel = Obj("CostPanel", row.transform);
            GameObject lockedPanel = Obj("LockedPanel", row.transform);
            // The cost, locked and no-bonus parts all live inside the row, so each row made from
            // this prefab gets its own copies.
            Text noBonuses = TextLabel("NoBonusesYet", row.transform, "No bonuses yet");
            row.GetComponent<UpgradeView>().Set("_upgradesSave", Assets.UpgradesSave).Set("_playerSave", save)
                .Set("_costPanel", costPanel).Set("_costText", TextLabel("Cost", costPanel.transform, ""))
                .Set("_lockedPanel", lockedPanel).Set("_lockedText", TextLabel("Locked", lockedPanel.transform, "LOCKED"))
                .Set("_icon", ImageObj("Icon", row.transform)).Set("_description", TextLabel("Description", row.transform, ""))
                .Set("_circleUpgradesDonePrefab", Host.CreatePrefab("UpgradeCircle", typeof(RectTransform), typeof(Image)))
                .Set("_noBonusesYetText", noBonuses);
            Obj("UpgradesList", panel.transform, typeof(PowerUpsViewManager)).GetComponent<PowerUpsViewManager>()
                .Set("_upgradesSave", Assets.UpgradesSave).Set("_upgradeViewPrefab", row.GetComponent<UpgradeView>());
            // Page type 1 is also used by the settings panel.
            panel.AddComponent<UpgradesPanel>().Set("_backButton", ButtonObj("UpgradesBackButton", panel.transform, "BACK", 0, -7))
                .Set("_pageType", 1);
            return panel;
        }

        private static GameObject SettingsPanel(Transform parent)
        {
            GameObject panel = Panel("SettingsPanel", parent);
            Button removeAds = ButtonObj("RemoveAdsButton", panel.transform, "", 0, 5);
            ButtonObj("RestoreButton", panel.transform, "RESTORE", 0, 4, typeof(IAPRestoreButton));
            ButtonObj("RateButton", panel.transform, "RATE US", 0, 3, typeof(OpenPlayStore));
            // The description component is added to the settings panel itself, only so the terms
            // and privacy buttons have an object to call.
            var description = panel.AddComponent<MagicBuffDescriptionPanel>();
            ButtonObj("TermsButton", panel.transform, "TERMS", -2, 2).onClick.AddPersistentListener(description, "STBtnClick");
            ButtonObj("PrivacyButton", panel.transform, "PRIVACY", 2, 2).onClick.AddPersistentListener(description, "PPBtnClick");

            GameObject language = Obj("Language", panel.transform, typeof(LocalizationMenuList));
            Toggle toggle = Ui("LanguageToggle", language.transform, 0, 0, 3, 0.8f, typeof(Toggle), typeof(Animator), typeof(ToggleAnimator))
                .GetComponent<Toggle>();
            GameObject list = Obj("LanguageList", language.transform);
            // Four language buttons named 0 to 3, stacked downward at y -1, -2, -3 and -4 under
            // the toggle.
            var items = new Button[4];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = Ui(i.ToString(), list.transform, 0, -1 - i, 3, 0.8f, typeof(Text), typeof(Button)).GetComponent<Button>();
            }
            // The list is hidden after its items are created, and LocalizationMenuList gets the
            // toggle, the list and the four buttons.
            list.SetActive(false);
            language.GetComponent<LocalizationMenuList>().Set("toggle", toggle).Set("menuList", list).Set("_menuItems", items);

            // The remove-ads button is passed to this closer with its Label text, and
            // _additionalBackButtons gets an empty array.
            panel.AddComponent<UpgradesPanel>().Set("_backButton", ButtonObj("SettingsBackButton", panel.transform, "BACK", 0, -7))
                .Set("_removeAdsButton", removeAds).Set("_removeAdsText", removeAds.transform.Find("Label").GetComponent<Text>())
                .Set("_additionalBackButtons", new Button[0]).Set("_pageType", 1);
            return panel;
        }

        /// <summary>
        /// Unlike the other panel builders this one is public and takes the page type from its
        /// caller.
        /// </summary>
        public static GameObject MagicBuffPanel(Transform parent, PlayerSave save, int pageType)
        {
            GameObject panel = Panel("MagicBuffPanel", parent);
            TextLabel("MagicBuffText", panel.transform, "Magic buff: stronger spells in every battle", 0, 3);
            GameObject description = Obj("MagicBuffDescription", panel.transform, typeof(MagicBuffDescriptionPanel));
            var descriptionPanel = description.GetComponent<MagicBuffDescriptionPanel>();
            ButtonObj("BuffTermsButton", description.transform, "TERMS", -2, -4).onClick.AddPersistentListener(descriptionPanel, "STBtnClick");
            ButtonObj("BuffPrivacyButton", description.transform, "PRIVACY", 2, -4).onClick.AddPersistentListener(descriptionPanel, "PPBtnClick");
            // All three link buttons sit under the description object and call methods on the
            // description component inside it.
            ButtonObj("BuffRestoreButton", description.transform, "RESTORE", 0, -5).onClick.AddPersistentListener(descriptionPanel, "IAPRestoreBtnClick");
            // descPanel is assigned directly as a field, not through Set.
            panel.AddComponent<MagicBuffPanel>().descPanel = description;
            ButtonObj("BuyBuffButton", panel.transform, "", 0, 0, typeof(BuyMagicalBuff)).GetComponent<BuyMagicalBuff>()
                .Set("_playerSave", save).Set("_tip", TextLabel("BuyBuffTip", panel.transform, "", 0, -1)).Set("_pageType", pageType);
            // Only the close button is set on this panel's closer, unlike the settings panel,
            // which also sets a page type.
            panel.AddComponent<UpgradesPanel>().Set("_backButton", ButtonObj("MagicBuffCloseButton", panel.transform, "CLOSE", 0, -7));
            return panel;
        }
    }
}
