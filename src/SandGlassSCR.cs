/*
 * Launches itself upward at a random 2 to 3 speed, turns to a random heading, and is destroyed
 * after three seconds.
 */
using UnityEngine;

public class SandGlassSCR : MonoBehaviour {

	public Rigidbody m_Rigidbody;

	void Start () 
	{
		m_Rigidbody.AddForce(Vector3.up * (2.0f + Random.value), ForceMode.VelocityChange);
		
		transform.Rotate(0, Random.Range(0, 360), 0);
		
		Destroy(this.gameObject, 3.0f);
	}
	void Update () 
	{
	}

	void FixedUpdate()
	{
	}
}
