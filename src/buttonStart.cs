/*
 * Main menu start button. Escape spawns the ConfirmExit resource, and a press plays a click, sends
 * BeginSlide to every slideObject and loads SelectStage. Both actions are ignored while a
 * "Profile"-tagged object exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class buttonStart : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject[] profiles = GameObject.FindGameObjectsWithTag("Profile");
            if (profiles.Length > 0)
                return;

            Object confirmExit = Resources.Load("ConfirmExit");

            GameObject.Instantiate(confirmExit);
        }
    }

    void OnButtonPressed()
    {
        GameObject[] profiles = GameObject.FindGameObjectsWithTag("Profile");
        if (profiles.Length > 0)
            return;

        SoundManager.PlayAudio("menu_click");

        slideObject[] all = (slideObject[])FindObjectsOfType(typeof(slideObject));

        foreach (slideObject obj in all)
            obj.SendMessage("BeginSlide");

       StartCoroutine(LoadScene());
    }

    public IEnumerator LoadScene()
    {
        // slideObject tweens at 3.5 × lenght units per second over a distance of lenght, which
        // takes about 0.29 s and so finishes before this 0.35 s wait.
        yield return new WaitForSeconds(0.35f);
        SceneManager.LoadScene("SelectStage");
    }
}
