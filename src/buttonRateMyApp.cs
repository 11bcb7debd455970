/*
 * A rate button that removes itself for good once the "Rated" preference is 1. It is set on press,
 * unless a "Profile"-tagged object exists.
 */
using UnityEngine;

public class buttonRateMyApp : MonoBehaviour
{

    void Start()
    {
        if (PlayerPrefs.GetInt("Rated", 0) == 1)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {

    }

    void OnButtonPressed()
    {
        GameObject[] profiles = GameObject.FindGameObjectsWithTag("Profile");
        if (profiles.Length > 0)
            return;

        Destroy(gameObject);

        PlayerPrefs.SetInt("Rated", 1);
    }
}
