/*
 * Profile menu whose buttons open the create, rename or delete dialog and close this menu; rename
 * and delete pass the selected list entry's name to the dialog through SetProfile.
 */
using UnityEngine;

public class profileController : MonoBehaviour {

	public tk2dUIItem createProfile;
	public tk2dUIItem renameProfile;
	public tk2dUIItem deleteProfile;
	public tk2dUIToggleButtonGroup profileList;

	void OnEnable(){
		createProfile.OnClick += CreateProfile;
		renameProfile.OnClick += RenameProfile;
		deleteProfile.OnClick += DeleteProfile;
	}

	void OnDisable(){
		createProfile.OnClick -= CreateProfile;
		renameProfile.OnClick -= RenameProfile;
		deleteProfile.OnClick -= DeleteProfile;

	}

	void CreateProfile(){
		Instantiate (Resources.Load ("Controls/CreateProfile"));
		Destroy(gameObject);

	}
	void RenameProfile(){
		GameObject dialog;
		dialog = Instantiate (Resources.Load ("Controls/RenameProfile")) as GameObject;
		Destroy(gameObject);
		// Destroy is deferred to the end of the frame, so the list is still readable here.
		tk2dUIToggleButton selectedButton = profileList.SelectedToggleButton;
		profileButton pb=null;
		if (selectedButton != null)
			pb = selectedButton.GetComponent<profileButton> ();

		// With no selected entry the dialog opens without a name.
		if (dialog != null && pb != null)
			dialog.SendMessage ("SetProfile", pb.profileName);

	}
	void DeleteProfile(){
		GameObject dialog;
		dialog = Instantiate (Resources.Load ("Controls/DeleteProfile")) as GameObject;
		tk2dUIToggleButton selectedButton = profileList.SelectedToggleButton;
		profileButton pb=null;
		if (selectedButton != null)
			pb = selectedButton.GetComponent<profileButton> ();
		
		if (dialog != null && pb != null)
			dialog.SendMessage ("SetProfile", pb.profileName);
		Destroy(gameObject);
	}

	void Start (){
		string[] profiles = ProfileManager.GetProfilesList ();
		// Ten or more profiles remove the Create button; nine keep it.
		if (profiles.Length > 9) {
			Destroy(createProfile.gameObject);
		}


		}
	void Update () {
	
	}
}
