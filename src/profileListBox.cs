/*
 * Fills the toggle group with one radio button per profile and selects the one named by the stored
 * current profile; selecting a button pushes its name to the Username display.
 */
using UnityEngine;

public class profileListBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string [] profiles = ProfileManager.GetProfilesList ();
		float startY = 0;
		tk2dUIToggleButtonGroup group = this.GetComponent<tk2dUIToggleButtonGroup> ();
		int l_profilesCount = 0;
		foreach (string str in profiles) {
			GameObject radioButton = Instantiate(Resources.Load("Controls/RadioBtn"))as GameObject;
			radioButton.transform.parent = transform;
			radioButton.transform.localPosition = new Vector3(0,startY, 0);
			radioButton.SendMessage("SetProfileName", str);
			// Rows sit 60 units apart going down: three profiles land at y 0, -60 and -120.
			startY -= 60.0f;
			l_profilesCount ++;
		}
			// Above nine rows the scroll area two levels up gets a content length of 60 per row
			// (12 rows give 720); otherwise its scrollbar is removed.
			if (l_profilesCount > 9) {
		tk2dUIScrollableArea scrollArea = transform.parent.parent.GetComponent<tk2dUIScrollableArea>();
			if(scrollArea!=null)scrollArea.ContentLength=60*l_profilesCount;
		} else {
			tk2dUIScrollableArea scrollArea = transform.parent.parent.GetComponent<tk2dUIScrollableArea>();
			if(scrollArea!=null){
				tk2dUIScrollbar scrollbar = scrollArea.scrollBar;
				Destroy(scrollbar);
				scrollArea.scrollBar=null;
			}
		    
		}

	    tk2dUIToggleButton [] btnList= gameObject.GetComponentsInChildren<tk2dUIToggleButton>();
		group.AddNewToggleButtons(btnList);

		string currentProfile = PlayerPrefs.GetString ("profileName", "Username");

		foreach (tk2dUIToggleButton btn in btnList) {
			btn.OnToggle += ClickButton;
		}
		// When no button name matches, index 0 stays selected.
		int index = 0;
		int l_activeIndex = 0;
		foreach (tk2dUIToggleButton btn in group.ToggleBtns){
			if(btn.name == currentProfile) l_activeIndex = index;
			index++;
		}

		group.SelectedIndex = l_activeIndex;
		group.Setup ();

		// An empty stored name, as left after a deletion, is replaced by pushing the selected
		// button's name.
		if (currentProfile == string.Empty){
			ClickButton(group.SelectedToggleButton);
		}



	}

	void ClickButton(tk2dUIToggleButton control){
		profileButton pb = control.transform.GetComponent<profileButton> ();
		GameObject pname = GameObject.Find("Standalone/Profile/Username");
		if (pname != null && pb != null)
			pname.SendMessage("UpdateName", pb.profileName);

	}
}
