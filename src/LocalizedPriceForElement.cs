using UnityEngine;

/// <summary>
/// Shows the store's localized price of one in-app item on this object's label.
/// </summary>
public class LocalizedPriceForElement : MonoBehaviour
{
	public string purchasableId;

	public void LocalizeLabel()
	{
		GetComponent<UILabel>().text = Unibiller.GetPurchasableItemById(purchasableId).localizedPriceString;
	}
}
