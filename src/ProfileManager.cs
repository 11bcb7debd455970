/*
 * Keeps each profile as a subfolder of the data folder, so creating, renaming, deleting and
 * listing profiles are directory operations on that folder. The dialog controllers call these
 * statics both to act and to validate names: GetLowerForbiddenProfiles gives the lowercased
 * existing names plus ten all-space names that a new name must not equal. GetCurrentProfileFolder
 * resolves the profile named by the "profileName" preference to its folder.
 */
using UnityEngine;
using System.IO;

public class ProfileManager : MonoBehaviour {
	static ProfileManager instance;

	static string DataFolder () {

		return PreviewLabs.PlayerPrefs.DataFolder();
	}


	/// <summary>
	/// Returns false without changing anything when the folder already exists; the name goes into
	/// the path exactly as given.
	/// </summary>
	public static bool CreateProfile(string profileName){
		string path = DataFolder () + "/" + profileName ;
		if (Directory.Exists (path)) {
			Debug.Log("Profile " + profileName + " exist.");
			return false;
		}
		Directory.CreateDirectory (path);
		Debug.Log("Profile " + profileName + " created.");
		return true;
	}

	public static bool DeleteProfile(string profileName){
		string path = DataFolder () + "/" + profileName ;
		if (Directory.Exists (path)) {
			Directory.Delete(path, true);
			Debug.Log("Profile " + profileName + " deleted.");
			return true;
		}
		Debug.Log("Profile " + profileName + " is not exist.");
		return false;
	}


	/// <summary>
	/// Refuses when the source is missing or the target already exists, so it never merges into or
	/// overwrites another profile.
	/// </summary>
	public static bool RenameProfile(string oldProfileName, string newProfileName){
		string oldpath = DataFolder () + "/" + oldProfileName ;
		string newpath = DataFolder () + "/" + newProfileName ;
		if (Directory.Exists (oldpath)) {
			if (Directory.Exists (newpath)) {
				Debug.Log("Profile " + newProfileName + " exist.");
				return false;
			}
			Directory.Move (oldpath, newpath);
			Debug.Log("Profile " + oldProfileName + " renamed to " + newProfileName);
			return true;
		}
		Debug.Log("No Profile " + oldProfileName );
		return false;
	}


	/// <summary>
	/// Names come back in the order GetDirectories returns them; an empty data folder gives an
	/// empty array.
	/// </summary>
	public static string [] GetProfilesList(){
		DirectoryInfo d = new DirectoryInfo (DataFolder ());
		DirectoryInfo [] folders = d.GetDirectories ();
		string [] profiles = new string[folders.Length];
		int index = 0;
		string logProfiles ="Profiles count : "+ folders.Length;
		foreach (var item in folders){
			profiles[index]=item.Name;
			logProfiles=logProfiles+"\n Profile : "+ profiles[index];
			index++;

			}
		return profiles;


		}

	public static string [] GetForbiddenProfiles(){
		return CombineProfiles (GetProfilesList (),FillSpaceProfiles ());
		}

	public static string [] GetLowerForbiddenProfiles(){
		string [] profiles= GetForbiddenProfiles ();
		for(int index = 0; index < profiles.Length;index++) {

			profiles [index] = profiles[index].ToLower() ;
		}
		return profiles;

	}

	/// <summary>
	/// Builds names of one to ten spaces: index 0 is one space, index 9 is ten spaces.
	/// </summary>
	public static string [] FillSpaceProfiles(){
		string [] profiles= new string[10];
		string spacing=string.Empty;
		for(int index = 0; index < 10;index++) {
			spacing=spacing+" ";
			profiles[index]=spacing;
		}
		return  profiles;
	}

	/// <summary>
	/// Concatenates a then b; for lengths 3 and 10 the result has 13 items, with b starting at
	/// index 3.
	/// </summary>
	public static string [] CombineProfiles(string [] a, string [] b){
		string [] c = new string[a.Length + b.Length];
		System.Array.Copy (a, c, a.Length);
		System.Array.Copy (b, 0, c, a.Length, b.Length);
		return c;
		}

	public static bool isProfileExist(string profileName){
		string path = DataFolder () + "/" + profileName ;
		if (Directory.Exists (path)) {
			Debug.Log("Profile " + profileName + " exist.");
			return true;
		}

		Debug.Log("Profile " + profileName + " is not exist.");

		return false;
	}

	public static string GetCurrentProfileFolder(){

		// The current profile is stored under "profileName", the key the list box reads.
		string l_currentProfile = PlayerPrefs.GetString ("profileName");

		return GetProfileFolder (l_currentProfile);

	}

	/// <summary>
	/// Falls back to the data folder itself when the profile has no folder, so callers get a path
	/// in both cases.
	/// </summary>
	public static string GetProfileFolder(string profileName){

		string path = DataFolder () + "/" + profileName ;
		if (Directory.Exists (path)) {
			Debug.Log("Profile " + profileName + " exist.");
			return path;
		}
		
		Debug.Log("Profile " + profileName + " is not exist.");
		
		return DataFolder ();
	}

}
