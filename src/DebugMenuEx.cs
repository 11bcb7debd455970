/*
 * Spawns helpPrefab on start unless "HelpDisabled" is set in PlayerPrefs; its OnButtonPressed
 * accepts the message and does nothing.
 */
using UnityEngine;

public class DebugMenuEx :MonoBehaviour
{


    public GameObject helpPrefab;


	// Use this for initialization
	void Start () 
    {
        int helpDisabled = PlayerPrefs.GetInt("HelpDisabled", 0);
        if (helpDisabled == 0 && helpPrefab != null)
        {
            Instantiate(helpPrefab);
        }
    }
    
    void OnButtonPressed()
    {
    }
}
