/*
 * Title screen: applies the saved volumes on load. On tap it plays a sound and, after 0.5 s, opens
 * _MainMenu if a coin total has ever been saved, otherwise _First.
 */
using UnityEngine;
using System.Collections;

public class TitleManagerSCR : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        float wVolume = 1.0f;
        if (PlayerPrefs.HasKey("VolumeSE"))
        {
            wVolume = PlayerPrefs.GetFloat("VolumeSE");
        }
        SoundManager.SetVolumeSFX(wVolume);
        if (PlayerPrefs.HasKey("VolumeBGM"))
        {
            wVolume = PlayerPrefs.GetFloat("VolumeBGM");
        }
        SoundManager.SetVolumeMusic(wVolume);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Tap()
    {
        SoundManager.PlaySFX("SE_08");
        StartCoroutine("End");
    }

    IEnumerator End()
    {
        yield return new WaitForSeconds(0.5f);

        // PlayDataManagerSCR writes this key when a run ends.
        if (PlayerPrefs.HasKey("Coin"))
        {
            Application.LoadLevel("_MainMenu");
        }
        else
        {
            Application.LoadLevel("_First");
        }
    }
}
