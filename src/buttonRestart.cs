/*
 * Reloads the active scene by build index. OnButtonPressed works only 0.5 s after scene start or
 * after the last frame START was held. OnButtonPressed2 reloads after 2 s with no time check.
 * SetDisabled and SetEnabled control both.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class buttonRestart : MonoBehaviour {
    float timer = 0;
	// Update is called once per frame
	void Update () {
	    timer += Time.deltaTime;

        // Holding START resets the timer every frame, so a held button fires at most once.
        if (Input.GetButton("BUTTON_START")) {
            OnButtonPressed();
            timer = 0;
        }
    }

    private bool myEnable = true;

    void OnButtonPressed() {
        if ((timer > 0.5f) && (myEnable)) {
            SoundManager.PlayAudio("end_close");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        } 
    }

    void OnButtonPressed2() {
        if (myEnable) {
            StartCoroutine(Restart());
        }
    }

    public IEnumerator Restart() {
        yield return new WaitForSeconds(2);
        SoundManager.PlayAudio("end_close");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void SetDisabled() {
        myEnable = false;
    }

    void SetEnabled() {
        myEnable = true;
    }
}
