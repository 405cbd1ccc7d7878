// The host's part of Unity (the engine can't be had here): builds the scenes as the scene files would,
// with blank placeholders where the game has art.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	// Where the menu's objects hang; every other field's object sits under the menu object.
	const string Layout = "pnSelectCar:CarsPanel,btPreviousCar,btNextCar,btDriveIt,lockedParent,pnPurchaseInfo,newCarUnlocked;"
		+ "lockedParent:UnlocksGrid,pnPurchase,btPackage,btPackAndChecks,spTaskBg;UnlocksGrid:spDistance,spCollectables,coChallangeChk,pnDailyRewards,spFacebook;"
		+ "spDistance:spDistanceTick,spDistanceOk,spDistanceNo,lbDistance;spCollectables:spCollectablesTick,spCollectablesOk,spCollectablesNo,spMiniCar,lbCollectables;"
		+ "pnPurchase:lbPurchase;pnPurchaseInfo:lbPurchaseInfo";
	/// <summary>
	/// Engine-typed fields that Fill leaves unset even when they are null.
	/// </summary>
	static readonly string[] notFilled = { "currentCar", "pnProgressPanelReference", "uiRoot", "backButton" };
	/// <summary>
	/// Fields whose objects Fill creates inactive, besides the names caught by its pn and Panel
	/// rules.
	/// </summary>
	static readonly string[] hiddenAtStart = { "StarterPackDoor", "newCarUnlocked", "spHidenCar" };

	// The menu scene (level 0), left inactive by the scenes before it; then activated as Unity loads it.
	public static GUIMenuLogic BuildMenu()
	{
		// A new start: what an earlier build left goes, the Manager last, as the screens reach it while they go.
		foreach(Transform t in Object.FindObjectsOfType<Transform>().Reverse()) if(t.parent == null) Object.DestroyImmediate(t.gameObject);
		// The sceneLoader ignores the level it is given and always builds the game scene.
		Application.loadedLevel = 0;
		Application.sceneLoader = level => BuildGame();

		// Root returns an inactive object, so Manager's Awake (DontDestroyOnLoad, BillingManager,
		// NotificationManager) waits for the SetActive(true) below, after these fields are set.
		Manager manager = Root("Manager").AddComponent<Manager>();
		manager.isMultiplayerAvailable = manager.isChallangeAvailable = true;
		manager.trafficSystem = Manager.TrafficSystem.ITStraffic;
		manager.cronoColors = new[] { new Color(0, 1, 0), new Color(1, 0.5f, 0), new Color(1, 0, 0) };
		manager.atlasCar = manager.gameObject.AddComponent<UIAtlas>();
		manager.remoteConfiguration.rateUsLink = "https://store.example/rate";
		manager.remoteConfiguration.crosspromoMoreGameslink = "https://store.example/more-games";
		manager.remoteConfiguration.admobAdplacementGarage = manager.remoteConfiguration.globalAdplacementGarage = "garage";
		manager.UIRootLoading = Prefab("UIRootLoading");
		manager.pnLoadingPurchase = Prefab("pnLoadingPurchase");
		manager.pnProgresPanel = Prefab("pnProgresPanel");
		Child(manager.pnProgresPanel, "achievements").AddComponent<UIAchievementsBehaviour>();
		// Unity's scene activation starts with the Manager; the menu screen comes last, to be the current one.
		manager.gameObject.SetActive(true);

		// The catalogue: one car for each way to unlock one, each a blank prefab; ids start at 10.
		string[] names = { "Hatchback", "Pickup", "Coupe", "Roadster", "Van", "Muscle" };
		// Car gives ids 10 + index in array order, so the ids run 10 to 15 and
		// GetIndexArrayPosFromId(12) is 2.
		manager.carsInfoPrefabs = names.Select((name, i) => Car(name, i)).ToArray();
		InfoCar[] cars = manager.carsInfoPrefabs;
		// The first car is marked bought only while PlayerPrefs has no key with the same string
		// InfoCar.isBought builds for id 10, so an already stored value is left alone.
		if(!PlayerPrefs.HasKey("keyCar10keyCarBought")) cars[0].isBought = true;
		// Price counts meters, so this car unlocks after driving 5000 m; the others keep price 0,
		// meaning no distance task.
		cars[1].price = 5000;
		cars[2].collectableType = Collectables.CollectableType.wrench;
		cars[2].isCollectable = true;
		cars[3].purchasable = true;
		cars[3].purchasablePack = InfoCar.PurchasablePack.pack1;
		cars[4].dailyReward = true;
		cars[5].isChallangeReward = true;

		Camera camera = Root("MainCamera").AddComponent<Camera>();
		camera.gameObject.AddComponent<Animator>();
		Animator light = Root("Light").AddComponent<Animator>();

		GameObject store = Root("Store UI Root");
		store.AddComponent<UIRoot>();
		// GUIStoreLogic registers itself with the Manager in Awake, which runs when the store root
		// is activated below.
		GUIStoreLogic storeLogic = Child(store, "GUIStoreLogic").AddComponent<GUIStoreLogic>();
		storeLogic.mainCamera = Child(storeLogic.gameObject, "StoreCamera").AddComponent<Camera>();

		GameObject ui = Root("UI Root");
		ui.AddComponent<UIRoot>();
		GameObject menuObject = Child(ui, GUIMenuLogic.GAME_OBJECT_NAME);
		GUIMenuLogic menu = menuObject.AddComponent<GUIMenuLogic>();
		menu.mainCamera = camera;
		menu.lightAnimator = light;
		GameObject carsPanel = Child(menuObject, "CarsPanel");
		carsPanel.AddComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
		carsPanel.AddComponent<UIScrollView>();
		menu.CarsGrid = Child(carsPanel, "CarsGrid");
		// Thumbnail i sits at x = 100 * i, so car3 is at 300; Program's click N sends OnClick to
		// child N of this grid.
		for(int i = 0; i < cars.Length; i++)
		{
			GameObject thumbnail = Child(menu.CarsGrid, "car" + i);
			thumbnail.transform.localPosition = new Vector3(100 * i, 0, 0);
			thumbnail.AddComponent<CarButtonInfo>();
			thumbnail.AddComponent<UISprite>();
		}
		// Fill must run before the reparenting, since Find looks objects up by the field names
		// Fill gives them.
		Fill(menu, menuObject);
		// Each group is parent:children, split on ';' then ':' then ','; for example
		// pnPurchase:lbPurchase moves lbPurchase from under the menu object to under pnPurchase,
		// and a name not found makes First throw.
		foreach(string group in Layout.Split(';'))
		{
			Transform parent = Find(menuObject, group.Split(':')[0]);
			foreach(string name in group.Split(':')[1].Split(',')) Find(menuObject, name).parent = parent;
		}
		// These objects were made by Fill, so their extra components can only be added after it.
		menu.pnAchievements.AddComponent<AchievementsPanel>();
		menu.pnConnecting.AddComponent<ConnectionTestPanel>();
		// Gives the panel a child label, which its code finds with GetComponentInChildren to write
		// its text.
		Child(menu.pnMultiplayer.gameObject, "lbFacebook").AddComponent<UILabel>();
		Child(menu.pnMultiplayerNotification.gameObject, "lbNotification").AddComponent<UILabel>();
		menu.lbPrice.gameObject.AddComponent<UILabel>();
		// lbPrice gets the remove-ads item id and a label to write the store price into.
		menu.lbPrice.purchasableId = manager.billingManager.removeAdsPurchaseId;
		menu.RATE_GOOGLE_PLAY_ID = menu.RATE_AMAZON_ID = "com.example.cargame";

		// The UI root comes last in this array, so the menu screen is activated after the store
		// screen.
		foreach(GameObject root in new[] { camera.gameObject, light.gameObject, store, ui }) root.SetActive(true);
		return menu;
	}

	// The game scene (level 1), built when the menu loads the next level.
	public static void BuildGame()
	{
		// GameLogic's Awake registers it with the Manager once this root is activated at the end.
		GameLogic game = Root("GameLogic").AddComponent<GameLogic>();
		game.instanceTraffic = game.gameObject.AddComponent<InstanceTraffic>();
		game.instanceTraffic.trafficPrefab = Prefab("AITraffic");
		game.instanceTraffic.trafficPrefab.AddComponent<AIContoller>();

		GameObject ui = Root("Game UI Root");
		ui.AddComponent<UIRoot>();
		GUIGameLogic gui = Child(ui, "GUIGameLogic").AddComponent<GUIGameLogic>();
		gui.pnLevelLoading = Child(gui.gameObject, "pnLevelLoading").AddComponent<UIPanel>();
		gui.pnPause = Child(gui.gameObject, "pnPause");
		// The pause panel starts hidden; GUIGameLogic.ActivePauseMenu shows it.
		gui.pnPause.SetActive(false);
		Child(ui, "GUIChallangeModeLogic").AddComponent<GUIChallangeModeLogic>();

		TrafficITSZoneActivation its = Root("TrafficITSZoneActivation").AddComponent<TrafficITSZoneActivation>();
		its.trafficPrefab = Prefab("ITSTraffic");

		GamePersistentInfo persistent = Root("GamePersistentInfo").AddComponent<GamePersistentInfo>();
		persistent.collectablesAllZones = Child(persistent.gameObject, "collectablesAllZones");
		persistent.networkBounds = new[] { Child(persistent.gameObject, "networkBound0"), Child(persistent.gameObject, "networkBound1") };
		foreach(GameObject bound in persistent.networkBounds) bound.SetActive(false);
		// An empty array, so the lods field is set but holds nothing.
		persistent.lods = new GameObject[0];

		InfoZone zone = Root("InfoZone").AddComponent<InfoZone>();
		zone.collectablesZoneParent = Child(zone.gameObject, "collectablesZone");
		zone.signs = Child(zone.gameObject, "signs");
		zone.infoWorkshopArray = new[] { Child(zone.gameObject, "workshop0").AddComponent<InfoWorkshop>(), Child(zone.gameObject, "workshop1").AddComponent<InfoWorkshop>() };

		// Every root is activated only after all its references are set, so each Awake sees a
		// complete object.
		foreach(GameObject root in new[] { game.gameObject, ui, its.gameObject, persistent.gameObject, zone.gameObject }) root.SetActive(true);
	}

	// Every unset field of an engine type gets an object of its type, named after the field.
	static void Fill(GUIMenuLogic menu, GameObject parent)
	{
		// Only public instance fields are visited; a field counts as unset when its value is null.
		foreach(FieldInfo field in typeof(GUIMenuLogic).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if(field.GetValue(menu) != null || notFilled.Contains(field.Name) || !typeof(Object).IsAssignableFrom(type)) continue;
			// An AudioClip is made as a bare object, not as a component on a new child.
			if(type == typeof(AudioClip)) {
				field.SetValue(menu, new AudioClip { name = field.Name });
				continue;
			}
			GameObject go = Child(parent, field.Name);
			// Because && binds before ||, menuPanel is spared only the Panel suffix test: pnShop
			// and carPanel start inactive, menuPanel stays active, and newCarUnlocked is hidden
			// through hiddenAtStart.
			go.SetActive(!(field.Name.StartsWith("pn") || field.Name.EndsWith("Panel") && field.Name != "menuPanel" || hiddenAtStart.Contains(field.Name)));
			// A GameObject field gets the new object, a Transform field its transform, and any
			// other engine type a component of that type added to it.
			field.SetValue(menu, type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : go.AddComponent(type));
		}
	}

	/// <summary>
	/// Each car is a registered prefab with a Rigidbody, CarVisuals and a child CarCamera;
	/// defaultColor equals the catalogue position, so car 3's default colour is 3.
	/// </summary>
	static InfoCar Car(string name, int position)
	{
		GameObject prefab = Prefab(name);
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<CarVisuals>();
		Child(prefab, "CarCamera").AddComponent<Camera>();
		InfoCar info = prefab.AddComponent<InfoCar>();
		info.id = 10 + position;
		info.idName = name;
		info.iconName = "icon_" + name;
		info.defaultColor = position;
		return info;
	}

	static GameObject Prefab(string name)
	{
		return Resources.Add(new GameObject(name));
	}

	/// <summary>
	/// Roots start inactive so that their components' Awake waits until a build activates them.
	/// </summary>
	static GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		return root;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Searches the parent and all its descendants by name; First throws when none matches.
	/// </summary>
	static Transform Find(GameObject parent, string name)
	{
		return parent.GetComponentsInChildren<Transform>().First(t => t.name == name);
	}
}
