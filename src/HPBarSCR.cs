using UnityEngine;

public class HPBarSCR : MonoBehaviour {

    public Animator m_Animator;

    public HeroSCR m_HeroSCR;

    // Use this for initialization
    void Start () {
        m_HeroSCR = GameObject.FindWithTag("Hero").GetComponent<HeroSCR>();
    }
	
	// Update is called once per frame
	void Update () {
        // Pushes life to the animator every frame.
        m_Animator.SetInteger("Life", m_HeroSCR.m_Life);
    }
}
