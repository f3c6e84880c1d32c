/*
 * Shows the assigned ShowAide help while the player is inside this trigger, by enabling it on
 * entry and disabling it on exit.
 */
using UnityEngine;
public class PancarteScript : MonoBehaviour {

	public ShowAide AideToActive;

	private void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			AideToActive.enabled = true;
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			AideToActive.enabled = false;
		}
	}
}
