/*
 * Dialog for naming a new profile: the text is checked on each change, and OK is shown only for a
 * non-empty name that matches, ignoring case, neither an existing profile nor an all-space name.
 * OK creates the folder and pushes the name to the Username display, which also stores it as the
 * current profile.
 */
using UnityEngine;

public class createProfileController : MonoBehaviour {

	public tk2dUIItem okButton;
	public tk2dUIItem cancelButton;
	public tk2dSprite okDisabled;
	public tk2dSprite cancelDisabled;

	public tk2dUITextInput editBox;

	private string[] profiles;

	// Use this for initialization
	void Start () {
		profiles = ProfileManager.GetLowerForbiddenProfiles();
		// Start runs after any SetProfile sent right after instantiation, so this check also
		// covers a prefilled name.
		TextChange(editBox);

	
	}

	void OnEnable(){
		okButton.OnClick+=OKButton;
		cancelButton.OnClick+=CancelButton;	
		editBox.OnTextChange += TextChange; 
		editBox.InputSelected();
	}

	void OnDisable(){
		okButton.OnClick-=OKButton;
		cancelButton.OnClick-=CancelButton;
		editBox.OnTextChange -= TextChange;
	}

	void OKButton(){
	    ProfileManager.CreateProfile(editBox.Text);
		GameObject pname = GameObject.Find("Standalone/Profile/Username");
		if(pname != null)
			pname.SendMessage("UpdateName", editBox.Text);
	    Destroy(gameObject);
	}
	void CancelButton(){
        Destroy(gameObject);
	}

	void SetProfile(string a_profileName){
		this.editBox.Text = a_profileName;
	}

	void TextChange(tk2dUITextInput textInput){
		if (textInput.Text == string.Empty) {
			OKEnable(false);
			return;
		}
		foreach (string str in profiles) {
			if (str == textInput.Text.ToLower()) {
				OKEnable(false);
				return;
			}
			
		}
		OKEnable (true);


	}

	/// <summary>
	/// Swaps the live button for its disabled sprite instead of greying the button out.
	/// </summary>
	public void OKEnable(bool a_value){
		okButton.gameObject.SetActive (a_value);
		okDisabled.gameObject.SetActive (!a_value);
	}

	public void CancelEnable(bool a_value){
		cancelButton.gameObject.SetActive (a_value);
		cancelDisabled.gameObject.SetActive (!a_value);
	}
}
