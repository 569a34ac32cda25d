/*
 * Counts down three seconds before play, showing the remaining time rounded up (3, 2, 1). It plays
 * a tick whenever that number changes, including on the first frame, because m_TimerOld starts at
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStartSCR : MonoBehaviour
{

    public int m_TimerOld;

    public Text m_Text;

    public bool m_GameStartFlag;

    public float m_Timer = 3.0f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        m_Timer -= Time.deltaTime;

        if (m_Timer < 0)
        {
            m_GameStartFlag = true;

            // Deactivating stops further Update calls, so the start flag and sound happen only
            // once.
            this.gameObject.SetActive(false);

            SoundManager.PlaySFX("SE_11");
        }
        else
        {
            int wTimer = Mathf.CeilToInt(m_Timer);
            if (wTimer != m_TimerOld)
            {
                SoundManager.PlaySFX("SE_05");
            }
            m_Text.text = wTimer.ToString();
            m_TimerOld = wTimer;
        }
    }
}
