/*
 * Gates the start button on having at least 100 coins. Below 100 it plays the panel's Begin
 * animation and hides the button. From 100 up it shows the button, plays End and sets m_StartFlag;
 * after that the button stays shown even if the coin count drops.
 */
using UnityEngine;

public class PanelAdsSCR : MonoBehaviour
{

    public CharacterAddManagerSCR m_CharacterAddManagerSCR;

    public Animator m_Animator;

    public GameObject m_ButtonStart;

    public bool m_StartFlag;

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log(m_CharacterAddManagerSCR.m_Coin);
        if (m_CharacterAddManagerSCR.m_Coin < 100)
        {
            m_Animator.SetTrigger("Begin");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_CharacterAddManagerSCR.m_Coin < 100 && !m_StartFlag)
        {
            m_ButtonStart.SetActive(false);
        }
        if (m_CharacterAddManagerSCR.m_Coin > 99)
        {
            m_StartFlag = true;
            m_ButtonStart.SetActive(true);
            m_Animator.SetTrigger("End");
        }
    }
}
