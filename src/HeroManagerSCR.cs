/*
 * Spawns the selected hero under this object: the first slot holding '3' in the saved "Character"
 * string picks the prefab, or prefab 0 without saved data.
 */
using UnityEngine;

public class HeroManagerSCR : MonoBehaviour {

	public GameObject[] m_HeroPrefabs;
	public string m_CharacterData;

	void Awake () 
	{
		if(PlayerPrefs.HasKey("Character"))
		{
			m_CharacterData = PlayerPrefs.GetString("Character");

			for(int i = 0; i < m_CharacterData.Length; i++)
			{
				if(m_CharacterData.Substring(i, 1) == "3")
				{
					Born(i);
					break;
				}
			}
		}
		else
		{
			Born(0);
		}
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void Born(int num)
	{
		GameObject _HeroObj = Instantiate(m_HeroPrefabs[num]) as GameObject;
		_HeroObj.transform.parent = this.gameObject.transform;
	}
}
