using UnityEngine;

/// <summary>
/// On the player's entry, sets the music to half volume, spawns a message two units above him, and
/// destroys the object assigned to Ramper.
/// </summary>
public class ProtoCanRamperScript : MonoBehaviour
{
		public GameObject Ramper;
		public GameObject PlayerMessage;
		public GameObject Musique;

		void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Player") {
						AudioSource a = Musique.GetComponent<AudioSource> ();
						a.volume = (0.5f);
						Instantiate (PlayerMessage, new Vector3 (other.transform.position.x, other.transform.position.y + 2, other.transform.position.z), other.transform.rotation);
						Destroy (Ramper);
				}
		}
}
