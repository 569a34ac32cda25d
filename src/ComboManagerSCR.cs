/*
 * Counts consecutive successes and switches fever mode on and off. SetCombo(0) clears the count,
 * and any other value adds one hit. Outside fever, every fifth hit (5, 10, ...) starts
 * Fever(true); in fever, the second hit starts Fever(false). Fever waits a speed-scaled delay,
 * flips BattleManagerSCR.m_BattleSpeed between 0.8 and 1.2, sets m_FeverFlag and plays the
 * matching clip. Update animates each rise in the count and copies the flag into the frame
 * animator.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ComboManagerSCR : MonoBehaviour
{
    public int m_ComboNum;
    public int m_ComboMax;
    public int m_ComboNumOld;
    public int m_FeverCount;

    public bool m_FeverFlag;

    public Text m_Text;
    public Animator m_Animator;
    public Animator m_FrameGroupAnimator;

    public BattleManagerSCR m_BattleManagerSCR;

    public AudioClip[] m_AudioClip = new AudioClip[2];

    public GameObject[] m_TextObj = new GameObject[2];

    void Awake()
    {
        m_ComboNum = 0;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Animates only from two hits up, and only once per new value. m_ComboNumOld is cleared
        // along with the count, so the next run animates again.
        if (m_ComboNum >= 2 && m_ComboNumOld < m_ComboNum)
        {
            m_ComboNumOld = m_ComboNum;
            m_Animator.SetTrigger("CountUp");
        }
        m_Text.text = m_ComboNum.ToString();

        m_FrameGroupAnimator.SetBool("Fever", m_FeverFlag);
    }

    public void SetCombo(int num)
    {
        if (num == 0)
        {
            m_ComboNum = 0;
            m_ComboNumOld = 0;
        }
        else
        {
            if (!m_FeverFlag)
            {
                m_ComboNum++;
                if (m_ComboNum > 99) { m_ComboNum = 99; }

                if (m_ComboNum % 5 == 0)
                {
                    StartCoroutine("Fever", true);
                }
            }
            else
            {
                m_FeverCount++;
                if (m_FeverCount >= 2)
                {
                    StartCoroutine("Fever", false);
                }
            }

            if (m_ComboMax < m_ComboNum)
            {
                m_ComboMax = m_ComboNum;
            }
        }
    }

    IEnumerator Fever(bool flag)
    {
        yield return new WaitForSeconds(0.8f / m_BattleManagerSCR.m_BattleSpeed);

        // This toggles rather than sets: any speed other than exactly 0.8 becomes 0.8.
        m_BattleManagerSCR.m_BattleSpeed = (m_BattleManagerSCR.m_BattleSpeed == 0.8f) ? 1.2f : 0.8f;

        m_FeverCount = 0;

        m_FeverFlag = flag;
        if (m_FeverFlag)
        {
            SoundManager.Play(m_AudioClip[1], true, null);
        }
        else
        {
            SoundManager.Play(m_AudioClip[0], true, null);
        }
    }
}
