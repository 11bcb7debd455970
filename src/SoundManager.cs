/*
 * A lazily created singleton that survives scene loads and plays named sound effects and per-scene
 * background music. The first access to Instance builds a GameObject, adds this component, and
 * loads an XML index that maps each sound name to one or more clips; playback picks one of those
 * clips at random. Start reads the enable flags and volumes from PlayerPrefs, and the setters
 * write them back. After each scene load, UpdateMusic picks a track based on which board object
 * exists, and UpdateSounds reapplies the sound flag to every AudioSource.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
	private static SoundManager instance = null;
	/// <summary>
	/// Maps each sound name to a List&lt;AudioClip&gt;. Every LoadSounds call replaces the whole
	/// table.
	/// </summary>
	private static Hashtable hashTable = new Hashtable();
    private AudioSource currentMusicSource;
    private AudioClip musicClip;
    private string currentMusic = "None";

	public bool soundEnabled = true;
	public bool musicEnabled = true;

    float musicVolume = 0.55f;
    float soundVolume = 1.0f;

	private SoundManager() {}

	/// <summary>
	/// instance is assigned before LoadSounds runs because LoadSounds writes to instance.name.
	/// </summary>
	private static SoundManager Instance
	{
		get 
		{
			if (instance == null)
			{
				GameObject go = new GameObject("Sound manager");
				instance = go.AddComponent(typeof(SoundManager)) as SoundManager;
				SoundManager.LoadSounds("Sounds");
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}

	public static SoundManager GetInstance()
	{
		return Instance;
	}
		
	/// <summary>
	/// Reads Resources/Sounds/&lt;fileName&gt; as XML. Each "sound" child of the root "sounds"
	/// element has a name attribute, and its children name clip paths under Sounds/. Clips that
	/// fail to load are logged and skipped, and a sound with no loaded clips is left out. A
	/// repeated sound name makes Hashtable.Add throw. Returns false only when the text asset is
	/// missing.
	/// </summary>
	public static bool LoadSounds(string fileName)
	{
		string path = "Sounds/" + fileName;
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		TextAsset t = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if(t==null)
		{
			Debug.Log(path + " file not found.");
			return false;
		}

		byte[] bytes = Encoding.UTF8.GetBytes(t.text);
		MemoryStream memStream = new MemoryStream(bytes);
		memStream.Flush();
		memStream.Position = 0;  
		doc.Load(memStream);


		hashTable = new Hashtable();
		int soundsCount = 0;
		int samplesCount = 0;
		
		XmlNodeList soundGroup = doc.SelectNodes("sounds");
		foreach(XmlNode node in soundGroup)
		{
			foreach(XmlNode n in node.ChildNodes)
		    {
		    	if(n.Name == "sound")
		    	{
		    		List<AudioClip>list = new List<AudioClip>();
		    		foreach(XmlNode i in n.ChildNodes)
		    		{
		    			AudioClip sample = Resources.Load("Sounds/"+i.Attributes["name"].Value) as AudioClip;
		    			if(sample != null)
		    			{
		    				list.Add(sample);
		    				samplesCount++;
		    			}
						else
		    				Debug.Log("load " + i.Attributes["name"].Value + " error!");
		    		}
					if(list.Count > 0)
						hashTable.Add(n.Attributes["name"].Value, list);
		    		soundsCount++;
		    	}
			}
		}
		Resources.UnloadAsset(t);

		// Appends the counts to the object name, for example "Sound manager   Sounds 12   Samples
		// 20". The sound count includes entries that ended up with no clips.
		instance.name+="   Sounds "+soundsCount+"   Samples "+ samplesCount;
		return true;
	}

	public static AudioSource PlayAudio(string a_name)
	{
		return GetInstance().PlaySample1(a_name, 1f);
	}

	public static AudioSource PlayAudio(string a_name, float a_volume)
	{
		return GetInstance().PlaySample1(a_name, a_volume);
	}

	public static AudioSource PlayAudioAsObject(string a_name)
	{
		return GetInstance().PlaySampleAsObject(a_name, 1f);
	}

	public static AudioSource PlayAudioAsObject(string a_name, float a_volume)
	{
		return GetInstance().PlaySampleAsObject(a_name, a_volume);
	}

	public static AudioSource PlayAudio(AudioClip clip)
	{
		return GetInstance().PlaySample(clip);
	}

	/// <summary>
	/// Adds a temporary AudioSource to the manager object, so several effects can overlap. Each
	/// source removes itself after its clip's length.
	/// </summary>
	public AudioSource PlaySample1(string a_name, float a_volume)
	{
		if(!soundEnabled)
			return null;

		if(!hashTable.ContainsKey(a_name))
			return null;

		GameObject go = GetInstance().gameObject;
		AudioSource aAS = go.AddComponent<AudioSource>();
		List<AudioClip> clips = (List<AudioClip>)hashTable[a_name];
        aAS.clip = clips[UnityEngine.Random.Range(0, clips.Count)];
		aAS.volume = a_volume;
		aAS.Play();
		Destroy(aAS, aAS.clip.length);
		return aAS;
	}

	public AudioSource PlaySampleAsObject(string a_name, float a_volume)
	{
		if(!soundEnabled)
			return null;
		
		if(!hashTable.ContainsKey(a_name))
			return null;
		
		// Unlike PlaySample1, this uses a separate GameObject named after the sound, and the whole
		// object is destroyed when the clip ends.
		GameObject go = new GameObject(a_name);
		AudioSource aAS = go.AddComponent<AudioSource>();
		List<AudioClip> clips = (List<AudioClip>)hashTable[a_name];
        aAS.clip = clips[UnityEngine.Random.Range(0, clips.Count)];
		aAS.volume = a_volume;
		aAS.Play();
		Destroy(go, aAS.clip.length);
		return aAS;
	}

	public AudioSource PlaySample(AudioClip clip)
	{
		if(!soundEnabled)
			return null;

		if(clip == null)
			return null;
		
		GameObject go = GetInstance().gameObject;
		AudioSource aAS = go.AddComponent<AudioSource>();

		aAS.clip = clip;
		aAS.Play();
		Destroy(aAS, aAS.clip.length);

		return aAS;
	}

    /// <summary>
    /// Unloads the previous music clip before loading the new one. UpdateMusic owns the returned
    /// looping source and stops and destroys it when the track changes.
    /// </summary>
    public AudioSource PlayMusic( string a_name )
    {
        if (musicClip != null)
        {
            Resources.UnloadAsset(musicClip);
            musicClip = null;
        }

        musicClip = Resources.Load("Sounds/" + a_name) as AudioClip;

        if( musicClip )
        {
            GameObject go = GetInstance().gameObject;
            AudioSource aAS = go.AddComponent<AudioSource>();

            aAS.clip = Resources.Load( "Sounds/" + a_name ) as AudioClip;
            aAS.loop = true;
            aAS.volume = musicVolume;
            aAS.Play();
            return aAS;
        }

        return null;
    }
	
	// Use this for initialization
	void Start () 
	{
		// Flags are stored as 1 or 0 and default to enabled.
		int enabled = PlayerPrefs.GetInt("SoundEnabled", 1);
        soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1.0f);
        soundEnabled = (enabled == 1)?true:false;
        AudioListener.volume = soundVolume;
        SoundEnable(soundEnabled);
	    UpdateSounds();	    

		enabled = PlayerPrefs.GetInt("MusicEnabled", 1);
        musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.55f);
        musicEnabled = (enabled == 1)?true:false;
		UpdateMusic();
	}


    public float GetMusicVolume()
    {
        return musicVolume;
    }

    public void SetMusicVolume( float a_volume )
    {
        musicVolume = a_volume;
        PlayerPrefs.SetFloat( "MusicVolume", musicVolume );               

        UpdateMusic();
    }

    public float GetSoundVolume()
    {
        return soundVolume;
    }

    public void SetSoundVolume( float a_volume )
    {
        soundVolume = a_volume;
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);

        AudioListener.volume = soundVolume;

        UpdateSounds();
    }

	void Update () 
	{
	
	}	
	
	public void SoundEnable(bool a_value)
	{
		soundEnabled = a_value;	

        if (a_value)
			PlayerPrefs.SetInt("SoundEnabled", 1);
        else
			PlayerPrefs.SetInt("SoundEnabled", 0);
        
        if (a_value)
            AudioListener.volume = soundVolume;
        else
            AudioListener.volume = 0;
	}
	
	/// <summary>
	/// Sets every AudioSource except the current music source to volume 1 and enabled, or to volume
	/// 0 and disabled, following soundEnabled. This overwrites any volume passed to PlayAudio.
	/// </summary>
	private void UpdateSounds()
	{    
	    AudioSource[] aSounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
	    foreach(AudioSource sound in aSounds)
		{
	        if (sound != currentMusicSource)
            {
                if (soundEnabled)
					sound.volume = 1f;
                else
					sound.volume = 0f;
                
                sound.enabled = soundEnabled;
	        }
	    }	    
	}

	public void MusicEnable(bool a_value)
	{
		musicEnabled = a_value;

        if (a_value)
			PlayerPrefs.SetInt("MusicEnabled", 1);
        else
			PlayerPrefs.SetInt("MusicEnabled", 0);
		
        UpdateMusic();
	}

	/// <summary>
	/// Starts from the menu track and checks for Board, Board2 and Board3 in that order, with later
	/// matches winning, so a scene holding Board and Board3 gets the Board3 track. The source is
	/// replaced only when the track name changes. ignoreListenerVolume keeps music at musicVolume,
	/// unaffected by the listener volume that SoundEnable and SetSoundVolume change.
	/// </summary>
	private void UpdateMusic()
	{
		if (musicEnabled)
        {
            string aMusicName = "Fairy_Menu";

            GameObject aSelectStageGO = GameObject.Find( "Board" );
            if (aSelectStageGO != null)
                aMusicName = "Anitras_Dance";

            aSelectStageGO = GameObject.Find( "Board2" );
            if (aSelectStageGO != null)
                aMusicName = "Ravel_Bolero";

            aSelectStageGO = GameObject.Find( "Board3" );
            if (aSelectStageGO != null)
                aMusicName = "Tschaikovsky_Grieg";

            if( currentMusic != aMusicName )
            {
                if (currentMusicSource != null)
                {
                    currentMusicSource.Stop();
                    Destroy(currentMusicSource);
                }
                
                if (musicEnabled)
                {
                    currentMusicSource = PlayMusic(aMusicName);
                    currentMusic = aMusicName;
                }
            }

            if (currentMusicSource != null)
            {
                currentMusicSource.ignoreListenerVolume = true;
                currentMusicSource.volume = musicVolume;
            }
        }
        else if (currentMusicSource != null)
        {
            currentMusicSource.Stop();
            Destroy(currentMusicSource);
            // Resetting the name makes the next enable start the track again.
            currentMusic = "None";
        }
	}

    void OnEnable() {
        // Subscribes so that music and sound state are reapplied after every scene load; OnDisable
        // removes the handler again.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable() {
       SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading( Scene scene, LoadSceneMode mode ) {
        UpdateMusic();
        UpdateSounds();
    }

}
