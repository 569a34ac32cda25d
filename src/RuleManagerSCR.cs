/*
 * Rule panel: closing plays its End animation and destroys the object 0.5 s later. BeginChange
 * flips the animator's Begin value between 0 and 1.
 */
using UnityEngine;

public class RuleManagerSCR : MonoBehaviour {

    public Animator m_Animator;
    public int m_BeginNum;

    // Use this for initialization
    void Start () {
	
	}
	
    // Update is called once per frame
    void Update () {
	
	}

    public void CloseButton()
    {
        Invoke("End", 0.5f);
        m_Animator.SetTrigger("End");
        SoundManager.PlaySFX("SE_04");
    }

    void End()
    {
        Destroy(this.gameObject);
    }

    public void BeginChange()
    {
        SoundManager.PlaySFX("SE_03");

        m_BeginNum = (m_BeginNum == 0) ? 1 : 0;
        m_Animator.SetInteger("Begin", m_BeginNum);
    }
}
