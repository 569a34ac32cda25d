/*
 * Offers a rewarded ad from a menu panel: ad setup runs once, the panel's Begin animation plays
 * only when an ad is ready, and a finished ad adds 100 coins, saves them and plays the End
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UnityAdsPanelSCR : MonoBehaviour {
	
	public MainMenuManagerSCR m_MainMenuManagerSCR;
	public static string unityAdsId = "YOUR_UNITY_ADS_GAME_ID";
	private static bool m_InitFlag;

	//アニメーター用
	public Animator m_Animator;

	// Use this for initialization
	void Awake () {
		// Static, so later instances of this panel skip initialization.
		if(!m_InitFlag){
			m_InitFlag = true;
			if (Advertisement.isSupported) {
				Advertisement.allowPrecache = true;
				Advertisement.Initialize (unityAdsId, false);
			}
		}
	}

	void Start () {
		// Range(0,5) yields 0 to 4, so the panel opens on about one start in five.
		int tmp = Random.Range(0,5);
		Debug.Log(tmp);
		if(Advertisement.isReady() && tmp == 0){
			m_Animator.SetTrigger("Begin");
		}
	}

	// Update is called once per frame
	void Update () {
	}

	//アニメーションから呼び出す
	//広告視聴ボタン
	public void AdsStart () {
		var options = new ShowOptions ();
		options.pause = false;
		options.resultCallback = delegate(ShowResult result) {
			if(result == ShowResult.Finished){
				m_MainMenuManagerSCR.m_Coin += 100;
				PlayerPrefs.SetInt("Coin",m_MainMenuManagerSCR.m_Coin);
				AdsEnd();
				SoundManager.PlaySFX("SE_13");
			}
		};

		Advertisement.Show (null, options);
	}

	//広告出さない用
	public void AdsEnd(){
		m_Animator.SetTrigger("End");
	}
	
}
