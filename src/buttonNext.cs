/*
 * Loads the next numbered scene, for example Scene7 to Scene8, on a press or on A. It ignores
 * presses within 0.5 s of scene start or of the last A press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class buttonNext:MonoBehaviour {
    float timer = 0;
    // Update is called once per frame
    void Update () {
	    timer += Time.deltaTime;

        if (Input.GetButtonDown("BUTTON_A")) {
            OnButtonPressed();
            timer = 0;
        }
    }

    void OnButtonPressed() {
        if (timer > 0.5f) {
            string name = SceneManager.GetActiveScene().name.Replace("Scene", string.Empty);
            int level = int.Parse(name);
            level++;
            SceneManager.LoadScene("Scene" + level);
        }
    }
}
