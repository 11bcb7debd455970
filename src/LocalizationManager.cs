using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Xml;

/// <summary>
/// Keeps one language's phrases from a languages XML in a static table and answers text lookups by
/// key. The static constructor goes through Instance, which creates a persistent manager object and
/// loads a language. That language comes from the LANGUAGE preference or the system language, with
/// Chinese_Old as the fallback when no section matches.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
	private static LocalizationManager instance;
	private static Hashtable hashTable;
	public static string currentLanguage = string.Empty;

	static LocalizationManager()
	{
		GetInstance();
	}

	public static LocalizationManager Instance
	{
		get
		{ 
			if (instance == null)
			{
				GameObject go = new GameObject("Localization manager ");
				instance = go.AddComponent(typeof(LocalizationManager)) as LocalizationManager;
				DontDestroyOnLoad(go);

				LoadLanguageAuto();
			}

			return instance;
		}
	}

	public static LocalizationManager GetInstance()
	{
		return Instance;
	}

	public static void LoadLanguageAuto()
	{
		string languageStandat = "English";
		currentLanguage = PlayerPrefs.GetString("LANGUAGE", "Auto");

		if (currentLanguage == "Auto")
		{
			currentLanguage = Application.systemLanguage.ToString();
			Debug.Log("Auto select language : " + currentLanguage);
		}
		else
		{			
			Debug.Log("Select language : " + currentLanguage);
		}

		// Any language name starting with Chinese, such as ChineseSimplified, maps to the single
		// Chinese section.
		if (currentLanguage.StartsWith("Chinese"))
		{
			currentLanguage = "Chinese";
		}

		languageStandat = "Chinese_Old";

		if (LoadLanguage("languages", currentLanguage) == false)
			LoadLanguage("languages", languageStandat);
	}
	
	public static bool LoadLanguage(string fileName, string language)
	{
		GetInstance();
		string filePathF = Application.streamingAssetsPath + "/" + fileName + ".xml";

		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		
		string xmlText = string.Empty;
		if (Application.platform == RuntimePlatform.WebGLPlayer) 
		{
			TextAsset filedata = Resources.Load("languages") as TextAsset;
			xmlText = filedata.text;
		} 
		else if (Application.platform == RuntimePlatform.Android) 
		{
			string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, "languages.xml");
			WWW reader = new WWW(filePath);
			// Busy-waits on the calling thread until the read finishes.
			while ( !reader.isDone) {
				
			}
			xmlText = reader.text;
		}
		else
		{
			if (!File.Exists(filePathF))
			{
				Debug.LogError(filePathF + " file not found.");
				return false;
			}
			
			StreamReader sr = new StreamReader(filePathF);
			xmlText = sr.ReadToEnd();
			sr.Close();
		}

		// The text is re-encoded as UTF-8 and loaded from a memory stream rewound to position 0.
		Byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xmlText);
		MemoryStream st = new MemoryStream (bytes);
		st.Flush();			
		st.Position = 0;
			

		xmlDoc.Load(st);
		
		// The table is replaced before searching, so a load that finds no matching language leaves
		// it empty and GetText then returns keys unchanged.
		hashTable = new Hashtable();

		foreach (XmlNode node in xmlDoc.SelectNodes("texts/language"))
		{
			if (node.Attributes["name"].Value.Equals(language))
			{
				foreach (XmlNode xnl in node.ChildNodes)
				{
					if (xnl.Name == "phrase")
					{
						// Hashtable.Add throws if a phrase name repeats within the language.
						hashTable.Add(xnl.Attributes["name"].Value, xnl.Attributes["text"].Value);
					}
				}
				// The language is appended to the manager object's name, giving for example
				// "Localization manager English".
				instance.name += language;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns an empty string for a null or empty key, and the key itself when there is no table
	/// or no entry, so missing phrases show their keys.
	/// </summary>
	public static string GetText(string key)
	{	
		if (string.IsNullOrEmpty(key)) return string.Empty;

		if (hashTable == null)
			return key;

		if (hashTable.ContainsKey(key))
			return (string)hashTable[key];
		
		return key;
	}

	/// <summary>
	/// Adds or overwrites a phrase at runtime. Before any load has created the table, it does
	/// nothing.
	/// </summary>
	public static void SetText(string key, string a_value)
	{	
		if (hashTable == null)
			return;

		if (hashTable.ContainsKey(key) == true)
		{
			hashTable[key] = a_value;
		}
		else
		{
			hashTable.Add(key, a_value);
		}
	}
}
