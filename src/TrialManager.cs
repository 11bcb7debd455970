/*
 * Keeps a trial or full flag in PreviewLabs.PlayerPrefs and holds static configuration strings for
 * ads and the store page. A random GUID is stored per install on first use, and the game counts as
 * full when the stored "UID" equals that GUID, which SetFull writes. EnableAllLevels and
 * DisableAllLevels write or delete per-scene progress keys.
 */
using UnityEngine;

using System;

public class TrialManager : MonoBehaviour
{
    public static string Chartboost_AppId = "CHARTBOOST_APP_ID";     
    public static string Chartboost_App_Signature = "CHARTBOOST_APP_SIGNATURE";

	public static string AdColony_App_ID = "ADCOLONY_APP_ID";
	public static string AdColony_Zone_ID = "ADCOLONY_ZONE_ID";
	public static string AdColony_Store = ",store:google";

	public static bool needToShowAd = true;
	
	// Admob
	public static string AdMobUnitId = "ADMOB_UNIT_ID";
	
	// Unity Ads
	public static string UnityAd = "UNITY_ADS_GAME_ID";

	// Rate Us
	public static string RateUsURL = "https://play.google.com/store/apps/details?id=com.dalvetra.slingshotpuzzle&hl=ru";

    // Appodeal
    public static string AppodealID = "APPODEAL_APP_KEY";

    private static string userId = string.Empty;
    private static string fullId = "None";
        
    /// <summary>
    /// True when the application identifier contains the full-edition identifier string.
    /// </summary>
    public static bool IsFullPaid()
	{
		String id = Application.identifier;
		if (id.Contains(@"com.dd.slingshotpuzzle.full"))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Generates and saves a GUID only when none is stored, and Flush writes it at once. fullId
	/// falls back to "None".
	/// </summary>
	private static void Init()
    {
        userId = PreviewLabs.PlayerPrefs.GetString("GUID", string.Empty);
        if (userId == string.Empty)
        {
            userId = System.Guid.NewGuid().ToString();
            PreviewLabs.PlayerPrefs.SetString("GUID", userId);
            PreviewLabs.PlayerPrefs.Flush();
        }
        fullId = PreviewLabs.PlayerPrefs.GetString("UID", "None");
    }

	public static bool IsNeedToShowAds()
	{
		return IsTrial();
	}

    /// <summary>
    /// Loads the ids on first call. It is not a trial when UID matches the GUID, and in that case
    /// needToShowAd is cleared only when the app identifier is not the full edition.
    /// </summary>
    public static bool IsTrial()
    {
        if (userId == string.Empty)
        {
            Init();
        }

		if (userId == fullId) {
			if (!IsFullPaid())
			{
				needToShowAd = false;
			}
			return false;
		}
        
        return true;
    }
    /// <summary>
    /// Loads the ids first if needed, so the saved UID always matches this install's GUID.
    /// </summary>
    public static void SetFull()
    {
        if (userId == string.Empty)
        {
            Init();
        }
        fullId = userId;
        PreviewLabs.PlayerPrefs.SetString("UID", fullId);
        PreviewLabs.PlayerPrefs.Flush();
    }
    
    public static void TryToSetFullPaidVersion()
    {
    }
    
    /// <summary>
    /// Caps the count at 145 and writes Enabled 1, Almaz 3 and Kubok 1 for scenes 1 through the
    /// cap. EnableAllLevels(200) writes 145 scenes, and 0 or less writes none.
    /// </summary>
    public static void EnableAllLevels(int a_levelsCount)
    {
        if (a_levelsCount > 145) a_levelsCount = 145;

		for (int i = 1; i <= a_levelsCount; i++) {
			PreviewLabs.PlayerPrefs.SetInt (@"Scene" + i + "Enabled", 1);
			PreviewLabs.PlayerPrefs.SetInt (@"Scene" + i + "Almaz", 3);
			PreviewLabs.PlayerPrefs.SetInt (@"Scene" + i + "Kubok", 1);
		}
    }
    public static void DisableAllLevels()
    {
        // Clears keys for scenes 1 through 145, all that EnableAllLevels can set.
        for (int i = 1; i <= 145; i++) {
            PreviewLabs.PlayerPrefs.DeleteKey (@"Scene" + i + "Enabled");
            PreviewLabs.PlayerPrefs.DeleteKey (@"Scene" + i + "Almaz");
            PreviewLabs.PlayerPrefs.DeleteKey (@"Scene" + i + "Kubok");
        }
    }
}
