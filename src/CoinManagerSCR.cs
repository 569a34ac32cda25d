/*
 * Counts coins collected in a run, shows them as three digits, and on each pickup spawns a coin
 * prefab at the given offset and triggers "Get".
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinManagerSCR : MonoBehaviour {

	public Text m_Text;
	public int m_CoinNum;	
	public GameObject m_CoinPrefab;
	public Animator m_Animator;

	void Start () 
	{
		m_CoinPrefab = (GameObject)Resources.Load("Prefabs/Item/Coin");
	}
	
	void Update () 
	{
		m_Text.text = m_CoinNum.ToString("D3");
	}

	public void CoinPlus(Vector3 targetPos)
	{
		m_CoinNum++;

		GameObject _CoinObj = (GameObject)Instantiate(m_CoinPrefab);				
		_CoinObj.transform.position += targetPos;
		m_Animator.SetTrigger("Get");
	}
}
