/*
 * Handles pause and scene changes: Pause copies its flag into the sound manager and the timer, and
 * SceneJump shows a fade object, waits half a second, unpauses sound and loads the named scene.
 */
using UnityEngine;
using System.Collections;

public class _SceneManagerSCR : MonoBehaviour {
	
	public GameObject m_FadeObj;

	//ポーズフラグ
	public bool m_PauseFlag;
	public BattleManagerSCR m_BattleManagerSCR;
	public TimerSCR m_TimerSCR;
	public float m_TmpBattleSpeed;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//ポーズボタン
	public void Pause(bool flag){
		
		//ポーズフラグを代入
		m_PauseFlag = flag;
		
		//ポーズがtrueの時
		if(m_PauseFlag){
			SoundManager.Pause();
			//タイマーのポーズ有り
			m_TimerSCR.m_PauseFlag = true;
		}
		//ポーズがfalseの時
		else{
			SoundManager.UnPause();
			//タイマーのポーズを戻す
			m_TimerSCR.m_PauseFlag = false;
		}
		
		//音声ならす
		SoundManager.PlaySFX("SE_08");

	}

	//シーン移動
	public void SceneJump(string SceneName){
		// Starts the Begin coroutine by name, with the scene name as its argument.
		StartCoroutine("Begin",SceneName);
	}

	//ポーズ音で2回鳴らす
	private IEnumerator PauseSound(){
		yield return new WaitForSeconds(0.167f);
		SoundManager.PlaySFX("SE_01");
		yield return new WaitForSeconds(0.083f);
		SoundManager.PlaySFX("SE_01");
	}

	//画面フェード
	private IEnumerator Begin(string SceneName){
		SoundManager.PlaySFX("SE_04");
		m_FadeObj.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		// Undoes any earlier SoundManager.Pause before the new scene loads.
		SoundManager.UnPause();
		Application.LoadLevel(SceneName);
	}
}
