/*
 * Defines empty Start and Update hooks, so the component does nothing at runtime.
 */
using UnityEngine;

public class EnvironnementTextureScript : MonoBehaviour {
	
	void Start () {
		
		
	
	}
	
	void Update () {
	
	
			
	
	}
}
