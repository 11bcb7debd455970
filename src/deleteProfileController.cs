/*
 * Confirms deletion of the profile whose name SetProfile put in the text. After deleting, it
 * clears the Username display and the stored current name, then reopens the selector, or, when no
 * profiles remain, a create dialog whose Cancel is disabled.
 */
using UnityEngine;

public class deleteProfileController : MonoBehaviour {

	public tk2dUIItem okButton;
	public tk2dUIItem cancelButton;
	public tk2dTextMesh profileName;

	
	void OnEnable(){
		okButton.OnClick+=OKButton;
		cancelButton.OnClick+=CancelButton;	

	}

	void OnDisable(){
		okButton.OnClick-=OKButton;
		cancelButton.OnClick-=CancelButton;
	}

	void OKButton(){
		ProfileManager.DeleteProfile(profileName.text);
		GameObject pname = GameObject.Find("Standalone/Profile/Username");
		if(pname != null)
			pname.SendMessage("UpdateName", string.Empty);
		// Destroy takes effect at the end of the frame, so the steps below still run.
		Destroy(gameObject);
		string[] l_profilesList = ProfileManager.GetProfilesList ();
		if (l_profilesList.Length == 0) {
			GameObject createProfile;
			createProfile = Instantiate (Resources.Load ("Controls/CreateProfile")) as GameObject;
			createProfile.SendMessage ("CancelEnable", false);
		} else {
			Instantiate (Resources.Load ("Controls/SelectProfile"));
		}


	}
	void CancelButton(){
		Destroy(gameObject);
		Instantiate (Resources.Load ("Controls/SelectProfile"));
	}

	void SetProfile(string a_profileName){
		this.profileName.text = a_profileName;
		this.profileName.Commit ();

	}
}
