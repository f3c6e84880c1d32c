using UnityEngine;

/// <summary>
/// On the player's entry, sets the music to half volume and spawns a message two units above him.
/// It then enables jumping on his ProtoPlayerScript. This repeats on every entry.
/// </summary>
public class ProtoCanJumpScript : MonoBehaviour
{
		public GameObject PlayerMessage;
		public GameObject Musique;

		void OnTriggerEnter (Collider other)
		{

				
				if (other.tag == "Player") {
						AudioSource a = Musique.GetComponent<AudioSource> ();
						a.volume = (0.5f);
						Instantiate (PlayerMessage, new Vector3 (other.transform.position.x, other.transform.position.y + 2, other.transform.position.z), other.transform.rotation);
						ProtoPlayerScript player = other.GetComponent<ProtoPlayerScript> ();
						player.CanJump ();
				}
		
		}
}
