using UnityEngine;
using System.Collections;

public class AttackIcon_PlayerSCR : MonoBehaviour
{
    public HeroSCR m_HeroSCR;

    public int m_ID;

    public GameObject[] m_IconObj = new GameObject[3];

    void Awake()
    {
        for (int i = 0; i < m_IconObj.Length; i++)
        {
            m_IconObj[i].SetActive(false);
        }
        m_ID = -1;
    }

    // Use this for initialization
    void Start()
    {
        m_HeroSCR = GameObject.FindWithTag("Hero").GetComponent<HeroSCR>();
    }

    // Update is called once per frame
    void Update()
    {
        // End starts once per attack: not again while the icon of the same attack is shown.
        if (m_HeroSCR != null && m_HeroSCR.m_AttackID != -1 && m_HeroSCR.m_AttackID != m_ID)
        {
            SetIcon(m_HeroSCR.m_AttackID);
        }
    }

    /// <summary>
    /// The index is kept so the icon that was shown is the one hidden, even if SetIcon changes m_ID
    /// during the wait.
    /// </summary>
    IEnumerator End()
    {
        int id = m_ID;
        m_IconObj[id].SetActive(true);

        yield return new WaitForSeconds(0.8f / m_HeroSCR.m_BattleManagerSCR.m_BattleSpeed);

        m_IconObj[id].SetActive(false);
        m_ID = -1;
    }

    /// <summary>
    /// num indexes m_IconObj, 0..2. TimerSCR also calls this when the countdown runs out.
    /// </summary>
    public void SetIcon(int num)
    {
        m_ID = num;
        StartCoroutine("End");
    }
}
