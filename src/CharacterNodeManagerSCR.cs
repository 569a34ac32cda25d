/*
 * Shows each character's state from the saved "Character" string, one digit per animator and
 * reapplied every frame, with the slot holding '3' as the selection. CharacterChange marks the old
 * selection '2' and the new one '3', saves the string and swaps the active character window.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterNodeManagerSCR : MonoBehaviour {
	
	public Animator[] m_Animator;	
	public string m_AllNodeState;
	public int m_MyCharacter;
	public GameObject[] m_CharacterWindowObj;

	void Awake () 
	{
		if(PlayerPrefs.HasKey("Character"))
		{
			m_AllNodeState = PlayerPrefs.GetString("Character");

			for(int i = 0; i < m_Animator.Length; i++)
			{
				// Each digit becomes the animator's State value; the last slot holding 3 becomes
				// the selection.
				int state = int.Parse(m_AllNodeState.Substring(i, 1));
				m_Animator[i].SetInteger("State", state);
				if(state == 3)
				{
					m_MyCharacter = i;
				}
			}
		}
		else
		{
			m_AllNodeState = "3".PadRight(m_Animator.Length, '0');
			m_MyCharacter = 0;
		}

		m_CharacterWindowObj[m_MyCharacter].SetActive(true);
		m_CharacterWindowObj[m_MyCharacter].GetComponent<Animator>().SetInteger("State", 3);
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
		for(int i = 0; i < m_Animator.Length; i++)
		{
			int state = int.Parse(m_AllNodeState.Substring(i, 1));
			m_Animator[i].SetInteger("State", state);
			if(state == 3)
			{
				m_MyCharacter = i;
			}
		}
	}

	public void CharacterChange(int num)
	{
		m_Animator[m_MyCharacter].SetInteger("State", 2);

		// Each edit rebuilds the string around one index, e.g. "3010" at index 0 becomes "2010".
		m_AllNodeState = m_AllNodeState.Substring(0, m_MyCharacter) + "2" + m_AllNodeState.Substring(m_MyCharacter + 1);

		m_CharacterWindowObj[m_MyCharacter].SetActive(false);
		m_MyCharacter = num;
		m_Animator[m_MyCharacter].SetInteger("State", 3);
		m_AllNodeState = m_AllNodeState.Substring(0, m_MyCharacter) + "3" + m_AllNodeState.Substring(m_MyCharacter + 1);

		PlayerPrefs.SetString("Character", m_AllNodeState);

		m_CharacterWindowObj[m_MyCharacter].SetActive(true);
		m_CharacterWindowObj[m_MyCharacter].GetComponent<Animator>().SetInteger("State", 3);
	}
}
