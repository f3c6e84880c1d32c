/*
 * Every frame, holding QuitKey quits the application and holding RestartKey reloads the scene
 * named Maison.
 */
using UnityEngine;

public class DEMOScript : MonoBehaviour {
	
	public KeyCode QuitKey;
	public KeyCode RestartKey;
	
	void Update () {
		
		if(Input.GetKey(QuitKey))
		{
			Application.Quit();
		}
		
		if(Input.GetKey(RestartKey))
		{
		    Application.LoadLevel("Maison");	
		}
	}
}
