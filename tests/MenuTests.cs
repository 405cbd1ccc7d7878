/*
 * Covers the main menu's start-up, panel switching, rate and exit prompts, daily reward streak,
 * game services login, achievements, back key and privacy banner, each through the handler names
 * the scene binds. Each test begins from MenuTest's fresh scene. Start is called again with a
 * saved action when stored state must exist before the scene is built, and with a beforeFirstFrame
 * action when manager fields must be set after activation. Time.Advance moves the fake clock and
 * runs the frames, so delayed behaviour is checked on both sides of its moment. Time zone tests
 * change the process-wide zone and restore it afterwards.
 */
using System;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : MenuTest
{
	[Fact]
	public void MenuStartPlacesTheFirstCarAndShowsTheTaskButtonAfterFiveSeconds()
	{
		Assert.Same(menu, manager.guiMenuLogic);
		// A fresh start selects id 10, the Hatchback, and freezes its X and Z position while its
		// own camera stays off.
		Assert.Equal(10, SettingsManager.GetCurrentCarSelectedId());
		Assert.Equal("Hatchback(Clone)", menu.currentCar.name);
		Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, menu.currentCar.GetComponent<Rigidbody>().constraints);
		Assert.False(menu.currentCar.GetComponentInChildren<Camera>().gameObject.activeSelf);
		Assert.True(Shown(menu.btRemoveAds));

		// A completed task makes the task button appear somewhere between 7.5 and 8.5 seconds of
		// advanced time.
		manager.taskManager.tasks.Add(new Task { completed = true });
		Time.Advance(7.5f);
		Assert.False(Shown(menu.btTaskCompleteMenu));
		Time.Advance(1f);
		Assert.True(Shown(menu.btTaskCompleteMenu));
	}

	[Fact]
	public void MenuStartOpensTheGarageOnAnUnlockedCarAndHidesOwnedRemoveAds()
	{
		// The owned starter pack is set before the scene exists. The unlocked car id 12 is set
		// before the first frame, so start-up opens the garage on the Coupe, resets the id to -1,
		// skips the garage ad and hides the remove-ads button.
		Start(() => Unibiller.purchaseCounts["starter_pack_offer"] = 1, () => manager.carUnlockedId = 12);
		Assert.Equal("Coupe", CurrentCar.idName);
		Assert.True(Shown(menu.pnSelectCar));
		Assert.Equal(-1, manager.carUnlockedId);
		Assert.False(Logged("Ads.ShowAdmobOrHeyzap"));
		Assert.False(Shown(menu.btRemoveAds));
	}

	[Fact]
	public void StarterPackStartingCloseesTheDoorInsteadOfLoggingIn()
	{
		// With COPPA already shown and an offer count of 1, the open door closes within 3.5 s, the
		// count drops to 0, the back key is disabled and no sign-in happens.
		Start(() => { ObscuredPrefs.SetBool(Manager.COPPA_ALREADY_SHOWED, true); SettingsManager.SetStarterPackCount(1); });
		NGUITools.SetActive(menu.StarterPackDoor.gameObject, true);
		Time.Advance(3.5f);
		Assert.False(Shown(menu.StarterPackDoor));
		Assert.Equal(0, SettingsManager.GetStarterPackCount());
		Assert.Equal(GUIMenuButton.MenuButtonFunction.None, menu.backButton.function);
		Assert.False(Logged("GameServices: signed in"));
	}

	[Fact]
	public void ReactivationRefreshesTheScreenKeepsTheCameraAndSubscribesOnce()
	{
		Time.Advance(1.1f);
		Click("ShowSelectCar", "true");
		int garage = Animator.StringToHash("ToGarage");
		// Everything changed while the menu is inactive must be picked up on reactivation.
		// Activating twice checks that the handlers are added only once, since the purchase is
		// logged once further down.
		menu.gameObject.SetActive(false);
		menu.mainCamera.GetComponent<Animator>().CrossFade(Animator.StringToHash("Other"), 0);
		// A negative debit adds 700 credits.
		Unibiller.DebitBalance("credits", -700);
		manager.stats.metersDrove = 5000;
		UISprite thumbnail = menu.CarsGrid.transform.GetChild(1).GetComponent<UISprite>();
		thumbnail.spriteName = "";
		NGUITools.SetActive(menu.spNewCarUnlocked.gameObject, false);
		menu.gameObject.SetActive(true);
		menu.gameObject.SetActive(false);
		menu.gameObject.SetActive(true);
		// The camera animator goes back to the garage state it was in before deactivation.
		Assert.Equal(garage, menu.mainCamera.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash);
		Assert.Equal("700", menu.lbCreditsMenu.text);
		Assert.Equal("5000 m", menu.lbTotalDistanceMenu.text);
		Assert.True(Shown(menu.spNewCarUnlocked));
		// The cleared thumbnail is filled again with Pickup's icon because 5000 m unlocks it.
		Assert.Equal("icon_Pickup", thumbnail.spriteName);
		NGUITools.SetActive(menu.WgStarterPackButtons.gameObject, false);
		Time.Advance(1.1f);
		Assert.True(Shown(menu.WgStarterPackButtons));

		manager.unibill.answer = PurchaseResult.Completed;
		Click("BuyStarterPack");
		Assert.Equal(1, Count("- StarterPackWasBought"));
		Assert.True(manager.starterPackBought);
		Assert.False(Shown(menu.WgStarterPackButtons));
		// A newly built menu hides the starter pack buttons once the pack is bought.
		menu = Scenes.BuildMenu();
		Time.Advance(1.1f);
		Assert.False(Shown(menu.WgStarterPackButtons));
	}

	[Theory]
	[InlineData("GoToGame", Manager.GameMode.Free)]
	[InlineData("GoToCheckpointGame", Manager.GameMode.Checkpoint)]
	[InlineData("GoToTrafficGame", Manager.GameMode.Traffic)]
	public void PlayLoadsTheGameSceneInItsMode(string button, Manager.GameMode mode)
	{
		Click(button);
		Assert.Equal(mode, manager.gameMode);
		Assert.True(Logged("Analytics StartGame Hatchback " + mode));
		Assert.True(Logged("Ads.CheckForTimeInterstitial"));
		// The loading root appears at once, and the game level loads and the menu object goes away
		// only after the next frame.
		Assert.NotNull(GameObject.Find("UIRootLoading(Clone)"));
		Time.Advance(0);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(manager.gameLogic);
		Assert.Null(GameObject.Find(GUIMenuLogic.GAME_OBJECT_NAME));
	}

	[Fact]
	public void GameModePanelOpensAndGoesBackToTheMenu()
	{
		Click("ShowGameMode");
		Assert.True(Shown(menu.gameModePanel));
		Assert.False(Shown(menu.menuPanel));
		Assert.Equal(GUIMenuButton.MenuButtonFunction.ShowMenuPanel, menu.backButton.function);
		Click("HideGameMode");
		Assert.False(Shown(menu.gameModePanel));
		Click("GoMenuFromGameMode");
		Assert.True(Shown(menu.menuPanel));
		Assert.Equal(GUIMenuButton.MenuButtonFunction.ShowExit, menu.backButton.function);
	}

	[Fact]
	public void RatePromptComesOnTheThirdMenuVisitAndRateYesEndsIt()
	{
		// The rate panel opens on the third ShowMenu and leaves the stored rate value at 1.
		// RateYes stores -1, which hides the rate button, opens the store link and returns to the
		// menu.
		Click("ShowMenu");
		Click("ShowMenu");
		Assert.False(Shown(menu.ratePanel));
		Click("ShowMenu");
		Assert.True(Shown(menu.ratePanel));
		Assert.Equal(1, SettingsManager.GetRate());
		Click("HideRateMe");
		Assert.False(Shown(menu.ratePanel));

		Click("ShowExit");
		Click("RateYes");
		Assert.Equal(-1, SettingsManager.GetRate());
		Assert.False(Shown(menu.rateButton));
		Assert.True(Logged("OpenURL https://store.example/rate"));
		Assert.True(Shown(menu.menuPanel));
	}

	[Fact]
	public void RateCounterStaysPutWhileTheOfferStartsAndAfterRating()
	{
		// While the offer count is 1 the rate value stays at 1, and once it is -1 a menu visit
		// keeps it there with the rate button hidden.
		SettingsManager.SetStarterPackCount(1);
		Click("ShowMenu");
		Assert.Equal(1, SettingsManager.GetRate());
		SettingsManager.SetStarterPackCount(0);
		SettingsManager.SetRate(-1);
		Click("ShowMenu");
		Assert.Equal(-1, SettingsManager.GetRate());
		Assert.False(Shown(menu.rateButton));
		Click("ShowExit");
		Click("RateNo");
		Assert.True(Shown(menu.menuPanel));
	}

	[Fact]
	public void ExitPanelAndQuit()
	{
		Click("ShowExit");
		Assert.True(Shown(menu.exitPanel));
		Assert.False(Shown(menu.menuPanel));
		Click("HideExit");
		Assert.False(Shown(menu.exitPanel));
		Click("ExitYes");
		Assert.True(Logged("Application.Quit"));
	}

	[Fact]
	public void MoreGamesOpensTheLinkAndHides()
	{
		Click("ShowMoreGames");
		Assert.True(Logged("OpenURL https://store.example/more-games"));
		NGUITools.SetActive(menu.moreGamesPanel.gameObject, true);
		Click("HideMoreGames");
		Assert.False(Shown(menu.moreGamesPanel));
		Assert.Equal(GUIMenuButton.MenuButtonFunction.ShowExit, menu.backButton.function);
	}

	[Fact]
	public void TasksDriveTheTaskButtonAndDailyRewardCountsDaysInARow()
	{
		// Today as a whole number of days since the DateTime epoch, the same scale as the stored
		// last day.
		int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
		// A last day three days back restarts the streak at 1. A last day of yesterday extends a
		// streak of 2 to 3.
		Start(() => { ObscuredPrefs.SetInt("keyDailyRewardLastDay", today - 3); ObscuredPrefs.SetInt("keyDailyRewardDays", 2); });
		Assert.Equal(1, ObscuredPrefs.GetInt("keyDailyRewardDays"));
		Start(() => { ObscuredPrefs.SetInt("keyDailyRewardLastDay", today - 1); ObscuredPrefs.SetInt("keyDailyRewardDays", 2); });
		Assert.Equal(3, ObscuredPrefs.GetInt("keyDailyRewardDays"));
		Task task = new Task { completed = true };
		manager.taskManager.tasks.Add(task);
		// The task button follows the task's completed flag, and task events leave the daily
		// streak alone.
		menu.OnTaskFinished(task);
		Assert.True(Shown(menu.btTaskCompleteMenu));
		task.completed = false;
		menu.OnTaskFinished(task);
		Assert.False(Shown(menu.btTaskCompleteMenu));
		Assert.Equal(3, ObscuredPrefs.GetInt("keyDailyRewardDays"));
	}

	[Fact]
	public void GameServicesLoginReportsScoresOnAndroidOnly()
	{
		Start(() => ObscuredPrefs.SetBool(Manager.COPPA_ALREADY_SHOWED, true));
		// The sign-in runs between 2.5 and 3.5 s and reports a distance score of 0. On the Amazon
		// platform it never signs in.
		Time.Advance(2.5f);
		Assert.False(Logged("GameServices: signed in"));
		Time.Advance(1f);
		Assert.True(Logged("GameServices.ReportScore distance 0"));

		Start(() => ObscuredPrefs.SetBool(Manager.COPPA_ALREADY_SHOWED, true), () => manager.platform = Manager.Platform.Amazon);
		Time.Advance(3.5f);
		Assert.False(Logged("GameServices: signed in"));
	}

	[Fact]
	public void AchievementsShowOncePerCategoryAndNotWhenCompleted()
	{
		menu.ShowAchievementsPanel(AchievementManager.AchievementCategory.GENERAL);
		Assert.True(Shown(menu.pnAchievements));
		Assert.Equal(AchievementManager.AchievementCategory.GENERAL, menu.pnAchievements.GetComponent<AchievementsPanel>().category);
		// Closing the panel and asking again for the same category keeps it closed, and a
		// completed category is never shown. Reopening by hand shows the last category that was
		// requested.
		Click("ActiveAchievementPanel", "false");
		menu.ShowAchievementsPanel(AchievementManager.AchievementCategory.GENERAL);
		Assert.False(Shown(menu.pnAchievements));
		ObscuredPrefs.SetBool("keyAchievementsMULTIPLAYERCompleted", true);
		menu.ShowAchievementsPanel(AchievementManager.AchievementCategory.MULTIPLAYER);
		Assert.False(Shown(menu.pnAchievements));
		Click("ActiveAchievementPanel", "true");
		Assert.Equal(AchievementManager.AchievementCategory.MULTIPLAYER, menu.pnAchievements.GetComponent<AchievementsPanel>().category);
	}

	[Fact]
	public void ProgressPanelExistsOnceAndClosesWithTheBackKey()
	{
		Click("ActiveProgressPanel", "true");
		// A second activation does not create a second progress panel, and the back key destroys
		// the only one.
		Click("ActiveProgressPanel", "true");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<UIAchievementsBehaviour>());
		Assert.Same(menu.mainCamera.gameObject, menu.pnProgressPanelReference.GetComponentInChildren<UIAchievementsBehaviour>().uiCamera);
		PressBack();
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<UIAchievementsBehaviour>());
		Assert.Equal(GUIMenuButton.MenuButtonFunction.ShowMenuPanel, menu.backButton.function);
	}

	[Fact]
	public void BackKeyRunsTheFunctionEachScreenSet()
	{
		Click("ShowMenu");
		PressBack();
		Assert.True(Shown(menu.exitPanel));
		PressBack();
		Assert.True(Shown(menu.menuPanel));
		Assert.False(Shown(menu.exitPanel));
		Click("ShowSelectCar", "true");
		PressBack();
		Assert.True(Shown(menu.menuPanel));
		Assert.False(Shown(menu.pnSelectCar));
		// With the back function set to None, Escape does nothing.
		menu.backButton.function = GUIMenuButton.MenuButtonFunction.None;
		PressBack();
		Assert.False(Shown(menu.exitPanel));
	}

	[Fact]
	public void PolicyBannerShowsOnceInTheEuAndCloses()
	{
		InTimeZone("Europe/Lisbon", () =>
		{
			// Lisbon's zone counts as the EU, so the first start shows the banner and records
			// ShowedBanner = 1. A start with that flag already saved hides it.
			Start();
			Assert.True(Shown(menu.pnPolicy));
			Assert.Equal(1, PlayerPrefs.GetInt("ShowedBanner"));
			Click("OpenPolicy");
			Assert.False(Shown(menu.pnPolicy));
			Assert.True(Logged("OpenURL https://policy.example/privacy-policy"));
			Start(() => PlayerPrefs.SetInt("ShowedBanner", 1));
			Assert.False(Shown(menu.pnPolicy));
		});
	}

	[Theory]
	[InlineData("America/New_York", null, false)]
	[InlineData("America/New_York", "fr", true)]
	[InlineData("America/New_York", "us", false)]
	[InlineData("Europe/Moscow", null, false)]
	public void PolicyBannerFollowsNetworkCountryOrTimeZone(string zone, string country, bool shown)
	{
		InTimeZone(zone, () =>
		{
			// A network country reported by the Android answers takes priority over the zone: fr
			// shows the banner in New York and us does not. Moscow's zone does not show it.
			Start(() => { if(country != null) AndroidJavaObject.answers["getNetworkCountryIso"] = country; });
			Assert.Equal(shown, Shown(menu.pnPolicy));
		});
	}

	// Runs with the machine in the given zone, then puts the machine's zone back.
	static void InTimeZone(string zone, Action run)
	{
		// Null when TZ was unset, and setting null later removes the variable again.
		string before = Environment.GetEnvironmentVariable("TZ");
		try
		{
			UseTimeZone(zone);
			run();
		}
		finally
		{
			UseTimeZone(before);
		}
	}

	static void UseTimeZone(string zone)
	{
		Environment.SetEnvironmentVariable("TZ", zone);
		// Both the TimeZoneInfo cache and the private static cache of the older TimeZone class are
		// cleared, so the new TZ value is read on the next time zone query.
		TimeZoneInfo.ClearCachedData();
		typeof(TimeZone).GetField("currentTimeZone", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void LoadFirstTimeStoresTheCarsDefaultColour()
	{
		Click("ShowCar", "2");
		Click("LoadFirstTime");
		// The car at index 2 has id 12, and its default colour 2 is stored under that id's key.
		Assert.Equal(2, PlayerPrefs.GetInt("12keyCarColor", -1));
	}

	[Fact]
	public void LastEnabledScreenIsCurrentAndCupTweenIsDelayed()
	{
		GUIStoreLogic store = manager.guiStoreLogic;
		store.gameObject.SetActive(false);
		store.gameObject.SetActive(true);
		// Re-enabling a screen makes it the current logic and its root the current UI root.
		Assert.Same(store, manager.guiCurrentLogic);
		Assert.Same(store.transform.root.gameObject, manager.currentUIRoot);

		GameObject bare = new GameObject("NoRoot");
		// A screen with no UI Root parent logs an error and leaves the current root unchanged.
		bare.AddComponent<GUIStoreLogic>();
		Assert.Same(store.transform.root.gameObject, manager.currentUIRoot);
		Assert.True(Logged("ERROR NoRoot no tiene como padre raiz un componente UI Root"));

		menu.cupButtonTweenScale.enabled = false;
		menu.DelayReverseAnimation();
		Assert.True(menu.cupButtonTweenScale.enabled);
		// Delaying the cup's reverse animation enables its scale tween with a 2 s delay.
		Assert.Equal(2, menu.cupButtonTweenScale.delay);
	}
}
