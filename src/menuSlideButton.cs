/*
 * Pressing the button calls the stage slider's OnEnded with the vector (dir, 0); the slider is
 * looked up at Start.
 */
using UnityEngine;

public class menuSlideButton : MonoBehaviour {
	public sliderSelectStage slider;
	public float dir=5.0f;
	// Use this for initialization
	void Start () {
		slider = FindObjectOfType<sliderSelectStage> ();

	}
	
	void OnButtonPressed()
	{
		slider.OnEnded(new Vector2(dir,0.0f));
	}
}
