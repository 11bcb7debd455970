/*
 * Survives scene loads and, after each scene load, destroys objects named after other platforms so
 * that only the current platform's version remains.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class platformSpecificSelector : MonoBehaviour
{
	void Start()
    {
		// Passing the component keeps its whole GameObject across loads.
		DontDestroyOnLoad(this);
	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	// Function is called when the object becomes disabled or inactive.
	void OnDisable()
	{
		// Unsubscribes the function to be called every time a scene is loaded
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	/// <summary>
	/// GameObject.Find returns only the first active object with that name, so duplicates or
	/// inactive ones stay.
	/// </summary>
	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		// iOS removes "Standalone" and "Android".
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			{
				GameObject obj = GameObject.Find("Standalone");
				if (obj != null)
				{
					GameObject.Destroy(obj);
				}
			}

			{
				GameObject obj = GameObject.Find("Android");
				if (obj != null)
				{
					GameObject.Destroy(obj);
				}
			}
		}

		// macOS and Windows players and editors remove "Android" and "iOS".
		if (Application.platform == RuntimePlatform.OSXPlayer
		    || Application.platform == RuntimePlatform.OSXEditor
		    || Application.platform == RuntimePlatform.WindowsPlayer
		    || Application.platform == RuntimePlatform.WindowsEditor)
		{
			{
				GameObject obj = GameObject.Find("Android");
				if (obj != null)
				{
					GameObject.Destroy(obj);
				}
			}

			{
				GameObject obj = GameObject.Find("iOS");
				if (obj != null)
				{
					GameObject.Destroy(obj);
				}
			}
		}

		// Android removes "Standalone" and "iOS"; other platforms, such as WebGL, remove nothing.
		if (Application.platform == RuntimePlatform.Android)
		{
			{
				GameObject obj = GameObject.Find("Standalone");
				if (obj != null)
				{
					GameObject.Destroy(obj);
				}
			}

			{
				GameObject obj = GameObject.Find("iOS");
				if (obj != null)
				{
					GameObject.Destroy(obj);
				}
			}
		}
	}
}
