/*
 * Holds an animator, target object and hero reference without acting on them.
 */
using UnityEngine;

public class CameraManagerSCR : MonoBehaviour {

	public Animator m_Animator;
	public GameObject m_TargetObj;	
	public HeroSCR m_HeroSCR;

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
