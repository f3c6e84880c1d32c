using UnityEngine;

/// <summary>
/// Spawns a Feuille at this object's position each time the fairy enters.
/// </summary>
public class ProtoFeuillesScript : MonoBehaviour
{
		public GameObject Feuille;

		void OnTriggerEnter (Collider other)
		{

				if (other.tag == "Fee") {
			
						Instantiate (Feuille, transform.position, transform.rotation);
				
				}
		
		}
}
