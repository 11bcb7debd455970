/*
 * Queries TrialManager.IsTrial during Awake and has no other behavior.
 */
using UnityEngine;

public class destroyOnFullVersion : MonoBehaviour
{
    void Awake()
    {
        if (!TrialManager.IsTrial())
        {
        }
    }

    void Start()
    {
    }
}
