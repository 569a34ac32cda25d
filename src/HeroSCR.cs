/*
 * Drives the hero's animator from m_AttackID and the shared battle speed, and plays out enemy wins
 * posted in BattleManagerSCR.m_JudgeID. After an attack-dependent delay Death takes a life, clears
 * the judgment and blinks the mesh for about 1.2 seconds; at zero lives the hero is destroyed with
 * a break effect and the music stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroSCR : MonoBehaviour {

	public Animator m_Animator;
	public BattleManagerSCR m_BattleManagerSCR;
	public int m_AttackID;
	public bool m_DeathFlag;
	public int m_Life;
	public MeshRenderer m_MeshRenderer;
	public bool m_DamageFlag;
	public float m_DamageTimer;

	void Awake () 
	{
		m_AttackID = -1;
		m_Animator.speed = 0.5f;
		m_DeathFlag = false;
		m_Life = 3;
		m_DamageFlag = false;
		m_DamageTimer = 0.0f;

		SoundManager.SetVolumeMusic(1.0f);
	}

	void Start () 
	{
		m_BattleManagerSCR = GameObject.Find("BattleManager").GetComponent<BattleManagerSCR>();
	}
	
	void Update () 
	{
		m_Animator.speed = m_BattleManagerSCR.m_BattleSpeed;

		if(m_DamageFlag)
		{
			m_DamageTimer += Time.deltaTime;
			// Toggles visibility every frame to blink while damaged.
			m_MeshRenderer.enabled = m_MeshRenderer.enabled ? false : true;

			if(m_DamageTimer > 1.2f)
			{
				m_DamageTimer = 0.0f;
				m_DamageFlag = false;
				m_MeshRenderer.enabled = true;
			}
		}

		m_Animator.SetInteger("AttackID", m_AttackID);
	}

	void LateUpdate()
	{
		// Update has already passed the attack ID to the animator before it is reset to -1 here,
		// and after the reset later frames of the same result match no case, so Death starts only
		// once.
		if (m_BattleManagerSCR.m_JudgeID != -1) 
		{
			if(m_BattleManagerSCR.m_JudgeID == 1)  // EnemyWin;
			{
				switch (m_AttackID) 
				{
					case 0:
						StartCoroutine("Death", 0.5f / m_BattleManagerSCR.m_BattleSpeed);
						break;
					case 1:
						StartCoroutine("Death", 0.66f / m_BattleManagerSCR.m_BattleSpeed);
						break;
					case 2:
						StartCoroutine("Death", 0.66f / m_BattleManagerSCR.m_BattleSpeed);
						break;
				}
			}
			
			m_AttackID = -1;
		}
	}

	public void SetAttackID(int num)
	{
		if(m_BattleManagerSCR.m_BattleOKFlag)
		{
			return;
		}

		m_AttackID = num;
		Debug.Log("HeroAttackID" + m_AttackID);
	}
	IEnumerator Death(float time)
	{
		yield return new WaitForSeconds(time);

		m_DamageFlag = true;
		m_DamageTimer = 0.0f;
		m_BattleManagerSCR.m_JudgeID = -1;

		m_Life--;
		if(m_Life <= 0)
		{
			m_Life = 0;
			SoundManager.PlaySFX("SE_03");
			SoundManager.StopMusic();
			Destroy(this.gameObject);
			EffectManagerSCR.Break(this.gameObject.transform.position);
		}
		else
		{
			SoundManager.PlaySFX("SE_00");
		}

	}
}
