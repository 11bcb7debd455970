/*
 * On Start, instantiates the assigned prefab for the running platform: iOS, Android, WebGL, or
 * standalone for every other platform including the editor. An empty slot creates nothing.
 */
using UnityEngine;

public class platformSpecificCreator : MonoBehaviour
{
    public GameObject ios;
    public GameObject android;
	public GameObject webgl;
	public GameObject standalone;

	void Start()
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(ios != null)
				Instantiate(ios);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			if(android != null)
				Instantiate(android);
		}
		else if (Application.platform == RuntimePlatform.WebGLPlayer)
		{
			if (webgl != null)
				Instantiate(webgl);
		}
		else
		{
			if (standalone != null)
				Instantiate(standalone);
		}
	}
}
