/*
 * Music mute toggle: each press flips SoundManager's musicEnabled, and the renderer is visible
 * only while music is off.
 */
using UnityEngine;

public class buttonMusic : MonoBehaviour {

    float timer = 0;
    private bool myEnable = true;

    // Use this for initialization
    void Start () {
        UpdateIcon();
    }

    // Update is called once per frame
    void Update () {
        timer += Time.deltaTime;
    }

    void OnButtonPressed() {
        if (myEnable) {
            SoundManager.GetInstance().MusicEnable(!SoundManager.GetInstance().musicEnabled);
            UpdateIcon();
        }
    }

    void UpdateIcon() {
        gameObject.GetComponent<Renderer>().enabled = !SoundManager.GetInstance().musicEnabled;
    }
}
