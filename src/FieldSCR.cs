/*
 * Logs each collision, and again when the other object is tagged Hero or Enemy.
 */
using UnityEngine;

public class FieldSCR : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnCollisionEnter(Collision other)
	{
		Debug.Log ("AAA");

		if(other.gameObject.tag == "Hero"||
		   other.gameObject.tag == "Enemy")
		{
			Debug.Log ("BBB");
		}
	}
}
