using UnityEngine;

/// <summary>
/// Base of the ad sources that ChartBoostShow draws from at level start. Each source tells whether
/// its service is initialised and has an ad ready, shows one, and caches the next.
/// </summary>
public abstract class MyAdManager : MonoBehaviour
{
    public int chance = 1;
    public float showDelay = 180.0f;
    public float retryDelay = 30.0f;

    public abstract void CashAds();

    protected abstract bool IsInitialized();

    protected abstract bool IsReady();

    protected abstract void Show();

    /// <summary>
    /// Weight of this source in the draw; 0 leaves it out, as does a service not yet initialised.
    /// </summary>
    public int GetChance()
    {
        return IsInitialized() ? chance : 0;
    }

    /// <summary>
    /// Shows an ad if one is ready and returns the delay in seconds before the next one; with
    /// nothing ready it caches one and asks to try again soon.
    /// </summary>
    public float SafeShowAds()
    {
        if (IsReady())
        {
            Debug.Log(name + ": show");
            Show();
            return showDelay;
        }

        Debug.Log(name + ": not ready");
        CashAds();
        return retryDelay;
    }
}
