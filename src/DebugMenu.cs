/*
 * Handles the options menu and the first-run help. Start spawns helpPrefab unless the PlayerPrefs
 * key "HelpDisabled" is nonzero. Escape, a button message or an application pause opens the
 * "OptionsMenu" resource; button and pause requests honour the myEnable flag set by SetDisabled
 * and SetEnabled.
 */
using UnityEngine;

public class DebugMenu :MonoBehaviour
{

    public GameObject helpPrefab;
    bool myEnable = true;


	// Use this for initialization
	void Start () 
    {
        int helpDisabled = PlayerPrefs.GetInt("HelpDisabled", 0);
        if (helpDisabled == 0 && helpPrefab != null)
        {
            Instantiate(helpPrefab);
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
			GameObject[] profiles = GameObject.FindGameObjectsWithTag("Profile");
            // The Escape path ignores myEnable and instead opens the menu only when no object
            // tagged "Profile" exists.
            if(profiles.Length ==0)
            {
                Instantiate(Resources.Load("OptionsMenu"));
            }
        }
    }
    
    void OnButtonPressed()
    {
        if(myEnable)
        {
            Instantiate(Resources.Load("OptionsMenu"));
        }
    }

    void SetDisabled()
    {
        myEnable = false;
    }

    void SetEnabled()
    {
        myEnable = true;
    }

    void OnApplicationFocus(bool hasFocus)
    {
        Debug.Log("OnApplicationFocus "+hasFocus);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause "+pauseStatus);
        // Only pausing opens the menu; resuming, where pauseStatus is false, does nothing.
        if(pauseStatus)
        {
            OnButtonPressed();
        }
    }
}
