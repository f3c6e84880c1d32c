/*
 * Enables this component while any camera sees the object's renderer, and disables it when none
 * does.
 */
using UnityEngine;
public class ShowOnView : MonoBehaviour {

	void OnBecameVisible()
	{
		enabled = true;
	}
	
	void OnBecameInvisible()
	{
		enabled = false;
	}
}
