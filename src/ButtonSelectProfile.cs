/*
 * When no profile exists at startup, opens the create-profile dialog prefilled with the system
 * user name, with Cancel disabled so a profile must be made; pressing the button opens the profile
 * selector.
 */
using UnityEngine;

public class ButtonSelectProfile : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		string[] profiles = ProfileManager.GetProfilesList ();
		if (profiles.Length == 0) {
			GameObject createProfile;
			createProfile = Instantiate (Resources.Load ("Controls/CreateProfile")) as GameObject;
			string nick = System.Environment.UserName;
			if (nick == null)
				nick = LocalizationManager.GetText ("Player");
			createProfile.SendMessage ("SetProfile", nick);
			createProfile.SendMessage ("CancelEnable", false);
		}
	}
	
	void OnButtonPressed () {
		Instantiate (Resources.Load ("Controls/SelectProfile"));
	}


}
