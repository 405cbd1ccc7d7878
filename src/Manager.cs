using UnityEngine;
using System;
using GaldaRa.Network;
using GaldaRa.SocialPlugin;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Game-wide state that outlives scene loads: the inspector settings and car catalogue, the screens
/// and game objects that register themselves, and the service objects the Manager makes itself.
/// </summary>
public class Manager : MySingleton<Manager>
{
	public enum GameMode { Free, Checkpoint, Traffic }
	public enum Platform { Android, Amazon, IOS, WP8 }
	public enum TrafficSystem { AIContollerCity, ITStraffic }

	public const string COPPA_ALREADY_SHOWED = "keyCoppaAlreadyShowed";
	private const string DAILY_REWARD_LAST_DAY = "keyDailyRewardLastDay";
	private const string DAILY_REWARD_DAYS = "keyDailyRewardDays";

	// Inspector values, set by the scene
	public Platform platform;
	public bool isMultiplayerAvailable;
	public bool isChallangeAvailable;
	public bool isNewGUI;
	public TrafficSystem trafficSystem;
	public Color[] cronoColors;
	public InfoCar[] carsInfoPrefabs;
	public UIAtlas atlasCar;
	public GameObject UIRootLoading;
	public GameObject pnLoadingPurchase;
	public GameObject pnProgresPanel;

	// Screens and game objects register themselves here
	public GUILogic guiCurrentLogic;
	public GameObject currentUIRoot;
	public GUIMenuLogic guiMenuLogic;
	public GUIGameLogic guiGameLogic;
	public GUIStoreLogic guiStoreLogic;
	public GUIChallangeModeLogic guiChallangeModeLogic;
	public GameLogic gameLogic;

	public GameMode gameMode;
	public int carUnlockedId = -1;
	public int indexCurrentCar;
	public int indexLastCarInstantiate;
	public int currentCheckPoint;
	public bool needMoveToSpawnCarPosition;
	public bool admobFromMenu;
	public bool adsFromPause;
	public bool starterPackBought;
	public bool starterPackDoorActive;
	public bool starterPackPanelIsActive;
	public float startingTime;
	public GameObject currentLoadingPurchasePanel;
	public bool multiplayerShowedAchievements;
	public bool generalShowedAchievements;
	public bool alreadyLoaded;

	// Services
	public Stats stats = new Stats();
	public StoreInitData storeInitData = new StoreInitData();
	public Biller unibill = new Biller();
	public BillingManager billingManager;
	public TaskManager taskManager = new TaskManager();
	public AdsManager ads = new AdsManager();
	public RemoteConfiguration remoteConfiguration = new RemoteConfiguration();
	public Connection connection = new Connection();
	public NetworkGame networkGame = new NetworkGame();
	public NotificationManager notificationManager;
	public GameServicesManager gameServicesManager = new GameServicesManager();
	public ChallangeManager challangeManager = new ChallangeManager();
	public LocalChrono localChrono = new LocalChrono();
	public ChallangeModeManager challangeModeManager = new ChallangeModeManager();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		billingManager = new BillingManager(unibill);
		notificationManager = gameObject.AddComponent<NotificationManager>();
		// The starter pack offer counts down from the start of this session.
		startingTime = Time.realtimeSinceStartup;
	}

	// Runs once the first screen has registered, so the biller's answer reaches it.
	void Start()
	{
		unibill.Initialise();
	}

	public int GetIndexArrayPosFromId(int id)
	{
		return Array.FindIndex(carsInfoPrefabs, info => info.id == id);
	}

	/// <summary>
	/// Counts the days in a row the game was opened: the next day adds one, a gap starts again at 1.
	/// </summary>
	public void UpdateDailyReward()
	{
		int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
		int lastDay = ObscuredPrefs.GetInt(DAILY_REWARD_LAST_DAY);
		if(lastDay == today) {
			return;
		}
		ObscuredPrefs.SetInt(DAILY_REWARD_DAYS, lastDay == today - 1 ? ObscuredPrefs.GetInt(DAILY_REWARD_DAYS) + 1 : 1);
		ObscuredPrefs.SetInt(DAILY_REWARD_LAST_DAY, today);
	}
}
