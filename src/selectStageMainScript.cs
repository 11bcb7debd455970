/*
 * Has no behaviour: both lifecycle methods are empty.
 */
using UnityEngine;

public class selectStageMainScript : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {	
	}
}
