/*
 * Sound-effects mute toggle: each press flips SoundManager's soundEnabled, and the renderer is
 * visible only while sound is off. A Ball reads the setting in its Start.
 */
using UnityEngine;

public class buttonSound : MonoBehaviour
{
    float timer = 0;
    private bool myEnable = true;

    // Use this for initialization
    void Start()
    {
        UpdateIcon();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
    }

    void OnButtonPressed()
    {
        if (myEnable)
        {
            SoundManager.GetInstance().SoundEnable(!SoundManager.GetInstance().soundEnabled);
            UpdateIcon();
        }
    }

    void UpdateIcon()
    {
        gameObject.GetComponent<Renderer>().enabled = !SoundManager.GetInstance().soundEnabled;
    }
}
