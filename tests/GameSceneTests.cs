/*
 * Loads the traffic game through the menu and checks how the scene is wired into the manager: the
 * persistent collectables and network bounds, the current zone's collectables, signs, traffic
 * instance and workshops, and, in a challenge, the AI controller in place of zone traffic.
 */
using UnityEngine;
using Xunit;

public class GameSceneTests : MenuTest
{
	void LoadTrafficGame(bool challenge)
	{
		Click("GoToTrafficGame");
		// Advance(0) still runs one frame, at whose end the pending level is built; the flags
		// below are set before the second frame runs Start on the new scene's behaviours.
		Time.Advance(0);
		manager.gameLogic.challangeInProgress = challenge;
		if(challenge) manager.trafficSystem = Manager.TrafficSystem.AIContollerCity;
		Time.Advance(0);
	}

	[Fact]
	public void PersistentInfoHandsOnCollectablesAndEnablesBounds()
	{
		LoadTrafficGame(false);
		GamePersistentInfo persistent = Object.FindObjectOfType<GamePersistentInfo>();
		Assert.Same(persistent.collectablesAllZones, manager.gameLogic.persistentCollectablesParent);
		Assert.False(Shown(persistent.networkBounds[0]));
		persistent.EnableNetworkBounds();
		Assert.True(Shown(persistent.networkBounds[0]) && Shown(persistent.networkBounds[1]));
	}

	[Fact]
	public void ZoneLoadRebuildsItsTrafficAndDisablesWorkshops()
	{
		LoadTrafficGame(false);
		InfoZone zone = Object.FindObjectOfType<InfoZone>();
		Assert.Same(zone.collectablesZoneParent, manager.gameLogic.actualZoneCollectablesParent);
		Assert.True(Shown(zone.collectablesZoneParent));
		Assert.False(Shown(manager.guiGameLogic.pnLevelLoading));
		Assert.Same(zone.signs, manager.guiChallangeModeLogic.signs);
		Assert.Equal(1, GameObject.Find("TrafficITSZoneActivation").transform.childCount);
		zone.DisableWorkshops();
		Assert.False(Shown(zone.infoWorkshopArray[0]) || Shown(zone.infoWorkshopArray[1]));
	}

	[Fact]
	public void ZoneLoadInAChallengeHidesCollectablesAndHandsOnTheAiController()
	{
		LoadTrafficGame(true);
		InfoZone zone = Object.FindObjectOfType<InfoZone>();
		Assert.False(Shown(zone.collectablesZoneParent));
		Assert.Same(manager.gameLogic.instanceTraffic.trafficPrefab.GetComponent<AIContoller>(), manager.challangeModeManager._aiContollerCity);
		// In a challenge the zone activation holds no traffic instance, against one in free play.
		Assert.Equal(0, GameObject.Find("TrafficITSZoneActivation").transform.childCount);
	}
}
