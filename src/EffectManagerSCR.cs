/*
 * Lets any code spawn the break effect through static Break, which parents it under this object
 * and removes it after five seconds; Awake sets both first.
 */
using UnityEngine;

public class EffectManagerSCR : MonoBehaviour {
	static GameObject[] prefab = new GameObject[9];

	static GameObject m_GameObject;

	void Awake () 
	{
		m_GameObject = this.gameObject;
		prefab[0] = (GameObject)Resources.Load("Prefabs/Effect/Effect_Break");
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	public static void Break(Vector3 targetPos)
	{
		GameObject _GameObject =  (GameObject)Instantiate(prefab[0]);				
		_GameObject.transform.position += targetPos;
		_GameObject.transform.parent = m_GameObject.transform;
		Destroy(_GameObject, 5.0f);
	}
}
