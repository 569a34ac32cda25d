/*
 * Keeps a single persistent instance across scene loads that initializes the ADG SDK once, shows
 * its ad only in the _Main and _Result scenes, and finishes it on quit.
 */
using UnityEngine;

public class ADGManagerSCR : MonoBehaviour {

	public _SceneManagerSCR m_SceneManagerSCR;

	static bool created = false;

	void Awake ()
	{
		if (!created)
		{
			DontDestroyOnLoad(this.gameObject);
			created = true;

			ADGUnitySDK.initADG();
		}
		else
		{
			Destroy (this.gameObject);
		}
	}
	
	void Start ()
	{
	}
	
	void Update () {
		
		if(Application.loadedLevelName == "_Main" || Application.loadedLevelName == "_Result")
		{
			ADGUnitySDK.showADG();
		}
		else
		{
			ADGUnitySDK.hideADG();
		}
	}
	private void ADGBrowserShow(string msg)
	{
	}

	void OnApplicationQuit()
	{
		ADGUnitySDK.finishADG();
	}
}
