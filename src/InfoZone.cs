using UnityEngine;

public class InfoZone : MonoBehaviour {

	public InfoWorkshop[] infoWorkshopArray;
	public GameObject collectablesZoneParent;
	public GameObject signs;
	
	public void DisableWorkshops()
	{
		foreach(InfoWorkshop infoWorkshop in infoWorkshopArray) {
			infoWorkshop.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs when a zone loads; the collectables parent is set even when challenge mode is off.
	/// </summary>
	void Start() {
		//Challange Mode
			MySingleton<Manager>.Instance.gameLogic.actualZoneCollectablesParent = collectablesZoneParent;
		if(MySingleton<Manager>.Instance.isChallangeAvailable)
		{
			//Eliminar los collectables de la zona actual
			if(MySingleton<Manager>.Instance.gameLogic.challangeInProgress)
			{
				// During a challenge the zone's own collectables are hidden.
				if(collectablesZoneParent)collectablesZoneParent.SetActive(false);
			}
		
			//Activar el trafico de la zona actual
			if(MySingleton<Manager>.Instance.trafficSystem == Manager.TrafficSystem.AIContollerCity)
			{
				// Only Traffic mode with an assigned prefab gives the challenge manager an AI
				// controller.
				if(MySingleton<Manager>.Instance.gameMode == Manager.GameMode.Traffic && MySingleton<Manager>.Instance.gameLogic.instanceTraffic.trafficPrefab)
					MySingleton<Manager>.Instance.challangeModeManager._aiContollerCity = MySingleton<Manager>.Instance.gameLogic.instanceTraffic.trafficPrefab.GetComponent<AIContoller>();
			}
			else if(MySingleton<Manager>.Instance.trafficSystem == Manager.TrafficSystem.ITStraffic)
			{
			}

			//Eliminar pantalla backscreen
			if(MySingleton<Manager>.Instance.guiGameLogic && MySingleton<Manager>.Instance.guiGameLogic.pnLevelLoading)
					NGUITools.SetActive(MySingleton<Manager>.Instance.guiGameLogic.pnLevelLoading.gameObject, false);
			 
			 //Setear los carteles de giroir y todireita
			if(MySingleton<Manager>.Instance.guiChallangeModeLogic)
			{
				// The challenge screen uses the signs of whichever zone started last.
				MySingleton<Manager>.Instance.guiChallangeModeLogic.signs = signs;
			}
			
		}
		
		//pongo el traffic en el sitio que toca si no he comenzado la course
		if(MySingleton<Manager>.Instance.gameMode == Manager.GameMode.Traffic && 
			MySingleton<Manager>.Instance.trafficSystem == Manager.TrafficSystem.ITStraffic && !MySingleton<Manager>.Instance.gameLogic.challangeInProgress)
		{
			//Matar el traffic de la anterior zona y crear en la actual
			GameObject traffic = GameObject.Find("TrafficITSZoneActivation");
			
			// Traffic is rebuilt only if the activator exists; without it the zone keeps no ITS
			// traffic.
			if(traffic != null)
			{
				traffic.GetComponent<TrafficITSZoneActivation>().DeleteTraffic();
				traffic.GetComponent<TrafficITSZoneActivation>().CreateTraffic();
			}
			
			
		}
	}

}
