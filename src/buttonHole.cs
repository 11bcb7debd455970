/*
 * Page selector button. A press sends this object's name to the parent pageController's slider
 * through SetPos, then to the parent through SetActive. Click lets other code trigger the same
 * press.
 */
using UnityEngine;
using DentedPixel;

public class buttonHole : MonoBehaviour {

    // Use this for initialization
    void Start () {

	
	}

    // Update is called once per frame
    void Update() {

    }

    void OnButtonPressed() {
	    Transform parent = transform.parent;
	    if (parent != null) {
		    pageController pc = parent.GetComponent<pageController>();
		    if (pc != null) {
			    GameObject slider = pc.slider;
			    if (slider != null) {
				    sliderSelectStage s = slider.GetComponent<sliderSelectStage>();
				    if (s != null) {
					    s.SendMessage("SetPos", transform.name);
				    }
			    }
		    }
		
		    parent.SendMessage("SetActive", transform.name);	
	    }		
    }

    public void Click() {
        OnButtonPressed();
    }
}
