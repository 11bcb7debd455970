/*
 * Shows profileName on both text meshes at Start; SetProfileName also renames the GameObject,
 * which profileListBox matches against the stored current profile.
 */
using UnityEngine;

public class profileButton : MonoBehaviour {

	public tk2dTextMesh textOut;
	public tk2dTextMesh textOver;
	public string profileName="test";
	// Use this for initialization
	void Start () {
		textOut.text = profileName;
		textOut.Commit ();
		textOver.text = profileName;
		textOver.Commit ();	

	}

	void SetProfileName(string a_value){
		this.profileName = a_value;
		this.name = profileName;
	
	}

}
