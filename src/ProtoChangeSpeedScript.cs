using UnityEngine;

/// <summary>
/// Slows the player to speed 1 inside the zone and sets speed 3 when he leaves. This does not
/// restore his earlier speed, so a speed of 12 also ends at 3.
/// </summary>
public class ProtoChangeSpeedScript : MonoBehaviour
{

		void OnTriggerEnter (Collider other)
		{
		
				if (other.tag == "Player") {
			
						ProtoPlayerScript player = other.GetComponent<ProtoPlayerScript> ();
						player.BeShy ();
				}
		
		}

		void OnTriggerExit (Collider other)
		{
		
				if (other.tag == "Player") {
			
						ProtoPlayerScript player = other.GetComponent<ProtoPlayerScript> ();
						player.BeStrong ();
				}

		}
}
