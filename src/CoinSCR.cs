/*
 * Removes its object one second after it is created.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinSCR : MonoBehaviour {

	void Awake()
	{
		Destroy(this.gameObject, 1.0f);
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
