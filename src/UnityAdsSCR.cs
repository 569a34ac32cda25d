/*
 * Drives a rewarded-ad button: the button shows only if an ad is ready at start, and a finished ad
 * raises coins through the manager, saves them and flashes the Plus100 object for one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UnityAdsSCR : MonoBehaviour {
	
	public CharacterAddManagerSCR m_CharacterAddManagerSCR;
	public GameObject m_AdsButtonObj;
	public GameObject m_Plus100Obj;

	// Use this for initialization
	void Awake () {
		m_Plus100Obj.SetActive(false);
	}

	void Start () {
		m_AdsButtonObj.SetActive(isAdsReady());
	}

	public void AdsStart () {
		var options = new ShowOptions ();
		options.pause = false;
		options.resultCallback = delegate(ShowResult result) {
			if(result == ShowResult.Finished){
				Debug.Log("AdsFinish");
				// Started by name, so the string must match the coroutine method Plus100Obj.
				StartCoroutine("Plus100Obj");
				m_CharacterAddManagerSCR.CoinPlus();
				PlayerPrefs.SetInt("Coin",m_CharacterAddManagerSCR.m_Coin);
				SoundManager.PlaySFX("SE_13");
			}
		};

		Advertisement.Show (null, options);
	}

	//次出せるかどうか
	public bool isAdsReady(){
		return Advertisement.isReady();
	}

	//コインプラス
	private IEnumerator Plus100Obj(){
		m_Plus100Obj.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		m_Plus100Obj.SetActive(false);	
	}
	
}
