using UnityEngine;

/// <summary>
/// Shows the current profile's name on this object's text and stores it as the current profile
/// (the "profileName" preference that profileListBox reads). The profile controllers send it
/// UpdateName.
/// </summary>
public class updateProfileName : MonoBehaviour {

	void UpdateName(string a_name) {
		TMPro.TextMeshPro text = GetComponent<TMPro.TextMeshPro>();
		if (text != null) {
			text.text = a_name;
		}
		PlayerPrefs.SetString("profileName", a_name);
	}
}
