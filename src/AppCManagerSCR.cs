/*
 * Forwards cut-in ad, ranking view and score calls to the AppCCloud held by the persistent
 * AppCAllScene object, which is looked up by name in Start, so the public methods need Start to
 * have run.
 */
using UnityEngine;

public class AppCManagerSCR : MonoBehaviour 
{
	/// <summary>
	/// Leaderboard ID used by every score submission and lookup in this class.
	/// </summary>
	const int _LB_ID_HIGHSCORERANKING = 1658;
	
	AppCAllSceneSCR m_AppCAllSceneSCR;

	void Awake ()
	{

	}

	void Start ()
	{
		m_AppCAllSceneSCR = GameObject.Find("AppCAllScene").GetComponent<AppCAllSceneSCR>();
	}
	
	void Update ()
	{
	}

	public void OpenCutIn()
	{
		// カットイン広告を開く
		m_AppCAllSceneSCR.appCCloud.Ad.OpenAdView();
	}

	public void OpenRanking()
	{
		// ランキング画面を開く
		m_AppCAllSceneSCR.appCCloud.Gamers.OpenGamersView();
	}

	public void SetScore(int score)
	{
		//	スコアランキングへスコアを送る		
		m_AppCAllSceneSCR.appCCloud.Gamers.SetLeaderBoard(_LB_ID_HIGHSCORERANKING, score);
	}


	/// <summary>
	/// Sample sequence of leaderboard and play-count calls; the values it reads stay in locals.
	/// </summary>
	void Check()
	{
		// 動作確認

		//	以下、「ランキングに送信サンプル」
		
		// スコアをランキングへ登録
		m_AppCAllSceneSCR.appCCloud.Gamers.SetLeaderBoard(_LB_ID_HIGHSCORERANKING, 2000);	// （LeaderBoardId, スコア）
		
		//	以下、「ランキング情報取得サンプル」
		
		// ランキング情報を取得する
		AppCCloud.LeaderBoard leaderBoard = m_AppCAllSceneSCR.appCCloud.Gamers.GetLeaderBoard(_LB_ID_HIGHSCORERANKING);		
		int lbId = leaderBoard.Id;			// Idの取得
		string lbName = leaderBoard.Name;	// Nameの取得
		int lbScore = leaderBoard.Score;	// Scoreの取得
		float lbTime = leaderBoard.Time;	// Timeの取得
		
		// プレイ回数を1回更新する
		m_AppCAllSceneSCR.appCCloud.Gamers.IncPlayCount();
		
		// プレイ回数を取得する
		int playCount = m_AppCAllSceneSCR.appCCloud.Gamers.GetPlayCount();
	}
}
