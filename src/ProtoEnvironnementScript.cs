using UnityEngine;

/// <summary>
/// Spawns a Fleur at the fairy's position each time the fairy enters this trigger.
/// </summary>
public class ProtoEnvironnementScript : MonoBehaviour
{
		public GameObject Fleur;

		void OnTriggerEnter (Collider other)
		{

				if (other.tag == "Fee") {
			
						Instantiate (Fleur, other.transform.position, other.transform.rotation);
				
				}
		
		}
}
