/*
 * End loads the _Main scene half a second after it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstManagerSCR : MonoBehaviour {

	void Start () 
	{
	}
	
	void Update () 
	{

	}


	public void End()
	{
		Invoke("SceneJump", 0.5f);
	}

	void SceneJump()
	{
		Application.LoadLevel("_Main");
	}
}
