/*
 * Returns from a level to its stage menu, using the level number taken from the active scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class buttonExitFromGame : MonoBehaviour {

    public void OnButtonPressed() {
        SoundManager.PlayAudio("menu_click");
        string name = SceneManager.GetActiveScene().name.Replace("Scene", string.Empty);
        // int.Parse throws FormatException if the scene name, with "Scene" removed, is not a
        // number.
        int curr = int.Parse(name);

        string sceneName = "SelectStage";
        // Levels come in blocks of 18: 1–18 go to Stage1, 19–36 to Stage2, 37–54 to Stage3, and so
        // on, with 127 and up going to Stage8. For example, Scene40 loads Stage3.
        if ((curr > 0) && (curr < 19)) {
            sceneName = "Stage1";
        } else if (curr < 37) {
            sceneName = "Stage2";
        } else if ((curr >= 37) && (curr < 55)) {
            sceneName = "Stage3";
        } else if ((curr >= 55) && (curr < 73)) {
            sceneName = "Stage4";
        } else if ((curr >= 73) && (curr < 91)) {
            sceneName = "Stage5";
        } else if ((curr >= 91) && (curr < 109)) {
            sceneName = "Stage6";
        } else if ((curr >= 109) && (curr < 127)) {
            sceneName = "Stage7";
        } else {
            sceneName = "Stage8";          
        }

        SceneManager.LoadScene(sceneName);
    }
}
