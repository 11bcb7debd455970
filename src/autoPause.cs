using UnityEngine;

public class autoPause : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Freezes scaled time for as long as this object exists.
		Time.timeScale = 0f;
	}
	void OnDestroy(){
		// Always sets normal speed, even if another scale was set earlier.
		Time.timeScale = 1.0f;

	}

	
}
