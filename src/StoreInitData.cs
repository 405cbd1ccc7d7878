/// <summary>
/// What the store screen opens with.
/// </summary>
public class StoreInitData
{
	public bool storeAlreadyLoaded;
	public bool storeFromCarPacks;
	public bool storeDailyRewards;
	public bool InfoStore;
	public string titleInfo;
	public string textInfo;
	public InfoCar.PurchasablePack packID;
}
