/*
 * Shows the icon for the enemy's chosen attack and hides it again after a judgment. Update lights
 * the slot named by the enemy manager's m_AttackID once the enemy is idle. When the battle
 * manager's judge turns non -1, Update starts End once; End waits a speed-scaled delay, hides that
 * icon and frees m_ID for the next attack.
 */
using UnityEngine;
using System.Collections;

public class AttackIcon_EnemySCR : MonoBehaviour {

    public EnemyManagerSCR m_EnemyManagerSCR;

    public int m_ID;
    public int m_ID_Old;

    public bool m_EndFlag;

    public GameObject[] m_IconObj = new GameObject[3];

    void Awake()
    {
        for (int i = 0; i < m_IconObj.Length; i++)
        {
            m_IconObj[i].SetActive(false);
        }
        m_ID = -1;
        m_ID_Old = 0;
    }
        // Use this for initialization
    void Start()
    {
        m_EnemyManagerSCR = GameObject.Find("EnemyManager").GetComponent<EnemyManagerSCR>();
    }

    // Update is called once per frame
    void Update () {
        if (m_EnemyManagerSCR.m_HeroSCR == null) { return; }

        if (m_ID == -1 && m_EnemyManagerSCR.m_AttackID != -1 && m_EnemyManagerSCR.m_EnemyIdleFlag)
        {
            m_ID = m_EnemyManagerSCR.m_AttackID;
            m_IconObj[m_ID].SetActive(true);
        }

        if(m_EnemyManagerSCR.m_BattleManagerSCR.m_JudgeID != -1)
        {
            if (!m_EndFlag)
            {
                m_EndFlag = true;
                StartCoroutine("End");
            }
        }
    }

    IEnumerator End()
    {
        m_ID_Old = m_ID;

        // At battle speed 1.2 the icon stays 0.8 / 1.2 ≈ 0.67 s, and m_EndFlag keeps a second End
        // from starting during that time.
        yield return new WaitForSeconds(0.8f / m_EnemyManagerSCR.m_BattleManagerSCR.m_BattleSpeed);
        
        m_EndFlag = false;

        m_IconObj[m_ID_Old].SetActive(false);
        m_ID = -1;
    }
}
