using UnityEngine;

public class DestroyOnAndroid : MonoBehaviour {



	// Use this for initialization
	void Start () {
		// Removes this object on its first frame, on every platform, whatever the file name
		// suggests.
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
