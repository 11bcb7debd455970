/*
 * Shows an interstitial ad at scene start in trial builds, at most once per delay window. One
 * MyAdManager is picked at random, weighted by GetChance, and the delay it returns is stored in
 * the static nextShowTime, which outlives scene loads and is read by PluginInit's debug entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChartBoostShow : MonoBehaviour
{
    public static float nextShowTime = 0;

    static int GetTotalVer()
    {
        int total = 0;
        MyAdManager[] allAdManagers = GameObject.FindObjectsOfType<MyAdManager>();
        foreach (var manager in allAdManagers)
        {
            total += manager.GetChance();
        }

        return total;
    }

    private float safeShowRandomAds()
    {
        int totalVer = GetTotalVer();
        if (totalVer == 0)
        {
            Debug.Log("Ad disabled");

            // With no weight at all, a very large delay pushes the next attempt far into the
            // future.
            return 999999.0f;
        }

        int randVer = UnityEngine.Random.Range(0, totalVer);

        Debug.Log("select   " + randVer);

        MyAdManager[] allAdManagers = GameObject.FindObjectsOfType<MyAdManager>();

        foreach (var manager in allAdManagers)
        {
            var managerVer = manager.GetChance();

            // Weighted pick: with chances 3 and 1 the total is 4; randVer 0 to 2 selects the
            // first, while 3 minus 3 gives 0, which is below 1 and selects the second.
            if (randVer < managerVer)
            {
                Debug.Log("AdManager  " + manager);
                return manager.SafeShowAds();
            }

            randVer -= managerVer;
        }

        return 0.0f;
    }

    void Start()
    {
        // TryParse writes 0 when parsing fails, so a scene whose name is not a number after
        // removing "Scene" ends up at 0 and shows no ad.
        int curLvl = 200;

        string str = SceneManager.GetActiveScene().name.Replace("Scene", string.Empty);
        int.TryParse(str, out curLvl);

        if (curLvl < 12)
        {
            return;
        }

        if (!TrialManager.IsTrial())
        {
            Debug.Log("FULL VERSION");

            return;
        }

        if (nextShowTime > Time.realtimeSinceStartup)
        {
            Debug.Log("next show time   " + (nextShowTime - Time.realtimeSinceStartup));
            return;
        }

        SetUpNextAdTime(safeShowRandomAds());
    }

    private void SetUpNextAdTime(float a_delay)
    {
        nextShowTime = Time.realtimeSinceStartup + a_delay;
    }
}
