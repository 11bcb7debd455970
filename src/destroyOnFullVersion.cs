using UnityEngine;

public class destroyOnFullVersion : MonoBehaviour
{
    public destroyOnFullVersion()
    {
    }

    void Awake()
    {
        // Has no effect in either version.
        if (!TrialManager.IsTrial())
        {
        }
    }

    void Start()
    {
    }
}
