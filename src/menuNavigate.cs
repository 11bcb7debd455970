/*
 * Loads sceneName when this menu item is activated, either through OnButtonPressed, which
 * MenuTouchManager sends to objects named with "button", or by keys: Escape or B on the back
 * button, A on an enabled stage. Activation is refused during the first half second and while the
 * object is below full x scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class menuNavigate : MonoBehaviour
{
    public float timer = 0f;
    public string sceneName;
    bool alreadyClicked = false;
 
    // Use this for initialization
    void Start ()
    {
 
    }
     
    // Update is called once per frame
    void Update ()
    {

        timer += Time.deltaTime;

        if (!alreadyClicked)
        {
            if (Input.GetKeyUp (KeyCode.Escape) || Input.GetButtonDown ("BUTTON_B"))
            {
                if (name == "buttonBack")
                {
                    OnButtonPressed ();
                }
            }

            if (Input.GetButton ("BUTTON_A"))
            {
                // A stage item responds only at full scale and only when its StageEnabled child's
                // renderer is enabled.
                if (sceneName.StartsWith ("Stage"))
                {
                    if (transform.localScale.x < 0.999f) return;

                    Transform stageEnabled = transform.Find ("StageEnabled");
                    bool stageIsEnabled = false;
                    if (stageEnabled.GetComponent<Renderer> () != null) stageIsEnabled = stageEnabled.gameObject.GetComponent<Renderer> ().enabled;
                    if (stageIsEnabled)
                    {
                        OnButtonPressed ();
                    }
                }
            }
        }
    }
     
    public void OnButtonPressed()
    {
        if (timer > 0.5f)
        {
            if (transform.localScale.x < 0.999f) return;

            // Setting the timer to -10 means another 10.5 seconds must pass before it exceeds 0.5;
            // alreadyClicked blocks the keys outright.
            timer = -10f;
            SoundManager.PlayAudio ("menu_click");
 
            AlphaManager alphaManager = FindObjectOfType (typeof(AlphaManager)) as AlphaManager;

            // With an AlphaManager the scene loads after a fade-out and a half-second wait;
            // without one it loads at once.
            if (alphaManager != null)
            {
                alphaManager.SendMessage ("FadeOut");
                StartCoroutine (LoadScene ());
            }
            else
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene (sceneName);
            }

            alreadyClicked = true;
        }
    }
 
    public IEnumerator LoadScene()
    {
        yield return new WaitForSeconds (0.5f);
  
        AlphaManager manager = FindObjectOfType (typeof(AlphaManager)) as AlphaManager;
        if (manager != null)
        {
            manager.SendMessage ("FadeOff");
        }

        UnityEngine.SceneManagement.SceneManager.LoadScene (sceneName);
    }
}
