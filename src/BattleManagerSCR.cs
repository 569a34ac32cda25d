/*
 * Turns the hero's chosen attack and the enemy's attack ID into a result code in m_JudgeID, then
 * updates the combo and plays a sound. HeroSCR and EnemySCR play out that code and reset it to -1,
 * and new input is ignored until they do. In fever mode the enemy's attack is replaced with the
 * one the hero beats.
 */
using UnityEngine;

public class BattleManagerSCR : MonoBehaviour {

	enum Judge
	{
		HeroWin,
		EnemyWin,
		Draw,
	}
	public int m_JudgeID;

	public HeroSCR m_HeroSCR;
	public EnemyManagerSCR m_EnemyManagerSCR;
	public float m_BattleSpeed;
	public bool m_BattleOKFlag;

	public ComboManagerSCR m_ComboManagerSCR;

	void Awake () 
	{
		m_BattleSpeed = 0.8f;
		m_BattleOKFlag = false;
	}

	void Start () 
	{
		m_JudgeID = -1;
		m_HeroSCR = GameObject.FindWithTag("Hero").GetComponent<HeroSCR>();
		m_EnemyManagerSCR = GameObject.Find("EnemyManager").GetComponent<EnemyManagerSCR>();
	}

	void Update () 
	{
		// Only speeds above 2 are clamped.
		if (m_BattleSpeed <= 0.1f) 
		{
		}
		else if(m_BattleSpeed >= 2) 
		{
			m_BattleSpeed = 2.0f;
		}
	}

	public void BattleJudge(int HeroAttackID)
	{
		// Input is also ignored while the hero is gone or either side is outside its idle
		// animation.
		if(	m_JudgeID != -1 ||
		   	m_HeroSCR == null	||
		   	!m_EnemyManagerSCR.m_EnemyIdleFlag || 
		   	!m_HeroSCR.m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Chara@Idle")
		   )
		{
			return;
		}

		m_HeroSCR.m_AttackID = HeroAttackID;

		if(m_ComboManagerSCR.m_FeverFlag)
		{
			m_JudgeID = (int)Judge.HeroWin;

			switch (m_HeroSCR.m_AttackID) 
			{
				case 0:
					m_EnemyManagerSCR.m_AttackID = 1;
					break;
				case 1:
					m_EnemyManagerSCR.m_AttackID = 2;
					break;
				case 2:
					m_EnemyManagerSCR.m_AttackID = 0;
					break;
			}
		}
		else
		{
			// Attacks form a cycle: 0 beats 1, 1 beats 2, 2 beats 0; equal IDs draw.
			switch (m_HeroSCR.m_AttackID) 
			{
				case 0:
					switch (m_EnemyManagerSCR.m_AttackID) 
					{
						case 0:
							m_JudgeID = (int)Judge.Draw;
						break;
						case 1:
							m_JudgeID = (int)Judge.HeroWin;
						break;
						case 2:
							m_JudgeID = (int)Judge.EnemyWin;
						break;
					}
				break;
				case 1:
					switch (m_EnemyManagerSCR.m_AttackID) 
					{
						case 0:
							m_JudgeID = (int)Judge.EnemyWin;
						break;
						case 1:
							m_JudgeID = (int)Judge.Draw;
						break;
						case 2:
							m_JudgeID = (int)Judge.HeroWin;
						break;
				}
				break;
				case 2:
					switch (m_EnemyManagerSCR.m_AttackID) 
					{
						case 0:
							m_JudgeID = (int)Judge.HeroWin;
						break;
						case 1:
							m_JudgeID = (int)Judge.EnemyWin;
						break;
						case 2:
							m_JudgeID = (int)Judge.Draw;
						break;
				}
				break;
			}
		}

		// A hero win calls SetCombo(1); a loss or a draw plays a sound and calls SetCombo(0).
		switch (m_JudgeID) 
		{
			case (int)Judge.HeroWin:
				m_ComboManagerSCR.SetCombo(1);
				break;
			case (int)Judge.EnemyWin:
				SoundManager.PlaySFX("SE_04");
				m_ComboManagerSCR.SetCombo(0);
				break;
			case (int)Judge.Draw:
				SoundManager.PlaySFX("SE_01");
				m_ComboManagerSCR.SetCombo(0);
				break;
		}
	}
}
