using System;

/// <summary>
/// Hands every billing event on to the current screen (Manager.Instance.guiCurrentLogic) and raises
/// StarterPackBoughtEvent, with the pack stored as bought, when the starter pack purchase completes.
/// </summary>
public class BillingManager
{
	public string removeAdsPurchaseId = "remove_ads";
	public string removeAdsOfferPurchaseId = "remove_ads_offer";
	public string starterPackOfferId = "starter_pack_offer";

	public event Action StarterPackBoughtEvent;

	public BillingManager(Biller biller)
	{
		biller.onBillerReady += state => CurrentScreen().BillerInitialized(state);
		biller.onPurchaseComplete += PurchaseCompleted;
		biller.onPurchaseCancelled += item => CurrentScreen().PurchaseCanceled(item);
		biller.onPurchaseFailed += item => CurrentScreen().PurchaseFailed(item);
		biller.onTransactionsRestored += success => CurrentScreen().PurchasesRestored(success);
	}

	private void PurchaseCompleted(Unibill.PurchaseEvent purchase)
	{
		if(purchase.PurchasedItem.Id == starterPackOfferId) {
			SettingsManager.SetStarterPackBoughtOrEnded(true);
			if(StarterPackBoughtEvent != null) StarterPackBoughtEvent();
		}
		CurrentScreen().PurchaseCompleted(purchase);
	}

	// Every billing answer ends the wait, so the purchase loading panel goes first.
	private static GUILogic CurrentScreen()
	{
		NGUITools.Destroy(Manager.Instance.currentLoadingPurchasePanel);
		return Manager.Instance.guiCurrentLogic;
	}
}
