/*
 * Once the hero's life reaches zero, runs the game-over sequence a single time. It shows the Begin
 * animation after 0.2 s, plays a sound after another 0.2 s, and jumps to the _Result scene 2 s
 * later.
 */
using UnityEngine;
using System.Collections;

public class GameOverSCR : MonoBehaviour
{
    public _SceneManagerSCR m_SceneManagerSCR;

    public HeroSCR m_HeroSCR;
    public Animator m_Animator;

    public bool m_BeginFlag;

    // Use this for initialization
    void Start()
    {
        m_HeroSCR = GameObject.FindWithTag("Hero").GetComponent<HeroSCR>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_HeroSCR.m_Life == 0 && !m_BeginFlag)
        {
            // Set first, so later frames with zero life don't start Begin again.
            m_BeginFlag = true;
            StartCoroutine("Begin");
        }
    }

    IEnumerator Begin()
    {
        yield return new WaitForSeconds(0.2f);

        m_Animator.SetTrigger("Begin");

        yield return new WaitForSeconds(0.2f);

        SoundManager.PlaySFX("SE_10");

        yield return new WaitForSeconds(2.0f);

        m_SceneManagerSCR.SceneJump("_Result");
    }

}
