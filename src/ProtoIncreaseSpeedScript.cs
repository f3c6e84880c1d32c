using UnityEngine;

/// <summary>
/// On the player's entry, sets the music to half volume and raises his speed to 12 through
/// ProtoPlayerScript.IncreaseSpeed.
/// </summary>
public class ProtoIncreaseSpeedScript : MonoBehaviour
{
		public GameObject Musique;

		void OnTriggerEnter (Collider other)
		{
		
				if (other.tag == "Player") {
						AudioSource a = Musique.GetComponent<AudioSource> ();
						a.volume = (0.5f);
						ProtoPlayerScript player = other.GetComponent<ProtoPlayerScript> ();
						player.IncreaseSpeed ();
				}
		
		}
}
