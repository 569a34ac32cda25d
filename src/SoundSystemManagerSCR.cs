/*
 * Restores the saved BGM and sound-effect volumes, defaulting to 1.0, and lets two buttons step
 * them down. Each press saves the new value to PlayerPrefs and updates that button's animator.
 * While m_VolumeFlag is set, Update keeps both animators in sync with the volumes.
 */
using UnityEngine;

public class SoundSystemManagerSCR : MonoBehaviour
{

    public bool m_VolumeFlag;

    public float m_VolumeSE = 1.0f;
    public float m_VolumeBGM = 1.0f;

    public Animator[] m_ButtonVolumeAnimator = new Animator[2];

    // Use this for initialization
    void Awake()
    {
        if (PlayerPrefs.HasKey("VolumeSE"))
        {
            m_VolumeSE = PlayerPrefs.GetFloat("VolumeSE");
        }
        if (PlayerPrefs.HasKey("VolumeBGM"))
        {
            m_VolumeBGM = PlayerPrefs.GetFloat("VolumeBGM");
        }

        SoundManager.SetVolumeMusic(m_VolumeBGM);
        SoundManager.SetVolumeSFX(m_VolumeSE);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_VolumeFlag)
        {
            m_ButtonVolumeAnimator[0].SetFloat("Volume", m_VolumeBGM);
            m_ButtonVolumeAnimator[1].SetFloat("Volume", m_VolumeSE);
        }
    }

    public void VolumeDownBGM()
    {
        // Each press cycles 1.0 → 0.65 → 0.3 → 0 → 1.0, where −0.05 is clamped to 0. The clamp
        // makes 0 exact, so this equality test can wrap back to 1.0.
        if (m_VolumeBGM == 0.0f)
        {
            m_VolumeBGM = 1.0f;
        }
        else
        {
            m_VolumeBGM -= 0.35f;
            if (m_VolumeBGM < 0.0f) { m_VolumeBGM = 0.0f; }
        }
        SoundManager.SetVolumeMusic(m_VolumeBGM);
        PlayerPrefs.SetFloat("VolumeBGM", m_VolumeBGM);

        m_ButtonVolumeAnimator[0].SetFloat("Volume", m_VolumeBGM);

        SoundManager.PlaySFX("SE_03");
    }

    public void VolumeDownSE()
    {
        // Same cycle as VolumeDownBGM, applied to sound effects.
        if (m_VolumeSE == 0.0f)
        {
            m_VolumeSE = 1.0f;
        }
        else
        {
            m_VolumeSE -= 0.35f;
            if (m_VolumeSE < 0.0f) { m_VolumeSE = 0.0f; }
        }
        SoundManager.SetVolumeSFX(m_VolumeSE);
        PlayerPrefs.SetFloat("VolumeSE", m_VolumeSE);

        m_ButtonVolumeAnimator[1].SetFloat("Volume", m_VolumeSE);

        // The click plays after SetVolumeSFX, so it is heard at the new level.
        SoundManager.PlaySFX("SE_03");
    }

    public void SetVolumeFlag(bool flag)
    {
        m_VolumeFlag = flag;
    }
}
