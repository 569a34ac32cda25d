/*
 * Shows the saved high score, best combo and coins on the main menu, counting each display up from
 * zero, and loads another scene after a sound and fade, or adds the _Rule scene on top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenuManagerSCR : MonoBehaviour 
{
	public GameObject m_FadeObj;

	public int m_ScoreHigh;
	public int m_Combo;
	public int m_Coin;

	public int m_ScoreHighNow;
	public int m_ComboNow;
	public int m_CoinNow;

	public Text m_ScoreText;
	public Text m_ComboText;
	public Text m_CoinText;

	void Awake ()
	{
		m_ScoreHigh = 0;
		m_Combo = 0;
		m_Coin = 0;

		if(PlayerPrefs.HasKey("HighScore"))
		{
			m_ScoreHigh = PlayerPrefs.GetInt("HighScore");
		}

		if(PlayerPrefs.HasKey("MaxCombo"))
		{
			m_Combo = PlayerPrefs.GetInt("MaxCombo");
		}

		if(PlayerPrefs.HasKey("Coin"))
		{
			m_Coin = PlayerPrefs.GetInt("Coin");
		}
	}

	void Start ()
	{
	}
	
	void Update ()
	{
		// Each frame adds a tenth of the target, rounded up, then clamps, so every counter reaches
		// its target within ten frames; e.g. 1234 steps by 124.
		m_ScoreHighNow += Mathf.CeilToInt(m_ScoreHigh * 0.1f);
		m_ComboNow += Mathf.CeilToInt(m_Combo * 0.1f);
		m_CoinNow += Mathf.CeilToInt(m_Coin * 0.1f);

		if(m_ScoreHighNow > m_ScoreHigh)
		{
			m_ScoreHighNow = m_ScoreHigh;
		}

		if(m_ComboNow > m_Combo)
		{
			m_ComboNow = m_Combo;
		}
		
		if(m_CoinNow > m_Coin)
		{
			m_CoinNow = m_Coin;
		}

		// Score uses thousands separators; combo shows at least two digits.
		m_ScoreText.text = m_ScoreHighNow.ToString("#,##0");
		m_ComboText.text = m_ComboNow.ToString("D2");
		m_CoinText.text = m_CoinNow.ToString();
	}

	public void SceneJump(string SceneName)
	{
		StartCoroutine("Begin", SceneName);
	}

	IEnumerator Begin(string SceneName)
	{
		SoundManager.PlaySFX("SE_04");

		m_FadeObj.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(SceneName);
	}

	public void RuleOpen()
	{
		Application.LoadLevelAdditive("_Rule");		
	}
}
