/*
 * Options screen binding the volume sliders and the sound, fullscreen and help toggles to
 * SoundManager, Screen and PlayerPrefs. Start reads the current values into the controls without
 * firing scroll events, and Update reruns it when the fullscreen state changes outside the toggle;
 * the change handlers, hooked only while enabled, write the values back. The fullscreen toggle is
 * removed on displays too small for the 1024x768 window.
 */
using UnityEngine;
using System.Collections;

public class optionsManager : MonoBehaviour {

	public tk2dUIScrollbar music;
	public tk2dUIScrollbar sound;
	public tk2dUIToggleButton musicToggle;
	public tk2dUIToggleButton soundToggle;
	public tk2dUIToggleButton fullscreen;
	public tk2dUIToggleButton help;

	bool MacHelper;
	bool oldFullscreenState;

	/// <summary>
	/// Removes the toggle when running fullscreen below 768 pixels high, or when the last listed
	/// resolution is under 768 high.
	/// </summary>
	void Awake(){
		//fs check
		if ((Screen.fullScreen) && (Screen.height < 768))
		{ 
			Destroy(fullscreen.gameObject);
			return;
		}

		Resolution[] resolutions = Screen.resolutions;
		if (resolutions.Length > 0 && resolutions[resolutions.Length - 1].height < 768)
		{
			Destroy(fullscreen.gameObject);
			return;
		}
	}
	// Use this for initialization
	void Start () {
		if (music != null){		
			music.SetScrollPercentWithoutEvent(SoundManager.GetInstance().GetMusicVolume());
		}
		
		if (sound != null){	
			sound.SetScrollPercentWithoutEvent(SoundManager.GetInstance().GetSoundVolume());
		}
		if (fullscreen != null)
		{
			if (Screen.fullScreen)
				fullscreen.IsOn = true;
			else
				fullscreen.IsOn = false;
		}

		// A missing key reads as 0 (help shown), as everywhere else, so the toggle starts off.
		if(PlayerPrefs.GetInt("HelpDisabled", 0) == 1)
		   help.IsOn = true;
		else
		   help.IsOn = false;
		
		if(soundToggle != null)
			soundToggle.IsOn = !SoundManager.GetInstance().soundEnabled;
		
		oldFullscreenState = Screen.fullScreen;
	}

	/// <summary>
	/// While OSXFullscreen steps through its switches, resync is paused so the intermediate states
	/// are not written into the controls.
	/// </summary>
	void Update()
	{
		//fullscreen Mac bug fix
		if (MacHelper)
			return;

		if (oldFullscreenState != Screen.fullScreen)
			Start();
	}
	
	void OnEnable(){
		if (music != null)
			music.OnScroll+=MusicChange;
		if (sound != null)
			sound.OnScroll+=SoundChange;
		if (fullscreen != null)
			fullscreen.OnToggle+=ToggleFullscreen;
		help.OnToggle+=ToggleHelp;
	}
	
	void OnDisable(){
		if (music != null)
			music.OnScroll-=MusicChange;
		if (sound != null)
			sound.OnScroll-=SoundChange;
		if (fullscreen != null)
			fullscreen.OnToggle-=ToggleFullscreen;
		help.OnToggle-=ToggleHelp;
	}
	
	private void ToggleFullscreen(tk2dUIToggleButton button)
	{

		if (button.IsOn)
		{
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}	
		else
		{
			// Leaving fullscreen always uses a 1024x768 window.
			Screen.SetResolution(1024, 768, false);
		}

	}

	/// <summary>
	/// With a last listed resolution wider than 2048, sets that resolution fullscreen, then turns
	/// fullscreen off and on again one frame apart, holding MacHelper true meanwhile; otherwise it
	/// simply goes fullscreen at the desktop resolution.
	/// </summary>
	public IEnumerator OSXFullscreen()
	{
		Resolution[] resolutions = Screen.resolutions;
		//fix for bug with fullscreen on Mac
		if (resolutions.Length > 0 && resolutions[resolutions.Length - 1].width > 2048)
		{
			MacHelper = true;
			Screen.SetResolution(resolutions[resolutions.Length-1].width, resolutions[resolutions.Length-1].height, true);
			yield return null;
			Debug.Log("fs off");
			Screen.fullScreen = false;
			yield return null;
			Debug.Log("fs on " + Screen.width + " x " + Screen.height);
			Screen.fullScreen = true;
			yield return null;
			MacHelper = false;
		}
		else
		{
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}
	}

	/// <summary>
	/// On means help is disabled, so it stores 1, otherwise 0.
	/// </summary>
	private void ToggleHelp(tk2dUIToggleButton button)
	{
		if(button.IsOn)
			PlayerPrefs.SetInt("HelpDisabled", 1);
		else
			PlayerPrefs.SetInt("HelpDisabled", 0);
	}
	private void MusicChange(tk2dUIScrollbar scrollbar)
	{
		SoundManager.GetInstance().SetMusicVolume(scrollbar.Value);
	}
	
	private void SoundChange(tk2dUIScrollbar scrollbar)
	{
		SoundManager.GetInstance().SetSoundVolume(scrollbar.Value);
	}


}
