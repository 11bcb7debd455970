using UnityEngine;
using UnityEngine.SceneManagement;

public class iPhoneRescaler : MonoBehaviour
{
    static iPhoneRescaler instance;

    void OnEnable()
    {
		// Subscribing in OnEnable and leaving in OnDisable keeps just one handler per live object.
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    // Function is called when the object becomes disabled or inactive.
    void OnDisable()
    {
        // Unsubscribes the function to be called every time a scene is loaded
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void Awake()
    {
        // The first instance is kept; a copy from a scene loaded again removes itself.
        if (instance == null)
            instance = this;
        else
            Destroy(this);
    }

    void Start()
    {
        // Stays alive across scenes, so each new scene gets its side art added once by the
        // handler.
        DontDestroyOnLoad(this);

        
    }

    // This function is called every time a scene is loaded.
   void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
		if (instance == this)
			CreateBoardExtension();
    }

	void CreateBoardExtension()
	{
		// The "DreamDale" scene gets no extension.
		if (SceneManager.GetActiveScene().name.Equals("DreamDale"))
		{
			return;
		}
		GameObject board = GameObject.Find("Board");
		GameObject board2 = GameObject.Find("Board2");
		GameObject board3 = GameObject.Find("Board3");
		GameObject bg = GameObject.Find("BG");

		if (bg == null)
		{
			bg = GameObject.Find("buttonBG");
		}

		// Level boards get "BoardSides" at the top level. Otherwise the menu art becomes a child
		// of the background and is renamed "BG", so the AlphaManager fades skip it.
		if (board != null || board2 != null || board3 != null)
		{
			var sides = Instantiate(Resources.Load("BoardSides"));
		}
		else
		if (bg != null)
		{
			GameObject side = Instantiate(Resources.Load("Sides")) as GameObject;
			side.transform.parent = bg.transform;
			side.name = "BG";
		}
	}
}
