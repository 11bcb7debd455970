/*
 * Keeps the Opened child when the value stored under levelName plus "Enabled" is nonzero,
 * otherwise the Closed child, and destroys the other; a missing key counts as closed.
 */
using UnityEngine;
 
public class prizeLevel : MonoBehaviour
{
    public string levelName = string.Empty;
 
    void Start ()
    {
        int levelIsOpen = PreviewLabs.PlayerPrefs.GetInt (levelName + "Enabled", 0);

        if (levelIsOpen == 0)
        {
            Transform trOpened = transform.Find ("Opened");
            if (trOpened != null) Destroy (trOpened.gameObject);
        }
        else
        {
            Transform trClosed = transform.Find ("Closed");
            if (trClosed != null) Destroy (trClosed.gameObject);
        }
    }
     
    // Update is called once per frame
    void Update ()
    {
 
    }
}
