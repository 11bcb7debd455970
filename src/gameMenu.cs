using UnityEngine;

/// <summary>
/// Sends SetDisabled to all Button-tagged objects on start and SetEnabled when destroyed. On
/// HelpNotepad and SelectProfile panels outside Android, it hides Finger children and shows Cursor
/// children.
/// </summary>
public class gameMenu : MonoBehaviour {

	void Start () 
	{
		DisableButtons();
		
		if (this.name.StartsWith("HelpNotepad") || this.name.StartsWith("SelectProfile"))
		{
			if (Application.platform != RuntimePlatform.Android)
			{
				// Only direct children are checked, by name prefix.
				foreach (Transform child in transform)
				{     
					if (child.name.StartsWith("Finger"))
						child.gameObject.SetActive(false);
					if (child.name.StartsWith("Cursor"))
						child.gameObject.SetActive(true);
				}	
			}
		}
	}

	void OnDestroy()
	{
		EnableButtons();
	}

	void DisableButtons()
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		for (int i = 0; i < buttons.Length; ++i)
		{
			buttons[i].SendMessage("SetDisabled");
		}
	}

	void EnableButtons()
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		for (int i = 0; i < buttons.Length; ++i)
		{
			buttons[i].SendMessage("SetEnabled");
		}
	}
}
