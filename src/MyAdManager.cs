using UnityEngine;

/// <summary>
/// Base of the ad sources that ChartBoostShow draws from at level start.
/// </summary>
public abstract class MyAdManager : MonoBehaviour
{
    /// <summary>
    /// Weight of this source in the draw; 0 leaves it out.
    /// </summary>
    public abstract int GetChance();

    /// <summary>
    /// Shows an ad if one is ready and returns the delay in seconds before the next one.
    /// </summary>
    public abstract float SafeShowAds();
}
