/*
 * Runs a character draw that charges 100 coins for a random slot of the saved "Character" string,
 * one digit per character, and eases the shown coin count toward the saved total. Begin saves the
 * result at once, and coroutines reveal the character and either a new-character or a thank-you
 * panel about three seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharacterAddManagerSCR : MonoBehaviour 
{
	public string m_CharacterData;
	public int m_GetCharacterID;
	public GameObject[] m_CharacterObj;
	public GameObject m_NewCharacterObj;
	public GameObject m_ThankYouObj;
	public GameObject m_EffectConfettiObj;
	public bool m_GetFlag;
	public int m_Coin;
	public int m_CoinNow;
	public Text m_CoinText;

	void Awake () 
	{
		if(PlayerPrefs.HasKey("Character"))
		{
			m_CharacterData = PlayerPrefs.GetString("Character");
		}
		else
		{
			// Without saved data slot 0 is '3' and the rest are '0', e.g. five objects give
			// "30000".
			m_CharacterData = "3".PadRight(m_CharacterObj.Length, '0');
		}

		if(PlayerPrefs.HasKey("Coin"))
		{
			m_Coin = PlayerPrefs.GetInt("Coin");
		}

		m_CoinNow = m_Coin;
		m_CoinText.text = m_CoinNow.ToString();
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
		// Moves the shown count 5 per frame toward m_Coin, snapping to it on overshoot.
		if(m_CoinNow < m_Coin)
		{
			m_CoinNow += 5;
			if(m_CoinNow > m_Coin)
			{
				m_CoinNow = m_Coin;
			}
		}
		else
		{
			m_CoinNow -= 5;
			if(m_CoinNow < m_Coin)
			{
				m_CoinNow = m_Coin;
			}
		}

		m_CoinText.text = m_CoinNow.ToString();
	}

	public void SceneJump(string SceneName)
	{
		if(SceneName == "_MainMenu")
		{
			SoundManager.PlaySFX("SE_04");
		}
		else
		{
			SoundManager.PlaySFX("SE_07");
		}

		StartCoroutine("SceneJumpMethod", SceneName);
	}

	IEnumerator SceneJumpMethod(string SceneName)
	{
		yield return new WaitForSeconds(0.5f);

		Application.LoadLevel(SceneName);
	}
	
	public void Begin()
	{
		if(m_GetFlag)
		{
			return;
		}

		SoundManager.PlaySFX("SE_02");

		m_GetFlag = true;

		// Integer Random.Range excludes the upper bound and this starts at 1, so slot 0 is never
		// drawn: a length of 5 gives 1 to 4.
		m_GetCharacterID = Random.Range(1, m_CharacterData.Length);

		// A '0' slot becomes '1' and is saved; any other digit counts as already owned.
		if(m_CharacterData.Substring(m_GetCharacterID, 1) == "0")
		{
			m_CharacterData = m_CharacterData.Substring(0, m_GetCharacterID) + "1" + m_CharacterData.Substring(m_GetCharacterID + 1);
			PlayerPrefs.SetString("Character", m_CharacterData);
			StartCoroutine("NewCharacter");
		}
		else
		{	
			StartCoroutine("ThankYou");
		}

		// Coins are charged for new and duplicate draws alike.
		m_Coin -= 100;
		PlayerPrefs.SetInt("Coin", m_Coin);
		
		StartCoroutine("StartMethod");
	}

	IEnumerator NewCharacter()
	{
		yield return new WaitForSeconds(2.75f);		
		m_EffectConfettiObj.SetActive(true);
		yield return new WaitForSeconds(0.25f);		
		m_NewCharacterObj.SetActive(true);
	}

	IEnumerator ThankYou()
	{
		yield return new WaitForSeconds(3.0f);		
		m_ThankYouObj.SetActive(true);
	}

	IEnumerator StartMethod()
	{
		yield return new WaitForSeconds(2.75f);		
		m_CharacterObj[m_GetCharacterID].SetActive(true);
	}

	public void CoinPlus(int value)
	{
		m_Coin += value;
		PlayerPrefs.SetInt("Coin", m_Coin);
	}

	public void CoinPlus()
	{
		m_Coin += 100;
		PlayerPrefs.SetInt("Coin", m_Coin);
	}
}
