/*
 * Holds driving totals and derives per-car progress from stored values: distance per car id,
 * collectables left of a car's type, and how many challenge-reward cars have a completed
 * challenge.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's driving stats: total distance, the current car's distance, collectables and challenges.
/// </summary>
public class Stats
{
	/// <summary>
	/// Read once, when a Stats is constructed.
	/// </summary>
	public float metersDrove = ObscuredPrefs.GetFloat("keyTotalDistanceDrove");
	public int carId;
	public float carMetersDrove;
	public int challengesCompleted;

	public void DistanceInitData()
	{
		carMetersDrove = SettingsManager.GetDistanceDrove(carId.ToString());
	}

	public int GetCollectablesRemainingForThisCar(InfoCar infoCar)
	{
		// Example: 12 collected gives max(10 - 12, 0) = 0 left, so AllCollectedForThisCar is true.
		return Math.Max(Collectables.PER_TYPE - ObscuredPrefs.GetInt(infoCar.collectableType + "keyCollected"), 0);
	}

	public bool AllCollectedForThisCar(InfoCar infoCar)
	{
		return GetCollectablesRemainingForThisCar(infoCar) == 0;
	}

	public void RefreshChallengesCompleted()
	{
		challengesCompleted = Manager.Instance.carsInfoPrefabs.Count(info => info.isChallangeReward && GUIMenuChallangeMode.Completed(info));
	}
}
