using UnityEngine;

public class ProtoFleurScript : MonoBehaviour
{
		public GameObject Fleur;

		void Awake ()
		{
				// Every instance removes itself 3 seconds after spawning.
				Destroy (gameObject, 3);
		}

		void OnTriggerExit (Collider other)
		{

				if (other.tag == "Player") {
			
						// Each time the player leaves it in that time another flower spawns; on
						// entry, the new flower would spawn on him and grow the next, every frame.
						Instantiate (Fleur, transform.position, transform.rotation);
				
				}
		
		}
}
