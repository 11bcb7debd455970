using UnityEngine;


public class BallForIce : MonoBehaviour
{
    float time;
	// Use this for initialization
	void Start ()
    {
	
	}

	// Update is called once per frame
	void Update ()
    {
        time += Time.deltaTime;
        // Removes itself about 0.4 s after its first update.
        if (time>0.4f)
        {
            Destroy(gameObject);
        }
	}
}
