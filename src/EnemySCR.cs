/*
 * Drives one enemy: it picks its attack on Start, reports each frame whether it is idle, and plays
 * out results posted by BattleManagerSCR. A hero win waits an attack-dependent delay, then awards
 * score and a coin, clears the judgment and spawn flag, and destroys itself with a break effect. A
 * draw clears the judgment after half a second and rerolls the attack.
 */
using UnityEngine;
using System.Collections;

public class EnemySCR : MonoBehaviour {

	public EnemyManagerSCR m_EnemyManagerSCR;
	public Animator m_Animator;
	public int m_Score;
	public bool m_JudgeFlag;

	void Awake () 
	{
		m_Animator.speed = 0.5f;

		if(m_Score == 0)
		{
			m_Score = 100;
		}
	}

	void Start () 
	{
		m_EnemyManagerSCR = GameObject.Find("EnemyManager").GetComponent<EnemyManagerSCR>();
		m_EnemyManagerSCR.SetAttackID();
	}

	void Update () 
	{
		m_Animator.speed = m_EnemyManagerSCR.m_BattleManagerSCR.m_BattleSpeed;

		if(m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Enemy@Idle"))
		{
			m_EnemyManagerSCR.m_EnemyIdleFlag = true;
		}
		else
		{
			m_EnemyManagerSCR.m_EnemyIdleFlag = false;
		}

		if (m_EnemyManagerSCR.m_BattleManagerSCR.m_JudgeID != -1) {
			m_Animator.SetInteger ("AttackID", m_EnemyManagerSCR.m_AttackID);
			
			// m_JudgeFlag starts each outcome once even though the ID stays set over several
			// frames.
			if(!m_JudgeFlag)
			{
				m_JudgeFlag = true;
				if(m_EnemyManagerSCR.m_BattleManagerSCR.m_JudgeID == 0) // HeroWin
				{
					switch (m_EnemyManagerSCR.m_AttackID) {
					case 0:
							// Delays scale inversely with battle speed, e.g. 0.55 / 0.8 is about
							// 0.69 seconds.
							StartCoroutine("Death", 0.55f / m_EnemyManagerSCR.m_BattleManagerSCR.m_BattleSpeed);
						break;
					case 1:
							StartCoroutine("Death", 0.66f / m_EnemyManagerSCR.m_BattleManagerSCR.m_BattleSpeed);
						break;
					case 2:
							StartCoroutine("Death", 0.71f / m_EnemyManagerSCR.m_BattleManagerSCR.m_BattleSpeed);
						break;
				}
				}
				else if(m_EnemyManagerSCR.m_BattleManagerSCR.m_JudgeID == 1)  // EnemyWin;
				{
					// m_JudgeID is not cleared here; HeroSCR's Death clears it.
					StartCoroutine("Win");
				}
				else if(m_EnemyManagerSCR.m_BattleManagerSCR.m_JudgeID == 2)  // Draw;
				{
					StartCoroutine("Draw");
				}
			}
		
		}
		else
		{
		}
	}

	IEnumerator Win()
	{
		yield return new WaitForEndOfFrame();
		m_JudgeFlag = false;
		m_Animator.SetInteger("AttackID", -1);
	}

	IEnumerator Draw()
	{
		yield return new WaitForSeconds(0.5f);
		m_JudgeFlag = false;
		m_EnemyManagerSCR.m_BattleManagerSCR.m_JudgeID = -1;
		m_Animator.SetInteger("AttackID", -1);
		m_EnemyManagerSCR.SetAttackID();
	}

	IEnumerator Death(float time)
	{
		yield return new WaitForSeconds(time);
		SoundManager.PlaySFX("SE_03");

		m_JudgeFlag = false;
		m_EnemyManagerSCR.m_ScoreSCR.ScorePlus(m_Score);
		m_EnemyManagerSCR.m_BattleManagerSCR.m_JudgeID = -1;
		m_EnemyManagerSCR.m_EnemyBornFlag = false;
		m_EnemyManagerSCR.m_CoinManagerSCR.CoinPlus(transform.position);
		SoundManager.PlaySFX("SE_12");

		Destroy(this.gameObject);
		EffectManagerSCR.Break(this.gameObject.transform.position);
	}
}
