/*
 * Carries one run's results from the play scene to the result scene through PlayerPrefs. With
 * m_ResultFlag clear, it waits for the hero's life to hit zero, then writes the score, enemy
 * total, best combo, play time and coin total. With m_ResultFlag set, it reads those values back
 * and updates the stored high score. Either way the work runs once, and m_InitFlag tells
 * ResultManagerSCR the values are ready.
 */
using UnityEngine;

public class PlayDataManagerSCR : MonoBehaviour {

    public AppCManagerSCR m_AppCManagerSCR;

    public bool m_ResultFlag;

    public HeroSCR m_HeroSCR;
    public ScoreSCR m_ScoreSCR;
    public EnemyManagerSCR m_EnemyManagerSCR;
    public ComboManagerSCR m_ComboManagerSCR;
    public CoinManagerSCR m_CoinManagerSCR;
    public TimerSCR m_TimerSCR;

    //Play Data
    public int m_Score;
    public int m_ScoreHigh;
    public int m_EnemyNum;
    public int m_Combo;
    public int m_PlayTime;
    public int m_CoinNum;

    //Flag
    public bool m_InitFlag;

    // Use this for initialization
    void Awake()
    {
        m_ScoreHigh = 0;
    }
	
    // Use this for initialization
    void Start()
    {
        // Coins carry over between runs. This run's pickups are added to this stored total in
        // SetPlayData.
        m_CoinNum = PlayerPrefs.GetInt("Coin");
        if (!m_ResultFlag)
        {
            m_HeroSCR = GameObject.FindWithTag("Hero").GetComponent<HeroSCR>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_InitFlag) { return; }
        if (m_ResultFlag)
        {
            m_InitFlag = true;
            GetPlayData();
        }
        else
        {
            if (m_HeroSCR.m_Life == 0)
            {
                m_InitFlag = true;
                SetPlayData();
            }
        }
    }

    /// <summary>
    /// Result-screen side: reads back the values written by SetPlayData.
    /// </summary>
    void GetPlayData()
    {
        // These keys match the ones SetPlayData writes; a missing key reads as 0.
        m_Score = PlayerPrefs.GetInt("Score");
        m_ScoreHigh = PlayerPrefs.GetInt("HighScore");
        m_EnemyNum = PlayerPrefs.GetInt("EnemyNum");
        m_Combo = PlayerPrefs.GetInt("Combo");
        m_PlayTime = PlayerPrefs.GetInt("PlayTime");

        if (m_Score > m_ScoreHigh)
        {
            m_ScoreHigh = m_Score;

            m_AppCManagerSCR.SetScore(m_ScoreHigh);

            PlayerPrefs.SetInt("HighScore", m_ScoreHigh);
        }
    }

    void SetPlayData()
    {
        m_Score = m_ScoreSCR.GetScore();
        // The high score is only read here; it is written on the result screen.
        m_ScoreHigh = PlayerPrefs.GetInt("HighScore");
        m_EnemyNum = m_EnemyManagerSCR.m_EnemyTotal;
        m_Combo = m_ComboManagerSCR.m_ComboMax;
        // Total timed seconds are kept as whole hundredths, e.g. 12.345 s becomes 1234.
        m_PlayTime = Mathf.FloorToInt(m_TimerSCR.m_TimerTotal * 100);
        m_CoinNum += m_CoinManagerSCR.m_CoinNum;

        PlayerPrefs.SetInt("Score", m_Score);
        PlayerPrefs.SetInt("EnemyNum", m_EnemyNum);
        PlayerPrefs.SetInt("Combo", m_Combo);

        // MaxCombo is a best across runs: a missing key counts as 0, and the stored value only
        // grows.
        int wMaxCombo = 0;
        if (PlayerPrefs.HasKey("MaxCombo")) { wMaxCombo = PlayerPrefs.GetInt("MaxCombo"); }
        if(wMaxCombo < m_Combo) { wMaxCombo = m_Combo; }
        PlayerPrefs.SetInt("MaxCombo", wMaxCombo);

        PlayerPrefs.SetInt("PlayTime", m_PlayTime);
        PlayerPrefs.SetInt("Coin", m_CoinNum);
    }
}
