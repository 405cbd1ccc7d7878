/*
 * Drives the car garage through its button handlers, the way the scene's buttons call them, and
 * checks the panels, the car shown, the unlock rows and the saved selection. Each test starts from
 * the fresh menu that MenuTest builds, where only the first car is owned. Car ids in this data run
 * from 10 by grid index, so index 1 is id 11 and index 4 is id 14. Unlock progress is faked by
 * writing distance, collectable and challenge values straight into the stats and ObscuredPrefs
 * before asking the menu to re-evaluate.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class GarageTests : MenuTest
{
	[Fact]
	public void GarageBrowsesTheCarsAndSavesTheSelection()
	{
		Click("ShowSelectCar", "true");
		Assert.True(Shown(menu.pnSelectCar));
		Assert.False(Shown(menu.btPreviousCar));
		Assert.True(Shown(menu.btDriveIt));
		Assert.True(menu.mainCamera.GetComponent<Animator>().GetBool(Animator.StringToHash("ToGarage")));
		Assert.True(Logged("Ads.ShowAdmobOrHeyzap False garage garage"));

		Click("ShowNextCar");
		Assert.Equal("Pickup(Clone)", menu.currentCar.name);
		// Moving to index 1 shifts the grid's parent to x = -100.
		Assert.Equal(-100, menu.CarsGrid.transform.parent.localPosition.x);
		// Pickup is still locked, so the locked rows replace the drive button.
		Assert.True(Shown(menu.lockedParent));
		Assert.False(Shown(menu.btDriveIt));

		// A thumbnail click is sent as the grid child's OnClick message, not through Click.
		menu.CarsGrid.transform.GetChild(5).gameObject.SendMessage("OnClick");
		Assert.Equal("Muscle", CurrentCar.idName);
		Assert.False(Shown(menu.btNextCar));
		Click("ShowPreviousCar");
		Assert.Equal("Van", CurrentCar.idName);
		// After stepping back from index 5 to index 4, the thumbnail at index 4 is tinted black.
		Assert.Equal(Color.black, menu.CarsGrid.transform.GetChild(4).GetComponent<UISprite>().color);

		Click("ShowScreenshotPanel", "true");
		Assert.True(Shown(menu.pnScreenTouch));
		Assert.False(Shown(menu.pnSelectCar));
		Click("ShowScreenshotPanel", "false");
		Assert.True(Shown(menu.pnSelectCar));

		Click("SelectThisCar");
		// Van sits at grid index 4, so selecting it stores id 14.
		Assert.Equal(14, SettingsManager.GetCurrentCarSelectedId());
		Assert.True(Shown(menu.menuPanel));
		Assert.True(menu.lightAnimator.GetBool(Animator.StringToHash("ToShowroom")));
		Assert.False(menu.lightAnimator.GetBool(Animator.StringToHash("ToGarage")));

		Click("ShowSelectCar", "true");
		// Browsing to another car and then leaving the garage restores the selected car, so the
		// menu shows Van again.
		Click("ShowCar", "0");
		Click("GoMenuFromGarage");
		Assert.Equal("Van", CurrentCar.idName);
		Assert.True(Shown(menu.menuPanel));
		Assert.False(Shown(menu.pnSelectCar));
	}

	[Fact]
	public void ShowCarIgnoresTheSameIndexAndPutCarClampsOutOfRange()
	{
		// Showing index 0 again keeps the same car instance. An index of -1 falls back to index 0
		// and destroys the previous car, and Unity's bool conversion of a destroyed object is
		// false.
		GameObject car = menu.currentCar;
		Click("ShowCar", "0");
		Assert.Same(car, menu.currentCar);
		Click("ShowCar", "3");
		car = menu.currentCar;
		Click("ShowCar", "-1");
		Assert.Equal("Hatchback", CurrentCar.idName);
		Assert.False(car);
	}

	[Fact]
	public void UnlockRowsShowWhatALockedCarStillNeeds()
	{
		InfoCar[] cars = manager.carsInfoPrefabs;
		manager.stats.metersDrove = 3200;
		Click("ShowSelectCar", "true");
		Click("ShowNextCar");
		// Pickup's distance row: 5000 m are needed, and 5000 - 3200 leaves 1800 m.
		Assert.Equal("1800 m left to unlock", menu.lbDistance.text);
		Assert.Equal("checkbox_not_marked", menu.spDistanceTick.spriteName);
		Assert.True(Shown(menu.spDistance));
		Assert.False(Shown(menu.spCollectables));

		manager.stats.metersDrove = 6000;
		menu.UpdateUnlocksGUI(cars[1]);
		// At 6000 m the row reads 0 rather than -1000, so the count stops at zero.
		Assert.Equal("0 m left to unlock", menu.lbDistance.text);
		Assert.Equal("checkbox_marked", menu.spDistanceTick.spriteName);

		ObscuredPrefs.SetInt("wrenchkeyCollected", 4);
		menu.UpdateUnlocksGUI(cars[2]);
		// Four wrenches collected out of ten leaves 6, and the distance row is hidden for a
		// collectable car.
		Assert.Equal("6 collectables left", menu.lbCollectables.text);
		Assert.Equal("collectable_wrench", menu.spMiniCar.spriteName);
		Assert.Equal("checkbox_not_marked", menu.spCollectablesTick.spriteName);
		Assert.False(Shown(menu.spDistance));
		ObscuredPrefs.SetInt("wrenchkeyCollected", 10);
		menu.UpdateUnlocksGUI(cars[2]);
		Assert.Equal("checkbox_marked", menu.spCollectablesTick.spriteName);

		menu.UpdateUnlocksGUI(cars[5]);
		// Car 5 shows the challenge checkbox, and car 4 shows the daily rewards panel instead of
		// it.
		Assert.True(Shown(menu.coChallangeChk));
		Assert.Equal("checkbox_not_marked", menu.coChallangeChk.GetComponentInChildren<UISprite>().spriteName);
		menu.UpdateUnlocksGUI(cars[4]);
		Assert.True(Shown(menu.pnDailyRewards));
		Assert.False(Shown(menu.coChallangeChk));

		menu.UpdateUnlocksGUI(cars[0]);
		Assert.True(Shown(menu.btDriveIt));
		Assert.False(Shown(menu.lockedParent));
	}

	[Fact]
	public void NewCarBadgeShowsForAnUnlockedCarUntilItIsShown()
	{
		// Pickup unlocks at 5000 m, so the second check buys it and raises the new-car badge.
		// Driving or clicking it stores id 11 as the current car, after which no new unlocked car
		// is found.
		InfoCar pickup = manager.carsInfoPrefabs[1];
		Click("UpdateNewCarSprite");
		Assert.False(Shown(menu.spNewCarUnlocked));
		manager.stats.metersDrove = 5000;
		Click("UpdateNewCarSprite");
		Assert.True(pickup.isBought);
		Assert.True(Shown(menu.spNewCarUnlocked));
		menu.WasDrivedOrClicked(pickup);
		Assert.Equal(11, manager.stats.carId);
		Assert.False(menu.LookForNewUnlockedCar());
	}

	[Fact]
	public void UnlockRulesNeedEveryTaskMetAndNeverUnlockPacksOrDailyRewards()
	{
		InfoCar[] cars = manager.carsInfoPrefabs;
		ObscuredPrefs.SetInt("wrenchkeyCollected", 9);
		// Nine wrenches and only the challenge keyed 13 are not enough for car 2, which needs ten,
		// or for car 5, whose key is 15.
		ObscuredPrefs.SetBool("13keyChallangeCompleted", true);
		menu.LookForNewUnlockedCar();
		Assert.False(cars[2].isBought);
		Assert.False(cars[5].isBought);

		ObscuredPrefs.SetInt("wrenchkeyCollected", 10);
		ObscuredPrefs.SetBool("15keyChallangeCompleted", true);
		cars[5].price = 100;
		menu.LookForNewUnlockedCar();
		Assert.True(cars[2].isBought);
		Assert.False(cars[5].isBought);
		manager.stats.metersDrove = 100;
		Assert.True(menu.LookForNewUnlockedCar());
		Assert.True(cars[5].isBought);

		// Car 3's challenge was completed above, so marking it a challenge reward unlocks it. Car
		// 4, the daily rewards car, stays locked even with no pack.
		cars[3].isChallangeReward = true;
		cars[4].purchasablePack = InfoCar.PurchasablePack.none;
		menu.LookForNewUnlockedCar();
		Assert.True(cars[3].isBought);
		Assert.False(cars[4].isBought);
	}
}
