using UnityEngine;

/// <summary>
/// Makes monsters visible when the player enters. The shared Monster material starts at zero alpha
/// and becomes opaque on entry, and the entry also sets the music to half volume and spawns a
/// message.
/// </summary>
public class ProtoSeeMonstersScript : MonoBehaviour
{
		public Material Monster;

		public GameObject PlayerMessage;
		public GameObject Musique;

		void Awake ()
		{
				Monster.color = new Color (255, 0, 0, 0);
		}

		void OnTriggerEnter (Collider other)
		{

				
				if (other.tag == "Player") {
						AudioSource a = Musique.GetComponent<AudioSource> ();
						a.volume = (0.5f);
			
						Instantiate (PlayerMessage, new Vector3 (other.transform.position.x, other.transform.position.y + 2, other.transform.position.z), other.transform.rotation);
						Monster.color = new Color (255, 0, 0, 255);
				}
		}

		void OnApplicationQuit ()
		{
				// Changes to a material asset persist, so it is set back to opaque on quit rather
				// than left transparent.
				Monster.color = new Color (255, 0, 0, 255);
		}
}
