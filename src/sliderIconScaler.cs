/*
 * Shrinks an icon every frame as it moves horizontally away from x = 1024, with an option to keep
 * full size on one side of that line.
 */
using UnityEngine;

public class sliderIconScaler : MonoBehaviour {
    /// <summary>
    /// DisableOnLeft keeps full scale right of centre, and DisableOnRight keeps full scale left of
    /// centre.
    /// </summary>
    public enum ScaleStates
    {
        All,
        DisableOnLeft,
        DisableOnRight,
    }

    public ScaleStates scaleState;

    void Start () {
	
	}
	
	void Update () {
		Vector3 screenCenter = new Vector3(1024, 768, 0);

        float aX = Mathf.Abs(transform.position.x - screenCenter.x);
        float aScale = 1f;

        // Within 100 units the scale stays 1; beyond that it is 1200/(1100+aX). aX=100 gives 1.0
        // and aX=500 gives 0.75, so the size does not jump at the threshold.
        if (aX > 100)
        {            
            aScale = 1200/(1100 + aX);
        }

        if (scaleState == ScaleStates.DisableOnLeft)
        {
            if (transform.position.x > screenCenter.x)
            {
                aScale = 1f;
            }
        }

        if (scaleState == ScaleStates.DisableOnRight)
        {
            if (transform.position.x < screenCenter.x)
            {
                aScale = 1f;
            }
        }

        transform.localScale = new Vector3(aScale, aScale, aScale);
	}
}
