/*
 * Plays the named sound effect when a UI button calls ButtonSE.
 */
using UnityEngine;

public class ButtonSoundManagerSCR : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void ButtonSE(string SEName)
	{
		SoundManager.PlaySFX(SEName);
	}
}
