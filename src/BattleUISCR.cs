using UnityEngine;

/// <summary>
/// Holds hero and animator references and does nothing per frame.
/// </summary>
public class BattleUISCR : MonoBehaviour
{
    public HeroSCR m_HeroSCR;
    public Animator m_Animator;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
