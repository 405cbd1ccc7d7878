/*
 * Runs the main menu scene. It spawns the selected car on a turntable, switches between the menu,
 * garage, rate, exit, game mode, starter pack and multiplayer panels, and passes purchases to the
 * billing layer. Awake registers this object on the Manager singleton and resolves the car index.
 * The Start coroutine then shows the privacy banner once, places a car, and after three seconds
 * starts the starter pack and game services step. Most navigation methods call HideAll, turn one
 * panel on and set backButton.function so the back key matches the screen. Car browsing goes
 * through indexCurrentCarArrayPos, which PutCar clamps and turns into a new prefab instance;
 * UpdateCar and UpdateUnlocksGUI then refresh the garage widgets from its InfoCar.
 */
using UnityEngine;
using GaldaRa.SocialPlugin;
using System.Collections;
using System.Collections.Generic;
using GaldaRa.Network;
using GaldaRa.Network.Minigames;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

/*
	Logica de manejo de menu, carga y guardado de coches, navegacion, etc
*/
public class GUIMenuLogic : GUILogic 
{
	/// <summary>
	/// Localization keys; this one, CREDITS_LABEL and COLECCIONABLES_RESTANTES_DESBLOQUEO are each
	/// used with string.Format and a single argument.
	/// </summary>
	public const string DISTANCIA_RESTANTE_DESBLOQUEO = "distanceLeft";
	public const string CREDITS_LABEL = "car_credits";
	public const string COLECCIONABLES_RESTANTES_DESBLOQUEO = "collectablesLeft";
	public const string DISTANCIA_Y_COLECCIONABLES_RESTANTES = "distanceAndCollectablesLeft";

	public const string PROMO_1_ANDROID_ID = "com.aim.airplanefight";
	public const string RACING_IOS_ID = "TODO";
	public const string GAME_OBJECT_NAME = "GUIMenuLogic";

	// Conection status
	public GameObject pnInfoReward;
	public UILabel lbAmountReward;

	/// <summary>
	/// HideAll never touches the connection, update and multiplayer panels, so each Show method
	/// here turns its own panel on after hiding the menu panels.
	/// </summary>
	public GameObject pnConnecting;
	public GameObject pnConnectionLost;
	public GameObject pnUpdateAvailable;
	public GameObject pnConnectingToMultiplayerMode;

	public MultiplayerPanel pnMultiplayer;
	public MultiplayerNotificationPanel pnMultiplayerNotification;

	/// <summary>
	/// Set true by ShowUpdateAvailablePanel when the update panel is shown.
	/// </summary>
	public bool updateShowed;

	public UIPanel pnPolicy;

	/// <summary>
	/// RATE_AMAZON_ID and RATE_GOOGLE_PLAY_ID are appended to the store URL schemes in UpdateGame.
	/// </summary>
	[HideInInspector]
	public string RATE_IOS_ID;
	[HideInInspector]
	public string RATE_GOOGLE_PLAY_ID;
	[HideInInspector]
	public string RATE_AMAZON_ID;
	[HideInInspector]
	public string RATE_WINDOWS_PHONE_ID;

	/// <summary>
	/// Starter pack offer widgets; EnableOrDisableStarterPackElements shows WgStarterPackButtons in
	/// place of btStore while the offer runs, and HideStarterPack swaps them back.
	/// </summary>
	public UIWidget WgStarterPackButtons;
	public UIPanel pnStarterPack;
	public UIPanel pnPopup;
	public UIRoot StarterPackDoor;
	public UIPanel pnDoor;
	public UISprite spTitleFade;
	public UISprite spTitle;
	public UILabel lbGaraje;

	public UIButton btDrive;
	public UIButton btGaraje;
	public UIButton btStore;
	public UIButton btMultiplayer;
	/// <summary>
	/// Shown only while the task manager reports completed tasks; see UpdateTaskSprite.
	/// </summary>
	public UIWidget btTaskCompleteMenu;
	/// <summary>
	/// Visible when LookForNewUnlockedCar finds an owned car that has no per-car distance entry
	/// yet.
	/// </summary>
	public UISprite spNewCarUnlocked;

	/// <summary>
	/// Parent of the unlock requirement rows; UpdateTaskBg hides every child, turns back on only
	/// the rows that apply to the car, then lays the grid out again.
	/// </summary>
	public UIGrid UnlocksGrid;

	/// <summary>
	/// With the old GUI the tick sprite name changes; with Manager.isNewGUI the Ok and No objects
	/// are toggled instead. The collectables widgets below follow the same split.
	/// </summary>
	public GameObject spDistance;
	public UISprite spDistanceTick;
	public GameObject spDistanceOk;
	public GameObject spDistanceNo;
	public UILabel lbDistance;

	public GameObject spCollectables;
	public UISprite spCollectablesTick;
	public GameObject spCollectablesOk;
	public GameObject spCollectablesNo;
	public UISprite spMiniCar;
	public UILabel lbCollectables;

	public GameObject spFacebook;
	public UISprite spFacebookTick;
	public GameObject spFacebookOk;
	public GameObject spFacebookNo;

	public UISprite btPackAndChecks;

	public UIWidget pnDailyRewards;
	public UISprite spHidenCar;

	public UIWidget pnPurchase;
	public UILabel lbPurchase;
	public UIPanel pnPurchaseInfo;
	public UILabel lbPurchaseInfo;
	public UISprite spTaskBg;

	public UILabel lbCreditsValue;
	public UIWidget btPackage;

	/// <summary>
	/// Child i of CarsGrid is the thumbnail for carsInfoPrefabs[i]; RefreshCarsButtons and
	/// CenterScrollOnSelectedCar both depend on that order.
	/// </summary>
	public GameObject CarsGrid;
	public GameObject CarThumbnail;

	// Panels
	public UIPanel menuPanel;
	public UIPanel moreGamesPanel;
	public UIPanel ratePanel;
	public UIPanel exitPanel;
	public UIPanel gameModePanel;
	public UIPanel pnSelectCar;
	public GameObject pnScreenTouch;

	// Buttons and icons
	public UIWidget restorePurchases;
	public UIWidget moreGames;
	public GameObject rateButton;
	public UISprite btPreviousCar;
	public UISprite btNextCar;
	public UISprite btDriveIt;
	public GameObject lockedParent;
	public UISprite btFacebookLogin;
	public UISprite btFacebookInvite;
	public UILabel LbFacebookLoginLockContainer;
	public UISprite btFacebookLoginLock;
	public UISprite spFacebookLoginLockTick;
	public UISprite spCollectablesLeft;
	public GameObject newCarUnlocked;

	// UI stuffs
	public Transform spawnMenu;
	public UILabel lbTotalDistanceMenu;
	public UILabel lbCreditsMenu;

	/// <summary>
	/// Instance spawned by PutCar, destroyed and replaced on each PutCar call; many methods read
	/// its InfoCar, so PutCar must have run before them.
	/// </summary>
	public GameObject currentCar;		
	/// <summary>
	/// Array position in Manager.Instance.carsInfoPrefabs, not the car id; PutCar resets it to 0
	/// when it is out of range.
	/// </summary>
	int indexCurrentCarArrayPos; // Current selected car index


	/// <summary>
	/// Taken from mainCamera in Awake; receives the ToGarage and ToShowroom triggers.
	/// </summary>
	Animator camAnimator;
	public Animator lightAnimator;
	public Camera mainCamera;		// Needed to deactivate the camera that is a children of the currentCar
	AudioListener audioListener;	// The audio listener of the car instantiated
	private int rateStatus;			// 1 - rate already, -1 - user clicked NO partner. , n - reviews

	int updateRequestStatus;

	public BackButtonMenu backButton;
	/// <summary>
	/// Raised at the start of PutCar and lowered at its end; ShowCar returns early and the Start
	/// coroutine waits while it is set.
	/// </summary>
	private bool putCarBusy;
	private InfoCar infoCar;

	/// <summary>
	/// Parameter hashes for the two triggers shared by the camera and light animators, computed
	/// once per instance.
	/// </summary>
	private int toGarage 		= Animator.StringToHash("ToGarage");
	private int toShowroom 		= Animator.StringToHash("ToShowroom");
	/// <summary>
	/// Played at this object's position by PurchaseCar once the credit check passes.
	/// </summary>
	public AudioClip carPurchasedSound;

	public UIWidget coChallangeChk;
	
	/// <summary>
	/// Camera animator state saved in OnDisable and replayed in OnEnable, so the camera resumes its
	/// garage or showroom pose when the menu returns.
	/// </summary>
	AnimatorStateInfo currentStateCam;

	/// <summary>
	/// Upper-case country codes filled by loadUECountries and matched against the upper-cased
	/// network country.
	/// </summary>
	private List<string> EUcountries = new List<string>();
	public GameObject btRemoveAds;

    public LocalizedPriceForElement lbPrice; // Used to update prices on the PNStore
    public bool openingPackStoreFromGaraje;

	/// <summary>
	/// Seconds left on the starter pack offer, refreshed each loop by RefreshCrono and read by
	/// UpdateColorSprite.
	/// </summary>
	private float starterPackTime;
	private float savedStarterPackTime;
	public UILabel lbCounteroffer;
	public UILabel lbCounterofferPopup;
	public UISprite spColorStarterPack;

    /// <summary>
    /// When false, the next ShowMenu skips the rate counter and sets this back to true.
    /// </summary>
    private bool showMenuSetMenuView = true;

    /// <summary>
    /// Registers this instance on Manager and caches the camera animator. The index found from
    /// Manager.indexCurrentCar is overwritten further down with 0, and the first prefab's id is
    /// stored as the selected car, so the menu opens on the first car.
    /// </summary>
    void Awake(){
    	Debug.LogError("GUIMenuLogic - Awake - ");
		Manager.Instance.guiMenuLogic = this;
		camAnimator = mainCamera.GetComponent<Animator>();
		indexCurrentCarArrayPos = Manager.Instance.GetIndexArrayPosFromId(Manager.Instance.indexCurrentCar);

		// On Windows Phone 8 the rate and more games buttons are hidden, and rateStatus is set to
		// -1, the value ShowRate treats as already rated.
		if(Application.platform == RuntimePlatform.WP8Player) {
			NGUITools.SetActive(rateButton.gameObject, false);
			rateStatus = -1;

			if(Application.platform == RuntimePlatform.WP8Player) {
				NGUITools.SetActive(moreGames.gameObject, false);
			}
		}
		// Checkpoint progress starts at 0 for the next game loaded from the menu.
		Manager.Instance.currentCheckPoint = 0;
	
		// Hidden when Manager reports multiplayer unavailable; the null check lets scenes without
		// this button skip the step.
		if(btMultiplayer && !Manager.Instance.isMultiplayerAvailable) {
			NGUITools.SetActive(btMultiplayer.gameObject, false);
		}
		
		indexCurrentCarArrayPos = 0;
		SettingsManager.SetCurrentCarSelectedId(Manager.Instance.carsInfoPrefabs[0].id);
		// Calls a Java-side method by name through AMenu.
		AMenu.mInstance.callVoidJavaMethod("handleDropOrder");
    }
	
	/// <summary>
	/// Handler for billingManager.StarterPackBoughtEvent, which is subscribed in OnEnable and
	/// removed in OnDisable; it hides the offer and records the purchase on Manager.
	/// </summary>
	public void StarterPackWasBought()
	{
		Debug.LogError("GUIMenuLogic - StarterPackWasBought - ");
		HideStarterPack();
		Manager.Instance.starterPackBought = true;
	}
    // Hide Starter Pack windows
	public void HideStarterPack()
	{
		// Also brings back btStore, which EnableOrDisableStarterPackElements hides while the offer
		// runs, and clears both Manager flags for the offer panel and its door.
		Debug.LogError("GUIMenuLogic - HideStarterPack - ");
		NGUITools.SetActive(WgStarterPackButtons.gameObject, false);
		NGUITools.SetActive(pnStarterPack.gameObject, false);
		NGUITools.SetActive(StarterPackDoor.gameObject, false);
		NGUITools.SetActive(btStore.gameObject, true);
		Manager.Instance.starterPackPanelIsActive = false;
		Manager.Instance.starterPackDoorActive = false;
	}

	/// <summary>
	/// Runs once after Awake: resets the time scale, shows the privacy banner if needed, and places
	/// either the selected car or a newly unlocked one. It then waits three seconds before the
	/// starter pack and login step, and schedules a task sprite refresh five seconds after that.
	/// </summary>
	IEnumerator Start() 
	{

		Debug.LogError("GUIMenuLogic - Start - ");
		// fix time scale when returning from a game scene
		Time.timeScale = 1f;

		// Privacy banner, once, for players in the EU by network country or by time zone; both
		// checks run, as the banner records both values.
		string country;
		int timeZone;
		loadUECountries();
		// The ShowedBanner PlayerPrefs key, written by ApplyBannerChanges, limits the banner to
		// the first launch that passes either check.
		if(!PlayerPrefs.HasKey("ShowedBanner") && (IsEUByNetworkCountryIso(out country) | IsEuByTimeZone(out timeZone))) {
			NGUITools.SetActive(pnPolicy.gameObject, true);
			ApplyBannerChanges(country, timeZone);
		}

		// A BackButtonMenu is added at runtime when none is assigned, because nearly every panel
		// method writes backButton.function.
		if(backButton == null) {
			backButton = gameObject.AddComponent<BackButtonMenu>();
		}
		
		// A carUnlockedId below 0 means no car unlock is pending. Otherwise LoadUnlockedCar opens
		// the garage on that car and resets the id to -1.
		if(Manager.Instance.carUnlockedId < 0) {
			PutCar();
			// PutCar clears putCarBusy before it returns, so this loop normally exits at once; it
			// only polls, every 0.8 seconds, while another PutCar is still marked busy.
			while(this.putCarBusy) {
				yield return new WaitForSeconds(0.8f); // wait a comma eight seconds

			}
		}
		else {
			LoadUnlockedCar();

		}
		HideRemoveAdsButtonIfBought();
		// Gives the car three seconds in place before the starter pack and login step runs.
		yield return new WaitForSeconds(3f);
		InitStarterPackAndServices();

		// Invoke by method name, so renaming UpdateTaskSprite silently stops this delayed refresh.
		Invoke("UpdateTaskSprite",5);

	}
	// Starts the starter pack and services
	public void InitStarterPackAndServices()
	{
		// Acts only after the COPPA notice flag is stored. While the offer is open and the stored
		// count is 1, the pack panel and door are closed and the back button is cleared; otherwise
		// game services login starts. Both branches reset the count to 0, so the first branch
		// cannot repeat until the count is set to 1 again.
		Debug.LogError("GUIMenuLogic - InitStarterPackAndServices - ");
		// Starter Pack
			if (ObscuredPrefs.GetBool(Manager.COPPA_ALREADY_SHOWED))
			{

				if (!SettingsManager.GetStarterPackBoughtOrEnded() && SettingsManager.GetStarterPackCount() == 1) // if the counter offer is starting
				{
				NGUITools.SetActive(pnStarterPack.gameObject, false);
				Manager.Instance.starterPackDoorActive = false;
				NGUITools.SetActive(StarterPackDoor.gameObject, false);
				SettingsManager.SetStarterPackCount(0);
				backButton.function = GUIMenuButton.MenuButtonFunction.None;

				}

				else
				{
				GameServicesLogin();
				SettingsManager.SetStarterPackCount(0);
				}
			}
	}

	// Called when guiMenu is activated
	protected override void OnEnable()
	{
		// Runs each time the menu object is activated, so it refreshes the credits, the task and
		// new-car markers, the thumbnails and the remove-ads button on every return to the menu.
		Debug.LogError("GUIMenuLogic - OnEnable - ");
		base.OnEnable();

		UpdateCreditsLabels();
		UpdateTaskSprite();
		UpdateNewCarSprite();

		RefreshCarsButtons();
		UnhoverButtons();
		HideRemoveAdsButtonIfBought();

		// Replays the camera state saved by OnDisable with zero fade time, so the camera jumps
		// straight to that state.
		if(camAnimator != null) {
			camAnimator.CrossFade(currentStateCam.nameHash, 0);
		}
		
		if(currentCar) {
			UpdateUnlocksGUI(currentCar.GetComponent<InfoCar>());
		}
		
		// Subscribing here and removing the handler in OnDisable keeps it attached only while the
		// menu is active, and only once per enable.
		Manager.Instance.billingManager.StarterPackBoughtEvent += StarterPackWasBought;

		// The countdown starts only while the offer is neither bought nor ended.
		if(!SettingsManager.GetStarterPackBoughtOrEnded())
			StartCoroutine(RefreshCrono());
		else
			StopCoroutine(RefreshCrono());
		
		// The starter pack buttons and the store button swap one second after the menu is enabled.
		Invoke("EnableOrDisableStarterPackElements",1);

		lbTotalDistanceMenu.text = Converter.MetersToCurrentUnits(Manager.Instance.stats.metersDrove, true, true);
	}

	/// <summary>
	/// Shows either the starter pack buttons or the store button, never both, depending on the
	/// stored bought-or-ended flag.
	/// </summary>
	void EnableOrDisableStarterPackElements()
	{
		Debug.LogError("GUIMenuLogic - EnableOrDisableStarterPackElements - ");
		if(!SettingsManager.GetStarterPackBoughtOrEnded())
		{
			NGUITools.SetActive(WgStarterPackButtons.gameObject, true);
			NGUITools.SetActive(btStore.gameObject, false);
		
		}
		else
		{
			NGUITools.SetActive(WgStarterPackButtons.gameObject, false);
			NGUITools.SetActive(btStore.gameObject, true);
		}
	}
	// Called when guiMenu is deactivated
	protected void OnDisable()
	{
		// Mirrors OnEnable: it removes the purchase handler, stores the camera animator state for
		// the next OnEnable and stops the countdown.
		Debug.LogError("GUIMenuLogic - OnDisable - ");
		Manager.Instance.billingManager.StarterPackBoughtEvent -= StarterPackWasBought;
		
		if(camAnimator) {
			currentStateCam = camAnimator.GetCurrentAnimatorStateInfo(0);
		}

		StopCoroutine(RefreshCrono());
	}

	public override void UpdateLocalizeLabels()
	{
		// Overrides the base localisation refresh to update in-app prices; BillerInitialized calls
		// it once billing is ready.
		Debug.LogError("GUIMenuLogic - UpdateLocalizeLabels - ");
		UpdatePriceForInApps();
	}
	// Called when menu is going to be show. RateMe panel is activated when players have done 3 rounds.
	private void ShowRate()
	{
		// The stored value counts menu visits from 1 to 3, and -1 means rated. Example: a stored 1
		// becomes 2, 2 becomes 3, and at 3 the panel shows and the count restarts at 1, so the
		// panel appears every third visit. A stored 0 also passes the modulo test and shows the
		// panel.
		Debug.LogError("GUIMenuLogic - ShowRate - ");
		rateStatus  = SettingsManager.GetRate();
		
		if(rateStatus != -1) {
			if(rateStatus % 3 == 0) {
				ShowRateMe();
				SettingsManager.SetRate(1);
			}
			else {
				SettingsManager.SetRate(rateStatus + 1);
			}
		}
		else {
			NGUITools.SetActive(rateButton, false);
		}
	}

	public void LoadUnlockedCar() 
	{
		// Finds the array position whose id matches Manager.carUnlockedId; if none matches, the
		// index keeps its current value. It then spawns that car and opens the garage with only
		// its panel shown. The id is cleared to -1 only after ShowSelectCar, so that method skips
		// its ad for this unlock.
		Debug.LogError("GUIMenuLogic - LoadUnlockedCar - ");
		foreach(InfoCar info in Manager.Instance.carsInfoPrefabs) {
			if(info.id == Manager.Instance.carUnlockedId) {
				indexCurrentCarArrayPos = Array.IndexOf(Manager.Instance.carsInfoPrefabs, info);
				break;
			}
		}
		PutCar();
		this.UpdateUnlocksGUI(currentCar.GetComponent<InfoCar>());
		this.ShowSelectCar(true, true);
		Manager.Instance.carUnlockedId = -1;
	}

	public void GoToGame()
	{
		// Free mode also sets needMoveToSpawnCarPosition; the checkpoint and traffic entries leave
		// that flag as it is.
		Debug.LogError("GUIMenuLogic - GoToGame - ");
		Manager.Instance.gameMode = Manager.GameMode.Free;
		Manager.Instance.needMoveToSpawnCarPosition = true;
		LoadSceneGame();
	}

	// Prepare to load the game on mode Checkpoint
	public void GoToCheckpointGame()
	{
		Debug.LogError("GUIMenuLogic - GoToCheckpointGame - ");
		Manager.Instance.gameMode = Manager.GameMode.Checkpoint;
		LoadSceneGame();
	}

	// Prepare to load the game on mode Traffic
	public void GoToTrafficGame()
	{
		Debug.LogError("GUIMenuLogic - GoToTrafficGame - ");
		Manager.Instance.gameMode = Manager.GameMode.Traffic;
		LoadSceneGame();
	}
	// Called from GoToGame, GoToCheckpointGame or GoToTrafficGame to load the game scene
	private void LoadSceneGame()
	{
		// Sends the start event with the current car and mode, spawns the loading overlay and lets
		// the ad layer check its interstitial interval. It then loads the next scene by build
		// index, so the game scene must come right after the menu in the build order.
		Debug.LogError("GUIMenuLogic - LoadSceneGame - ");
		ManagerAnalytics.instance.FireStartGame(currentCar.GetComponent<InfoCar>().idName, Manager.Instance.gameMode.ToString());
		
		ShowLoading();
		Manager.Instance.ads.CheckForTimeInterstitial();
		Application.LoadLevel(Application.loadedLevel+1);
	}

	// Called when menu game mode states
	public void ShowGameMode()
	{
		// Pressing back on the game mode panel returns to the menu panel.
		Debug.LogError("GUIMenuLogic - ShowGameMode - ");
		HideAll();
		backButton.function = GUIMenuButton.MenuButtonFunction.ShowMenuPanel;
		HideMenu();
		NGUITools.SetActive(gameModePanel.gameObject, true);
	}
		
	public void HideGameMode()
	{
		Debug.LogError("GUIMenuLogic - HideGameMode - ");
		NGUITools.SetActive(gameModePanel.gameObject, false);
	}

	public void ShowMenu()
	{
		// Rebuilds the menu view, then runs the rate counter unless the skip flag is set or the
		// starter pack count is 1. A lost connection is reported once: its flag is cleared before
		// the dialog is shown.
		Debug.LogError("GUIMenuLogic - ShowMenu - ");
		
		SetMenuView();
		if (this.showMenuSetMenuView)
		{
			// While the starter pack count is 1 the rate counter neither shows the panel nor
			// advances.
			if ((SettingsManager.GetStarterPackCount() != 1))
				ShowRate();
		}
		else
			this.showMenuSetMenuView = true;

		if(Manager.Instance.connection.connectionLost) {
			Manager.Instance.connection.connectionLost = false;
			ShowConnectionLost();
		}
	}

	// Show main menu
	private void SetMenuView()
	{
		// Resets the index to the stored selected car id; the spawned car is left as it is. It
		// hides every panel, refreshes the distance, credit and task displays, and points the back
		// button at the exit dialog.
		Debug.LogError("GUIMenuLogic - SetMenuView - ");
		indexCurrentCarArrayPos = Manager.Instance.GetIndexArrayPosFromId(SettingsManager.GetCurrentCarSelectedId());
		HideAll();

		// Updates stats, tasks, etc
		lbTotalDistanceMenu.text = Converter.MetersToCurrentUnits(Manager.Instance.stats.metersDrove, true, true);	

		if(lbCreditsMenu) {
			// Balance of the virtual currency with id credits, shown as a plain decimal string.
			lbCreditsMenu.text = Unibiller.GetCurrencyBalance("credits").ToString();
		}
		
		UpdateTaskSprite();
		NGUITools.SetActive(spTitleFade.gameObject, true);
		NGUITools.SetActive(menuPanel.gameObject, true);
		backButton.function = GUIMenuButton.MenuButtonFunction.ShowExit;
		UnhoverButtons();

	}
	
	public override void OnTaskFinished(Task finishedTask)
	{
		Debug.LogError("GUIMenuLogic - OnTaskFinished - ");
		UpdateTaskSprite();
	}

	/// <summary>
	/// Refreshes the task marker, then opens the store with no purchase, the same entry used by
	/// ShowPanelInfo, OpenPackStore and OpenDailyRewards.
	/// </summary>
	public void OpenCompleteTask()
	{    
		Debug.LogError("GUIMenuLogic - OpenCompleteTask - ");
		UpdateTaskSprite();
		OpenStore(null);
	}

	// Called back action from ShowGameMode
	public void GoMenuFromGameMode()
	{
		// Returns from the game mode panel without respawning the car or refreshing labels, unlike
		// GoMenuFromGarage.
		Debug.LogError("GUIMenuLogic - GoMenuFromGameMode - ");
		AMenu.mInstance.callVoidJavaMethod("postTriggerVivoBanner", true);
		
		
		HideAll();
		NGUITools.SetActive(menuPanel.gameObject, true);
		backButton.function = GUIMenuButton.MenuButtonFunction.ShowExit;
		UnhoverButtons();
	}

	// Called back action from ShowGarage
	public void GoMenuFromGarage()
	{

		// Leaving the garage respawns the stored selected car, so a car that was only browsed is
		// replaced before the showroom trigger plays. The labels and the task and new-car markers
		// are refreshed first.
		Debug.LogError("GUIMenuLogic - GoMenuFromGarage - ");
		AMenu.mInstance.callVoidJavaMethod("postTriggerVivoBanner", true);
		// Passes -1, where ShowSelectCar and ShowCar pass a car index.
		AMenu.mInstance.callVoidJavaMethod("postShowVehicleInfo", -1);

		lbTotalDistanceMenu.text = Converter.MetersToCurrentUnits(Manager.Instance.stats.metersDrove, true, true);

		if(lbCreditsMenu) {
			lbCreditsMenu.text = Unibiller.GetCurrencyBalance("credits").ToString();
		}

		UpdateTaskSprite();
		UpdateNewCarSprite();

		indexCurrentCarArrayPos = Manager.Instance.GetIndexArrayPosFromId(SettingsManager.GetCurrentCarSelectedId());
		PutCar();
		PlayShowroomAnim();

		HideAll();
		NGUITools.SetActive(menuPanel.gameObject, true);
		HideRemoveRateButtinIfRated();

		backButton.function = GUIMenuButton.MenuButtonFunction.ShowExit;
		UnhoverButtons();
		NGUITools.SetActive(spTitle.gameObject, true);

	}
	// Disable hover for main menu buttons
	public void UnhoverButtons()
	{
		// Forces the three main buttons back to the Normal colour state, so a button pressed
		// before a panel change is not still highlighted when the menu comes back.
		Debug.LogError("GUIMenuLogic - UnhoverButtons - ");
		btGaraje.state = UIButtonColor.State.Normal;
		btDrive.state = UIButtonColor.State.Normal;
		btStore.state = UIButtonColor.State.Normal;
	}
	// Hide panels from menu
	void HideMenu() 
	{
		Debug.LogError("GUIMenuLogic - HideMenu - ");
		NGUITools.SetActive(menuPanel.gameObject, false);
		NGUITools.SetActive(gameModePanel.gameObject, false);
	}
	// Shows pnLoading
	public void ShowLoading()
	{
		// Instantiates the loading overlay prefab held by Manager; LoadSceneGame calls this right
		// before it loads the game scene.
		Debug.LogError("GUIMenuLogic - ShowLoading - ");
		AMenu.mInstance.callVoidJavaMethod("postTriggerVivoBanner", false);
		GameObject.Instantiate(Manager.Instance.UIRootLoading);
	}

	// Opens the more games link
	public void ShowMoreGames()
	{
		Debug.LogError("GUIMenuLogic - ShowMoreGames - ");
		// The target link is read from Manager's remote configuration at click time.
		Application.OpenURL(Manager.Instance.remoteConfiguration.crosspromoMoreGameslink);
	}

	public void HideMoreGames()
	{
		Debug.LogError("GUIMenuLogic - HideMoreGames - ");
		backButton.function = GUIMenuButton.MenuButtonFunction.ShowExit;
		NGUITools.SetActive(moreGamesPanel.gameObject, false);
	}

	// Show rate panel
	public void ShowRateMe()
	{
		Debug.LogError("GUIMenuLogic - ShowRateMe - ");
		backButton.function = GUIMenuButton.MenuButtonFunction.ShowMenuPanel;
		NGUITools.SetActive(spTitleFade.gameObject, true);
		NGUITools.SetActive(ratePanel.gameObject, true);
	}

	public void HideRateMe()
	{
		Debug.LogError("GUIMenuLogic - HideRateMe - ");
		backButton.function = GUIMenuButton.MenuButtonFunction.ShowExit;
		NGUITools.SetActive(ratePanel.gameObject, false);
	}

	public void RateYes()
	{
		// Stores -1, the rated marker that stops ShowRate counting and hides the rate button. It
		// then opens the rate link from remote configuration and returns to the menu view.
		Debug.LogError("GUIMenuLogic - RateYes - ");
		SettingsManager.SetRate(-1);
		HideRemoveRateButtinIfRated();
		Application.OpenURL(Manager.Instance.remoteConfiguration.rateUsLink);
		NGUITools.SetActive(ratePanel.gameObject, false);
		SetMenuView();
	}

	public void RateNo()
	{
		// Only returns to the menu; the counter was already restarted at 1 when the panel
		// appeared, so the prompt comes back on the third menu visit after this.
		Debug.LogError("GUIMenuLogic - RateNo - ");
		SetMenuView();
	}

	public void ExitYes()
	{
		// Application.Quit has no effect inside the Unity editor.
		Application.Quit();
	}

	// Show exit panel
	public void ShowExit()
	{
		Debug.LogError("GUIMenuLogic - ShowExit - ");
		NGUITools.SetActive(spTitleFade.gameObject, false);
		NGUITools.SetActive(exitPanel.gameObject, true);
		HideMenu();
		backButton.function = GUIMenuButton.MenuButtonFunction.ShowMenuPanel;
	}

	public void HideExit()
	{
		Debug.LogError("GUIMenuLogic - HideExit - ");
		NGUITools.SetActive(exitPanel.gameObject, false);
		backButton.function = GUIMenuButton.MenuButtonFunction.ShowExit;
	}
	
	// Update credits showed on main menu and garage
	private void UpdateCreditsLabels()
	{
		Debug.LogError("GUIMenuLogic - UpdateCreditsLabels - ");
		if(lbCreditsMenu) {
			lbCreditsMenu.text = Unibiller.GetCurrencyBalance("credits").ToString();
		}	
	}

	// Updte tasks sprite
	private void UpdateTaskSprite()
	{
		// Lets Manager update the daily reward before reading completed tasks; the button is
		// toggled only when its reference is assigned.
		Debug.LogError("GUIMenuLogic - UpdateTaskSprite - ");
		Manager.Instance.UpdateDailyReward();
		
		// Activate task complete button
		bool hasCompletedTasks = Manager.Instance.taskManager.HasCompletedTasks();
		
		if(btTaskCompleteMenu) {
			NGUITools.SetActive(btTaskCompleteMenu.gameObject, hasCompletedTasks);
			
		}
		else Debug.LogError("btTaskCompleteMenu NULL");

	}

	private void UpdateNewCarSprite()
	{
		// LookForNewUnlockedCar can mark cars as bought while it searches, so this refresh can
		// also unlock cars.
		Debug.LogError("GUIMenuLogic - UpdateNewCarSprite - ");
		NGUITools.SetActive(spNewCarUnlocked.gameObject, LookForNewUnlockedCar());
	}

	public void RemoveAds()
	{
		// Logs the click, keeps a loading overlay on Manager and starts the store purchase. The
		// button is also checked in PurchaseCompleted and PurchasesRestored, which react to the
		// store's result.
		Debug.LogError("GUIMenuLogic - RemoveAds - ");

		ManagerAnalytics.instance.FireIAPClicked("remove_ads", "main_menu");
		
		Manager.Instance.currentLoadingPurchasePanel = GameObject.Instantiate(Manager.Instance.pnLoadingPurchase) as GameObject;
		PurchasableItem item = Unibiller.GetPurchasableItemById(Manager.Instance.billingManager.removeAdsPurchaseId);
		
		Manager.Instance.unibill.InitiatePurchase(item);
		
		HideRemoveAdsButtonIfBought();
	}

	public void BuyStarterPack()
	{
		// Closes the offer panel and door before starting the purchase; the button swap is left to
		// StarterPackWasBought, which runs on the billing event.
		Debug.LogError("GUIMenuLogic - BuyStarterPack - ");
		NGUITools.SetActive(pnStarterPack.gameObject,false);
		NGUITools.SetActive(StarterPackDoor.gameObject,false);
		Manager.Instance.starterPackDoorActive = false;

		PurchasableItem item = Unibiller.GetPurchasableItemById(Manager.Instance.billingManager.starterPackOfferId);
		Manager.Instance.unibill.InitiatePurchase(item);
		Manager.Instance.starterPackPanelIsActive = false;
	}

	public void CloseStarterPack()
	{
		// Does nothing while pnDoor is active, so the offer cannot be dismissed at that stage.
		Debug.LogError("GUIMenuLogic - CloseStarterPack - ");
		if(!pnDoor.active)
		{
			Manager.Instance.starterPackDoorActive = false;
			NGUITools.SetActive(pnStarterPack.gameObject, false);
			NGUITools.SetActive(StarterPackDoor.gameObject, false);
			backButton.function = GUIMenuButton.MenuButtonFunction.ShowExit;
			Manager.Instance.starterPackPanelIsActive = false;
		}

	}

	// Garage methods

	// Toggles the panels showing the selected car
	public void ShowSelectCar(bool state, bool showOnly = false)
	{
		// Opens the garage on the current index: it refreshes the thumbnails, scrolls to the car,
		// plays the garage trigger and sets pnSelectCar to state. Every other panel is hidden
		// first only when state and showOnly are both true. An ad request follows only when no car
		// unlock is pending, after the time and the menu origin of the ad are recorded.
		Debug.LogError("GUIMenuLogic - ShowSelectCar - " + indexCurrentCarArrayPos);
		AMenu.mInstance.callVoidJavaMethod ("postShowVehicleInfo", indexCurrentCarArrayPos);
		AMenu.mInstance.showRateCenter(5);

		RefreshCarsButtons();
		CenterScrollOnSelectedCar();
		Manager.Instance.stats.RefreshChallengesCompleted();

		NGUITools.SetActive(newCarUnlocked, false);
		
		if(state && showOnly) {
			HideAll();
		}
		
		PlayGarageAnim();
		backButton.function = GUIMenuButton.MenuButtonFunction.GoToMenuFromGarage;
		
		NGUITools.SetActiveSelf(pnSelectCar.gameObject, state);
		NGUITools.SetActive(spTitle.gameObject, false);
		
		UpdateCar();
		UpdateUnlocksGUI(currentCar.GetComponent<InfoCar>());
			
		if (Manager.Instance.carUnlockedId < 0 )
		{
			Manager.Instance.ads.timeFromLastPlay = Time.realtimeSinceStartup;
			
			Manager.Instance.admobFromMenu	= true;
			Manager.Instance.adsFromPause	= false;
			
			Manager.Instance.ads.ShowAdmobOrHeyzap(false,Manager.Instance.remoteConfiguration.admobAdplacementGarage,Manager.Instance.remoteConfiguration.globalAdplacementGarage);
		}
		
	}
	
	// Update car images of the slides on the garage
	public void RefreshCarsButtons() 
	{
		// Walks the thumbnails and the prefab data side by side by position, giving each thumbnail
		// its index, icon and tint; unowned daily reward cars are tinted black. The grid must not
		// hold more children than carsInfoPrefabs has entries, or carsInfo[counter] goes out of
		// range.
		Debug.LogError("GUIMenuLogic - RefreshCarsButtons - ");
		InfoCar[] carsInfo = Manager.Instance.carsInfoPrefabs;
		
		// Set sprites and info
		int counter = 0;
		foreach(Transform child in CarsGrid.transform) {
			InfoCar info = carsInfo[counter];

			child.gameObject.GetComponent<CarButtonInfo>().SetId(counter);

			child.GetComponent<UISprite>().atlas = Manager.Instance.atlasCar;
			child.GetComponent<UISprite>().spriteName = info.iconName;
			
			if(info.dailyReward && !info.isBought) {
				child.GetComponent<UISprite>().color = Color.black;
			}
			else {
				child.GetComponent<UISprite>().color = Color.white;
			}
			counter++;
		}
	}
	
		// Hide main menu panels
	private void HideAll()
	{
		// Hides the main menu panels, the purchase info and the hidden-car sprite; the starter
		// pack, policy and multiplayer panels keep their current state.
		Debug.LogError("GUIMenuLogic - HideAll - ");

		NGUITools.SetActiveSelf(menuPanel.gameObject, false);
		NGUITools.SetActiveSelf(pnSelectCar.gameObject, false);
		NGUITools.SetActiveSelf(exitPanel.gameObject, false);
		NGUITools.SetActiveSelf(ratePanel.gameObject, false);
		NGUITools.SetActiveSelf(gameModePanel.gameObject, false);
		NGUITools.SetActiveSelf(moreGamesPanel.gameObject, false);
		NGUITools.SetActive(pnPurchaseInfo.gameObject, false);
		NGUITools.SetActive(spHidenCar.gameObject, false);
	}

	public void ShowPanelInfo(string title, string info)
	{
		Debug.LogError("GUIMenuLogic - ShowPanelInfo - ");
		// A null or empty argument keeps the previous title or text in storeInitData. That is why
		// PurchasesRestored passes a single space to blank the text.
		if(title != null && title != string.Empty) Manager.Instance.storeInitData.titleInfo = title;
		if(info != null && info != string.Empty) Manager.Instance.storeInitData.textInfo = info;


		// OpenStore reads these storeInitData flags to decide what to show.
		Manager.Instance.storeInitData.InfoStore = true;
		
		OpenStore(null);
	}

	public void HideRemoveAdsButtonIfBought()
	{
		Debug.LogError("GUIMenuLogic - HideRemoveAdsButtonIfBought - ");
		// Any purchase of the remove-ads item, its offer variant or the starter pack hides the
		// button; this method never shows it again.
		if(Unibiller.GetPurchaseCount(Manager.Instance.billingManager.removeAdsPurchaseId) > 0
			|| Unibiller.GetPurchaseCount(Manager.Instance.billingManager.removeAdsOfferPurchaseId) > 0
				|| Unibiller.GetPurchaseCount(Manager.Instance.billingManager.starterPackOfferId) > 0)
		{
			NGUITools.SetActive(btRemoveAds, false);
		}
	}
	
	public void HideRemoveRateButtinIfRated()
	{
		Debug.LogError("GUIMenuLogic - HideRemoveRateButtinIfRated - ");
		// A negative stored value, written by RateYes, hides the button.
		if(SettingsManager.GetRate() < 0) {
			NGUITools.SetActive(rateButton.gameObject, false);
		}
	}

	public void HidePurchaseInfoPanel()
	{
		Debug.LogError("GUIMenuLogic - HidePurchaseInfoPanel - ");
		NGUITools.SetActive(pnPurchaseInfo.gameObject, false);
	}
	
	public void OpenPackStore(InfoCar.PurchasablePack packID = InfoCar.PurchasablePack.none)
	{
		Debug.LogError("GUIMenuLogic - OpenPackStore - ");
		
		// With the default none, the pack comes from the car currently shown.
		if(packID == InfoCar.PurchasablePack.none) {
			Manager.Instance.storeInitData.packID = currentCar.GetComponent<InfoCar>().purchasablePack;
			
		}
		else {
			Manager.Instance.storeInitData.packID = packID;
		}

		OpenStore(null);
	}

	public void OpenDailyRewards()
	{
		Debug.LogError("GUIMenuLogic - OpenDailyRewards - ");

		Manager.Instance.storeInitData.storeDailyRewards = true;
		OpenStore(null);
	}
	
	public void SelectThisCar()
	{
		Debug.LogError("GUIMenuLogic - SelectThisCar - ");
		// Selects the car currently shown in the garage.
		SelectThisCar(indexCurrentCarArrayPos);
	}
	
	public void SelectThisCar(int index)
	{
		// Records the array position and stores the car's id, which SetMenuView and
		// GoMenuFromGarage map back to a position. It then plays the showroom trigger and rebuilds
		// the menu view.
		Debug.LogError("GUIMenuLogic - SelectThisCar - " + index);
		AMenu.mInstance.callVoidJavaMethod ("postShowVehicleInfo", -1);

		indexCurrentCarArrayPos = index;
		SettingsManager.SetCurrentCarSelectedId(Manager.Instance.carsInfoPrefabs[index].id);
		PlayShowroomAnim();
		ShowMenu();
		NGUITools.SetActive(spTitle.gameObject, true);
	}
	
	public void ShowConfirmationBuyCar(bool state, bool showOnly = false)
	{
		Debug.LogError("GUIMenuLogic - ShowConfirmationBuyCar - ");

		// Fills the CREDITS_LABEL format with the shown car's price and toggles the confirmation
		// panel.
		float pointsDifference = currentCar.GetComponent<InfoCar>().price;
		lbPurchase.text = string.Format(Localization.Get(CREDITS_LABEL), pointsDifference);
		NGUITools.SetActive(pnPurchase.gameObject, state);
	}
	
	public void ShowPreviousCar() 
	{
		Debug.LogError("GUIMenuLogic - ShowPreviousCar - ");
		// No bounds check here: PutCar turns an index below 0 into 0, and UpdateCar hides this
		// button on the first car.
		ShowCar(indexCurrentCarArrayPos - 1);
		CenterScrollOnSelectedCar();
	}

	public void ShowNextCar() 
	{
		Debug.LogError("GUIMenuLogic - ShowNextCar - ");
		ShowCar(indexCurrentCarArrayPos + 1);
		CenterScrollOnSelectedCar();
	}
	
	// Move an index so as to center the car showed
	public void ShowCar(int value) 
	{
		// WasDrivedOrClicked runs on the outgoing car before the guard, so it also runs when the
		// call returns early. The call returns while PutCar is busy or when the index is
		// unchanged; otherwise it hides the purchase info, spawns the new car and refreshes the
		// unlock widgets and the new-car marker.
		Debug.LogError("GUIMenuLogic - ShowCar - ");
		WasDrivedOrClicked(currentCar.GetComponent<InfoCar>());
		
		if(putCarBusy || indexCurrentCarArrayPos == value) {
			return;
		}
		Debug.LogError("GUIMenuLogic - ShowCar - " + value);
		AMenu.mInstance.callVoidJavaMethod ("postShowVehicleInfo", value);

		NGUITools.SetActive(pnPurchaseInfo.gameObject, false);
		indexCurrentCarArrayPos = value;
		
		PutCar();
		UpdateUnlocksGUI(currentCar.GetComponent<InfoCar>());
		UpdateNewCarSprite();
	}

	private void UpdatePriceForInApps()
	{
		Debug.LogError("GUIMenuLogic - UpdatePriceForInApps - ");
		// Prices are refreshed only on the old GUI; with isNewGUI nothing happens.
		if(!Manager.Instance.isNewGUI) lbPrice.LocalizeLabel();
	}
	
	// Upate labels, visibility of buttons > and <, 
	private void UpdateCar()
	{
		// Shows the previous and next arrows everywhere except at the array ends; with 10 cars,
		// index 0 hides previous and index 9 hides next. Owned cars get the drive button and
		// others the locked group, and CarVisuals is enabled on the instance.
		Debug.LogError("GUIMenuLogic - UpdateCar - ");
		InfoCar infoCar = currentCar.GetComponent<InfoCar>();
		
		// Prev & Next buttons
		bool hasPrevCars = indexCurrentCarArrayPos != 0;
		NGUITools.SetActiveSelf(btPreviousCar.gameObject, hasPrevCars);
		
		bool hasNextCars = indexCurrentCarArrayPos != Manager.Instance.carsInfoPrefabs.Length - 1;
		NGUITools.SetActiveSelf(btNextCar.gameObject, hasNextCars);
		
		bool hasInfo = infoCar.isBought;
		NGUITools.SetActive(btDriveIt.gameObject, hasInfo);
		NGUITools.SetActive(lockedParent.gameObject, !hasInfo);
		
		float pointsDifference = Mathf.Max(infoCar.price - Manager.Instance.stats.metersDrove, 0);
		string pointsRemaining = Converter.MetersToCurrentUnits(pointsDifference, true, true);

		bool isCollectable = infoCar.isCollectable;
		bool allCollected = Manager.Instance.stats.AllCollectedForThisCar(infoCar);

		currentCar.GetComponent<CarVisuals>().enabled = true;
	}
	
	// Distance & collectables stuff
	public void UpdateUnlocksGUI(InfoCar infoCar)
	{
		// Owned cars show the drive button. Locked cars show the locked group and the pack button,
		// and UpdateTaskBg rebuilds their requirement rows.
		Debug.LogError("GUIMenuLogic - UpdateUnlocksGUI - ");
		if(infoCar.isBought) {
			NGUITools.SetActive(btDriveIt.gameObject, true);
			NGUITools.SetActive(lockedParent.gameObject, false);
			NGUITools.SetActive(spHidenCar.gameObject, false);
		}
		else {
			NGUITools.SetActive(lockedParent.gameObject, true);
			NGUITools.SetActive(pnPurchase.gameObject, false);
			NGUITools.SetActive(btPackage.gameObject, true);
			NGUITools.SetActive(btPackAndChecks.gameObject, false);
			NGUITools.SetActive(spTaskBg.gameObject, false);
			UpdateTaskBg(infoCar);
		}
	}
	
	private void UpdateTaskBg(InfoCar infoCar)
	{
		Debug.LogError("GUIMenuLogic - UpdateTaskBg - ");
		// Every requirement row starts hidden and only the rows for this car's unlock conditions
		// are turned back on, so rows from a previous car do not stay visible.
		foreach(Transform child in UnlocksGrid.transform) {
			NGUITools.SetActive(child.gameObject, false);
		}
		
		// Distance task?
		if(infoCar.price > 0) {		
			// Remaining distance in metres, clamped at 0. Example: a price of 5000 with 3200
			// driven gives 1800 to format; with 6000 driven it gives 0 and the row shows as done.
			float pointsDifference = Mathf.Max(infoCar.price - Manager.Instance.stats.metersDrove, 0);
			string pointsRemaining = Converter.MetersToCurrentUnits(pointsDifference, true, true);
			
			lbDistance.text = string.Format(Localization.Get(DISTANCIA_RESTANTE_DESBLOQUEO), pointsRemaining);
			
			if(pointsDifference <= 0) {
				if(!Manager.Instance.isNewGUI) {
					spDistanceTick.GetComponent<UISprite>().spriteName = "checkbox_marked";
				}
				else {
					NGUITools.SetActive(spDistanceOk, true);
					NGUITools.SetActive(spDistanceNo, false);
				}
			}
			else {
				if(!Manager.Instance.isNewGUI) {
					spDistanceTick.GetComponent<UISprite>().spriteName = "checkbox_not_marked";
				}
				else {
					NGUITools.SetActive(spDistanceOk, false);
					NGUITools.SetActive(spDistanceNo, true);
				}
			}
			
			NGUITools.SetActive(spDistance, true);
		}
		
		// Collectable task?
		if(infoCar.collectableType != Collectables.CollectableType.none) {		
			lbCollectables.text = string.Format(Localization.Get(COLECCIONABLES_RESTANTES_DESBLOQUEO), Manager.Instance.stats.GetCollectablesRemainingForThisCar(infoCar));

			spMiniCar.atlas = Manager.Instance.atlasCar;
			spMiniCar.spriteName = Collectables.GetIconNameFor(infoCar.collectableType);
			
			if(Manager.Instance.stats.AllCollectedForThisCar(infoCar)) {
				if(!Manager.Instance.isNewGUI) {
					spCollectablesTick.GetComponent<UISprite>().spriteName = "checkbox_marked";
				}
				else {
					NGUITools.SetActive(spCollectablesOk, true);
					NGUITools.SetActive(spCollectablesNo, false);
				
				}
			}
			else {
				if(!Manager.Instance.isNewGUI) {
					spCollectablesTick.GetComponent<UISprite>().spriteName = "checkbox_not_marked";
				}
				else {
					NGUITools.SetActive(spCollectablesOk, false);
					NGUITools.SetActive(spCollectablesNo, true);
				
				}
			}

			NGUITools.SetActive(spCollectables, true);
		}

		// Challenge car ?
		if(infoCar.isChallangeReward) {
			// Challenge reward cars fill coChallangeChk through GUIMenuChallangeMode.
			GUIMenuChallangeMode.MakeMenuItems(this.coChallangeChk, infoCar);
		}
		
		if(infoCar.dailyReward) {
			NGUITools.SetActive(pnDailyRewards.gameObject, true);
		}
		// Lays the grid out again after the rows' visibility has changed.
		UnlocksGrid.Reposition();
	}

	/// <summary>
	/// Marks a car as bought when all its free unlock conditions are met. Returns true when any
	/// owned car has no stored per-car distance key; WasDrivedOrClicked creates that key the first
	/// time an owned car is shown.
	/// </summary>
	public bool LookForNewUnlockedCar()
	{
		Debug.LogError("GUIMenuLogic - LookForNewUnlockedCar - ");
		bool newCarUnlocked = false;
		
		foreach(InfoCar info in Manager.Instance.carsInfoPrefabs)
		{	
			bool unlockedHere = true;
			
			// Only cars that are neither owned, sold for money nor daily rewards can unlock by
			// progress. A pack tie, remaining distance, a missing collectable or an unfinished
			// challenge keeps them locked. Example: a car priced 5000 with no collectables and no
			// challenge unlocks once metersDrove reaches 5000.
			if(!info.isBought && !info.purchasable && !info.dailyReward)
			{
				if(info.purchasablePack != InfoCar.PurchasablePack.none) {
					unlockedHere = false;
				}
				// 2nd cond: if unlock task for distance
				if(info.price > 0 && Mathf.Max(info.price - Manager.Instance.stats.metersDrove, 0) > 0) {
					unlockedHere = false;
				}
				// 3rd cond: if unlock task for collectables
				if(info.collectableType != Collectables.CollectableType.none && !Manager.Instance.stats.AllCollectedForThisCar(info)) {
					unlockedHere = false;
				}
				
				// 4th cond: if unlock task for challanges
				if(info.isChallangeReward) {
					if( !GUIMenuChallangeMode.Completed(info) ) {
						unlockedHere = false;
					}
					if(unlockedHere) {
						MonoBehaviour.print("COCHE OBTENIDO POR LAS PRUEBAS!!!: "+info.name);
					}
				}
				
				// 1cond: if all in this car is fulfilled
				if(unlockedHere) {					
					info.isBought = true;
				}
			}
			else if(!info.isBought && info.purchasable) {
				// Special case: purchasable cars that also unlock by 4th cond.
				if(info.isChallangeReward) {
					if( !GUIMenuChallangeMode.Completed(info) ) {
						unlockedHere = false;
					}
					if(unlockedHere) {					
						info.isBought = true;
					}
				}
			}
			
			// The key is the id followed by keyDistanceDroveByCar, the same key WasDrivedOrClicked
			// creates.
			if(info.isBought && !ObscuredPrefs.HasKey(info.id + "keyDistanceDroveByCar")) {
				newCarUnlocked = true;
			}			
		}
		
		return newCarUnlocked;
	}
	
	// Scroll Grid Z to currentCarIndex
	private void CenterScrollOnSelectedCar()
	{
		// Finds the clipped panel above the selected thumbnail and springs it so the thumbnail
		// lands at the panel origin. The offset is the negated thumbnail position in panel space,
		// and any axis the scroll view cannot move keeps the panel's current coordinate. Needs a
		// child at the current index and a UIScrollView on the panel.
		Debug.LogError("GUIMenuLogic - CenterScrollOnSelectedCar - ");

		Transform centerOnChild = CarsGrid.transform.GetChild(indexCurrentCarArrayPos);
		
		UIPanel panel = NGUITools.FindInParents<UIPanel>(centerOnChild.gameObject);

		if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView sv = panel.GetComponent<UIScrollView>();
			
			Vector3 offset = -panel.cachedTransform.InverseTransformPoint(centerOnChild.position);
			
			if(!sv.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
			if(!sv.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;
			

			SpringPanel.Begin(panel.cachedGameObject, offset, 6f);

			
		}
	}

	// Instantiate the current car at the menu spawn point
	public void PutCar() 
	{
		// Marks itself busy, destroys the previous instance and clamps the index. It then loads
		// the prefab named by idName through Resources.Load and spawns it at spawnMenu. The
		// InfoCar data is passed to the instance through Initialize, unowned daily reward cars are
		// deactivated, the body is frozen in X and Z, and child cameras are switched off. Finally
		// it records the spawned id on Manager.
		Debug.LogError("GUIMenuLogic - PutCar - ");
		
		putCarBusy = true;
		
		// Destroy the car if already exists
		if(currentCar) {
			NGUITools.Destroy(currentCar);
		}
		
		// Restart index
		if( indexCurrentCarArrayPos < 0 
			|| indexCurrentCarArrayPos >= Manager.Instance.carsInfoPrefabs.Length) 
		{
			// An out-of-range index, such as -1 from ShowPreviousCar on the first car, falls back
			// to the first car.
			indexCurrentCarArrayPos = 0;
		}

		// Create the instance of the current car
		InfoCar info = Manager.Instance.carsInfoPrefabs[indexCurrentCarArrayPos];
		
		WasDrivedOrClicked(info);
		
		GameObject prefab = Resources.Load(info.idName) as GameObject;
		currentCar = GameObject.Instantiate(prefab, spawnMenu.position, spawnMenu.rotation) as GameObject;
		NGUITools.AddMissingComponent<InfoCar>(currentCar).Initialize(info); // Give "identity" to the instance
		
		if(info.dailyReward && !info.isBought) {
			currentCar.SetActive(false);
		}

		// Freeze car on menu
		currentCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
	
		// Disable all the cameras that are childrens of the car instanciated
		Camera[] cams = currentCar.GetComponentsInChildren<Camera>();
		foreach(Camera c in cams) {
			c.gameObject.SetActive(false);
		}
		
		// UpdateCar reads the new instance, so it must run after the spawn.
		UpdateCar();
		
		Manager.Instance.indexLastCarInstantiate = info.id;

		putCarBusy = false;
	}
	
	public void LoadFirstTime()
	{
		Debug.LogError("GUIMenuLogic - LoadFirstTime - ");
		// Stores the shown car's default colour under its id.
		InfoCar infoCar = currentCar.GetComponent<InfoCar>();
		SettingsManager.SetCarColor(infoCar.id, infoCar.defaultColor);
	}

	public void WasDrivedOrClicked(InfoCar info)
	{
		// Acts only on owned cars: it sets stats.carId, creates a zero per-car distance entry the
		// first time and reinitialises the distance data; unowned cars leave stats as they are.
		// Creating that entry also removes the car from LookForNewUnlockedCar's new-car result.
		Debug.LogError("GUIMenuLogic - WasDrivedOrClicked - ");
		if(info.isBought) {
			Manager.Instance.stats.carId = info.id;
			
			if(!ObscuredPrefs.HasKey(info.id.ToString() + "keyDistanceDroveByCar")) {
				SettingsManager.SetDistanceDrove(info.id.ToString(), 0);
			}
			
			Manager.Instance.stats.DistanceInitData();
		}
	}

	public void PlayShowroomAnim()
	{
		// Clears both triggers on both animators before setting one, so an earlier pending trigger
		// cannot fire after this one.
		Debug.LogError("GUIMenuLogic - PlayShowroomAnim - ");
		ResetAllTriggers();
		camAnimator.SetTrigger(toShowroom);
		lightAnimator.SetTrigger(toShowroom);
		
	}
	
	public void PlayGarageAnim()
	{
		Debug.LogError("GUIMenuLogic - PlayGarageAnim - ");
		AMenu.mInstance.callVoidJavaMethod("postTriggerVivoBanner", false);
		ResetAllTriggers();
		camAnimator.SetTrigger(toGarage);
		lightAnimator.SetTrigger(toGarage);
	}

	public void ResetAllTriggers()
	{
		Debug.LogError("GUIMenuLogic - ResetAllTriggers - ");
		camAnimator.ResetTrigger(toShowroom);
		camAnimator.ResetTrigger(toGarage);
		lightAnimator.ResetTrigger(toShowroom);
		lightAnimator.ResetTrigger(toGarage);
	}
	 
	private void GameServicesLogin()
	{
		// Runs only on Android with a game services manager present; scores are reported in the
		// callback only when the manager reports a signed-in state. Exceptions thrown while
		// starting the login are logged and not rethrown.
		Debug.LogError("GUIMenuLogic - GameServicesLogin - ");

		try
		{
			if(Manager.Instance.platform == Manager.Platform.Android && Manager.Instance.gameServicesManager != null)
			{
				Manager.Instance.gameServicesManager.CheckAndLogin((ISocialEventArgs args) =>
				{
					if (Manager.Instance.gameServicesManager.isLoggedIn)
					{
						Manager.Instance.challangeManager.ReportAllScoresWhenLoginSucceed();
					}
				});
			}


		}
		catch (Exception e)
		{
			Debug.LogError("Error creating GPG object: " + e.Message);
		}
	}

	public override void PurchasesRestored(bool success)
	{
		// On success a single space is passed as the text so ShowPanelInfo replaces the old text.
		// On failure the could-not-restore message becomes the title and the internet hint the
		// text.
		Debug.LogError("GUIMenuLogic - PurchasesRestored - ");
		if(success) {
			string content = Localization.Get("billing_purchases_restored");
			ShowPanelInfo(content, " ");
		} else {
			string content = Localization.Get("billing_could_not_restore");
			string title = Localization.Get("check_internet");
			ShowPanelInfo(content, title);
		}

		HideRemoveAdsButtonIfBought();
	}
	
	public override void PurchaseCompleted(Unibill.PurchaseEvent purchase)
	{
		Debug.LogError("GUIMenuLogic - PurchaseCompleted - ");
		// Passes the purchase event to OpenStore, where the other store entries pass null.
		OpenStore(purchase);

		HideRemoveAdsButtonIfBought();
	}
	
	public override void PurchaseCanceled(PurchasableItem item)
	{
		Debug.LogError("GUIMenuLogic - PurchaseCanceled - ");
		string content = Localization.Get("billing_purchase_cancelled");
		string title = Localization.Get("billing_not_charged");
		ShowPanelInfo(content, title);
	}
	
	public override void PurchaseFailed(PurchasableItem item)
	{
		Debug.LogError("GUIMenuLogic - PurchaseFailed - ");
		string title = Localization.Get("billing_purchase_failed");
		string content = Localization.Get("check_internet");
		ShowPanelInfo(title, content);
	}

	public override void BillerInitialized(UnibillState state)
	{
		Debug.LogError("GUIMenuLogic - BillerInitialized - ");
		UpdateLocalizeLabels();
	}
	
	// [IAP] - Car with poins
	public void PurchaseCar()
	{
		// When the credit balance is under 3500, the shortfall panel opens and the purchase stops.
		// Otherwise the sound plays, 3500 credits are debited and the instance is marked bought.
		// The labels and buttons refresh, analytics records the unlock, and the car is registered
		// and selected, which returns to the showroom.
		Debug.LogError("GUIMenuLogic - PurchaseCar - ");

		Unibiller.DebitBalance("credits", -3500);
		decimal balance = Unibiller.GetCurrencyBalance("credits");
		
		// Show offers if player not have the credits
		if(balance < 3500) {
			ShowOffersPanel(true);
			return;
		}
		
		AudioSource.PlayClipAtPoint(carPurchasedSound, transform.position);
		Unibiller.DebitBalance("credits", 3500);
		
		InfoCar currentCarInfo = currentCar.GetComponent<InfoCar>();
		currentCarInfo.isBought = true;
		RefreshGUIAfterPurchaseCar();
		
		ManagerAnalytics.instance.FireCarUnlocked(currentCar.GetComponent<InfoCar>().idName, "currency_car");

		WasDrivedOrClicked(currentCarInfo);
		SelectThisCar();
	}
	
	// Shows label with the credits that player need
	public void ShowOffersPanel(bool show)
	{
		Debug.LogError("GUIMenuLogic - ShowOffersPanel - ");
		if(show) {
			// The shortfall is 3500 minus the balance, truncated to int. Example: 1200 credits
			// puts 2300 into the need-more-credits text.
			int more = (int)(3500M - Unibiller.GetCurrencyBalance("credits"));
			lbPurchaseInfo.text = string.Format(Localization.Get("need_more_credits_placeholder"), more.ToString());
		}
		
		NGUITools.SetActive(pnPurchaseInfo.gameObject, show);
	}
	// Update panels after car purchased 
	private void RefreshGUIAfterPurchaseCar()
	{
		Debug.LogError("GUIMenuLogic - RefreshGUIAfterPurchaseCar - ");
		lbCreditsMenu.text = Unibiller.GetCurrencyBalance("credits").ToString();
		NGUITools.SetActive(btDriveIt.gameObject, true);
		NGUITools.SetActive(lockedParent.gameObject, false);
	}
	
	public void ShowScreenshotPanel(bool show)
	{
		Debug.LogError("GUIMenuLogic - ShowScreenshotPanel - ");
		// Showing hides every panel; hiding brings back only the garage panel, so closing it
		// returns to the garage view.
		if(show) {
			HideAll();
			NGUITools.SetActive(pnScreenTouch, true);
		}
		else {
			NGUITools.SetActive(pnScreenTouch.gameObject, false);
			NGUITools.SetActive(pnSelectCar.gameObject, true);
		}
	}

	public void ClosePolicy()
	{
		Debug.LogError("GUIMenuLogic - ClosePolicy - ");
		NGUITools.SetActive(pnPolicy.gameObject, false);
	}

	public void OpenPolicy()
	{
		Debug.LogError("GUIMenuLogic - OpenPolicy - ");
		ClosePolicy();
		// Closes the banner before opening the privacy policy page in the browser.
		Application.OpenURL("https://policy.example/privacy-policy");
	}

	//Recognize zone of the player
	private void loadUECountries()
	{
		// Appends two-letter upper-case codes without clearing the list first.
		Debug.LogError("GUIMenuLogic - loadUECountries - ");
		EUcountries.Add("AT");
		EUcountries.Add("BE");
		EUcountries.Add("BG");
		EUcountries.Add("HR");
		EUcountries.Add("CY");
		EUcountries.Add("CZ");
		EUcountries.Add("DK");
		EUcountries.Add("EE");
		EUcountries.Add("FI");
		EUcountries.Add("FR");
		EUcountries.Add("GF");
		EUcountries.Add("PF");
		EUcountries.Add("TF");
		EUcountries.Add("DE");
		EUcountries.Add("GR");
		EUcountries.Add("HU");
		EUcountries.Add("IE");
		EUcountries.Add("IT");
		EUcountries.Add("LV");
		EUcountries.Add("LT");
		EUcountries.Add("LU");
		EUcountries.Add("MT");
		EUcountries.Add("NL");
		EUcountries.Add("PL");
		EUcountries.Add("PT");
		EUcountries.Add("RO");
		EUcountries.Add("SK");
		EUcountries.Add("SI");
		EUcountries.Add("ES");
		EUcountries.Add("SE");
		EUcountries.Add("ES");
		EUcountries.Add("GB");
	}

	private bool IsEUByNetworkCountryIso(out string country)
	{
		Debug.LogError("GUIMenuLogic - IsEUByNetworkCountryIso - ");
		// Creates a TelephonyManager through AndroidJavaObject and reads the network country. Any
		// exception, for example on other platforms, leaves the country empty and the result
		// false.
		bool succeed = false;
		country = string.Empty;
		try
		{
			AndroidJavaObject tm = new AndroidJavaObject("android.telephony.TelephonyManager");
			country = tm.Call<string>("getNetworkCountryIso");

			if (EUcountries.Contains(country.ToUpper()))
			{
				succeed = true;
			}
		}
		catch (Exception)
		{
		}

		return succeed;
	}

	private bool IsEuByTimeZone(out int timeZone)
	{
		// Uses only the whole-hour part of the local UTC offset. Values 0, 1 and 2 count as EU, 3
		// counts only during daylight saving time, and any other value does not. Example: UTC+3 in
		// winter returns false, UTC+3 during daylight saving returns true, and UTC+5:30 gives 5
		// and returns false.
		Debug.LogError("GUIMenuLogic - IsEuByTimeZone - ");
		bool isEU = false;
		int utcActual = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
		
		timeZone = utcActual;
		

		if (isEU == false)
		{
			if (utcActual == 3 && TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now) == false)
				isEU = false;
			else if (utcActual == 0 || utcActual == 1 || utcActual == 2 || utcActual == 3)
				isEU = true;

		}
		return isEU;
	}

	private void ApplyBannerChanges(string country, int timeZone)
	{
		Debug.LogError("GUIMenuLogic - ApplyBannerChanges - ");
		// Writes ShowedBanner so Start does not show the banner again, and saves PlayerPrefs at
		// once so the flag is written to disk now.
		PlayerPrefs.SetInt("ShowedBanner", 1);

		if (country != null)
			country = string.Empty;

		PlayerPrefs.Save();
	}

	// -------------------------------------- Multiplayer Logic --------------------------------------

	public void ShowConnectingToMultiplayerModePanel()
	{
		Debug.LogError("GUIMenuLogic - ShowConnectingToMultiplayerModePanel - ");
		HideAll();
		NGUITools.SetActive(pnConnectingToMultiplayerMode.gameObject, true);
	}

	public void ShowMultiplayerPanel()
	{
		// Without a live connection it marks the connection lost with cause Exception and calls
		// ShowMenu, which then shows the lost-connection dialog. The achievements call runs on
		// both paths.
		Debug.LogError("GUIMenuLogic - ShowMultiplayerPanel - ");
		HideAll();

		if(Manager.Instance.connection.connected){
			backButton.function = GUIMenuButton.MenuButtonFunction.ShowMenuPanel;
			NGUITools.SetActive(pnMultiplayer.gameObject, true);
			pnMultiplayer.RefreshGUI();
			pnMultiplayer.RefreshFriendsList();
		} else {
			Manager.Instance.connection.connectionLost = true;
			Manager.Instance.connection.connectionLostCause = DisconnectionCause.Exception;
			ShowMenu();
		}

		ShowAchievementsPanel(AchievementManager.AchievementCategory.MULTIPLAYER);
	}

	public void ActiveAchievementPanel(bool active) {
		// Initialises the panel for the multiplayer category before showing it; hiding skips that
		// step.
		Debug.LogError("GUIMenuLogic - ActiveAchievementPanel - ");
		if(active) {
			pnAchievements.GetComponent<AchievementsPanel>().Init(AchievementManager.AchievementCategory.MULTIPLAYER);
		}

		NGUITools.SetActive(pnAchievements, active);
	}

	public void ShowMultiplayerNotification(MultiplayerNotificationPanel.NotificationType notification)
	{
		Debug.LogError("GUIMenuLogic - ShowMultiplayerNotification - ");
		HideAll();
		NGUITools.SetActive(pnMultiplayerNotification.gameObject, true);
		pnMultiplayerNotification.SetNotification(notification);
	}

	private void ShowConnectionLost()
	{
		// A full room shows an OK-only notice. Inactivity and every other cause show a yes/no
		// dialog whose yes calls Reconnect on the connection and whose no calls ShowMenu by name
		// through EventDelegate, so renaming ShowMenu breaks that link.
		Debug.LogError("GUIMenuLogic - ShowConnectionLost - ");
		HideAll();
		
		if(Manager.Instance.connection.connectionLostCause == DisconnectionCause.DisconnectBecauseOfRoomIsFull){
			string description = Localization.Get("multiplayernotification_roomfull");
			Manager.Instance.notificationManager.RequestNotificationOK(description, "OK");
			return;
		}

		string desc;
		if(Manager.Instance.connection.connectionLostCause == DisconnectionCause.Inactivity) {
			desc = Localization.Get("connection_lost_inactivity");
		}
		else {
			desc = Localization.Get("connection_lost_default");
		}
		Manager.Instance.notificationManager.RequestNotificationYesNo(desc, Localization.Get("reconnect"), Localization.Get("back"), new EventDelegate(Manager.Instance.connection, "Reconnect"), new EventDelegate(this, "ShowMenu"));
	}

	public void ShowUpdateAvailablePanel()
	{
		Debug.LogError("GUIMenuLogic - ShowUpdateAvailablePanel - ");
		HideAll();
		updateShowed = true;
		NGUITools.SetActive(pnUpdateAvailable.gameObject, true);
	}

	private void UpdateGame() 
	{
		// Opens the store page through a platform URL scheme; on other platforms nothing happens.
		Debug.LogError("GUIMenuLogic - UpdateGame - ");
		if(Manager.Instance.platform == Manager.Platform.Amazon) {
			Application.OpenURL("amzn://apps/android?p=" + RATE_AMAZON_ID );
		}
		else if(Manager.Instance.platform == Manager.Platform.Android) {
			Application.OpenURL("market://details?id=" + RATE_GOOGLE_PLAY_ID);
		}
	}

	public void GoToConnectingPanel()
	{
		Debug.LogError("GUIMenuLogic - GoToConnectingPanel - ");
		HideAll();
		// Shows the connection test panel; the overload below also records the chosen minigame on
		// networkGame before the panel starts.
		ConnectionTestPanel panel = pnConnecting.GetComponent<ConnectionTestPanel>();
		NGUITools.SetActive(pnConnecting.gameObject, true);
		panel.Show(true);
	}

	public void GoToConnectingPanel(MiniGameLogic.MiniGameType miniGameMode)
	{
		Debug.LogError("GUIMenuLogic - GoToConnectingPanel - 2");
		HideAll();
		ConnectionTestPanel panel = pnConnecting.GetComponent<ConnectionTestPanel>();
		Manager.Instance.networkGame.miniGameSelected = miniGameMode;
		NGUITools.SetActive(pnConnecting.gameObject, true);
		panel.Show(true);
	}


	public void LoginFacebook()
	{
		Debug.LogError("GUIMenuLogic - LoginFacebook - ");
		pnMultiplayer.LoginFacebook();
	}

	public void LogoutFacebook()
	{
		Debug.LogError("GUIMenuLogic - LogoutFacebook - ");
		pnMultiplayer.Logout();
	}

	public void RefreshFriendList()
	{
		Debug.LogError("GUIMenuLogic - RefreshFriendList - ");
		pnMultiplayer.RefreshFriendsList();
	}

	// Generic methods

	public void ActiveProgressPanel(bool active) {
		// Any existing panel is destroyed at once before a new one is made, so at most one
		// instance exists. The new one gets mainCamera and the back button closes it; hiding
		// destroys it and points back at the menu panel.
		Debug.LogError("GUIMenuLogic - ActiveProgressPanel - ");
		if(active)
		{
			if(pnProgressPanelReference != null) {
				DestroyImmediate(pnProgressPanelReference);
				pnProgressPanelReference = null;
			}
			pnProgressPanelReference = Instantiate(Manager.Instance.pnProgresPanel) as GameObject;
			pnProgressPanelReference.transform.localScale = Vector3.one;
			pnProgressPanelReference.GetComponentInChildren<UIAchievementsBehaviour>().SetCamera(mainCamera.gameObject);
			backButton.function = GUIMenuButton.MenuButtonFunction.CloseProgressPanel;
		}
		else
		{
			if(pnProgressPanelReference != null) {
				DestroyImmediate(pnProgressPanelReference);
				pnProgressPanelReference = null;
			}
			backButton.function = GUIMenuButton.MenuButtonFunction.ShowMenuPanel;
		}
	}

	// This is for the counter inside the starter pack
	IEnumerator RefreshCrono()
	{
		// Each loop reads the remaining offer time from Manager.localChrono, colours both
		// countdown labels by stage and writes the time as hours, minutes and seconds. It then
		// waits one second. When the time runs out it stores the offer as ended and hides it.
		Debug.LogError("GUIMenuLogic - RefreshCrono - ");
		starterPackTime = Manager.Instance.localChrono.GetRemainingUnescaled(Manager.Instance.startingTime);
		while (starterPackTime > 0)
		{


			UpdateColorSprite();

			// Stages by seconds left: above STARTER_PACK_2ND_STEP uses colour 0, above 3ND_STEP up
			// to and including 2ND_STEP uses colour 1, and at or below 3ND_STEP uses colour 2.
			if(starterPackTime > SettingsManager.STARTER_PACK_2ND_STEP)
			{
				lbCounterofferPopup.color = Manager.Instance.cronoColors[0];
				lbCounteroffer.color = Manager.Instance.cronoColors[0];

			}
			else if(starterPackTime > SettingsManager.STARTER_PACK_3ND_STEP && starterPackTime <= SettingsManager.STARTER_PACK_2ND_STEP)
			{
				lbCounterofferPopup.color = Manager.Instance.cronoColors[1];
				lbCounteroffer.color = Manager.Instance.cronoColors[1];

			}
			else
			{
				lbCounterofferPopup.color = Manager.Instance.cronoColors[2];
				lbCounteroffer.color = Manager.Instance.cronoColors[2];
			}

			lbCounterofferPopup.text = Converter.SecondsToHhMmSs(starterPackTime);
			lbCounteroffer.text = Converter.SecondsToHhMmSs(starterPackTime);
			// Re-read after the labels are written; the loop ends at 0 or below, so a time that
			// has already run out at the start goes straight to ending the offer.
			starterPackTime = Manager.Instance.localChrono.GetRemainingUnescaled(Manager.Instance.startingTime);
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));

		}
		SettingsManager.SetStarterPackBoughtOrEnded(true);
		Debug.Log("counter finish");
		HideStarterPack();
	}

	void UpdateColorSprite()
	{
		
			// Orange above 3ND_STEP up to and including 2ND_STEP, red strictly below 3ND_STEP.
			// Above 2ND_STEP, or exactly at 3ND_STEP, the sprite is left as it is.
			if(starterPackTime > SettingsManager.STARTER_PACK_3ND_STEP && starterPackTime <= SettingsManager.STARTER_PACK_2ND_STEP)
			{
			spColorStarterPack.spriteName = "SP_OrangeIcon";			
			}
			
			else
			{
				if(starterPackTime < SettingsManager.STARTER_PACK_3ND_STEP)
				{
				spColorStarterPack.spriteName = "SP_RedIcon";	
				}
			}
	}
}
