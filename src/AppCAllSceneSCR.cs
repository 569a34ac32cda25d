using UnityEngine;

#if UNITY_IPHONE
using UnityEngine.iOS;
#endif

public class AppCAllSceneSCR : MonoBehaviour {

	static bool created = false;

	public AppCCloud appCCloud;
	
	void Awake ()
	{
		if(!created)
		{
			DontDestroyOnLoad(this.gameObject);

			appCCloud = new AppCCloud()
			.SetMK_iOS("YOUR_MEDIA_KEY")
			.On(AppCCloud.API.Analytics)
			.Start();// 起動
			
			created = true;
		}
		else
		{
			Destroy (this.gameObject);
		}
	}
	
	void Start ()
	{

	}
	
	void Update ()
	{
	}
}
