/*
 * Shows its renderer while the saved HelpDisabled value is nonzero. Each press flips the value
 * between 0 and 1, saves it to PlayerPrefs and updates visibility. It shares the key with
 * buttonDisableHelp.
 */
using UnityEngine;

public class buttonHelp : MonoBehaviour {

    float timer = 0;

    private int myValue = 0;
    private bool myEnable = true;

    // Use this for initialization
    void Start() {
        myValue = PlayerPrefs.GetInt("HelpDisabled", 0);
        UpdateIcon();
    }

    // Update is called once per frame
    void Update() {
        timer += Time.deltaTime;
    }

    void OnButtonPressed() {
        if (myEnable) {
            if (myValue != 0) {
                myValue = 0;                
            } else {
                myValue = 1;               
            }
            UpdateIcon();
            PlayerPrefs.SetInt("HelpDisabled", myValue);
        }
    }

    void UpdateIcon() {
        if (myValue != 0) {
            gameObject.GetComponent<Renderer>().enabled = true;
        } else  {
            gameObject.GetComponent<Renderer>().enabled = false;
        }
    }
}
