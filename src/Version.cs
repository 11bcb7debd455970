/*
 * Fills the text with the game and engine versions on wake and hides it; it shows only while Left
 * Control is held or exactly three touches are down.
 */
using UnityEngine;
using TMPro;

public class Version : MonoBehaviour {
	
	// Use this for initialization
	void Awake ()
	{
		
		TextMeshPro txt = GetComponent<TextMeshPro>();
		if (txt != null)
			txt.text = "Game version : " + Application.version + '\n' + "Unity version : " + Application.unityVersion;
		GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.LeftControl) || Input.touchCount == 3)
			GetComponent<Renderer>().enabled = true;
		else
			GetComponent<Renderer>().enabled = false;
		
		
	}
}
