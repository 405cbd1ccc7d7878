// Stand-in for Unibill, the in-app billing plug-in (billing is not rebuilt). It answers as an unpaid
// store: balances start at 0, nothing has been bought, and a purchase fails unless a test's own call
// sets what the biller answers or what has been bought.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }
public enum PurchaseResult { Failed, Cancelled, Completed }

public class PurchasableItem
{
	public string Id;
	public string localizedPriceString = "";
}

namespace Unibill
{
	public class PurchaseEvent { public PurchasableItem PurchasedItem; }
}

public static class Unibiller
{
	static readonly Dictionary<string, decimal> balances = new Dictionary<string, decimal>();
	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
	// How often each item was bought: set only by a test's own call, or by a purchase it let complete.
	public static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

	public static decimal GetCurrencyBalance(string currencyId) { return balances.TryGetValue(currencyId, out decimal balance) ? balance : 0; }

	// Debits only when the balance covers the amount.
	public static void DebitBalance(string currencyId, decimal amount)
	{
		if(GetCurrencyBalance(currencyId) >= amount) balances[currencyId] = GetCurrencyBalance(currencyId) - amount;
	}

	public static int GetPurchaseCount(string itemId) { return purchaseCounts.TryGetValue(itemId, out int count) ? count : 0; }

	public static PurchasableItem GetPurchasableItemById(string itemId)
	{
		if(!items.ContainsKey(itemId)) items[itemId] = new PurchasableItem { Id = itemId };
		return items[itemId];
	}
}

// The store behind Manager.unibill: reports each purchase as answer says, Failed unless a test set it.
public class Biller
{
	public event Action<UnibillState> onBillerReady;
	public event Action<Unibill.PurchaseEvent> onPurchaseComplete;
	public event Action<PurchasableItem> onPurchaseCancelled;
	public event Action<PurchasableItem> onPurchaseFailed;
	public event Action<bool> onTransactionsRestored;
	public PurchaseResult answer = PurchaseResult.Failed;

	public void Initialise() { onBillerReady?.Invoke(UnibillState.SUCCESS); }

	// Offline: there is nothing to restore.
	public void RestoreTransactions() { onTransactionsRestored?.Invoke(false); }

	public void InitiatePurchase(PurchasableItem item)
	{
		Debug.Log("Unibill purchase " + item.Id + ": " + answer);
		if(answer == PurchaseResult.Completed) {
			Unibiller.purchaseCounts[item.Id] = Unibiller.GetPurchaseCount(item.Id) + 1;
			onPurchaseComplete?.Invoke(new Unibill.PurchaseEvent { PurchasedItem = item });
		}
		else if(answer == PurchaseResult.Cancelled) onPurchaseCancelled?.Invoke(item);
		else onPurchaseFailed?.Invoke(item);
	}
}
