/*
 * Dialog for renaming the profile passed by SetProfile, which fills the box and keeps the old
 * name. Validation matches the create dialog, so OK stays hidden while the text equals any
 * existing name ignoring case, including the old name left unchanged. OK renames the folder and
 * updates the Username display and stored name; both buttons then reopen the selector.
 */
using UnityEngine;

public class renameProfileController : MonoBehaviour {

	public tk2dUIItem okButton;
	public tk2dUIItem cancelButton;
	public tk2dSprite okDisabled;
	public tk2dSprite cancelDisabled;
	public tk2dUITextInput editBox;

	string[] profiles;
	string oldName;

	// Use this for initialization
	void Start () {
		profiles = ProfileManager.GetLowerForbiddenProfiles();
		// Start follows the SetProfile sent at instantiation, so the prefilled old name is checked
		// here and, being an existing name, leaves OK hidden.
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
		ProfileManager.RenameProfile (oldName, editBox.Text);
		GameObject pname = GameObject.Find("Standalone/Profile/Username");
		if(pname != null)
			pname.SendMessage("UpdateName", editBox.Text);
		Destroy(gameObject);
		Instantiate (Resources.Load ("Controls/SelectProfile"));
	}
	void CancelButton(){
		Destroy(gameObject);
		Instantiate (Resources.Load ("Controls/SelectProfile"));
	}
	
	void SetProfile(string a_profileName){
		this.editBox.Text = a_profileName;
		oldName = a_profileName;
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
	
	public void OKEnable(bool a_value){
		okButton.gameObject.SetActive (a_value);
		okDisabled.gameObject.SetActive (!a_value);
	}
	
	public void CancelEnable(bool a_value){
		cancelButton.gameObject.SetActive (a_value);
		cancelDisabled.gameObject.SetActive (!a_value);
	}
}
