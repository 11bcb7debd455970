/*
 * Shows the prize as opened or closed by destroying the other child, based on the totals in the
 * menuTotalCounter on the Collected object.
 */
using UnityEngine;
 
public class prizeKubok : MonoBehaviour
{
    public int needAlmaz = 10000;
    public int needKubok = 10000;

	void Start ()
    {
        GameObject collected = GameObject.Find ("Collected");
        if (collected != null)
        {
            menuTotalCounter counter = collected.GetComponent<menuTotalCounter> ();
            if (counter != null)
            {

                // The prize stays closed only while both requirements exceed the counts; with
                // needAlmaz 50 and 60 collected, it opens even if needKubok is unmet.
                if (needAlmaz > counter.almazCount &&
                    needKubok > counter.kubokCount)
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
        }
    }
     
    // Update is called once per frame
    void Update ()
    {
         
    }
}
