/*
 * On press, sends the message method name to the "PluginManager" object through SendMessage, with
 * a cooldown.
 */
using UnityEngine;

public class buttonSenMessageToPlugin : MonoBehaviour
{
    public string message;

    private float timer = 0;
    public float timerValue = -5;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        timer += Time.deltaTime;
    }

    void OnButtonPressed()
    {
        // The timer starts at 0, so the first press is accepted after the first frame.
        if(timer > 0.0f)
        {
            GameObject obj = GameObject.Find("PluginManager");

            if(obj != null)
            {
                obj.SendMessage(message);
                // Resetting to timerValue (default -5) blocks presses for 5 seconds; if no
                // PluginManager is found, no cooldown starts.
                timer = timerValue;
            }
        }
    }
}
