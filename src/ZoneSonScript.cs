/*
 * Fades this object's AudioSource in while the player is inside the trigger and out after the
 * player leaves. Entering and leaving each cancel the fade in the other direction.
 */
using UnityEngine;
public class ZoneSonScript : MonoBehaviour {
	
	private bool Up;
	private bool Down;
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(255.0f, 0.0f, 255.0f, 255.0f);
		Gizmos.DrawWireCube(transform.position, transform.localScale);
	}
	
	void Update()
	{
		// The volume rises at 2 per second and falls at 1 per second. For example, a fade-in from
		// 0 takes about 0.5 seconds, a fade-out from 1 about 1 second, and each flag clears once
		// its limit is passed.
		if(Up == true && audio.volume < 1)
		{
			audio.volume += 2*Time.deltaTime;
		}
		else
		{
			Up = false;
		}
		
		if(Down == true && audio.volume > 0)
		{
			audio.volume -= Time.deltaTime;
		}
		else
		{
			Down = false;
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Up = true; Down = false;
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			Down = true; Up = false;
		}
	}
}
