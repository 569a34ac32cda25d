/*
 * Once the game has started, spawns one random enemy prefab at a time under itself, and holds the
 * current attack ID plus the references enemies use for score, coins and judgment. m_EnemyBornFlag
 * blocks spawning until the enemy's death clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyManagerSCR : MonoBehaviour {

	public GameObject[] m_EnemyPrefabs;
	public GameStartSCR m_GameStartSCR;
	public int m_AttackID;
	public HeroSCR m_HeroSCR;
	public BattleManagerSCR m_BattleManagerSCR;
	public CoinManagerSCR m_CoinManagerSCR;
	public bool m_EnemyBornFlag;
	public bool m_EnemyIdleFlag;
	public ScoreSCR m_ScoreSCR;
	public int m_EnemyTotal;

	void Awake () 
	{
		m_AttackID = -1;
		// Born adds one before each spawn, so after the first enemy this is 0.
		m_EnemyTotal = -1;
	}

	void Start () 
	{
		m_HeroSCR = GameObject.FindWithTag("Hero").GetComponent<HeroSCR>();
		m_BattleManagerSCR = GameObject.Find("BattleManager").GetComponent<BattleManagerSCR>();
		m_CoinManagerSCR = GameObject.Find("CoinManager").GetComponent<CoinManagerSCR>();
	}

	void Update () 
	{
		if(!m_GameStartSCR.m_GameStartFlag)
		{
			return;
		}

		Born();
	}

	public void SetAttackID()
	{
		// Integer Random.Range excludes 3, so the ID is 0, 1 or 2.
		m_AttackID = Random.Range(0, 3);
	}

	public void SetAttackID(int num)
	{
		m_AttackID = num;
	}

	public void SetAnimationStartFlag(bool flag)
	{
		if(!m_BattleManagerSCR.m_BattleOKFlag)
		{
			return;
		}

		Debug.Log("EnemyAttackID" + m_AttackID);
	}

	void Born()
	{
		if(!m_EnemyBornFlag)
		{
			m_EnemyBornFlag = true;
			m_EnemyTotal++;
			GameObject _EnemyObj = Instantiate(m_EnemyPrefabs[Random.Range(0, m_EnemyPrefabs.Length)]) as GameObject;
			_EnemyObj.transform.parent = this.gameObject.transform;
		}
	}
}
