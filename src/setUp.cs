/*
 * Applies app-wide settings once in Awake. It sets the target frame rate to 0 with vsync off,
 * prevents screen sleep, and allows only landscape auto-rotation. It then initializes DeviceUtil,
 * takes the tk2d platform from it, and asks TrialManager to check for a full paid version.
 */
using UnityEngine;

public class setUp : MonoBehaviour {
    void Awake(){
	    Application.targetFrameRate = 0;
        QualitySettings.vSyncCount = 0;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        
        DeviceUtil.Init();
        
        // Reads the platform after DeviceUtil.Init has run.
        tk2dSystem.CurrentPlatform = DeviceUtil.Platform();

        TrialManager.TryToSetFullPaidVersion();        
    }

	void Start () 
    {
	}
	
}
