using UnityEngine;

public class ProtoFleurScript : MonoBehaviour
{
		public GameObject Fleur;

		void Awake ()
		{
				// Every instance removes itself 3 seconds after spawning.
				Destroy (gameObject, 3);
		}

		void OnTriggerEnter (Collider other)
		{

				if (other.tag == "Player") {
			
						// Each player entry in that time spawns another flower.
						Instantiate (Fleur, transform.position, transform.rotation);
				
				}
		
		}
}
