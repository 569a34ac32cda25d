/*
 * Keeps the score and rolls its display up toward it. ScorePlus adds to the New slot, and Update
 * spreads each rise over about ten frames, stepping Now until it reaches New. GetScore returns
 * New, so it includes points not yet shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreSCR : MonoBehaviour {

    enum NumState
    {
        Now,
        New,
        Old
    };

    [SerializeField] private int[] m_Score = new int[3];

    public Text m_Text;
    public int m_ScoreUpSpeed;

    public TimerSCR m_TimerSCR;
    public ComboManagerSCR m_ComboManagerSCR;

    public Animator m_Animator;

    void Awake()
    {
        m_ScoreUpSpeed = 1;

        m_Text.text = m_Score[(int)NumState.Now].ToString("#,##0");
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (m_Score[(int)NumState.Old] != m_Score[(int)NumState.New])
        {
            // The step is the last rise / 10 + 1. A rise from 0 to 400 steps by 41 and finishes in
            // 10 frames, with the last step clamped.
            m_ScoreUpSpeed = (m_Score[(int)NumState.New] - m_Score[(int)NumState.Old]) / 10 + 1;
            m_Score[(int)NumState.Old] = m_Score[(int)NumState.New];
        }

        if (m_Score[(int)NumState.Now] < m_Score[(int)NumState.New])
        {
            m_Score[(int)NumState.Now] += m_ScoreUpSpeed;
            if (m_Score[(int)NumState.Now] > m_Score[(int)NumState.New])
            {
                m_Score[(int)NumState.Now] = m_Score[(int)NumState.New];
            }

            m_Text.text = m_Score[(int)NumState.Now].ToString("#,##0");
        }
    }

    public void ScorePlus(int num)
    {
        float wPlusScore = num;

        if (m_ComboManagerSCR.m_ComboNum > 1)
        {
            // A combo above 1 scales the points by 1 + 0.08 per hit, e.g. combo 5 gives ×1.4.
            wPlusScore *= 1 + m_ComboManagerSCR.m_ComboNum * 0.08f;    //コンボ1:100% ~ 8%UP
        }

        if (m_TimerSCR.m_JudgeID == 0)
        {
            wPlusScore *= 9;
        }
        else if(m_TimerSCR.m_JudgeID == 1)
        {
            wPlusScore *= 4;
        }

        if (m_ComboManagerSCR.m_FeverFlag)
        {
            wPlusScore *= 3;
        }

        // The cast truncates. Example: 50 points with no combo, timer judge 0 and fever gives 50 ×
        // 9 × 3 = 1350.
        m_Score[(int)NumState.New] += (int)wPlusScore;
        m_Animator.SetTrigger("Get");
    }

    public int GetScore()
    {
        return m_Score[(int)NumState.New];
    }
}
