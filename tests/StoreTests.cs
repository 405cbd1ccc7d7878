/*
 * Runs the menu's purchase paths against the test store, which is unpaid and empty after MenuTest
 * starts: opening the shop for a locked car, the credit offers, store entry points, remove-ads and
 * starter pack purchases and billing callbacks. AMenu's paid flag and the unibill answer decide
 * whether a purchase completes. Billing results go to the screen that is current at the time, and
 * the menu's handlers must stay registered once across reactivation. Unibiller keeps static state,
 * so any value that Start does not reset is put back by the test that changes it.
 */
using UnityEngine;
using Xunit;

public class StoreTests : MenuTest
{
	/// <summary>
	/// Opens the garage and moves to Pickup, id 11, which is locked on a fresh start.
	/// </summary>
	void ShowLockedPickup()
	{
		Click("ShowSelectCar", "true");
		Click("ShowNextCar");
	}

	[Fact]
	public void UnpaidShopBuysNothing()
	{
		ShowLockedPickup();
		menu.OpenStore();
		// The shop message carries the current car's id, which is 11 here.
		Assert.True(Logged("AMenu.showOpenShopMsg(11) paid: False"));
		Assert.False(CurrentCar.isBought);
		Assert.False(Logged("CarUnlocked"));
	}

	[Fact]
	public void PaidShopBuysAndSelectsTheCar()
	{
		ShowLockedPickup();
		AMenu.mInstance.paid = true;
		menu.OpenStore();
		// A paid shop buys Pickup, selects id 11, shows 0 credits and returns to the menu.
		Assert.True(manager.carsInfoPrefabs[1].isBought);
		Assert.True(Logged("Analytics CarUnlocked Pickup currency_car"));
		Assert.Equal(11, SettingsManager.GetCurrentCarSelectedId());
		Assert.Equal("0", menu.lbCreditsMenu.text);
		Assert.True(Shown(menu.menuPanel));
	}

	[Fact]
	public void OffersAskForTheMissingCreditsAndConfirmationShowsThePrice()
	{
		ShowLockedPickup();
		Unibiller.DebitBalance("credits", -1200);
		menu.ShowOffersPanel(true);
		// With 1200 credits the offers panel asks for 2300 more, while the purchase confirmation
		// shows a price of 5000 credits.
		Assert.Equal("You need 2300 more credits", menu.lbPurchaseInfo.text);
		Assert.True(Shown(menu.pnPurchaseInfo));
		Click("HidePurchaseInfoPanel");
		Assert.False(Shown(menu.pnPurchaseInfo));

		Click("ShowConfirmationBuyCar", "true");
		Assert.True(Shown(menu.pnPurchase));
		Assert.Equal("5000 credits", menu.lbPurchase.text);
		Click("ShowConfirmationBuyCar", "false");
		Assert.False(Shown(menu.pnPurchase));
	}

	[Fact]
	public void StoreEntriesSetTheInitDataAndExitRestoresTheCamera()
	{
		Click("ShowPanelInfo", "title", "");
		Assert.Equal("title", manager.storeInitData.titleInfo);
		Assert.True(manager.storeInitData.InfoStore);
		// Each entry logs the current car's id: 10 for the first car, then 13 after ShowCar 3 for
		// the three later entries.
		Assert.True(Logged("AMenu.showOpenShopMsg(10)"));
		Click("ShowCar", "3");
		Click("OpenPackStore");
		Assert.Equal(InfoCar.PurchasablePack.pack1, manager.storeInitData.packID);
		Click("OpenDailyRewards");
		Assert.True(manager.storeInitData.storeDailyRewards);
		Click("OpenCompleteTask");
		Assert.Equal(3, Count("AMenu.showOpenShopMsg(13)"));

		Camera storeCamera = manager.guiStoreLogic.mainCamera;
		storeCamera.enabled = false;
		storeCamera.gameObject.SetActive(false);
		// All three flags are raised and the store camera is turned off, so ExitStore must turn
		// the camera back on, drop the reference and clear every flag.
		manager.storeInitData.storeAlreadyLoaded = manager.storeInitData.storeFromCarPacks = manager.alreadyLoaded = true;
		Click("ExitStore");
		Assert.True(storeCamera.enabled);
		Assert.True(Shown(storeCamera));
		Assert.Null(manager.guiStoreLogic.mainCamera);
		Assert.False(manager.storeInitData.storeAlreadyLoaded || manager.storeInitData.storeFromCarPacks || manager.alreadyLoaded);
	}

	[Fact]
	public void RemoveAdsFailsUnpaidAndHidesTheButtonWhenBought()
	{
		Click("RemoveAds");
		Assert.True(Logged("Analytics IAPClicked remove_ads main_menu"));
		Assert.True(Logged("Unibill purchase remove_ads: Failed"));
		Assert.Equal("The purchase failed", manager.storeInitData.titleInfo);
		Assert.Equal("Check your internet connection", manager.storeInitData.textInfo);
		Assert.NotNull(manager.currentLoadingPurchasePanel);
		// The loading panel reference is set but destroyed, which Unity's bool conversion reports
		// as false.
		Assert.False(manager.currentLoadingPurchasePanel);
		Assert.True(Shown(menu.btRemoveAds));

		manager.unibill.answer = PurchaseResult.Completed;
		Click("RemoveAds");
		// A completed purchase counts once and hides the button.
		Assert.Equal(1, Unibiller.GetPurchaseCount("remove_ads"));
		Assert.False(Shown(menu.btRemoveAds));
	}

	[Fact]
	public void BillingResultsReachTheCurrentScreen()
	{
		manager.unibill.RestoreTransactions();
		Assert.Equal("Your purchases could not be restored", manager.storeInitData.titleInfo);
		Assert.Equal("Check your internet connection", manager.storeInitData.textInfo);
		menu.PurchasesRestored(true);
		Assert.Equal("Your purchases were restored", manager.storeInitData.titleInfo);
		// A successful restore sets a single space as the info text.
		Assert.Equal(" ", manager.storeInitData.textInfo);

		manager.unibill.answer = PurchaseResult.Cancelled;
		manager.unibill.InitiatePurchase(Unibiller.GetPurchasableItemById("remove_ads"));
		Assert.Equal("The purchase was cancelled", manager.storeInitData.titleInfo);
		Assert.Equal("You have not been charged", manager.storeInitData.textInfo);

		// The price label is filled from the localized price when billing initialises. The string
		// is reset at the end because Start does not clear it.
		Unibiller.GetPurchasableItemById("remove_ads").localizedPriceString = "1,99 €";
		manager.unibill.Initialise();
		Assert.Equal("1,99 €", menu.lbPrice.GetComponent<UILabel>().text);

		manager.unibill.answer = PurchaseResult.Completed;
		manager.unibill.InitiatePurchase(Unibiller.GetPurchasableItemById("remove_ads"));
		// The store is re-enabled between two completed purchases, yet the menu's handler logs
		// only once.
		manager.guiStoreLogic.gameObject.SetActive(false);
		manager.guiStoreLogic.gameObject.SetActive(true);
		manager.unibill.InitiatePurchase(Unibiller.GetPurchasableItemById("remove_ads"));
		Assert.Equal(1, Count("GUIMenuLogic - PurchaseCompleted"));
		Unibiller.GetPurchasableItemById("remove_ads").localizedPriceString = "";
	}

	[Fact]
	public void StarterPackCountdownChangesColourAndEndsTheOffer()
	{
		Color[] colours = manager.cronoColors;
		// Places the offer's start 1600 s back, which gives the first colour and the matching
		// popup text. At 2600 s it turns orange, and at 3500 s it turns red with under two minutes
		// shown. At 3700 s the offer ends and the store button returns.
		manager.startingTime = Time.realtimeSinceStartup - 3600 + 2000;
		Time.Advance(2.5f);
		Assert.Equal(colours[0], menu.lbCounteroffer.color);
		Assert.Equal(menu.lbCounteroffer.text, menu.lbCounterofferPopup.text);
		manager.startingTime -= 1000;
		Time.Advance(2.5f);
		Assert.Equal(colours[1], menu.lbCounterofferPopup.color);
		Assert.Equal("SP_OrangeIcon", menu.spColorStarterPack.spriteName);
		manager.startingTime -= 900;
		Time.Advance(2.5f);
		Assert.Equal(colours[2], menu.lbCounteroffer.color);
		Assert.Equal("SP_RedIcon", menu.spColorStarterPack.spriteName);
		Assert.Matches("^00:0[01]:[0-9]{2}$", menu.lbCounteroffer.text);

		manager.startingTime -= 200;
		Time.Advance(2.5f);
		Assert.True(SettingsManager.GetStarterPackBoughtOrEnded());
		Assert.False(Shown(menu.WgStarterPackButtons));
		Assert.True(Shown(menu.btStore));
	}

	[Fact]
	public void StarterPackBuyHidesTheOfferAndCloseWaitsForTheDoor()
	{
		NGUITools.SetActive(menu.pnStarterPack.gameObject, true);
		NGUITools.SetActive(menu.StarterPackDoor.gameObject, true);
		NGUITools.SetActive(menu.pnDoor.gameObject, true);
		// Closing waits while pnDoor is active, and only the second call hides the panel and the
		// door.
		Click("CloseStarterPack");
		Assert.True(Shown(menu.pnStarterPack));
		NGUITools.SetActive(menu.pnDoor.gameObject, false);
		Click("CloseStarterPack");
		Assert.False(Shown(menu.pnStarterPack));
		Assert.False(Shown(menu.StarterPackDoor));

		NGUITools.SetActive(menu.pnStarterPack.gameObject, true);
		NGUITools.SetActive(menu.StarterPackDoor.gameObject, true);
		// Buying hides the offer even though the unpaid purchase fails, and leaves both starter
		// pack flags false.
		Click("BuyStarterPack");
		Assert.False(Shown(menu.pnStarterPack) || Shown(menu.StarterPackDoor));
		Assert.True(Logged("Unibill purchase starter_pack_offer: Failed"));
		Assert.False(manager.starterPackBought);
		Assert.False(manager.starterPackPanelIsActive);
	}
}
