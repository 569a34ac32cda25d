/*
 * Builds the result screen from PlayDataManagerSCR once its m_InitFlag is set. The base score gets
 * two bonuses, one for enemies defeated and one for best combo, each read as a percent of the
 * score. Play time in hundredths of a second is added on top, and the total may replace the stored
 * high score. Tap plays a sound and returns to the main menu after 0.5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ResultManagerSCR : MonoBehaviour
{
    public PlayDataManagerSCR m_PlayDataManagerSCR;

    //Play Data
    public int m_Score;
    public int m_ScoreHigh;
    public int m_EnemyNum;
    public int m_Combo;
    public int m_PlayTime;

    //Flag
    public bool m_InitFlag;

    public Text[] m_Text = new Text[5];
    public string[] m_String = new string[5];
    public int[] m_Num = new int[5];

    // Use this for initialization
    void Awake()
    {
	}

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_PlayDataManagerSCR.m_InitFlag)
        {
            m_Num[0] = m_PlayDataManagerSCR.m_Score;
            m_Num[1] = m_PlayDataManagerSCR.m_ScoreHigh;
            m_Num[2] = m_PlayDataManagerSCR.m_EnemyNum;
            m_Num[3] = m_PlayDataManagerSCR.m_Combo;
            m_Num[4] = m_PlayDataManagerSCR.m_PlayTime;

            if (!m_InitFlag)
            {
                // Example: score 1000, 12 enemies, combo 8 and play time 1234 give bonuses of 120
                // and 80. The time label is ceil(123.4) × 0.1 ≈ 12.4 s, and the total is 1000 +
                // 120 + 80 + 1234 = 2434.
                int wEnemyScore = Mathf.CeilToInt(m_Num[0] * m_Num[2] * 0.01f);
                m_String[2] = "+" + wEnemyScore.ToString("#,##0") + " (" + m_Num[2].ToString() + "%)";

                int wComboScore = Mathf.CeilToInt(m_Num[0] * m_Num[3] * 0.01f);
                m_String[3] = "+" + wComboScore.ToString("#,##0") + " (" + m_Num[3].ToString() + "%)";

                float wPlayTimeScore = Mathf.CeilToInt(m_Num[4] * 0.1f) * 0.1f;
                m_String[4] = "+" + m_Num[4].ToString("#,##0") + " (" + wPlayTimeScore.ToString("G7") + "s)";

                int wTotalScore = m_Num[0] + wEnemyScore + wComboScore + m_Num[4];
                m_String[0] = wTotalScore.ToString("#,##0");

                if (m_Num[1] < wTotalScore)
                {
                    m_Num[1] = wTotalScore;
                    PlayerPrefs.SetInt("HighScore", wTotalScore);
                }
                m_String[1] = m_Num[1].ToString("#,##0");

                // Texts 0 to 4 show the total, high score, enemy bonus, combo bonus and time
                // bonus.
                for (int i = 0; i < m_Text.Length; i++)
                {
                    m_Text[i].text = m_String[i];
                }

                m_InitFlag = true;
            }
        }
    }

    public void Tap()
    {
        SoundManager.PlaySFX("SE_08");
        StartCoroutine("End");
    }

    IEnumerator End()
    {
        yield return new WaitForSeconds(0.5f);

        Application.LoadLevel("_MainMenu");
    }
}
