using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's saved settings and progress.
/// </summary>
public static class SettingsManager
{
	// Seconds left of the starter pack offer where its counter changes colour.
	public const float STARTER_PACK_2ND_STEP = 1800f;
	public const float STARTER_PACK_3ND_STEP = 600f;

	public static int GetCurrentCarSelectedId() { return ObscuredPrefs.GetInt("keyCurrentCarSelectedId"); }
	public static void SetCurrentCarSelectedId(int id) { ObscuredPrefs.SetInt("keyCurrentCarSelectedId", id); }

	public static bool GetStarterPackBoughtOrEnded() { return ObscuredPrefs.GetBool("keyStarterPackBoughtOrEnded"); }
	public static void SetStarterPackBoughtOrEnded(bool value) { ObscuredPrefs.SetBool("keyStarterPackBoughtOrEnded", value); }

	public static int GetStarterPackCount() { return ObscuredPrefs.GetInt("keyStarterPackCount"); }
	public static void SetStarterPackCount(int count) { ObscuredPrefs.SetInt("keyStarterPackCount", count); }

	// Rate counter: -1 once rated; otherwise it starts at 1.
	public static int GetRate() { return ObscuredPrefs.GetInt("keyRate", 1); }
	public static void SetRate(int rate) { ObscuredPrefs.SetInt("keyRate", rate); }

	public static void SetCarColor(int carId, int color) { ObscuredPrefs.SetInt(carId + "keyCarColor", color); }

	// The per-car key is the car id followed by "keyDistanceDroveByCar", as the menu tests for it.
	public static float GetDistanceDrove(string carId) { return ObscuredPrefs.GetFloat(carId + "keyDistanceDroveByCar"); }
	public static void SetDistanceDrove(string carId, float meters) { ObscuredPrefs.SetFloat(carId + "keyDistanceDroveByCar", meters); }
}
